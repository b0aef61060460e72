/*
 * Fills a popup with one reward row per boss-fight entry and a heading that names the rank. Show
 * opens the panel and mask, then calls ShowBossFightRewardTenPanel. That method reads the
 * displayed entries and the rank from CombatBossMgr, instantiates a prefab row under the table for
 * each entry, and repositions the table. A load flag stops a second build while rows exist. Close,
 * Hide and Toggle all call ClearBossPanelList, which destroys the rows and lowers the flag, so the
 * next Show rebuilds from the manager's current data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossFightRewardTenWnd : PopWndBase
{
	UITable BossFightRewardTenTbl;
	GameObject BossFightRewardTenItem;
	int resid;
	int count;
	UILabel BossFightRewardTenName;
	UILabel BossFightRewardTenNum;
	UISprite BossFightRewardTenImg;
	/// <summary>
	/// True while the table holds rows built by ShowBossFightRewardTenPanel; cleared again by
	/// ClearBossPanelList.
	/// </summary>
	bool isBossFightRewardTenLoad=false;
	UILabel bossFightRewardLabel;
	UISprite bossFightRewardTenFrame;
	public UIPanel bossfightTenListPanel;
	int rank;

	public override void InitEvent()
	{
		BossFightRewardTenTbl = GameTools.GetComponent<UITable>("BossFightRewardTen_Tbl_Reward",wndObject);
		GameTools.EventClick("BossFightRewardTen_Image Button_close",wndObject,"OnCloseClick");
		bossFightRewardLabel=GameTools.GetComponent<UILabel>("BossFightRewardTen_Label_TenReward",wndObject);
		bossfightTenListPanel=GameTools.GetComponent<UIPanel>("BossFightRewardTen_ListPanel",wndObject);
	}
	public override void Close()
	{
		// delayClose is used here rather than base.Close; the rows are destroyed right away either
		// way.
		base.delayClose();
		ClearBossPanelList();
	}
	public override void Hide()
	{
		base.Hide();
		ClearBossPanelList();
	}
	public override void Toggle()
	{
		base.Toggle();
		ClearBossPanelList();
	}
	public override void Show()
	{
		Show(GameTools.GetGameObject("bossfightreward_panel",wndObject),GameTools.GetGameObject("bossfightreward_mask",wndObject));
		ShowBossFightRewardTenPanel();
	}
	public void ShowBossFightRewardTenPanel()
	{
		// Without this check, a repeated Show with no clear in between would add a second copy of
		// every row.
		if(isBossFightRewardTenLoad)
		{
			return;
		}
		isBossFightRewardTenLoad=true;
		List<CombatBossVo> CombatBossdroplist;  
		CombatBossdroplist=Manager<CombatBossMgr>.GetIns().GetShowCombatBoss();
		rank=Manager<CombatBossMgr>.GetIns().rank;
		for(int i=0;i<CombatBossdroplist.Count;i++)
		{
			resid=CombatBossdroplist[i].resid;
			count=CombatBossdroplist[i].Dropcount;
			BossFightRewardTenItem=NGUITools.AddChild(BossFightRewardTenTbl.gameObject,PrefabMgr.Instance().GetPrefab("BossFightRewardTen_Item_Reward"));
			BossFightRewardTenName=GameTools.GetComponent<UILabel>("BossFightRewardTen_Item_RewardName",BossFightRewardTenItem);
			BossFightRewardTenNum=GameTools.GetComponent<UILabel>("BossFightRewardTen_Item_RewardNum",BossFightRewardTenItem);
			BossFightRewardTenImg=GameTools.GetComponent<UISprite>("BossFightRewardTen_Item_RewardImg",BossFightRewardTenItem);
			bossFightRewardTenFrame=GameTools.GetComponent<UISprite>("BossFightRewardTen_Item_RewardFrame",BossFightRewardTenItem);
			GameTools.SetIconSprite(BossFightRewardTenImg,resid);
			BossFightRewardTenNum.text=count.ToString();
			// Only ids above 70000 are looked up in prop data. For smaller ids the row keeps the
			// prefab's default name text and frame, with only the icon and count set.
			if(resid>70000)
			{
				IDictionary data=BaseData.GetInst().GetPropData(resid);
				int qulityId=int.Parse(data["quality"].ToString());
				GameTools.SetQualitySprite(bossFightRewardTenFrame,qulityId);
				BossFightRewardTenName.text=data["name"].ToString();
			}
			// This runs once per entry with the same rank, so the heading is set only when the
			// list has at least one entry.
			SetTopTenAtals(rank);
		}
		BossFightRewardTenTbl.Reposition();
	}
	public void ClearBossPanelList()
	{
		GameTools.DestroyChildren(BossFightRewardTenTbl.transform);
		isBossFightRewardTenLoad=false;
	}

	public void SetTopTenAtals(int rank)
	{
		string rankTxt = string.Empty;
		// Ranks 1 to 10 each map to a single numeral character, and rank 3 gives 前三击破. Any other
		// rank leaves rankTxt empty, so the heading shows the format with nothing inserted.
		switch(rank)
		{
		case 1:
			rankTxt = "一";
			break;
		case 2:
			rankTxt = "二";
			break;
		case 3:
			rankTxt = "三";
			break;
		case 4:
			rankTxt = "四";
			break;
		case 5:
			rankTxt = "五";
			break;
		case 6:
			rankTxt = "六";
			break;
		case 7:
			rankTxt = "七";
			break;
		case 8:
			rankTxt = "八";
			break;
		case 9:
			rankTxt = "九";
			break;
		case 10:
			rankTxt = "十";
			break;
		default :
			break;
		}
		bossFightRewardLabel.text = string.Format("前{0}击破",rankTxt);
	}
}
