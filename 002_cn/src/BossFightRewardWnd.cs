/*
 * Shows a scrollable popup listing the boss drop rewards whose count is positive. The drop list is
 * taken from CombatBossMgr once, in InitEvent, and every build reads that same reference. Show
 * builds one prefab row per drop with icon, count, quality frame and name, adds an empty drag item
 * and repositions the table, then opens the panel and mask. Two flags prevent duplicate rows.
 * ClearBossPanelList, called from Close, Hide and Toggle, destroys the rows and resets both flags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossFightRewardWnd : PopWndBase
{
	UITable BossFightRewardTbl;
	GameObject BossFightRewardItem;
	int resid;
	int count;
	/// <summary>
	/// Guards ShowBossFightRewardPanel apart from isShow, so a direct call to it while rows exist
	/// does nothing.
	/// </summary>
	bool isBossFightRewardLoad=false;
	List<CombatBossVo> CombatBossdroplist;  
	UILabel BossFightRewardName;
	UILabel BossFightRewardNum;
	UISprite BossFightRewardImg;
	UILabel BossFightRewardBtnLbl;
	GameObject BossFightReward_mask;
	GameObject BossFightReward_panel;
	UISprite BossFightRewardFrame;
	public UIPanel BossFightRewardListPanel;
	bool isShow = false;

	public override void InitEvent()
	{
		BossFightRewardTbl = GameTools.GetComponent<UITable>("BossFightReward_Tbl_Reward",wndObject);
		GameTools.EventClick("BossFightReward_Btn_Close",wndObject,"OnCloseClick");
		BossFightRewardBtnLbl=GameTools.GetComponent<UILabel>("BossFightReward_Btn_Lbl",wndObject);
		BossFightReward_mask=GameTools.GetGameObject("BossFightReward_mask",wndObject);
		BossFightReward_panel=GameTools.GetGameObject("BossFightReward_Panel",wndObject);
		BossFightRewardListPanel=GameTools.GetComponent<UIPanel>("BossFightReward_ListPanel",wndObject);
		// Read once at init; neither Show nor the build method fetches the list again.
		CombatBossdroplist=Manager<CombatBossMgr>.GetIns().GetCombatBossdroplist();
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

	public override void Close()
	{
		base.delayClose();
		ClearBossPanelList();
		isShow = false;
	}

	public override void Show()
	{
		// Guards against building twice while already shown; Close, Hide and Toggle clear it
		// when the rows are cleared.
		if(isShow)
		{
			return;
		}
		isShow = true;
		// Rows are built before the panel is shown, so they already exist when it appears.
		ShowBossFightRewardPanel();
		Show(BossFightReward_panel,BossFightReward_mask);
	}
	public void ShowBossFightRewardPanel()
	{
		if(isBossFightRewardLoad)
		{
			return;
		}
		isBossFightRewardLoad=true;
		
		
		for(int i=0;i<CombatBossdroplist.Count;i++)
		{
			resid=CombatBossdroplist[i].CombatBossresid;
			count=CombatBossdroplist[i].CombatBosscount;
			// Drops with a count of zero or less get no row. Every row that is built is looked up
			// in prop data whatever its id, which the ten-rank window does not do.
			if(count>0)
			{
				BossFightRewardItem=NGUITools.AddChild(BossFightRewardTbl.gameObject,PrefabMgr.Instance().GetPrefab("BossFightReward_Item_Reward"));
				BossFightRewardName=GameTools.GetComponent<UILabel>("BossFightReward_Label_Name2",BossFightRewardItem);
				BossFightRewardNum=GameTools.GetComponent<UILabel>("BossFightReward_Label_Num2",BossFightRewardItem);
				BossFightRewardImg=GameTools.GetComponent<UISprite>("BossFightReward_Sprite_Img2",BossFightRewardItem);
				BossFightRewardFrame=GameTools.GetComponent<UISprite>("BossFightReward_Sprite_Frame2",BossFightRewardItem);
				GameTools.SetIconSprite(BossFightRewardImg,resid);
				BossFightRewardNum.text=count.ToString();
				IDictionary data=BaseData.GetInst().GetPropData(resid);
				int qulityId=int.Parse(data["quality"].ToString());
				GameTools.SetQualitySprite(BossFightRewardFrame,qulityId);
				BossFightRewardName.text=data["name"].ToString();
			}
		}
		// Added after all rows, so it ends the table. It is added even when no drop has a positive
		// count.
		GameTools.AddEmptyDragItem(BossFightRewardTbl,114,135);
		BossFightRewardTbl.Reposition();
	
	}
	public void ClearBossPanelList()
	{
		GameTools.DestroyChildren(BossFightRewardTbl.transform);
		isBossFightRewardLoad=false;
		// Resetting isShow here lets Hide and Toggle, which do not touch it directly, allow the
		// next Show to rebuild.
		isShow = false;
	}


}
