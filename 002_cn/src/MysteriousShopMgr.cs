/*
 * Keeps the mystery shop's item list and a refresh counter. UpdateMysteriousShop puts a new object
 * in place of the first item with the same resid and adds nothing when no item matches.
 */
using System.Collections.Generic;

public class MysteriousShopMgr : Manager<MysteriousShopMgr> {

    private List<MysteriousShopVo> mysteriousShopList = new List<MysteriousShopVo>();

    public void AddMysteriousShop(MysteriousShopVo mysteriousShop) {
        mysteriousShopList.Add(mysteriousShop);
    }

    public List<MysteriousShopVo> GetList() {
        return mysteriousShopList;
    }

    public void UpdateMysteriousShop(MysteriousShopVo mysteriousShop){
        for (int i = 0; i < mysteriousShopList.Count; i++ ) {
            if (mysteriousShopList[i].resid == mysteriousShop.resid) {
                mysteriousShopList[i] = mysteriousShop;
                break;
            }
        }

    }

    private int refreshTimes;

    public void SetRefreshTimes(int t) {
        this.refreshTimes = t;
    }

    public int GetRefreshTimes() {
        return this.refreshTimes ;
    }

    public override void Clear()
    {
        base.Clear();
        // Only the item list is emptied here, so refreshTimes keeps its value across Clear.
        mysteriousShopList.Clear();
    }
}
