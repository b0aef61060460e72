/*
 * Drives a chat window with two tabs: a chat feed and an announcement feed. InitEvent caches
 * widgets and binds click handlers by name. Show hides the panel and sets the free-chat hint, and
 * Close slides the panel out before a delayed close. ShowChattingPanel and ShowGongGaoPanel pull
 * lists from ChatMgr and NoticeInfoMgr, add one prefab row per entry with the entry stored in a
 * UIData component, and format each row's label. They sum the labels' line counts into nTextLines
 * or nGongGaoLines, which shifts the table upward once the text passes a threshold.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChattingWnd:BaseWnd
{
	public GameObject chatting_panel;
	public UILabel laBaLabel;
	private UITable chatTable;
	private UITable GongGaoTable;
	/// <summary>
	/// Refreshed from ChatMgr on every ShowChattingPanel call; each row keeps its own ChatVo in
	/// UIData, so this list is only read while building.
	/// </summary>
	private List<ChatVo> chatList;
	private List<NoticeInfoVo> GongGaoList;
	
	private UILabel ChattingIcon;
	public UISprite laBaImg;
	
	public UIPanel ChatPanelCut;
	public UIPanel GongGaoPanelCut;
	
	public GameObject GongGaoPanel;
	public GameObject Chatpanel;
	
	/// <summary>
	/// Running sum of chat label heights in lines, reset at the start of ShowChattingPanel and
	/// added to by SetChatContentInfo; it sets the chat table's vertical offset.
	/// </summary>
	private int nTextLines;
	/// <summary>
	/// Same role as nTextLines for the announcement tab, reset in ShowGongGaoPanel and added to by
	/// SetGongGaoContentInfo.
	/// </summary>
	private int nGongGaoLines;
	
	public GameObject BtnChatNormal;
	public GameObject BtnChatActive;
	public GameObject BtnGongGaoNormal;
	public GameObject BtnGongGaoActive;
	
	public GameObject chatting_btn_adpat; //发言按钮父对象
	public GameObject chatting_laba_adpat; //喇叭字符串父对象
	public UILabel CTNameDialog_input_lb;
	public override void InitEvent()
	{
		// Handlers are given by name on wndObject, so a renamed handler must be renamed here too.
		GameTools.EventClick ("chatting_NameDialog_input_lb", wndObject, "OnSpeakBtnOnclick");
		GameTools.EventClick ("Chatting_Btn_LaBa", wndObject, "OnChattingBtnOnclick");
		
		
		
		laBaLabel = GameTools.GetComponent<UILabel> ("Chatting_Label_LaBaNum", wndObject);
		
		chatTable = GameTools.GetComponent<UITable> ("Chatting_Tbl_Table", wndObject);
		
		
		GongGaoTable = GameTools.GetComponent<UITable> ("GongGao_Tbl_Table", wndObject);
		
		laBaImg = GameTools.GetComponent<UISprite> ("Chatting_Sprite_LaBaImg", wndObject);
		ChatPanelCut = GameTools.GetComponent<UIPanel> ("chatList", wndObject);
		GongGaoPanelCut = GameTools.GetComponent<UIPanel> ("GongGaoList", wndObject);
		
		GongGaoPanel = GameTools.GetGameObject ("GongGaopanel", wndObject);
		Chatpanel = GameTools.GetGameObject ("Chatpanel", wndObject);
		
		
		
		BtnChatNormal = GameTools.GetGameObject ("chat_liaotian_button", wndObject);
		BtnGongGaoNormal = GameTools.GetGameObject ("chat_gonggao_button", wndObject);
		
		BtnChatActive = GameTools.GetGameObject ("chat_liaotian_button_big", wndObject);
		BtnGongGaoActive = GameTools.GetGameObject ("chat_gonggao_button_big", wndObject);
		
		// Same object as the speak button bound above; setAdaptLaBa toggles it together with
		// chatting_laba_adpat.
		chatting_btn_adpat = GameTools.GetGameObject("chatting_NameDialog_input_lb" ,wndObject);
		chatting_laba_adpat = GameTools.GetGameObject("Chatting_Obj" ,wndObject);
		CTNameDialog_input_lb = GameTools.GetComponent<UILabel>("CTNameDialog_input_lb", wndObject);
		
		GameTools.EventClick ("chat_liaotian_button", wndObject, "OnOpenChatBtnClick");
		GameTools.EventClick ("chat_gonggao_button", wndObject, "OnOpenGongGaoBtnClick");
		
		// This button shares its handler with every announcement row, which SetGongGaoContentInfo
		// binds one by one.
		GameTools.EventClick ("GongGao_Item_Contents_Btn", wndObject, "GongGaoItemBtnClick");
		
	}
	
	
	public override void Show ()
	{
		base.Show ();
		// chatting_panel is looked up on each Show and starts hidden; Close tweens this same
		// object, so Close relies on Show having run first.
		chatting_panel=GameTools.GetGameObject("Chatting_panel",wndObject);
		chatting_panel.SetActive(false);
		// With free chats left, the hint uses tip 201509 filled with the remaining count, e.g. 3
		// free chats passes "3"; at zero or below it uses tip 201510 with no argument.
		if(PlayerInfo.GetIns().chatFreeTimes > 0)
		{
			CTNameDialog_input_lb.text = BaseData.GetInst().GetTips(201509,PlayerInfo.GetIns().chatFreeTimes.ToString());
		}
		else
		{
			CTNameDialog_input_lb.text = BaseData.GetInst().GetTips(201510);
		}
	}
	
	public override void ShowCompleted()
	{
		base.ShowCompleted ();
		GameTools.GetPlayerInfoNotGongGao();
	}
	
	public override void Close ()
	{
		// Moves the panel to y = -2 over 0.5 s with cubic ease-in and plays a sound, then hands
		// off to delayClose.
		iTween.MoveTo (chatting_panel, iTween.Hash ("y", -2f, "time", 0.5f, "easetype", "easeInCubic"));
		Music.getInit().PlaySound("FaerieHide");
		base.delayClose();
	}
	public void ShowChattingPanel()
	{
		SetLaBaNum ();
		nTextLines = 0;
		chatList = Manager<ChatMgr>.GetIns ().GetList ();
		Debug.Log (chatList.Count);
		if (chatTable!=null&&chatList!=null&&chatList.Count!=0)
		{
			// Rows are appended to any rows already in chatTable; ClearChatPanelList must run
			// first or earlier rows remain.
			for (int i=0; i<chatList.Count; i++)
			{
				GameObject child = NGUITools.AddChild (chatTable.gameObject, PrefabMgr.Instance ().GetPrefab ("Chatting_Item"));
				UIData childUiData = (UIData)child.AddComponent ("UIData");
				childUiData.Data = chatList [i];
				SetChatContentInfo (child);
			}
			// Under 20 lines the table keeps its base position; past that it moves up 29.3 units
			// per extra line, e.g. 25 lines gives y = -216 + (25 - 19) * 29.3 = -40.2.
			if(nTextLines < 20)
			{
				chatTable.transform.localPosition = new Vector3 (-278, -216, 0);
			}
			else
			{
				chatTable.transform.localPosition = new Vector3 (-278, -216 + (nTextLines - 19) * 29.3f, 0);
			}
			chatTable.Reposition ();
		}
	}
	
	/// <summary>
	/// Reads laBaCount from the ChattingEvent on the same window. A count of 1 hides the number
	/// label and shows the horn sprite at full colour, 0 hides the label and dims the sprite to
	/// grey at partial alpha, and any other value, negative ones included, shows the number in the
	/// label.
	/// </summary>
	public void SetLaBaNum()
	{
		if (wndObject.GetComponent<ChattingEvent>().laBaCount==1) {
			NGUITools.SetActive(laBaLabel.gameObject,false);
			laBaImg.color = new Color32(255,255,255,255);
		}else if (wndObject.GetComponent<ChattingEvent>().laBaCount==0) {
			NGUITools.SetActive(laBaLabel.gameObject,false);
			laBaImg.color = new Color32(50,50,50,168);
		}else {
			laBaLabel.text=wndObject.GetComponent<ChattingEvent>().laBaCount.ToString();
			NGUITools.SetActive(laBaLabel.gameObject,true);
			laBaImg.color = new Color32(255,255,255,255);
		}
		
	}
	/// <summary>
	/// Formats one chat row from the ChatVo in its UIData; the object must carry both UIData and a
	/// Chatting_Item_Contents label.
	/// </summary>
	private void SetChatContentInfo(GameObject obj)
	{
		if (obj==null) {
			return;
		}
		UILabel contentLable=GameTools.GetComponent<UILabel> ("Chatting_Item_Contents", obj);
		UIData dataTemp=(UIData)obj.GetComponent("UIData");
		ChatVo tempData=(ChatVo)dataTemp.Data;
		string vipInfo;
		// Only VIP levels above 2 get a prefix, followed by a space, e.g. level 5 gives "VIP5 ";
		// levels 1 and 2 show nothing.
		if(tempData.vipLevel > 2)
		{
			vipInfo = SetVipInfo(tempData.vipLevel) + " ";
		}
		else
		{
			vipInfo = string.Empty;
		}
		string str = tempData.content.Trim();
		// Type 7 rows get a GM tag with no VIP prefix; other rows are matched to the local player
		// by name only, and the sender name takes a different colour in each case.
		if (tempData.type==7) {
			contentLable.text =GameTools.GetColorByQuality(1)+"["+GameTools.GetColorByQuality(2)+"GM "+GameTools.GetColorByQuality(5)+tempData.name
				+GameTools.GetColorByQuality(1)+"]:"
					+GameTools.EncodeColor(new Color32(255,181,26,255))+str;
		}else if (PlayerInfo.GetIns().name ==tempData.name ) {
			contentLable.text =GameTools.GetColorByQuality(1)+"["+GameTools.EncodeColor(new Color32(255,181,26,255))
				+ vipInfo + GameTools.GetColorByQuality(2)+tempData.name
				+GameTools.GetColorByQuality(1)+"]:"+str;
		}else {
			contentLable.text =GameTools.GetColorByQuality(1)+"["+GameTools.EncodeColor(new Color32(255,181,26,255))
				+ vipInfo + GameTools.GetColorByQuality(vipInfo == " " ? 1 : 4)+tempData.name
					+GameTools.GetColorByQuality(1)+"]:"+str;
		}
		// The label's relative height, truncated to int, is taken as its line count, so the text
		// must already be set when this runs.
		nTextLines += (int)contentLable.relativeSize.y;
	}
	
	public void ClearChatPanelList()
	{
		if (chatTable!=null) {
			// Destroys every row so the next ShowChattingPanel starts from an empty table.
			GameTools.DestroyChildren(chatTable.transform);
		}
		
	}
	public void ClearGongGaoList()
	{
		if (GongGaoTable!=null) {
			GameTools.DestroyChildren(GongGaoTable.transform);
		}
		
	}
	public void setAdaptLaBa(bool isShow) { //是否显示布告板以及喇叭相关
		chatting_btn_adpat.SetActive (isShow);
		chatting_laba_adpat.SetActive (isShow);
	}
	
	/// <summary>
	/// Switches to the announcement tab; the tab button objects are not toggled here, only the two
	/// panels.
	/// </summary>
	public void setChatPanelHide()
	{
		NGUITools.SetActive(Chatpanel,false);
		NGUITools.SetActive(GongGaoPanel,true);
		
	}
	
	public void setGongGaoPanelHide()
	{
		NGUITools.SetActive(GongGaoPanel,false);
		NGUITools.SetActive(Chatpanel,true);
	}
	
	public void ShowGongGaoPanel()
	{
		Debug.Log ("show gonggao");
		nGongGaoLines = 0;
		// Builds the announcement rows the same way as the chat tab, and rows are likewise
		// appended to any existing ones.
		GongGaoList = Manager<NoticeInfoMgr>.GetIns ().GetList ();
		
		if (GongGaoTable!=null&&GongGaoList!=null&&GongGaoList.Count!=0)
		{
			for (int i=0; i<GongGaoList.Count; i++)
			{
				GameObject child = NGUITools.AddChild (GongGaoTable.gameObject, PrefabMgr.Instance ().GetPrefab ("GongGao_Item"));
				UIData childUiData = (UIData)child.AddComponent ("UIData");
				childUiData.Data = GongGaoList [i];
				SetGongGaoContentInfo (child);
			}
			// Here the threshold is 50 lines while the shift still counts from 19, e.g. 60 lines
			// gives y = -216 + (60 - 19) * 29.3 = 985.3.
			if(nGongGaoLines < 50)
			{
				GongGaoTable.transform.localPosition = new Vector3 (-278, -216, 0);
			}
			else
			{
				GongGaoTable.transform.localPosition = new Vector3 (-278, -216 + (nGongGaoLines - 19) * 29.3f, 0);
			}
			GongGaoTable.Reposition ();
		}
	}
	
	/// <summary>
	/// Formats one announcement row from its NoticeInfoVo and binds the row itself to
	/// GongGaoItemBtnClick. Type 7 is a GM message, 3 a trade notice built from the referenced
	/// item, and 5 and 6 fill fixed tips. Any other type leaves the prefab text, but its lines are
	/// still counted.
	/// </summary>
	public void SetGongGaoContentInfo(GameObject obj)
	{
		if (obj==null) {
			return;
		}
		UILabel contentLable=GameTools.GetComponent<UILabel> ("GongGao_Item_Contents", obj);
		UIData dataTemp=(UIData)obj.GetComponent("UIData");
		NoticeInfoVo tempData=(NoticeInfoVo)dataTemp.Data;
		GameTools.EventClick(obj, wndObject, "GongGaoItemBtnClick");
		
		int resid = tempData.resid;
		string vip;
		if(tempData.vip > 2)
		{
			vip = SetVipInfo (tempData.vip);
		}
		else
		{
			vip = string.Empty;
		}
		// Sender name for the tip templates: VIP prefix with no trailing space, then the name
		// inside an NGUI colour tag, e.g. VIP 4 gives "VIP4[f18a05]name[-]".
		string name = vip + "[f18a05]" + tempData.name + "[-]";
		
		
		
		
		if (tempData.type==7) {
			contentLable.text = GameTools.GetColorByQuality(1)+ "[" + GameTools.GetColorByQuality(2) + "GM "
				+  GameTools.GetColorByQuality(5) + tempData.name + GameTools.GetColorByQuality(1) + "]:"
					+ GameTools.EncodeColor (new Color32 (255,181,26,255)) + tempData.info;
		}else if (tempData.type==3) {
			// resid is resolved by its PropType. A skill goes through its mix data's itemid to the
			// item record, a follower reads name and quality from mix data, and anything else is
			// looked up as a prop.
			if(BaseData.GetInst().GetPropType(resid) == PropType.Skill)
			{
				IDictionary skillData = BaseData.GetInst().GetMixData(resid);
				int itemId = int.Parse(skillData["itemid"].ToString());
				IDictionary itemObj =BaseData.GetInst().GetPropData(itemId);
				if(itemObj != null)
				{
					string itemName = GameTools.GetColorByQuality(int.Parse(itemObj["quality"].ToString())) + itemObj["name"].ToString();
					if(tempData.minType == 3)//买
					{
						contentLable.text = BaseData.GetInst().GetTips(201495, name, itemName);
					}
					else if(tempData.minType == 4)//卖
					{
						contentLable.text = BaseData.GetInst().GetTips(201498, name, itemName);
					}
					else//帮派处
					{
						contentLable.text = BaseData.GetInst().GetTips(201328, name, itemName);
					}
				}
			}
			else if(BaseData.GetInst().GetPropType(resid) == PropType.Follower)
			{
				IDictionary followObj =BaseData.GetInst().GetMixData(resid);
				if(followObj != null)
				{
					// Follower quality is read from the CEDuality field, not quality.
					string followName = GameTools.GetColorByQuality(int.Parse(followObj["CEDuality"].ToString())) + followObj["name"].ToString();
					if(tempData.minType == 1)//买
					{
						contentLable.text = BaseData.GetInst().GetTips(201492, name, followName);
					}
					else//卖
					{
						contentLable.text = BaseData.GetInst().GetTips(201325, name, followName);
					}
				}
			}
			else
			{
				IDictionary itemObj =BaseData.GetInst().GetPropData(resid);
				if(itemObj == null)
				{
					// An unknown prop returns before the line count is added, while the skill and
					// follower branches still count lines when their data is missing.
					return;
				}
				int ctype = int.Parse(itemObj["cType"].ToString ());
				int quality = int.Parse(itemObj["quality"].ToString ());
				string itemName = GameTools.GetColorByQuality(quality) + itemObj["name"].ToString();
				// cType picks the tip set: 4, 11, 12 and 13 use one set, 17 to 20 another, and 3 a
				// single tip whatever minType is; any other cType leaves the text unchanged.
				if(ctype == 4 || ctype == 11 || ctype == 12 || ctype == 13)
				{
					if(tempData.minType == 2)//买
					{
						contentLable.text = BaseData.GetInst().GetTips(201493, name, itemName);
					}
					else if(tempData.minType == 4)//卖
					{
						contentLable.text = BaseData.GetInst().GetTips(201496, name, itemName);
					}
					else//帮派处
					{
						contentLable.text = BaseData.GetInst().GetTips(201326, name, itemName);
					}
				}
				else if(ctype == 17 || ctype == 18 || ctype == 19 || ctype == 20)
				{
					if(tempData.minType == 2)//买
					{
						contentLable.text = BaseData.GetInst().GetTips(201494, name, itemName);
					}
					else if(tempData.minType == 4)//卖
					{
						contentLable.text = BaseData.GetInst().GetTips(201497, name, itemName);
					}
					else
					{
						contentLable.text = BaseData.GetInst().GetTips(201327, name, itemName);
					}
				}
				else if(ctype == 3)
				{
					contentLable.text = BaseData.GetInst().GetTips(201329, name, itemName);
				}
			}
		}
		else if (tempData.type==5) {
			contentLable.text = BaseData.GetInst().GetTips(201432, name);
		}
		else if(tempData.type == 6) {
			// Rank and the other player's name are each wrapped in a colour code and reset to
			// white before the template is filled.
			contentLable.text = BaseData.GetInst().GetTips(201431, name, GameTools.EncodeColor(new Color32(255,0,0,255)) + tempData.rank + GameTools.EncodeColor(new Color32(255,255,255,255))
				, GameTools.EncodeColor(new Color32(255,160,0,255)) + tempData.otherName + GameTools.EncodeColor(new Color32(255,255,255,255)));
		}
		
		nGongGaoLines += (int)contentLable.relativeSize.y;
	}
	
	/// <summary>
	/// Maps levels 1 to 12 to "VIP" plus the number; anything else, e.g. 0 or 13, returns an empty
	/// string, so no prefix is shown.
	/// </summary>
	public string SetVipInfo(int vipLv)
	{
		if(vipLv == 1)
		{
			return "VIP1";
		}
		else if(vipLv == 2)
		{
			return "VIP2";
		}
		else if(vipLv == 3)
		{
			return "VIP3";
		}
		else if(vipLv == 4)
		{
			return "VIP4";
		}
		else if(vipLv == 5)
		{
			return "VIP5";
		}
		else if(vipLv == 6)
		{
			return "VIP6";
		}
		else if(vipLv == 7)
		{
			return "VIP7";
		}
		else if(vipLv == 8)
		{
			return "VIP8";
		}
		else if(vipLv == 9)
		{
			return "VIP9";
		}
		else if(vipLv == 10)
		{
			return "VIP10";
		}
		else if(vipLv == 11)
		{
			return "VIP11";
		}
		else if(vipLv == 12)
		{
			return "VIP12";
		}
		return string.Empty;
	}
}
