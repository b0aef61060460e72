/*
 * Holds lottery entries in the order AddLottery receives them. GetList returns the live list
 * rather than a copy, and Clear empties it.
 */
using System.Collections.Generic;

public class LotteryMgr : Manager<LotteryMgr>
{
    private List<LotteryVo> Lotterylist = new List<LotteryVo>();
    public int isDraw;
    public LotteryMgr()
    {


    }
    public override void Clear()
    {
        base.Clear();
        Utility.ClearList(Lotterylist);
    }
    public void AddLottery(LotteryVo Lottery)
    {
        Lotterylist.Add(Lottery);
    }
    public List<LotteryVo> GetList()
    {

        return Lotterylist;
    }
}
