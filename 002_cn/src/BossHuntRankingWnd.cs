/*
 * Lists the players who dealt the most damage to the boss in a popup table. Show opens the panel
 * and mask and calls ShowBossHuntRankPanel. That method takes the top-ten list from CombatBossMgr,
 * passes it through DownLists, and adds one prefab row per element of the result. Each row shows a
 * rank number and a color-coded name, level and total damage.
 */
using UnityEngine;
using System.Collections.Generic;
public class BossHuntRankingWnd : PopWndBase
{
    UILabel RankingNum;
    UILabel RankingLv;
    UILabel RankingName;
    UILabel RankingHuntBlood;
    UITable BossHuntRankingTbl;
    List<CombatBossVo> top10PlayerList;
    List<CombatBossVo> top10PlayerDownList;
    /// <summary>
    /// Set on the first build, and nothing in this class resets it. Later Show calls therefore
    /// reopen the window with the rows already built, without rebuilding them.
    /// </summary>
    bool isTenPlayerUpdate = false;

    public override void InitEvent()
    {
        base.InitEvent();
        GameTools.EventClick("BossHuntRanking_Btn_Close", wndObject, "OnCloseClick");
        BossHuntRankingTbl = GameTools.GetComponent<UITable>("BossHuntRanking_Tbl", wndObject);
    }

    public override void Show()
    {
        Show(GameTools.GetGameObject("BossHuntRanking_panel",wndObject),GameTools.GetGameObject("BossHuntRanking_mask",wndObject));
        ShowBossHuntRankPanel();
    }

    public override void Close()
    {
        base.delayClose();
    }

    public void ShowBossHuntRankPanel()
    {
        if(isTenPlayerUpdate)
        {
            return;
        }
        isTenPlayerUpdate = true;
        top10PlayerList = Manager<CombatBossMgr>.GetIns().Gettop10Statuslist();
        // The loop count comes from this list, while each row's text is read from top10PlayerList
        // at the same index.
        top10PlayerDownList = Manager<CombatBossMgr>.GetIns().DownLists(top10PlayerList);
        for (int i = 0; i < top10PlayerDownList.Count; i++)
         {
             GameObject Item = NGUITools.AddChild(BossHuntRankingTbl.gameObject, PrefabMgr.Instance().GetPrefab("BossHuntRanking_Item_Tbl"));
             RankingNum = GameTools.GetComponent<UILabel>("BossHuntRanking_Label_RankingNum", Item);
             RankingLv = GameTools.GetComponent<UILabel>("BossHuntRanking_Label_RankingLv", Item);
             RankingName = GameTools.GetComponent<UILabel>("BossHuntRanking_Label_RankingName", Item);
             RankingHuntBlood = GameTools.GetComponent<UILabel>("BossHuntRanking_Label_RankingHuntBlood", Item);
             // Ranks are 1-based, so index 0 is shown as 第1名:.
             RankingNum.text = "第" + (i + 1) + "名:";
             // Each field gets its own color from the Color32 values: magenta for the name, orange
             // for the level and green for the formatted total damage.
             RankingName.text = GameTools.EncodeColor(new Color32(255, 0, 255, 255)) + top10PlayerList[i].name;
             RankingLv.text = GameTools.EncodeColor(new Color32(255, 160, 0, 255)) + top10PlayerList[i].level.ToString() + "级";
             RankingHuntBlood.text = GameTools.EncodeColor(new Color32(0, 255, 0, 255)) + GameTools.FormatDigitText(top10PlayerList[i].totalHp);
         }
        BossHuntRankingTbl.Reposition();
    }
}
