/*
 * Drives the server picker: a box for the last chosen server and a table with one row per region
 * from RegionMgr. InitEvent caches the widgets and binds the box's button. Show displays the box
 * only when a saved choice is still a known region, then rebuilds the table. The box and every row
 * route clicks to OnChooseServerClick, each row carrying its RegionVo in a UIData component, and
 * status codes 0 to 3 select the status sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChooseServerWnd : PopWndBase
{
	private UITable chooseSeverTable;
	private UIAtlas loginAtlas;
	private GameObject chooseServerLastObj; //最近登录服务器盒子
	private UILabel chooseServerId;//最近登录服务器ID
	private UILabel chooseServerName;//最近登录服务器Name
	private UISprite chooseServerSprite;// 最近登录服务器状态图片
	public override void InitEvent()
	{
		chooseSeverTable = GameTools.GetComponent<UITable> ("ChooseServer_UITable", wndObject);
		chooseServerLastObj = GameTools.GetGameObject("ChooseServer_LastSelected",wndObject);
		chooseServerId = GameTools.GetComponent<UILabel>("ChooseServer_LastSelected_ID" , wndObject);
		chooseServerName = GameTools.GetComponent<UILabel>("ChooseServer_LastSelected_Label", wndObject);
		chooseServerSprite = GameTools.GetComponent<UISprite>("ChooseServer_LastSelected_Sprite" , wndObject);
		
		loginAtlas = PrefabMgr.Instance().GetAtlas("AtlasFirstLogin");
		GameTools.EventClick ("ChooseServer_LastSelected_Button", wndObject, "OnChooseServerClick");
	}
	
	public override void Show ()
	{
		Show (wndObject.transform.Find("GameObject").gameObject);
		// PlayerPrefs.GetInt returns 0 for a missing key, so 0 counts as no saved server; an id
		// that RegionMgr no longer holds also hides the box.
		if(PlayerPrefs.GetInt (LocalData.Instance ().ChooseSeverId) == 0 || !Manager<RegionMgr>.GetIns().IsContainArea(PlayerPrefs.GetInt (LocalData.Instance ().ChooseSeverId)))
		{
			NGUITools.SetActive(chooseServerLastObj,false);
		}else
		{
			NGUITools.SetActive(chooseServerLastObj,true);
			setLastSelectedServerInfo();
		}
		
		GetAreaList ();
	}
	
	public void ShowEnd()
	{	}
	
	private void setLastSelectedServerInfo() {
		// Runs only after Show has confirmed the saved id is a known region, so the lookup is
		// expected to find one.
		RegionVo regionVO = Manager<RegionMgr>.GetIns().GetRegionVoByRegionID(PlayerPrefs.GetInt(LocalData.Instance().ChooseSeverId));
		chooseServerName.text = regionVO.RegionName;
		chooseServerId.text = regionVO.AreaNum;
		var state = regionVO.RegionStatus;
		// Statuses outside 0 to 3 keep whatever sprite the box showed before.
		if(state == 0){
			GameTools.SetImage (chooseServerSprite ,"BXJG_AtlasLanded1" ,"deng_lu_93", 1f);
		}else if(state == 1){
			GameTools.SetImage(chooseServerSprite ,"BXJG_AtlasLanded1","deng_lu_77", 1f);
		}else if(state == 2){
			GameTools.SetImage(chooseServerSprite ,"BXJG_AtlasLanded1","deng_lu_81", 1f);
		}else if(state == 3){
			GameTools.SetImage(chooseServerSprite ,"BXJG_AtlasLanded1","deng_lu_89", 1f);
		}
	}

	
	public override void Close ()
	{
		base.Close();
	}
	
	public void GetAreaList()
	{
		List<RegionVo> regionlist = Manager<RegionMgr>.GetIns().GetRegionlist();
		// An empty or missing list returns before DestroyChildren, so rows from an earlier call
		// stay on screen.
		if(regionlist == null || regionlist.Count == 0)
			return;
		GameTools.DestroyChildren(chooseSeverTable.transform);
		for(int i = 0; i < regionlist.Count;i++)
		{
			GameObject child = NGUITools.AddChild(chooseSeverTable.gameObject, PrefabMgr.Instance().GetPrefab("ChooseServer_Item"));
			child.transform.localPosition = new Vector3(139,-35,-10);
			child.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
			UIData childUiData = (UIData)child.AddComponent("UIData");
			childUiData.Data = regionlist[i];
			// Rows share the box's handler; the RegionVo set just above is what ties each row to
			// its server.
			GameTools.EventClick("ChooseServer_Button",child,wndObject, "OnChooseServerClick");
			
			SetAreaListIcon(child);
		}
		// Lays out all rows once they have been added.
		chooseSeverTable.Reposition();
	}
	
	public void SetAreaListIcon(GameObject obj)
	{
		if (obj==null) {
			return;
		}
		UISprite bgSprite=GameTools.GetComponent<UISprite> ("ChooseServer_Background", obj);
		UILabel severnameLable=GameTools.GetComponent<UILabel> ("ChooseServer_Label", obj);
		UISprite icon=GameTools.GetComponent<UISprite> ("ChooseServer_Sprite", obj);
		UILabel serverIDLable=GameTools.GetComponent<UILabel> ("ChooseServer_ID", obj);
		UIData dataTemp=(UIData)obj.GetComponent("UIData");
		RegionVo tempData=(RegionVo)dataTemp.Data;
		serverIDLable.text = tempData.AreaNum;
		severnameLable.text = tempData.RegionName.ToString();
		if (tempData.RegionStatus==0) {
			GameTools.SetImage (bgSprite, "BXJG_AtlasLanded1", "deng_lu_71", 1f);
		}else {
			GameTools.SetImage (bgSprite, "BXJG_AtlasLanded1", "deng_lu_71", 1f);
		}
		// Same status-to-sprite mapping as setLastSelectedServerInfo; other statuses keep the
		// prefab's icon.
		if (tempData.RegionStatus==0) {
			GameTools.SetImage (icon, "BXJG_AtlasLanded1", "deng_lu_93", 1f);
		}else if (tempData.RegionStatus==1) {
			GameTools.SetImage (icon, "BXJG_AtlasLanded1", "deng_lu_77", 1f);
		}else if (tempData.RegionStatus==2) {
			GameTools.SetImage (icon, "BXJG_AtlasLanded1", "deng_lu_81", 1f);
		}else if (tempData.RegionStatus==3) {
			GameTools.SetImage (icon, "BXJG_AtlasLanded1", "deng_lu_89", 1f);
		}
	}
}
