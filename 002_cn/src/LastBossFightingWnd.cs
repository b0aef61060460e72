/*
 * Shows the result of the most recent boss battle in a popup: a headline message, either the
 * killing player's entry or a no-kill icon, and a table of participant rows with name, level,
 * totalHp value and box reward. InitEvent caches the widgets. ShowLastBossFightPanel then fills
 * them from CombatBossMgr and BaseData, and it runs at most once until ClearLastBossFightList
 * destroys the rows and resets isLastBossFightLoaded. The fields boxid and zhenrongBtn are shared
 * between the first-kill section and every row. SetLastBossClippingPanel prepares the scrolling
 * panel once, and Close shows the training window's player object again before the delayed close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LastBossFightingWnd : PopWndBase
{
    /// <summary>
    /// Guard for ShowLastBossFightPanel: it is set on entry and cleared only by
    /// ClearLastBossFightList, so rows are not added twice.
    /// </summary>
    private bool isLastBossFightLoaded = false;
    private UITable playerHuntBossInfo;
    private UILabel endHitBossPlayer;
    private UILabel endHitBossPlayerlv;
    private UILabel endHitBossBlood;
    private UILabel endHitBossPlayerReward;
    private UIImageButton endHitBossPlayerBtn;
    private GameObject endHitBossObj;
    private GameObject endHitBossSprite;
    private GameObject notHitBossObj;
    private GameObject notHitBossSprite;
    private UIAtlas bossAtlas;
    private UIAtlas bossFightRankAtlas;
    private GameObject EndHitBossPlayerItem;
    private UILabel endHitBox;
    private UILabel resultTips;
    private GameObject topTips;
    /// <summary>
    /// Holds the first-kill box id, then is overwritten by each row built in
    /// ShowLastBossFightPanel. After a build that adds rows, it holds the last row's value.
    /// </summary>
    private int boxid;
    private GameObject zhenrongBtn;
    private UILabel endHitBossLine;
    /// <summary>
    /// Makes SetLastBossClippingPanel run its setup only once; nothing in this class resets it.
    /// </summary>
    private bool isLastBossClipping = false;

    /// <summary>
    /// Found by the same object name as HuntInfoPanel, so the two refer to the same object and its
    /// UIPanel component.
    /// </summary>
    public GameObject lastBossHuntIfoObj;
    public UIPanel HuntInfoPanel;


    public override void InitEvent()
    {

        playerHuntBossInfo = GameTools.GetComponent<UITable>("BossLastFighting_Tbl_HuntInfo", wndObject);
        endHitBossPlayer = GameTools.GetComponent<UILabel>("BossLastFighting_Label_EndPlayerName", wndObject);
        endHitBossPlayerlv = GameTools.GetComponent<UILabel>("BossLastFighting_Label_EndPlayerLv", wndObject);
        endHitBossBlood = GameTools.GetComponent<UILabel>("BossLastFighting_Label_EndPlayerHunt", wndObject);
        endHitBossPlayerReward = GameTools.GetComponent<UILabel>("BossLastFighting_Label_EndReward2", wndObject);
        endHitBossLine = GameTools.GetComponent<UILabel>("BossLastFightingEnd_Label_EndLine", wndObject);

        endHitBossObj = GameTools.GetGameObject("BossLastFighting_obj_endHitBoss", wndObject);
        endHitBossSprite = GameTools.GetGameObject("BossLastFighting_Sprite_EndIcon", wndObject);
        notHitBossObj = GameTools.GetGameObject("BossLastFighting_obj_NotHitBossIcon", wndObject);
        notHitBossSprite = GameTools.GetGameObject("BossLastFighting_Sprite_NotHitBossIcon", wndObject);
        EndHitBossPlayerItem = GameTools.GetGameObject("BossLastFighting_Item_EndHitBossPlayerItem", wndObject);
        endHitBox = GameTools.GetComponent<UILabel>("BossLastFightingEnd_Label_EndBox", wndObject);

        resultTips = GameTools.GetComponent<UILabel>("LastBossFight_Label_Success", wndObject);
        topTips = GameTools.GetGameObject("TopTips", wndObject);
        lastBossHuntIfoObj = GameTools.GetGameObject("BossLastFighting_obj_HuntInfoPanel", wndObject);
        HuntInfoPanel = GameTools.GetComponent<UIPanel>("BossLastFighting_obj_HuntInfoPanel", wndObject);
        

        bossAtlas = PrefabMgr.Instance().GetAtlas("AtlasBoss");
        bossFightRankAtlas = PrefabMgr.Instance().GetAtlas("AtlasBossFightRank");

        GameTools.EventClick("LastBossFightingCloseBtn", wndObject, "OnClickClose");
    }
    public override void Show()
    {

        Show(GameTools.GetGameObject("lastboss_fighting_panel", wndObject), GameTools.GetGameObject("lastboss_fighting_mask", wndObject));

    }

    public override void Close()
    {
        // If the training window exists, it is told to show its player object again; delayClose
        // runs in either case.
        TrainingWnd trainingWnd = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
        if (trainingWnd != null)
        {
            trainingWnd.setPlayerObject(true);
        }
        
        delayClose();

    }


    public void ShowLastBossFightPanel()
    {
        if (isLastBossFightLoaded == true)
        {
            return;
        }
        isLastBossFightLoaded = true;

		// With no battle entries, the headline becomes the battle-over tip. The method still
		// continues, and the boss-specific headline below replaces this tip whenever
		// lastBattleBossID is non-zero.
		if( Manager<CombatBossMgr>.GetIns().GetList() == null ||  Manager<CombatBossMgr>.GetIns().GetList().Count == 0 )
		{
			resultTips.text = BaseData.GetInst().GetTips((int)GameTip.BOSS_FIGHT_OVER1);
		}

        int templateId = Manager<CombatBossMgr>.GetIns().lastBattleBossID;
        // With no boss id there is nothing to show. isLastBossFightLoaded is already true here, so
        // later calls also return at once until ClearLastBossFightList runs.
        if (templateId == 0)
        {
            return;
        }
        // The boss template data supplies the Level and name used in both headline variants.
        IDictionary BossData = BaseData.GetInst().GetMixData(templateId);


        //可以击杀BOSS
        CombatBossVo bossVo = Manager<CombatBossMgr>.GetIns().GetFirstKill();
        // A first kill exists. Its box id is stored on the item's UIData, the kill icons replace
        // the no-kill icons, and the killer's name, level (orange) and totalHp (green) are filled
        // in.
        if (bossVo != null)
        {
            boxid = bossVo.boxId;
            UIData uiData = (UIData)EndHitBossPlayerItem.AddComponent("UIData");
            uiData.Data = boxid;
            NGUITools.SetActive(EndHitBossPlayerItem, true);

            // The headline is the level plus 级, then the boss name in magenta, then white text.
            // For example, Level 30 gives "30级" followed by the coloured name.
            resultTips.text = BossData["Level"].ToString() + "级" + GameTools.EncodeColor(new Color32(255, 0, 255, 255)) + BossData["name"] + GameTools.EncodeColor(new Color32(255, 255, 255, 255)) + "挑战成功,前十奖励需在" + GameTools.EncodeColor(new Color32(255, 0, 255, 255)) + "虫洞中领取。";

            NGUITools.SetActive(notHitBossObj, false);
            NGUITools.SetActive(notHitBossSprite, false);
            NGUITools.SetActive(endHitBossObj, true);
            NGUITools.SetActive(endHitBossSprite, true);

            endHitBossPlayer.text = bossVo.name;
            endHitBossPlayerlv.text = GameTools.EncodeColor(new Color32(255, 160, 0, 255)) + bossVo.level + "级";
            endHitBossBlood.text = GameTools.EncodeColor(new Color32(0, 255, 0, 255)) + GameTools.FormatDigitText(bossVo.totalHp);
            IDictionary boxData = BaseData.GetInst().GetMixData(boxid);
            // The box description comes from the mixed data keyed by the box id and is shown in
            // magenta, with a magenta underscore line beneath it.
            endHitBox.text = GameTools.EncodeColor(new Color32(255, 0, 255, 255)) + boxData["des"];
            endHitBossLine.text = GameTools.EncodeColor(new Color32(255, 0, 255, 255)) + "_";
            // Clicks on the box label go to OnClickEndHitBossBox; the box id is available on the
            // item's UIData set above.
            GameTools.EventClick("BossLastFightingEnd_Label_EndBox", wndObject, "OnClickEndHitBossBox");


        }
        else
        {
            //不可击杀BOSS
            resultTips.text = BossData["Level"].ToString() + "级" + GameTools.EncodeColor(new Color32(255, 0, 255, 255)) + BossData["name"] + GameTools.EncodeColor(new Color32(255, 255, 255, 255)) + "挑战失败,前十奖励需在" + GameTools.EncodeColor(new Color32(255, 0, 255, 255)) + "虫洞中领取。";
			// The item and the no-kill icons are shown only when there are battle entries;
			// otherwise the item keeps its current state.
			if( Manager<CombatBossMgr>.GetIns().GetList() != null && Manager<CombatBossMgr>.GetIns().GetList().Count != 0 )
			{
	            NGUITools.SetActive(EndHitBossPlayerItem, true);
	            NGUITools.SetActive(endHitBossObj, false);
	            NGUITools.SetActive(endHitBossSprite, false);
	            NGUITools.SetActive(notHitBossObj, true);
	            NGUITools.SetActive(notHitBossSprite, true);
			}
        }


        List<CombatBossVo> bossList = Manager<CombatBossMgr>.GetIns().GetList();

        // The rows come from DownList applied to the full list. When DownList returns nothing, the
        // top tips are hidden.
        List<CombatBossVo> downList = Manager<CombatBossMgr>.GetIns().DownList(bossList);

        //保存显示的BOSS挑战列表
        List<CombatBossVo> showList = new List<CombatBossVo>();

        if (downList.Count == 0)
        {
            NGUITools.SetActive(topTips, false);
        }
        for (int i = 0; i < downList.Count; i++)
        {
            // The break fires only when i exceeds 10, so at most indices 0 to 10 (eleven entries)
            // are examined, and only those with dead equal to 0 are kept. For example, 15 entries
            // with two dead among the first eleven give 9 rows.
            if (i > 10)
            {
                break;
            }
            if (downList[i].dead == 0)
            {
                showList.Add(downList[i]);
            }
        }
        for (int i = 0; i < showList.Count; i++)
        {
            // Each row is a new child of the table. Its UIData holds the CombatBossVo, which
            // GetOtherSideLineUpIndexByData matches to find the row's index.
            GameObject item = NGUITools.AddChild(playerHuntBossInfo.gameObject, PrefabMgr.Instance().GetPrefab("LastBossFighting_Item_HuntInfoItem"));
            UIData uidata = (UIData)item.AddComponent("UIData");
            uidata.Data = showList[i]; 
            UILabel huntedBossPlayer = GameTools.GetComponent<UILabel>("BossLastFighting_Label_PlayerName", item);
            UILabel huntedBossPlayerLv = GameTools.GetComponent<UILabel>("BossLastFighting_Label_PlayerLv", item);
            UILabel huntedBossBlood = GameTools.GetComponent<UILabel>("BossLastFighting_Label_PlayerHunt", item);
            UILabel huntedBossAward = GameTools.GetComponent<UILabel>("BossLastFighting_Label_Reward", item);
            UILabel huntedBossRank = GameTools.GetComponent<UILabel>("BossLastFighting_Sprite_Ranking", item);
            UILabel huntedBox1 = GameTools.GetComponent<UILabel>("BossLastFighting_Label_Box", item);
            UILabel huntedBox2 = GameTools.GetComponent<UILabel>("BossLastFighting_Label_Box", item);
            UILabel huntedBox3 = GameTools.GetComponent<UILabel>("BossLastFighting_Label_RewardLine", item);
            // zhenrongBtn is overwritten for each row, so the field ends up holding the last row's
            // button.
            zhenrongBtn = GameTools.GetGameObject("BossLastFighting_Btn_ZhenRong", item);
            huntedBossPlayer.text = showList[i].name;
            huntedBossPlayerLv.text = showList[i].level + "级";
            huntedBossBlood.text = GameTools.FormatDigitText(showList[i].totalHp);
            boxid = showList[i].boxId;
            // The lineup button is hidden on the row whose name equals the local player's name.
            if (showList[i].name.Equals(PlayerInfo.GetIns().name))
            {
                NGUITools.SetActive(zhenrongBtn, false);
            }
            // Box text, underline and rank are set only for rows with a non-zero box id. The rank
            // is the position in showList, so the first shown row gets "1" even if earlier entries
            // were skipped as dead.
            if (boxid != 0)
            {
                IDictionary boxData = BaseData.GetInst().GetMixData(boxid);
                huntedBox2.text = boxData["des"].ToString();
                huntedBox3.text = "_";
                huntedBossRank.text = (i + 1).ToString();
            }
            // Both the lineup button and the box label of each row send their clicks to handlers
            // on this window.
            GameTools.EventClick("BossLastFighting_Btn_ZhenRong", item, wndObject, "OnClickZhenrong");
            GameTools.EventClick("BossLastFighting_Label_Box", item, wndObject, "OnClickHitBossBox");

        }

        // Lays out the rows just added to the table.
        playerHuntBossInfo.Reposition();

    }

    public void SetLastBossClippingPanel()
    {
        if (!isLastBossClipping)
        {
            isLastBossClipping = true;
            // Resets the clip of the hunt-info panel and shows it, then removes any UIPanel on the
            // table itself. The rows are then drawn by the nearest parent UIPanel.
            GameTools.ResetPanelClip(lastBossHuntIfoObj.GetComponent<UIPanel>(), true);
            NGUITools.SetActive(lastBossHuntIfoObj, true);

            if (playerHuntBossInfo.GetComponent<UIPanel>() != null)
            {
                NGUITools.Destroy(playerHuntBossInfo.GetComponent<UIPanel>());
            } 
        }

    }


    /// <summary>
    /// Returns the child index whose UIData equals data, or -1. The search starts at index 0, so
    /// every child can be matched.
    /// </summary>
    public int GetOtherSideLineUpIndexByData(System.Object data)
    {
        for (int i = 0; i < playerHuntBossInfo.transform.childCount; i++)
        {
            // Matches with Equals on the stored data. Rows built by ShowLastBossFightPanel hold
            // CombatBossVo objects, so data is compared against those.
            if (playerHuntBossInfo.transform.GetChild(i).GetComponent<UIData>().Data.Equals(data))
            {
                return i;
            }
        }
        return -1;
    }

    public void ClearLastBossFightList()
    {
        // Destroys every row and clears the guard, so the next ShowLastBossFightPanel call
        // rebuilds the table.
        GameTools.DestroyChildren(playerHuntBossInfo.transform);
        isLastBossFightLoaded = false;
    }

}
