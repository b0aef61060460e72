/*
 * A reward pop-up whose content depends on the reward class held by ReceiveAwardMgr. InitEvent
 * caches widgets, fetches the training and VIP windows, hides both content panels and saves the
 * original text of the level labels. Each Show calls ResetReceiveAwardData, which destroys earlier
 * award items and dispatches to one builder per class: slave, society, VIP, suppress, arena or
 * level. Builders set the header texts and the optional calm amount, and add award items built
 * from four-string records. Item ids are recorded in listIconId, and skill conversions in
 * skillDic, which only Close clears.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ReceiveAwardWnd : SmallPopWndBase
{
	GameObject objReceiveAwardCentre = null;	//大奖励
	TrainingWnd	trainingWnd=null;				//修炼窗口，显示杀戮力神

	GameObject objRAACalm = null;				//下方抢夺星币，显示的金币
	UILabel labelRAAdCalmNum = null;			//抢夺星币的数量

	UILabel labelRAAName = null;				//下方奖励，tab栏显示。

	GameObject objRAATableAll = null;			//Table组件一整个板块
	
	UILabel	labelRAName = null;					//奖励窗口上方面板说明
	UILabel	labelRAWinTitle = null;				//奖励窗口上方面板，说明的下一行的大题目
	
	VipPrivilegeWnd		vipWnd=null;	//vip句柄
	//列表记录各奖励图标的itemId	
	public List<int>listIconId=null;
	List<GameObject> listAwardItem = new List<GameObject>();	//已创建的奖励物品
	/// <summary>
	/// Maps a resolved id to the item id in the 60000 to 70000 range it came from; the first
	/// mapping for each resolved id is kept.
	/// </summary>
	public Dictionary<int,int>skillDic = null;
	
	/// <summary>
	/// strRAName and strRAAName are indexed by SetName's index, 0 to 4; strSuppress is indexed by
	/// the training window's curSuppressIndex minus one.
	/// </summary>
	string[] strRAName = new string[]{
		"成功完成愿望",
        "完美通关关卡",
		"上周荣获",
		"成功提升至",
		"荣获竞技排名"
	};
	string[] strRAWinTitle = new string[]{
		"天遂人愿",
		"",
		"VIP",
		"",
		""
	};
	string[] strRAAName = new string[]{
		"已获得战俘奖励：",
        "已获得通关奖励：",
        "单次最高伤害：",
		"已获得VIP奖励：",
		"抢夺储存星币："		
	};
	string[] strSuppress = new string[]{
		"阴险声波",
		"狡诈蜘蛛",
		"杀戮力神",
		"灭世震天",
		""
	};
	
	GameObject closeBtn=null;
	GameObject shareBtn=null;

	public ReceiveAwardWnd(){}
	
	GameObject	objMfLvGameObject = null;					//升级面板

	UILabel labelTopLV=null;
	UILabel labelTopFollower=null;
	UILabel labelTopFollowerLv=null;
	UILabel labelTopSilverCeiling=null;
	UILabel labelTopStreng=null;
	UILabel labelBottomJinbi=null;
	UILabel labelBottomYuanbao=null;
	/// <summary>
	/// Original texts of the level labels, kept so SetLv appends values to them instead of stacking
	/// values on each Show.
	/// </summary>
	string strTopLV, strTopFollower, strTopFollowerLv, strTopSilverCeiling, strTopStreng;

	public override void InitEvent ()
	{	
		base.InitEvent();

		shareBtn=GameTools.GetGameObject("ReceiveAward_AwardGameShare", this.wndObject);
		closeBtn=GameTools.GetGameObject("ReceiveAward_AwardCloseButton", this.wndObject);
		// Without the share option, the share button is hidden and the close button moves to x =
		// 0, keeping its y and z.
		if(!Main.isAddShare)
		{
			shareBtn.SetActive(false);
			
			//将关闭按钮设置在中间
			Transform tf=closeBtn.transform;
			tf.localPosition=new Vector3(0,tf.localPosition.y,tf.localPosition.z);
		}

		// SetName(2) reads curSuppressIndex from trainingWnd, and SetVip reads VIP rows from
		// vipWnd.
		trainingWnd=(TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
		vipWnd=(VipPrivilegeWnd)(WndMgr.Instance().GetWnd(WndID.WND_ID_VIP_PRIVILEGE));

		objReceiveAwardCentre = GameTools.GetGameObject ("ReceiveAwardCentre", this.wndObject);
		
		GameTools.EventClick ("ReceiveAward_AwardCloseButton", this.wndObject, "OnCloseBtuClick");
		GameTools.EventClick ("ReceiveAward_AwardGameShare", this.wndObject, "OnGameSharingBtuClick");
		
		objRAACalm = GameTools.GetGameObject ("ReceiveAward_AwardCalm", this.wndObject);		
		objRAACalm.SetActive(false);
		labelRAAdCalmNum = GameTools.GetComponent<UILabel> ("ReceiveAward_AwardCalmNum", this.wndObject);
		labelRAAName = GameTools.GetComponent<UILabel> ("ReceiveAward_AwardName", this.wndObject);
		objRAATableAll = GameTools.GetGameObject ("ReceiveAward_AwardTableAll", this.wndObject);
		labelRAName = GameTools.GetComponent<UILabel> ("ReceiveAward_Name", this.wndObject);
		labelRAWinTitle = GameTools.GetComponent<UILabel> ("ReceiveAward_WinTitle", this.wndObject);		

		if (objReceiveAwardCentre)
		{
			objReceiveAwardCentre.SetActive (false);
		}
		//每日一报
		objMfLvGameObject = GameTools.GetGameObject ("ReceiveAward_MFup", this.wndObject);

		labelTopLV=GameTools.GetComponent<UILabel>("MF_TopLableLV",this.wndObject);
		labelTopFollower=GameTools.GetComponent<UILabel>("MF_TopLableFollower", this.wndObject);
		labelTopFollowerLv=GameTools.GetComponent<UILabel>("MF_TopLableFollowerLV", this.wndObject);
		labelTopSilverCeiling=GameTools.GetComponent<UILabel>("MF_TopLableSilverCeiling", this.wndObject);
		labelTopStreng=GameTools.GetComponent<UILabel>("MF_TopLableStreng", this.wndObject);
		labelBottomJinbi=GameTools.GetComponent<UILabel>("MF_BottomLableJinbi", this.wndObject);
		labelBottomYuanbao=GameTools.GetComponent<UILabel>("MF_BottomLableYuanbao", this.wndObject);
		// Read once here, before any SetLv call rewrites these labels.
		strTopLV=labelTopLV.text;
		strTopFollower=labelTopFollower.text;
		strTopFollowerLv=labelTopFollowerLv.text;
		strTopSilverCeiling=labelTopSilverCeiling.text;
		strTopStreng=labelTopStreng.text;

		if (objMfLvGameObject)
		{			
			objMfLvGameObject.SetActive (false);
		}
		listIconId = new List<int>();
		skillDic= new Dictionary<int, int>();
	}
	bool isBroadBattleFinish=false;
	/// <summary>
	/// A plain flag; nothing else in this class reads or sets it.
	/// </summary>
	public bool IsBroadBattleFinish
	{
		set
		{
			this.isBroadBattleFinish = value;
		}
		get
		{
			return this.isBroadBattleFinish;
		}
	}
	public override void Show ()
	{
		// Show runs ResetReceiveAwardData every time; it first removes the items an earlier Show
		// added.
		Show (GameTools.GetGameObject ("TopPanel", this.wndObject), GameTools.GetGameObject ("ReceiveAward_Mask", this.wndObject));
		ResetReceiveAwardData ();
	}
	void SetRAWinTitle(string name)
	{
		if (labelRAWinTitle != null)	//下一行的大奖励 VIP3视角   ，   杀戮力神  ， 本周被击败    ， 星币准备领取三  ，  上周荣获  ，最近荣获
		{
			labelRAWinTitle.text = name.ToString ();
		}
	}
	/// <summary>
	/// true shows the award centre and hides the level panel; false does the reverse, so when both
	/// objects exist exactly one of them is active.
	/// </summary>
	void SetMFupReceiveActive(bool bTrue)
	{

		if (objReceiveAwardCentre != null)
		{
			objReceiveAwardCentre.SetActive (bTrue);
		}
		if (objMfLvGameObject != null)
		{
			objMfLvGameObject.SetActive (!bTrue);
		}
	}
	/// <summary>
	/// nIndex must be 0 to 4. For index 2 the header also appends the strSuppress entry for
	/// curSuppressIndex and a colon, so curSuppressIndex must be 1 to 5; for example, 3 selects
	/// strSuppress[2].
	/// </summary>
	void SetName(int nIndex)
	{
		if (labelRAName)	//窗口上方面板说明     成功完成愿望  ，   关卡通关，   上周荣获   成功提升至，必须按顺序排！！！！  	荣获竞技排名
		{
			if(nIndex != 2)
			{
				labelRAName.text = strRAName[nIndex];
			}else
			{
				labelRAName.text = strRAName[nIndex]+strSuppress[trainingWnd.curSuppressIndex-1]+"：";
			}
			
		}
		if(labelRAAName)	//中间标题栏各大奖励的说明    已获得战俘奖励：   ，已获得通关奖励：  ， 单次最高伤害： ，  已获得VIP奖励   ， 抢夺储存星币   
		{
			labelRAAName.text = strRAAName[nIndex];
		}

	}
	/// <summary>
	/// awardDictionary is the record from SetItemStrings: [0] name, [1] count, [2] resolved item
	/// id, [3] "1" for a follower, otherwise "-1". A count of "1" leaves the number label empty, so
	/// single items show no amount; "5" shows 5.
	/// </summary>
	void SetAwardItem(GameObject obj, int nNum, string[] awardDictionary)	//奖励物品的显示和初始化，图片，品品质，名字，数量等。
	{
		UILabel label = GameTools.GetComponent<UILabel> ("AwardItem_Label_Num", obj);
		int num = nNum - 1;
		if(awardDictionary[1] == "1")
		{
			label.text = string.Empty;
		}
		else
		{
			label.text = awardDictionary[1];
		}
		UISprite sprtIcon = GameTools.GetComponent<UISprite> ("AwardItem_Sprite_Icon", obj);
		UISprite sprtFrame = GameTools.GetComponent<UISprite> ("AwardItem_Sprite_Frame", obj);
        int nIconId = int.Parse(awardDictionary[2]);
		// Added after AddAwardItem has named the object, so the name prefix equals this item's
		// position in listIconId.
		listIconId.Add (nIconId);
        int iQuality = int.Parse(BaseData.GetInst().GetPropData(nIconId)["quality"].ToString());
		GameTools.SetIconSprite (sprtIcon, nIconId,1f);  //奖励  物品的根据品质显示框  star
		GameTools.SetQualitySprite (sprtFrame, iQuality,1f);
		string color = GameTools.GetColorByQuality (iQuality);
		UILabel labelName = GameTools.GetComponent<UILabel> ("AwardItem_Label_Name", obj);
		labelName.text=color+awardDictionary[0];
		labelName.gameObject.transform.localPosition=new Vector3(0,-30,-15);
		//soul   已领取
		GameObject objSoul = GameTools.GetGameObject ("AwardItem_Sprite_Soul", obj);	//圆形或者啥不显示  VIP奖励
		GameObject objHaveGot = GameTools.GetGameObject ("AwardItem_Sprite_HaveGot", obj);	//已领取   奖励
		{
			int num1 = int.Parse(awardDictionary[3]);
			// Only the follower flag "1" shows the soul sprite; "-1" parses to -1 and hides it.
			if (num1 == 1)
			{
				NGUITools.SetActive(objSoul.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(objSoul.gameObject, false);		//可以领取
			}
		}
		// The have-got marker always starts hidden.
		objHaveGot.SetActive (false);	
	}
	/// <summary>
	/// Returns null when the count key holds "0", which callers treat as an empty slot; otherwise
	/// it builds the four-string record. An id in the open range 60000 to 70000 is replaced by the
	/// mix row's itemid, and the record's id, name and follower flag then all come from that
	/// replacement. Example: 60005 with mix itemid 300 gives id 300 and the name of 300, and sets
	/// skillDic[300] = 60005 if 300 was not yet a key.
	/// </summary>
	string[] SetItemStrings(string[] keyName, IDictionary vipJsonDatap)
	{
		string[] vipData = new string[]{"-1","-1","-1","-1"};
		string key = string.Empty;
		key = keyName[0];
		if (vipJsonDatap[key].ToString () == "0")
		{
			return null;
		}
		vipData[1] = vipJsonDatap[key].ToString ();
		key	= keyName[1];
		int itemId = int.Parse (vipJsonDatap[key].ToString ());
		//记录技能ID
		if(itemId>60000 && itemId<70000)
		{
			int skillId=int.Parse(BaseData.GetInst().GetMixData(itemId)["itemid"].ToString());
			if(!skillDic.ContainsKey(skillId))
			{
				skillDic.Add(skillId,itemId);
			}
			itemId=skillId;
		}
		PropType cType=BaseData.GetInst().GetPropType(itemId);
		if(cType == PropType.Follower)
		{
			vipData[3] = 1.ToString ();
		}
		vipData [2] = itemId.ToString ();
		IDictionary vipJsonData = BaseData.GetInst().GetPropData(itemId);
		key = "name";
		vipData [0] = vipJsonData[key].ToString ();
		return vipData;
	}
	/// <summary>
	/// Builds the same record as the keyed overload, but reads the count from [0] and the id from
	/// [1] of a plain array, as SetSlave fills it.
	/// </summary>
	string[] SetItemStrings(string[] vipJsonDatap)
	{
		string[] vipData = new string[]{"-1","-1","-1","-1"};
		string key = string.Empty;
		if (vipJsonDatap[0] == "0")
		{
			return null;
		}
		vipData[1] = vipJsonDatap[0];
        
		int itemId = int.Parse (vipJsonDatap[1].ToString ());
		//记录技能ID
		if(itemId>60000 && itemId<70000)
		{
			int skillId=int.Parse(BaseData.GetInst().GetMixData(itemId)["itemid"].ToString());
			if(!skillDic.ContainsKey(skillId))
			{
				skillDic.Add(skillId,itemId);
			}
			itemId=skillId;
		}
		PropType cType=BaseData.GetInst().GetPropType(itemId);
		if(cType == PropType.Follower)
		{
			vipData[3] = 1.ToString ();
		}
		vipData [2] = itemId.ToString ();
		IDictionary vipJsonData = BaseData.GetInst().GetPropData(itemId);
		key = "name";
		vipData [0] = vipJsonData[key].ToString ();
		return vipData;
	}
	/// <summary>
	/// Creates one award item under the table at 0.9 scale, sends its button messages to this
	/// window, and stores nIndex in a UIData component. It is tracked in listAwardItem so the next
	/// reset can destroy it.
	/// </summary>
	GameObject AddAwardItem(int nIndex)	//每日一报所有数据
	{
		GameObject go = NGUITools.AddChild (objRAATableAll, PrefabMgr.Instance().GetPrefab ("AwardItem"));
		go.transform.localScale = new Vector3 (0.9f, 0.9f, 1f);
		go.name = listIconId.Count + go.name;
		go.GetComponent<UIButtonMessage> ().target = this.wndObject;
		UIData d = (UIData)go.AddComponent ("UIData");
		d.Data = nIndex;
		listAwardItem.Add (go);
		return go;
	}

	private void SetSociety()   //每日一报-社会特色装备
	{
		SetMFupReceiveActive (true);
		SetName (1);
		SetAwardCalm (false);
		int nSocietyChapterId = Manager<ReceiveAwardMgr>.GetIns ().GetSocirtyChapterID ();
		IDictionary societyJsonData = BaseData.GetInst().GetMixData(nSocietyChapterId);
		SetRAWinTitle (societyJsonData["name"].ToString ());
		string[] keyName = new string[3];
		for (int i = 0; i < 3; i++)
		{
			// Keys are read from 3 down to 1, so item3 is shown first. A null result from
			// SetItemStrings means the slot has no reward and is skipped.
			keyName[0] = "item" + (3 - i) + "Num";
			keyName[1] = "obtainItem" + (3 - i);
			//排序
			string[] awardStrings = SetItemStrings (keyName, societyJsonData);
			if (awardStrings == null)
			{
				continue;
			}
			// Data gets the loop index i, not the number of items made, so a skipped slot leaves a
			// gap: if item2Num is 0, the two items hold Data 0 and 2.
			SetAwardItem (AddAwardItem (i), i, awardStrings);
		}
	}

	private void SetVip()
	{
		SetMFupReceiveActive(true);
		SetName(3);

		SetAwardCalm (false);

		// The manager's nVip is raised by one before the VIP lookup and the title, so an nVip of 2
		// shows VIP3.
		int nVip = Manager<ReceiveAwardMgr>.GetIns().nVip + 1;
		IDictionary vipJsonData = vipWnd.GetVipData(nVip);

		SetRAWinTitle ("VIP" + nVip);

		int num = 1;
		string key = string.Empty;
		key = "present" + num;

		string[] keyName = new string[3];

		// Keys present1, present2 and so on are read while they exist. The loop stops at the first
		// null record or once num reaches 4, so at most three items appear, with Data 1 to 3.
		// SetItemStrings runs twice for each shown item; the ContainsKey check keeps skillDic from
		// getting duplicate keys.
		while (vipJsonData.Contains (key))
		{
			keyName[0] = "Number"+num;
			keyName[1] = "present" + num;
			if (SetItemStrings (keyName, vipJsonData) == null || num >= 4)
			{
				break;
			}
			SetAwardItem(AddAwardItem(num), num, SetItemStrings(keyName, vipJsonData));

			num++;			
			key = "present" + num;
		}

	}

	void SetAwardCalm(bool		bShow, string strClamNum="")
	{
		if (null != objRAACalm)
		{
			objRAACalm.SetActive(bShow);	//抢夺星币，显示的金币是否显示
		}
		// The label is only rewritten when the panel is shown, so a hidden panel keeps its last
		// amount.
		if (null != labelRAAdCalmNum && bShow)
		{
			labelRAAdCalmNum.text = strClamNum;
		}
	}
	
	private void SetSuppress()	//杀戮力神
	{
		SetMFupReceiveActive(true);
        
		SetName (2);		
		SetAwardCalm (true, Manager<SuppressMgr>.GetIns().totalHurtValue.ToString());

		// [ffffff] and [-] are NGUI colour tags around the fixed words; the rank itself takes the
		// surrounding colour.
		string strRAWinTitle = "[ffffff]第[-] " + Manager<SuppressMgr>.GetIns().lastWeekRank + " [ffffff]名[-]";
        
		SetRAWinTitle (strRAWinTitle.ToString ());
    }
	private void SetSlave()
	{
		SetMFupReceiveActive(true);

		SetName (0);
		SetAwardCalm(false);
		string strRAWinTitle=this.strRAWinTitle[0];
		SetRAWinTitle (strRAWinTitle.ToString ());
		
		string[] keyName = new string[3];
		List<RewardVO> list=Manager<ReceiveAwardMgr>.GetIns().GetRewardVOListSlave();
		// Takes at most the last three entries, highest index first: with five entries it reads
		// indices 4, 3 and 2.
		for (int i = 0; i < list.Count; i++)
		{
			if (i >= 3)
			{
				break;
			}
			// Only keyName[0] and [1] are filled, in the count-then-id layout the plain-array
			// SetItemStrings reads.
			keyName[1] = list[list.Count-i-1].id.ToString();	//id
			keyName[0] = list[list.Count-i-1].num.ToString();	//num
			string[] awardStrings = SetItemStrings (keyName);
			if (awardStrings == null)
			{
				continue;
			}
			SetAwardItem (AddAwardItem (i), i, awardStrings);
		}
	}

	private void SetLunJian()	//竞技场奖励
	{
		SetMFupReceiveActive(true);
        
		SetName (4);	//窗口上方面板说明
        
		SetAwardCalm(true, Manager<SwordfightMgr>.GetIns().obtainSilver.ToString());
		
		// EncodeColor yields NGUI colour tags, so the rank appears in red between yellow words.
		string strRAWinTitle =  GameTools.EncodeColor(Color.yellow) + "第" + GameTools.EncodeColor(Color.red) 
			+ Manager<SwordfightMgr>.GetIns().selfrank + GameTools.EncodeColor(Color.yellow) + "名";


		SetRAWinTitle (strRAWinTitle);
    }
    private void SetLv()	//玩家界面
    {
        // false shows the level panel instead of the award centre.
        SetMFupReceiveActive(false); 

		// Values are appended to the labels' original text, saved in InitEvent.
		labelTopLV.text=strTopLV+PlayerInfo.GetIns().level+"级！";
		labelTopFollower.text=strTopFollower+PlayerInfo.GetIns().fightFollowerNum;
		labelTopFollowerLv.text=strTopFollowerLv+PlayerInfo.GetIns().followerMaxLevel;
		labelTopSilverCeiling.text=strTopSilverCeiling+PlayerInfo.GetIns().swordMaxSilver;
		labelTopStreng.text=strTopStreng+PlayerInfo.GetIns().equipMax;
		labelBottomJinbi.text=PlayerInfo.GetIns().silverss.ToString();
		labelBottomYuanbao.text=PlayerInfo.GetIns().golds.ToString();
    }
	public void ResetReceiveAwardData()
	{
		// Items from an earlier Show of this window are removed before the new ones are added.
		foreach (GameObject item in listAwardItem)
		{
			if (item != null)
			{
				NGUITools.Destroy (item);
			}
		}
		listAwardItem.Clear ();
		// skillDic is not cleared here, so its entries carry across Shows until Close.
		listIconId.Clear ();
		// RA_END, and any class without a case, change nothing beyond the cleared items, so the
		// panels keep the visibility set by the previous build.
		switch (Manager<ReceiveAwardMgr>.GetIns().GetRaclass ())
		{
		case ReceiveAwardMgr.RACLASS.RA_SLAVE:
			{
				SetSlave();
			}
			break;
		case ReceiveAwardMgr.RACLASS.RA_SOCIETY:
			{
				SetSociety ();
			}
			break;
		case ReceiveAwardMgr.RACLASS.RA_SUPPRESS:
			{
				SetSuppress();
			}
			break;
		case ReceiveAwardMgr.RACLASS.RA_VIP:
			{
				SetVip();
			}
			break;
		case ReceiveAwardMgr.RACLASS.RA_LunJian:	//竞技场
			{
				SetLunJian ();
			}
			break;
        case ReceiveAwardMgr.RACLASS.RA_LV:	//等级升级
            {
                SetLv();
            }
            break;
		case ReceiveAwardMgr.RACLASS.RA_END:
			break;
		}
	}
	
	/// <summary>
	/// Only the id list and the skill map are cleared here. The item GameObjects go with the
	/// window, which is destroyed after the close.
	/// </summary>
	public override void Close ()	//退出窗口时清空数据
	{
		listIconId.Clear ();
		skillDic.Clear ();
        this.delayClose();
	}	
}
