/*
 * Fills the update-notes window. On Show it loads the notes from an asset bundle and writes a
 * version header plus each note into a label. It then resizes the scroll item's collider and
 * repositions the table. A downloaded bundle is used if its file exists; otherwise the built-in
 * one is loaded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Collections;
using UnityEngine;

public class UpdateInfoEvent : BaseEvent
{
	UILabel textList;
	
	public override void Show ()
	{
		base.Show();
		textList = GameTools.GetComponent<UILabel>("UpdateInfo_content",base.gameObject);
		StartCoroutine (ReadUpdateInfo());
		// Panel clipping is reset 0.4 s after showing.
		base.Invoke("resetPanelClip",0.4f);
	}

	void onCloseBtn()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_UpdateInfoWnd);
	}

	void resetPanelClip()
	{
		UIPanel panel = GameTools.GetComponent<UIPanel>("UpdateInfo_content_Panel",this.gameObject);
		GameTools.ResetPanelClip_Origin(panel,true);
	}
	
	private IEnumerator ReadUpdateInfo()
	{
		string version = LoadConfigData.GetInst().GetPath("version");
		// A missing or empty version shows as "1.0", and one without a dot gets ".0", so "2"
		// becomes "2.0".
		if(version == null || version == string.Empty){
			version = "1.0";
		}
		else if(!version.Contains("."))
		{
			version += ".0";
		}

		StringBuilder sb = new StringBuilder();
		// [FFFFFF] is an NGUI colour tag that makes the following text white.
		sb.Append("[FFFFFF]当前版本V"+version);
		sb.Append(Environment.NewLine);
		sb.Append(Environment.NewLine);
		
		string url = Utility.GetExterPath() + "AssetUpdate/UpdateInfoData.assetbundle";
		string path_Base = Utility.GetDir(url);
		
		if (!File.Exists(path_Base))//装载内部资源
		{
			url = Utility.GetInterPath() + "BaseData/UpdateInfoData.assetbundle";
		}
		UnityEngine.WWW loader = new UnityEngine.WWW(url);
		loader.threadPriority = ThreadPriority.Low;
		yield return loader;
		
		DataStore configData = (DataStore)loader.assetBundle.Load("UpdateInfoData",typeof(DataStore));
		string tbjson = configData.GetArray()[0].ToString();
		// Single quotes become double quotes so MiniJSON can parse the stored text.
		tbjson = tbjson.Replace("'", "\"");
		IDictionary newdata = (IDictionary)MiniJSON.Json.Deserialize(tbjson);;
		IList jd = (IList)newdata["UpdateInfo"];
		
		// Entry 0 fills the time label. The notes start at entry 1, each written as type then
		// content, followed by a blank line.
		IDictionary time = (IDictionary)jd[0];
		GameTools.GetComponent<UILabel>("UpdateInfo_time",this.gameObject).text = time["content"].ToString();
		for(int i = 1; i < jd.Count; ++i){
			IDictionary info = (IDictionary)jd[i];
			string conent = info["type"].ToString() + info["content"].ToString();
			sb.Append(conent);
			sb.Append(Environment.NewLine);
			sb.Append(Environment.NewLine);
		}
		textList.text = sb.ToString();
		 
		// The bundle is unloaded only after its text has been copied into the labels.
		loader.assetBundle.Unload(true);

		GameObject item = GameTools.GetGameObject("UpdateInfo_content_item",this.gameObject);
		// The collider takes the label's line width and its scaled height, so dragging covers the
		// whole text.
		item.GetComponent<BoxCollider>().size = new UnityEngine.Vector3(textList.lineWidth,textList.relativeSize.y*textList.transform.localScale.y,1);

		UITable table = GameTools.GetComponent<UITable>("UpdateInfo_Tbl_no",this.gameObject);
		table.Reposition();
		
	}
	
}
