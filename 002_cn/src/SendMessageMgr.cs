/*
 * Holds the client's message inbox as five in-memory lists (a general list plus battle, auction,
 * social and system lists) and a separately stored system-mail count. Other code fills the lists
 * through the Add methods and patches single entries in place through UpSendMessage, by category
 * and index. It reads them back through the getters, which hand out the stored lists themselves
 * rather than copies. ClearLetter empties every list, and Clear runs it after the base reset;
 * neither touches letterCount.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 客户端提示类
/// </summary>
public class SendMessageMgr : Manager<SendMessageMgr> {
    // 系统邮件数量
    private int letterCount;

    private List<SendMessageVo> list = new List<SendMessageVo>();
    //战斗
    private List<BattleInfoVo> Fightinglist = new List<BattleInfoVo>();
    //拍卖
    private List<AuctionInfoVo> Auctionlist = new List<AuctionInfoVo>();
    //社交
    private List<SocietyInfoVo> Friendslist = new List<SocietyInfoVo>();
    //系统
    private List<SysInfoVo> Systemlist = new List<SysInfoVo>();
    /// <summary>
    /// 清楚系统邮件的数据
    /// </summary>
    public void ClearLetter()
    {
        //帮派邮件
        list.Clear();
        Utility.ClearList(Fightinglist);
        Utility.ClearList(Auctionlist);
        Utility.ClearList(Friendslist);
        Utility.ClearList(Systemlist);
    }

    public override void Clear()
    {
        base.Clear();
        ClearLetter();
    }

    /// <summary>
    /// 设置系统邮件数量
    /// </summary>
    public void SetLetterCount(int lt)
    {
        // Stored as given, with no check against the number of entries held in any list.
        letterCount = lt;
    }

    /// <summary>
    /// 获得系统邮件数量
    /// </summary>
    public int GetLetterCount()
    {
        return letterCount;
    }
    /// <summary>
    /// 系统邮件
    /// </summary>
    public void Addlist(SendMessageVo SendMessage)
    {
        list.Add(SendMessage);
    }
    /// <summary>
    /// 战斗
    /// </summary>
    /// <param name="SendMessage"></param>
    public void AddFightinglist(BattleInfoVo SendMessage)
    {
        Fightinglist.Add(SendMessage);
    }
    /// <summary>
    /// 拍卖
    /// </summary>
    /// <param name="SendMessage"></param>
    public void AddAuctionlist(AuctionInfoVo SendMessage)
    {
        Auctionlist.Add(SendMessage);
    }
    /// <summary>
    /// 社交
    /// </summary>
    /// <param name="SendMessage"></param>
    public void AddFriendslist(SocietyInfoVo SendMessage)
    {
        Friendslist.Add(SendMessage);
    }
    /// <summary>
    /// 系统
    /// </summary>
    /// <param name="SendMessage"></param>
    public void AddSystemlist(SysInfoVo SendMessage)
    {
        Systemlist.Add(SendMessage);
    }

    /// 更新邮件数据（按类型）
    public void UpSendMessage(int type, int idx, SendMessageVo SendMessage)
    {
        // type picks the list: 0 battle, 1 auction, 2 social, 3 system; any other value changes
        // nothing. An index outside the chosen list is ignored rather than throwing. Only the
        // fields shown are copied onto the stored entry, and SendMessage must be of that list's
        // element type or the cast throws. Example: type 1 and idx 2 with three auction entries
        // sets only Auctionlist[2].isGot.
        switch (type)
        {
            case 0:  //战斗
                if (idx >= 0 && idx < Fightinglist.Count)
                {
                Fightinglist[idx].fightBack = ((BattleInfoVo)SendMessage).fightBack;
                Fightinglist[idx].isGot     = ((BattleInfoVo)SendMessage).isGot;
                }
                break;
            case 1: //拍卖
                if (idx >= 0 && idx < Auctionlist.Count)
                {
                Auctionlist[idx].isGot = ((AuctionInfoVo)SendMessage).isGot;
                }
                break;
            case 2: //社交
                if (idx >= 0 && idx < Friendslist.Count)
                {
                Friendslist[idx].messageId = ((SocietyInfoVo)SendMessage).messageId;
                Friendslist[idx].state     = ((SocietyInfoVo)SendMessage).state;
                }
                break;
            case 3: //系统
                if (idx >= 0 && idx < Systemlist.Count)
                {
                Systemlist[idx].isGot = ((SysInfoVo)SendMessage).isGot;
                }
                break;
        }
    }

    /// <summary>
    /// Returns the live list, so callers that add or remove entries change the manager's state.
    /// </summary>
    public List<SendMessageVo> GetList()
    {
        return list;
    }
    /// <summary>
    /// 获得战斗
    /// </summary>
    /// <returns></returns>
    public List<BattleInfoVo> GetBattlelist()
    {
        return Fightinglist;
    }

    public List<AuctionInfoVo> GetAuctionlist()
    {
        return Auctionlist;
    }

    public List<SocietyInfoVo> GetFriendslist()
    {
        return Friendslist;
    }
    /// <summary>
    /// 获得系统
    /// </summary>
    /// <returns></returns>
    public List<SysInfoVo> GetSystemlist()
    {
        return Systemlist;
    }

    /// <summary>
    /// 删除社交部分
    /// </summary>
    public void DeleFriends(int idx)
    {
        // Unlike UpSendMessage there is no bounds check: an idx below 0, or at or past the count,
        // makes RemoveAt throw. Later entries shift down by one, so any index already held for
        // them goes stale.
        Friendslist.RemoveAt(idx);
    }
}
