/*
 * Runs the beginner guide for one window. Show resolves the guide window, registers messenger
 * callbacks, may start the opening comic and asks the server for guide data. The callbacks for the
 * guide list, strong guide, UI type, level-up and trigger messages pick which step ID to show next
 * from config rows and the server's step list. Many steps run later through ButtonMessage_Wnd,
 * which is called by iTween tweens that have zero time and use their oncomplete.
 * ReassignedButtonMessage moves beginnerGuideWnd.StepID on after each guided click and reports
 * progress. Close must remove every listener that AddListener registered.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

public class BeginnerGuideEvent : BaseEvent
{

	/// <summary>
	/// Delay in seconds used with Invoke("SetMaskColliderFalse"), so the mask blocks clicks for one
	/// second after its collider is turned on.
	/// </summary>
	private float coolTime = 1f;
	
	/// <summary>
	/// Game object of the first-login window, or null when WndMgr has no such window. The opening
	/// comic needs it, and EndCartoonPlay reads FirstLoginEvent from it.
	/// </summary>
	private GameObject firstLogin;
	/// <summary>
	/// Set false in Init and true in EndCartoonPlay. Once it is true, OnCartoonClick stops moving
	/// the comic on.
	/// </summary>
	private bool isComicFinished;
	private BeginnerGuideWnd beginnerGuideWnd;
	
	/// <summary>
	/// Incremented before each PlayCartoonStep call. Starting from 0, PlayOpeningCartoon plays step
	/// 1, and later clicks play 2, 3 and 4.
	/// </summary>
	public int comicStep;
	private bool isFormerFromUI; //之前是否来自普通UI的界面
	private bool isLeftBtnDown  = false;
	private bool isRightBtnDown = false;
	private bool isTouched      = false;

	/// <summary>
	/// Latest server step list from FunctionMgr.GetserverTableList. The list and update callbacks
	/// replace it. GetUITypeCallack and GetBeginnerGuideListCallback match candidate step IDs
	/// against it.
	/// </summary>
	private List<GuideVo> guideVOList = new List<GuideVo>();
	/// <summary>
	/// Wait-effect instance created by LoadCartoonBattleFX and destroyed by
	/// StartBattle_BeginnerGuide.
	/// </summary>
	private GameObject bodyAnimation;

	public BeginnerGuideEvent()
	{

	}
	
	public override void Show ()
	{
		// Init must run before the rest, because every later step dereferences the
		// beginnerGuideWnd that Init looks up.
		base.Show ();
		Init();
		AddListener ();
		GDebug.Log2(" BeginnerGuideEvent : PlayerInfo.GetIns().isFirstLogin = " + PlayerInfo.GetIns().isFirstLogin);
		//播放开场动画
		if(firstLogin != null && PlayerInfo.GetIns().isFirstLogin == 0)
		{
			PlayOpeningCartoon();
		}
		// At level 4 and above, Init has just turned the mask off. Here it is turned back on,
		// fully transparent and not taking clicks, so later callbacks can enable its collider as a
		// click blocker without showing it.
		if(PlayerInfo.GetIns().lv >= 4)
		{
			beginnerGuideWnd.guideMask.SetActive(true);
			beginnerGuideWnd.guideMask.GetComponent<UISprite>().alpha = 0;
			beginnerGuideWnd.guideMask.collider.enabled        = false;
		}
		SessionMgr.Instance().SendGetNewerGuide();
		startCoroutine_resetPanelClip();
	}


	private void startCoroutine_resetPanelClip()
	{
		// resetPanelClip waits 0.3 seconds, then resets the clip of the child panel
		// "Panel_guideGirl" through GameTools.
		StartCoroutine(resetPanelClip());
	}
	
	IEnumerator resetPanelClip()
	{
		yield return new WaitForSeconds(0.3f);


		UIPanel panel = GameTools.GetComponent<UIPanel>("Panel_guideGirl", gameObject);
		GameTools.ResetPanelClip_Origin(panel, true);
	}
	
	//初始化
	private void Init()
	{
		// Resets the position and finds the first-login window and the guide window. It then
		// builds the names of function buttons that the player's level should already have but
		// FunctionMgr's shown list lacks. Each such name is sent to the server with step 300001.
		transform.localPosition = Vector3.zero;
		FirstLoginWnd temp = (FirstLoginWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FIRSTLOGIN); if(temp != null)
		{
			firstLogin = temp.GetWndGameObject();
		}else{firstLogin = null;}

		isComicFinished      = false;
		beginnerGuideWnd     = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);


		List<string> btnList = FunctionMgr.GetIns().GetShownBtnList();
		GDebug.Log5(" 初始化一些数据 btnList.Count = " + btnList.Count);
		if(PlayerInfo.GetIns().lv >= 4)
		{
			beginnerGuideWnd.guideMask.SetActive(false);
		}

		List<string> nameList = new List<string>();
		// Levels are grouped: 0–1, 2–3, 4, 5, 6, 7, 8–11 (all use AddLevel8), and 12 and above
		// (AddLevel12). A negative level falls into default and adds nothing.
		switch (PlayerInfo.GetIns().lv)
		{
		case 0:
		case 1:
			AddLevel1(nameList);
			break;
		case 2:
		case 3:
			AddLevel2(nameList);
			break;
		case 4:
			AddLevel4(nameList);
			break;
		case 5:
			AddLevel5(nameList);
			break;
		case 6:
			AddLevel6(nameList);
			break;
		case 7:
			AddLevel7(nameList);
			break;
		case 8:
		case 9:
		case 10:
		case 11:
			AddLevel8(nameList);
			break;
		case 12:
			AddLevel12(nameList);
			break;
		default:
			if(PlayerInfo.GetIns().lv > 12)
			{
				AddLevel12(nameList);
			}
			break;
		}
		for (int i = 0; i < nameList.Count; i++) 
		{
			// Every missing button name is reported with step 300001, status 2 and -1.
			SessionMgr.Instance().SendGuideUpdate(300001, 2, -1, nameList[i]);
		}
	}
	
	//等级 0 - 1 功能
	private void AddLevel1(List<string> nameList)
	{
		// Each AddLevelN first calls the next lower builder and then appends its own names that
		// are missing from the shown list, so the result is cumulative. For example, AddLevel12
		// runs the chain 8→7→6→5→4→2→1 and can add at most 4+2+5+1+1+1+1+1 = 16 names.
		List<string> btnList = FunctionMgr.GetIns().GetShownBtnList();
		List<string> newList = new List<string>();
		newList.Add("HomeCommon_Btn_HomePage");
		newList.Add("HomeCommon_Btn_Society");
		newList.Add("HomePage_Btn91_Setting");
		newList.Add("HomePage_Btn1_Foll");

		for (int i = 0; i < newList.Count; i++) 
		{
			if(!btnList.Contains(newList[i]))
			{
				nameList.Add(newList[i]);
			}
		}
	}
	//等级 2 - 3 功能
	//集市/上场
	private void AddLevel2(List<string> nameList)
	{
		AddLevel1(nameList);

		List<string> btnList = FunctionMgr.GetIns().GetShownBtnList();
		List<string> newList = new List<string>();
		newList.Add("HomeCommon_Btn_Market");
		newList.Add("HomeCommon_Btn_LineUp");
		
		for (int i = 0; i < newList.Count; i++) 
		{
			if(!btnList.Contains(newList[i]))
			{
				nameList.Add(newList[i]);
			}
		}
	}
	//等级 4 功能
	//背包/仇人/信件/遇敌
	private void AddLevel4(List<string> nameList)
	{
		AddLevel2(nameList);

		List<string> btnList = FunctionMgr.GetIns().GetShownBtnList();
		List<string> newList = new List<string>();
		newList.Add("HomePage_Btn5_Bag");
		newList.Add("HomePage_Btn8_Grudge");
		newList.Add("HomePage_Btn9_Letter");
		newList.Add("HomePage_Btn6_Map");
		newList.Add("HomePage_Btn7_Talk");
		
		for (int i = 0; i < newList.Count; i++) 
		{
			if(!btnList.Contains(newList[i]))
			{
				nameList.Add(newList[i]);
			}
		}
	}
	//等级 5 功能
	private void AddLevel5(List<string> nameList)
	{
		AddLevel4(nameList);

		List<string> btnList = FunctionMgr.GetIns().GetShownBtnList();
		List<string> newList = new List<string>();
		newList.Add("HomeCommon_Btn_Encounter");
		
		for (int i = 0; i < newList.Count; i++) 
		{
			if(!btnList.Contains(newList[i]))
			{
				nameList.Add(newList[i]);
			}
		}
	}
	//等级 6 功能
	//装备
	private void AddLevel6(List<string> nameList)
	{
		AddLevel5(nameList);

		List<string> btnList = FunctionMgr.GetIns().GetShownBtnList();
		List<string> newList = new List<string>();
		newList.Add("HomePage_Btn2_Equip");
		
		for (int i = 0; i < newList.Count; i++) 
		{
			if(!btnList.Contains(newList[i]))
			{
				nameList.Add(newList[i]);
			}
		}
	}
	//等级 7 功能
	//练功
	private void AddLevel7(List<string> nameList)
	{
		AddLevel6(nameList);

		List<string> btnList = FunctionMgr.GetIns().GetShownBtnList();
		List<string> newList = new List<string>();
		newList.Add("HomeCommon_Btn_Training");
		
		for (int i = 0; i < newList.Count; i++) 
		{
			if(!btnList.Contains(newList[i]))
			{
				nameList.Add(newList[i]);
			}
		}
	}
	//等级 8 功能
	//技能
	private void AddLevel8(List<string> nameList)
	{
		AddLevel7(nameList);

		List<string> btnList = FunctionMgr.GetIns().GetShownBtnList();
		List<string> newList = new List<string>();
		newList.Add("HomePage_Btn3_Skill");
		
		for (int i = 0; i < newList.Count; i++) 
		{
			if(!btnList.Contains(newList[i]))
			{
				nameList.Add(newList[i]);
			}
		}
	}
	//等级 12 功能
	//拍卖行
	private void AddLevel12(List<string> nameList)
	{
		AddLevel8(nameList);

		List<string> btnList = FunctionMgr.GetIns().GetShownBtnList();
		List<string> newList = new List<string>();
		newList.Add("HomePage_Btn4_Auction");
		
		for (int i = 0; i < newList.Count; i++) 
		{
			if(!btnList.Contains(newList[i]))
			{
				nameList.Add(newList[i]);
			}
		}
	}

	//添加事件
	private void AddListener()
	{
		// Messages 2, 3 and 5 carry typed arguments (bool, int, int). Close must remove each one
		// with the same ID, type argument and delegate, or the callback stays registered.
		BeginnersGuideMessenger.AddListener < bool > ( 2     , StrongGuideCallack        ); 
		BeginnersGuideMessenger.AddListener < int  > ( 3     , GetUITypeCallack          );
		BeginnersGuideMessenger.AddListener         ( 4     , GetUpgradeCallack         );
		Messenger.AddListener                       ( 11100 , GetBeginnerGuideListCallback );
		Messenger.AddListener                       ( 11101 , GetGuideUpdateList           );
		Messenger.AddListener                       ( 54    , Destory1Wait                 );
		BeginnersGuideMessenger.AddListener < int  > ( 5     , TriggerGuideCallack        ); 

	}
	
	//移除事件
	public override void Close ()
	{
		// Removes exactly the seven listeners that AddListener registered.
		base.Close ();
		BeginnersGuideMessenger.RemoveListener<bool>(2,      StrongGuideCallack);
		BeginnersGuideMessenger.RemoveListener<int>(3,     GetUITypeCallack  );
		BeginnersGuideMessenger.RemoveListener  (4, GetUpgradeCallack);
		Messenger.RemoveListener                (11100,          GetBeginnerGuideListCallback);
		Messenger.RemoveListener                (11101,                 GetGuideUpdateList);
		Messenger.RemoveListener                (54,                   Destory1Wait);
		BeginnersGuideMessenger.RemoveListener<int>(5,       TriggerGuideCallack);
	}

	//获取新手引导短表链表的回调函数
	private void GetBeginnerGuideListCallback()
	{
		GDebug.Log5(" 获取新手引导链表请求回调函数执行 !!! ");
		// Two branches follow. While the strong guide is unfinished, the current step is rebuilt
		// from the list. After it is finished, a level-specific new-function step is searched for.
		guideVOList                      = FunctionMgr.GetIns().GetserverTableList();
		beginnerGuideWnd.SetOtherBtnFalse();
		if(!beginnerGuideWnd.isStrongGuideFinished)
		{
			// Finds the largest listed StepID above 300001 and below 300026, and falls back to
			// 300001. For the list {300001, 300005, 300030}, 300030 is excluded, so stepID is
			// 300005. StepID then comes from that row's "record" column, and 300001 is reported as
			// done.
			int stepID = 300001;
			for (int i = 0; i < guideVOList.Count; i++) 
			{
				if(guideVOList[i].StepID > stepID && guideVOList[i].StepID < 300026)
				{
					stepID = guideVOList[i].StepID;
				}
			}
			GDebug.Log5(" maxStepID " + stepID);
			beginnerGuideWnd.StepID = int.Parse(beginnerGuideWnd.GetData(stepID, "record"));
			for (int i = 0; i < guideVOList.Count; i++) 
			{
				if(guideVOList[i].StepID < stepID && guideVOList[i].StepID < 300026)
				{
					SessionMgr.Instance().SendGuideUpdate(guideVOList[i].StepID, 2, -1);
				}
			}
			// The mask now blocks clicks. It is released after coolTime only when no step beyond
			// 300001 was found. Otherwise it stays enabled.
			beginnerGuideWnd.guideMask.collider.enabled = true;
			if(stepID == 300001)
			{
				Invoke("SetMaskColliderFalse", coolTime);
			}
		}
		else
		{
			// Type 3 is the default. Entries that come before a level match and have partitioning
			// 2 switch it to 1. The break at the first match means later entries are not checked.
			beginnerGuideWnd.curGuideType = 3;
			for (int i = 0; i < guideVOList.Count; i++) 
			{
				int lv = PlayerInfo.GetIns().lv;
				if((guideVOList[i].StepID == 300031 && lv == 5)  || (guideVOList[i].StepID == 300035 && lv == 6)  || 
				   (guideVOList[i].StepID == 300039 && lv == 7)  || (guideVOList[i].StepID == 300045 && lv == 8)  || 
				   (guideVOList[i].StepID == 300052 && lv == 9)  || (guideVOList[i].StepID == 300058 && lv == 10) || 
				   (guideVOList[i].StepID == 300062 && lv == 11) || (guideVOList[i].StepID == 300067 && lv == 12))
				{
					WndMgr.Instance().SetShowing(false);
					OpenNewFunctionWnd wnd = (OpenNewFunctionWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_OpenNewFunction);
					if(wnd != null){wnd.SetNewFunctionText(guideVOList[i].StepID);}

					beginnerGuideWnd.guideMask.collider.enabled = true;
					Invoke("SetMaskColliderFalse", coolTime);
					// Used only as a delay: a punch with zero time and no amount calls
					// ButtonMessage_Wnd with this step ID after 0.5 seconds.
					iTween.PunchPosition(gameObject, iTween.Hash("z",0,"time",0, "delay", 0.5, 
					                                             "oncomplete", "ButtonMessage_Wnd", 
					                                             "oncompletetarget", gameObject, 
					                                             "oncompleteparams", guideVOList[i].StepID));
					break;
				}
				else if(int.Parse(beginnerGuideWnd.GetData(guideVOList[i].StepID, "partitioning")) == 2)
				{
					beginnerGuideWnd.curGuideType = 1;
				}
			}
		}
	}

	//得到最新的引导表链表
	private void GetGuideUpdateList()
	{
		// Only refreshes the cached list. Nothing is shown here.
		guideVOList = FunctionMgr.GetIns().GetserverTableList();
		GDebug.Log5(" 更新新手引导监听的回调函数 , PlayerInfo.GetIns().lv = " + PlayerInfo.GetIns().lv);
	}
	
	//强制引导广播的回调函数
	private void StrongGuideCallack(bool isFromUI)
	{
		Debug.Log("强引导回调函数!!!!");
		// A StepID of 0 means the window has no step yet. It is set from the "record" column of
		// the first listed step, then the method runs again as a UI broadcast. An empty or null
		// list leaves it at 0 and does nothing.
		if(beginnerGuideWnd.StepID == 0)
		{
			GDebug.Log5(" beginnerGuideWnd.StepID == 0，beginnerGuideWnd.StepID 未赋值 , 此时读取 FunctionMgr.GetIns().GetserverTableList 根据链表里步GuideVO的StepID确定当前走到了哪一步 ");
			guideVOList = FunctionMgr.GetIns().GetserverTableList();
			if(guideVOList != null && guideVOList.Count > 0)
			{
				beginnerGuideWnd.StepID = int.Parse(beginnerGuideWnd.GetData(guideVOList[0].StepID, "record"));
				StrongGuideCallack(true);
			}
			return;
		}
		GDebug.Log5(" beginnerGuideWnd.isFromReconnect = " + beginnerGuideWnd.isFromReconnect + " ,         isFromUI = " + isFromUI);
		// Only two combinations call ButtonMessage: the reconnect flag with a non-UI broadcast,
		// which also clears the flag, or no reconnect flag with a UI broadcast. For example,
		// reconnect true with isFromUI true does nothing.
		if(beginnerGuideWnd.isFromReconnect && !isFromUI) //来自断线重连的广播
		{
			beginnerGuideWnd.isFromReconnect = false;//只执行一次
			beginnerGuideWnd.ButtonMessage();
			GDebug.Log5(" 来自断线重连的广播 !!! 强引导回调函数执行 !!! ");
		}
		else if(!beginnerGuideWnd.isFromReconnect && isFromUI)//来自普通UI界面的广播
		{
			beginnerGuideWnd.ButtonMessage();
			GDebug.Log5(" 来自普通UI界面的广播 !!! 强引导回调函数执行 !!! ");
		}
	}

	private void ButtonMessage_Wnd(int stepID)
	{
		// Reached from the delayed iTween callbacks and from direct calls. After the strong guide,
		// steps that are not tabs make the mask block clicks for coolTime before the step is
		// shown. StepID must be set before ButtonMessage, which shows that step.
		int isTab = int.Parse(beginnerGuideWnd.GetData(stepID, "istab"));
		if(beginnerGuideWnd.isStrongGuideFinished && isTab != 1)
		{
			if(!beginnerGuideWnd.guideMask.activeSelf)
			{
				beginnerGuideWnd.guideMask.SetActive(true);
			}
			beginnerGuideWnd.guideMask.collider.enabled = true;
			Invoke("SetMaskColliderFalse", coolTime);
			GDebug.Log5(" beginnerGuideWnd.guideMask.collider.enabled 已设置为 true ");
		}
		beginnerGuideWnd.StepID                     = stepID;
		beginnerGuideWnd.ButtonMessage();
		if(beginnerGuideWnd.isFromGuide)
		{
			beginnerGuideWnd.isFromGuide = false;
		}
	}

	public void SetMaskColliderStatus(bool flag = false)
	{
		// Sets the mask collider directly. With no argument it turns the collider off.
		beginnerGuideWnd.guideMask.collider.enabled = flag;
	}

	public void SetMaskColliderFalse()
	{
		// Called by name through Invoke with coolTime, so renaming it breaks those delayed calls.
		beginnerGuideWnd.guideMask.collider.enabled = false;
	}

	//一般引导广播的回调函数
	private void GetUITypeCallack(int uiType)
	{
		//强引导没完成就什么也不做
		if(!beginnerGuideWnd.isStrongGuideFinished) 
		{
			return;
		}
		// Handles the broadcast for a UI type once the strong guide is finished. It collects
		// candidate steps for that UI type and schedules the first one that also appears in the
		// server list, after that step's delaytime.
		GDebug.Log5(" uiType = " + uiType);

		// This type controls GetStepIDs: type 1 drops trigger rows (partitioning 3), and type 3
		// drops level-up rows (partitioning 2). It becomes 1 as soon as any cached step has
		// partitioning 2.
		beginnerGuideWnd.curGuideType = 3;
		for (int i = 0; i < guideVOList.Count; i++) 
		{
			if(int.Parse(beginnerGuideWnd.GetData(guideVOList[i].StepID, "partitioning")) == 2)
			{
				beginnerGuideWnd.curGuideType = 1;
				break;
			}
		}
		List<int> stepIDList = new List<int>();
		stepIDList = GetStepIDs(uiType);
		if(stepIDList == null)
		{
			return;
		}

		GDebug.Log5(" stepIDList.Count = " + stepIDList.Count);
		for (int i = 0; i < stepIDList.Count; i++) 
		{
			GDebug.Log5("stepIDList[ " + i + " ] = " + stepIDList[i]);
		}

		GDebug.Log5(" beginnerGuideWnd.isFromGuide = " + beginnerGuideWnd.isFromGuide);
		// Candidates are in ascending step order, so the lowest one that matches wins. For UI type
		// 120, steps 300073 and 300074 are skipped unless LineUpWnd exists and is shown.
		if(!beginnerGuideWnd.isFromGuide)
		{
			for (int i = 0; i < stepIDList.Count; i++) 
			{
				bool flag = false;
				for (int j = 0; j < guideVOList.Count; j++) 
				{
					if(uiType == 120)
					{
						if(stepIDList[i] == 300073 || stepIDList[i] == 300074)
						{
							LineUpWnd lineUpWnd = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
							if(lineUpWnd == null)
							{
								continue;
							}
							else if(!lineUpWnd.IsShow)
							{
								continue;
							}
						}
					}

					if(stepIDList[i] == guideVOList[j].StepID)
					{
						float delayTime = GetDelayTime(stepIDList[i]);
						GDebug.Log5(" stepID = " + stepIDList[i] + " , delayTime = " + delayTime);
						iTween.ShakeRotation(gameObject, iTween.Hash("z",0,"time",0, "delay", delayTime, 
						                                             "oncomplete", "ButtonMessage_Wnd", 
						                                             "oncompletetarget", gameObject, 
						                                             "oncompleteparams", stepIDList[i]));
						GDebug.Log5(" 有匹配的 StepID，StepID = " + stepIDList[i]);
						flag = true;
						break;
					}
				}
				if(flag)
				{
					break;
				}
			}
		}
		else
		{
			// When the broadcast comes from the guide itself, only candidates whose istab is 0 are
			// scheduled. The tab step just before the chosen one is then marked done, so it is not
			// shown again.
			for (int i = 0; i < stepIDList.Count; i++) 
			{
				bool flag = false;
				int isTab = int.Parse((BaseData.GetInst().GetMixData(stepIDList[i])["istab"]).ToString());
				GDebug.Log5(" isTab = " + isTab);
				for (int j = 0; j < guideVOList.Count; j++) 
				{
					if(stepIDList[i] == guideVOList[j].StepID && isTab == 0)
					{
						float delayTime = GetDelayTime(stepIDList[i]);
						GDebug.Log5(" stepID = " + stepIDList[i] + " , delayTime = " + delayTime);
						iTween.ShakeRotation(gameObject, iTween.Hash("z",0,"time",0, "delay", delayTime, 
						                                             "oncomplete", "ButtonMessage_Wnd", 
						                                             "oncompletetarget", gameObject, 
						                                             "oncompleteparams", stepIDList[i]));
						SetTabGuideDone(stepIDList, stepIDList[i]);
						GDebug.Log5(" 有匹配的 StepID，StepID = " + stepIDList[i]);
						flag = true;
						break;
					}
				}
				if(flag)
				{
					break;
				}
			}
		}
	}

	//得到延时时间
	private float GetDelayTime(int stepID)
	{
		float delayTime;
		// "#" in the delaytime column means no delay, which gives 0. Any other value is parsed
		// with the invariant culture, so "0.5" reads the same on every device locale, and text
		// that is not a number throws a FormatException.
		string temp = beginnerGuideWnd.GetData(stepID, "delaytime"); 
		if(temp != "#")
		{
			delayTime = float.Parse(temp, CultureInfo.InvariantCulture);
		}
		else
		{
			delayTime = 0;
		}
		return delayTime;
	}

	/// <summary>
	/// Sets the tab guide done.
	/// </summary>
	/// <param name="stepIDList">Step I.</param>
	/// <param name="stepID">Step I.</param>
	private void SetTabGuideDone(List<int> stepIDList, int stepID)
	{
		// Marks done only the candidate that is exactly one below stepID and has istab 1. For
		// example, scheduling 300041 with tab step 300040 among the candidates sends 300040 with
		// status 2.
		for (int i = 0; i < stepIDList.Count; i++) 
		{
			int isTab = int.Parse(beginnerGuideWnd.GetData(stepIDList[i], "istab"));
			if(stepIDList[i] == stepID - 1 && isTab == 1)
			{
				SessionMgr.Instance().SendGuideUpdate(stepIDList[i], 2);
				GDebug.Log5(" 跳过标签页引导时，设置标签页引导一步的状态为完成，标签页引导 stepIDList[i] = " + stepIDList[i]);
				break;
			}
		}
	}
	
	//参数：引导链表  返回值：链表中是否含有标签页
	private bool IsContainTab(List<GuideVo> guideVOList)
	{
		// Returns true at the first row whose istab is 1, and false for an empty list. The
		// overload below does the same with raw step IDs.
		for (int i = 0; i < guideVOList.Count; i++) 
		{
			int isTab = int.Parse(((IDictionary)BaseData.GetInst().GetMixData(guideVOList[i].StepID))["istab"].ToString());
			if(isTab == 1)
			{
				return true;
			}
		}
		return false;
	}

	//参数：引导表StepID链表  返回值：链表中是否含有标签页
	private bool IsContainTab(List<int> stepList)
	{
		for (int i = 0; i < stepList.Count; i++) 
		{
			int isTab = int.Parse(((IDictionary)BaseData.GetInst().GetMixData(stepList[i]))["istab"].ToString());
			if(isTab == 1)
			{
				return true;
			}
		}
		return false;
	}

	//升级广播的回调函数
	private void GetUpgradeCallack()
	{
		// Marks the cached level-up steps done, then walks config rows upward from 300001 until
		// GetMixData returns null. Each row with terms1 equal to the level and partitioning 2,
		// apart from 300043 and 300050, is sent with status 1. The scan stops at the first missing
		// ID, so the rows must be contiguous.
		beginnerGuideWnd.curGuideType = 1;
		int stepID  = 300001;//引导表中的步ID
		SetStepsState(0);
		while(BaseData.GetInst().GetMixData(stepID) != null)
		{
			IDictionary qry = BaseData.GetInst().GetMixData(stepID);
			if(int.Parse(qry["terms1"].ToString()) == PlayerInfo.GetIns().lv  &&
			   int.Parse(qry["partitioning"].ToString()) == 2 && stepID != 300043 && stepID != 300050)
			{
				SessionMgr.Instance().SendGuideUpdate(stepID, 1);
			}
			stepID++;
		}
		// Only levels 7, 10, 11 and 12 change curGuideStage. Other levels keep the previous stage.
		switch (PlayerInfo.GetIns().lv) 
		{
		case 7:
			beginnerGuideWnd.curGuideStage = 1;
			break;
		case 10:
			beginnerGuideWnd.curGuideStage = 2;
			break;
		case 11:
			beginnerGuideWnd.curGuideStage = 3;
			break;
		case 12:
			beginnerGuideWnd.curGuideStage = 4;
			break;
		default:
			break;
		}
		GDebug.Log5(" 升级时的广播回调函数 , beginnerGuideWnd.curGuideStage = " + beginnerGuideWnd.curGuideStage);
	}
	
	//触发引导广播的回调函数
	private void TriggerGuideCallack(int priority)
	{
		// Works like GetUpgradeCallack for trigger rows: cached partitioning-3 steps are marked
		// done first. Then config rows with this priority and partitioning 3, apart from 300084
		// and 300101, are sent with status 1.
		SetStepsState(1);
		int stepID  = 300001;//引导表中的步ID
		while(BaseData.GetInst().GetMixData(stepID) != null)
		{
			IDictionary qry = BaseData.GetInst().GetMixData(stepID);
			if(int.Parse(qry["priority"].ToString()) == priority  && int.Parse(qry["partitioning"].ToString()) == 3 &&
			   stepID != 300084 && stepID != 300101)
			{
				SessionMgr.Instance().SendGuideUpdate(stepID, 1);
			}
			stepID++;
		}
		GDebug.Log5(" ######################## 触发引导广播的回调函数 , priority = " + priority + " ######################## ");
	}

	//将对应类型的引导步设为完成
	private void SetStepsState(int cullType)
	{
		// cullType 0 selects partitioning 2 and cullType 1 selects partitioning 3. Other values
		// send nothing. It reads a fresh list instead of guideVOList.
		List<GuideVo> list = FunctionMgr.GetIns().GetserverTableList();
		for (int i = 0; i < list.Count; i++) 
		{
			if(cullType == 0 && int.Parse(beginnerGuideWnd.GetData(list[i].StepID, "partitioning")) == 2)
			{
				SessionMgr.Instance().SendGuideUpdate(list[i].StepID, 2);
			}
			if(cullType == 1 && int.Parse(beginnerGuideWnd.GetData(list[i].StepID, "partitioning")) == 3)
			{
				SessionMgr.Instance().SendGuideUpdate(list[i].StepID, 2);
			}
		}
	}

	//得到stepID链表(不同类型不同判断条件)
	private List<int> GetStepIDs(int uitype)
	{
		// Level-up rows (partitioning 2) need terms1 to equal the level exactly. Trigger rows
		// (partitioning 3) need the level to be at least terms1. At level 8, a row with terms1 8
		// and a row with terms1 5 both qualify if their types fit, and the second only if it is
		// partitioning 3.
		List<int> stepList  = new List<int>();//引导表将要触发的步链表
		int stepID          = 300001;        //引导表中的步ID
		while(BaseData.GetInst().GetMixData(stepID) != null)
		{
			IDictionary qry = BaseData.GetInst().GetMixData(stepID);
			//根据分类触发的引导
			if(int.Parse(qry["uitype"].ToString()) == uitype  && int.Parse(qry["terms1"].ToString()) == PlayerInfo.GetIns().lv && 
			   int.Parse(qry["partitioning"].ToString()) == 2) //升级引导
			{
				stepList.Add(stepID);
			}
			if(int.Parse(qry["uitype"].ToString()) == uitype  && PlayerInfo.GetIns().lv >= int.Parse(qry["terms1"].ToString()) && 
			   int.Parse(qry["partitioning"].ToString()) == 3) //首次开启功能引导
			{
				stepList.Add(stepID);
			}
			stepID++;
		}
		if(beginnerGuideWnd.curGuideType == 1)
		{
			for (int i = 0; i < stepList.Count; i++) 
			{
				IDictionary qry = BaseData.GetInst().GetMixData(stepList[i]);
				if(int.Parse(qry["partitioning"].ToString()) == 3)
				{
					// Step IDs are unique, so Remove by value deletes index i. The i-- then checks
					// the element that moved into that slot.
					stepList.Remove(stepList[i]);
					i--;
				}
			}
		}
		if(beginnerGuideWnd.curGuideType == 3)
		{
			for (int i = 0; i < stepList.Count; i++) 
			{
				IDictionary qry = BaseData.GetInst().GetMixData(stepList[i]);
				if(int.Parse(qry["partitioning"].ToString()) == 2)
				{
					stepList.Remove(stepList[i]);
					i--;
				}
			}
		}
		return stepList;
	}

	/******************************************* 开场动画 ****************************************/
	/// <summary>
	/// 播放开场动画
	/// </summary>
	private void PlayOpeningCartoon()
	{
		// Plays the first comic step and sends 310002 with status 1. It then moves the first-login
		// window to z 5, hides the arrow and item, fades the item's first two children and the
		// mask to alpha 0 with no duration, and turns off the mask collider.
		beginnerGuideWnd.PlayCartoonStep(++comicStep);
		SessionMgr.Instance().SendGuideUpdate(310002, 1);
		
		if(firstLogin != null)
		{
			firstLogin.transform.localPosition = new Vector3(0, 0, 5);
			
			beginnerGuideWnd.guideArrow.SetActive(false);
			beginnerGuideWnd.guideItem.SetActive(false);
			//仙尊印隐藏
			TweenAlpha.Begin(beginnerGuideWnd.guideItem.transform.GetChild(0).gameObject, 0, 0);
			TweenAlpha.Begin(beginnerGuideWnd.guideItem.transform.GetChild(1).gameObject, 0, 0);
			TweenAlpha.Begin(beginnerGuideWnd.guideMask, 0, 0);
			beginnerGuideWnd.guideMask.collider.enabled = false;
		}
	}
	/// <summary>
	/// 当按钮被点击时就会触发 对应方法
	/// </summary>
	private void ReassignedButtonMessage()
	{
		GDebug.Log5(" ReassignedButtonMessage 调用时 StepID = " + beginnerGuideWnd.StepID);
		// Makes the clicked guide target the current NGUI touch, so the handler that receives the
		// forwarded message sees it as the touched object. realStepID keeps the step that was
		// clicked, because StepID changes below.
		UICamera.currentTouch.current = beginnerGuideWnd.curClickObj;
		int realStepID = beginnerGuideWnd.StepID;
		if(beginnerGuideWnd.btnFrameFX != null)
		{
			beginnerGuideWnd.DestroyBtnFrameFx();
		}
		if (beginnerGuideWnd.tabNew != null)
		{
			Destroy(beginnerGuideWnd.tabNew);
			beginnerGuideWnd.tabNew = null;
		}

		// Strong-guide branch: the step is reported, StepID moves on by one, and steps 300010 and
		// 300020 go straight back into StrongGuideCallack without hiding the guide.
		if(!beginnerGuideWnd.isStrongGuideFinished)
		{
			UpdateServerStepID(beginnerGuideWnd.StepID);
			beginnerGuideWnd.StepID++;
			beginnerGuideWnd.SetBtnNormal();

			if(realStepID != 300010 && realStepID != 300020)
			{
				beginnerGuideWnd.SetBeginnerGuideVisible(false, 0.5f);
				if(realStepID == 300002 || realStepID == 300013 || realStepID == 300023 )
				{
					beginnerGuideWnd.guideMask.collider.enabled = false;
				}
				GDebug.Log5( " beginnerGuideWnd.functionTarget = " + beginnerGuideWnd.functionTarget);
				GDebug.Log5( " beginnerGuideWnd.functionName = " + beginnerGuideWnd.functionName);
				// Forwards the click to the real button handler by message name. Nothing is sent
				// if the target is null or the name is empty.
				if (beginnerGuideWnd.functionTarget != null && beginnerGuideWnd.functionName != string.Empty)
				{
					beginnerGuideWnd.functionTarget.SendMessage(beginnerGuideWnd.functionName);
				}

				if(realStepID == 300017)
				{
					float delayTime = 0;
					// Step 300017 re-enters StrongGuideCallack(true) after 0.2 seconds if the home
					// page window exists, or after 1.2 seconds if it does not.
					if(WndMgr.Instance().GetWnd(WndID.WND_ID_HOMEPAGE) != null)
					{
						delayTime = 0.2f;
					}
					else
					{
						delayTime = 1.2f;
					}
					iTween.ShakePosition(gameObject, iTween.Hash("z",0,"time",0, "delay", delayTime, 
					                                             "oncomplete", "StrongGuideCallack", 
					                                             "oncompletetarget", gameObject, "oncompleteparams", true));
				}

				// UpdateServerStepID ignores 300025, so StrongGuideFinished reports the final
				// steps instead.
				if(realStepID == 300025 && !beginnerGuideWnd.isStrongGuideFinished)
				{
					StrongGuideFinished();
				}

				// Detour steps: after clicking 300002, StepID becomes 300003 + 200 = 300203.
				// Clicking 300203 then gives 300204 - 201 = 300003 while connected. If the
				// connection is gone, StepID goes back to 300001.
				if(realStepID == 300002 || realStepID == 300013 || realStepID == 300023)
				{
					beginnerGuideWnd.StepID = beginnerGuideWnd.StepID + 200;
				}

				if(realStepID > 300200)
				{
					if(JFSocket.GetInstance().GetTcpclientExConnected())
					{
						beginnerGuideWnd.StepID -= 201;
					}
					else
					{
						//断线重连不上
						beginnerGuideWnd.StepID = 300001;
					}
				}
			}
			else
			{
				StrongGuideCallack(true);
			}
		}
		else
		{
			// After the strong guide, a tab step is marked done as soon as it is clicked.
			if(int.Parse(beginnerGuideWnd.GetData(realStepID, "istab").ToString()) == 1)
			{
				SessionMgr.Instance().SendGuideUpdate(realStepID, 2);
			}

			if(realStepID == 300028)
			{
				beginnerGuideWnd.SetBtnNormal();
			}
			//除去特殊步
			if(realStepID != 300048 && realStepID != 300073 && realStepID != 300082 && realStepID != 300099)
			{
				// These steps open the new-function window, labelled with the next step ID.
				if(realStepID == 300030 || realStepID == 300034 || realStepID == 300038 || realStepID == 300044 || 
				   realStepID == 300051 || realStepID == 300057 || realStepID == 300061 || realStepID == 300066)
				{
					OpenNewFunctionWnd wnd = (OpenNewFunctionWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_OpenNewFunction);
					if(wnd != null){wnd.SetNewFunctionText(realStepID + 1);}
				}
				
				GDebug.Log5( " beginnerGuideWnd.functionTarget = " + beginnerGuideWnd.functionTarget);
				GDebug.Log5( " beginnerGuideWnd.functionName = " + beginnerGuideWnd.functionName);
				if (beginnerGuideWnd.functionTarget != null && beginnerGuideWnd.functionName != string.Empty)
				{
					beginnerGuideWnd.functionTarget.SendMessage(beginnerGuideWnd.functionName);
				}

				//需要延时
				if(realStepID == 300027 || realStepID == 300032 || realStepID == 300040 || realStepID == 300053 || 
				   realStepID == 300059 || realStepID == 300063 || realStepID == 300068 || realStepID == 300079 || 
				   realStepID == 300085 || realStepID == 300088)
				{
					// These steps schedule realStepID + 1 after one second. They also reach the
					// hide call below first.
					iTween.ShakeScale(gameObject, iTween.Hash("z",0,"time",0, "delay", 1d, 
					                                          "oncomplete", "ButtonMessage_Wnd", 
					                                          "oncompletetarget", gameObject, 
					                                          "oncompleteparams", realStepID + 1));
				}

				// The default is the next step after 0.5 seconds. 300055 and 300103 use no delay,
				// and 300064 jumps to 300112 with no delay. 300091 and 300094 read the next row's
				// delaytime directly, so that row must hold a number, not "#".
				if(realStepID == 300055 || realStepID == 300049 || realStepID == 300083 || realStepID == 300091 || realStepID == 300094 || 
				   realStepID == 300100 || realStepID == 300103 || realStepID == 300064)
				{
					//延时时间
					float delayTime = 0.5f;
					int stepID;
					stepID = realStepID + 1;
					switch(realStepID)
					{
					case 300055:
					case 300103:
						stepID = realStepID + 1;
						delayTime = 0f;
						break;
					case 300064:
						delayTime = 0f;
						stepID = 300112;
						break;
					case 300091:
					case 300094:
						stepID = realStepID + 1;
						delayTime = float.Parse(beginnerGuideWnd.GetData(stepID, "delaytime"), CultureInfo.InvariantCulture);
						break;
					default:
						break;
					}
					iTween.ShakePosition(gameObject, iTween.Hash("z",0,"time",0, "delay", delayTime, 
					                                             "oncomplete", "ButtonMessage_Wnd", 
					                                             "oncompletetarget", gameObject, 
					                                             "oncompleteparams", stepID));
				}
				else
				{
					beginnerGuideWnd.SetBeginnerGuideVisible(false, 0f);
				}

				// Steps 300075 to 300077 each chain to the next step after 0.5 seconds.
				if(realStepID == 300075 || realStepID == 300076 || realStepID == 300077)
				{
					iTween.ShakeScale(gameObject, iTween.Hash("z",0,"time",0, "delay", 0.5, 
					                                          "oncomplete", "ButtonMessage_Wnd", 
					                                          "oncompletetarget", gameObject, 
					                                          "oncompleteparams", realStepID + 1));
				}
			}
			else
			{
				// Steps 300048, 300073, 300082 and 300099 skip the forwarding and show the next
				// step at once.
				GDebug.Log5(" 是选择框 !!! ");
				ButtonMessage_Wnd(realStepID + 1);
			}
		}
		GDebug.Log5(" ReassignedButtonMessage 调用后 StepID = " + beginnerGuideWnd.StepID);
	}
	//强引导完毕
	public void StrongGuideFinished()
	{
		GDebug.Log2( " 强引导完毕 !!! " );
		// The flag is set first, so Update and the other callbacks switch to their
		// post-strong-guide behaviour.
		beginnerGuideWnd.isStrongGuideFinished = true;
		beginnerGuideWnd.SetBeginnerGuideVisible(false, 0.5f);
		beginnerGuideWnd.guideMask.SetActive(false);
		beginnerGuideWnd.guideMask.GetComponent<UISprite>().alpha = 0;
		beginnerGuideWnd.guideMask.collider.enabled = false;
		// Reports steps 300001 through 300025 (i from 0 to 24) with status 2.
		for (int i = 0; i < 25; i++) 
		{
			SessionMgr.Instance().SendGuideUpdate( 300001 + i, 2);
		}
	}

	/// <summary>
	/// 通知服务器当前进行到哪一步
	/// </summary>
	/// <param name="stepID">Step ID.</param>
	private void UpdateServerStepID(int stepID)
	{
		GDebug.Log5(" 通知服务器当前进行到哪一步 : stepID = " + stepID);
		// 300025 is skipped because StrongGuideFinished reports it. Otherwise the step gets status
		// 2 and its successor gets status 1. Detour starts 300002, 300013 and 300023 point to
		// +200, and detour steps 300203, 300214 and 300224 point back by -200.
		if(stepID == 300025) {return;}
		if(!beginnerGuideWnd.isStrongGuideFinished)
		{
			SessionMgr.Instance().SendGuideUpdate(stepID, 2);
			if(stepID == 300002 || stepID == 300013 || stepID == 300023)
			{
				SessionMgr.Instance().SendGuideUpdate(stepID + 200, 1);
			}
			else if(stepID == 300203 || stepID == 300214 || stepID == 300224)
			{
				SessionMgr.Instance().SendGuideUpdate(stepID - 200, 1);
			}
			else
			{
				SessionMgr.Instance().SendGuideUpdate(stepID + 1, 1);
			}
		}
	}
	
	private void OnCartoonClick()
	{
		// This runs only on a first login while the first-login window exists and the comic is
		// unfinished. A running battle pauses progress. From comicStep 3, one click plays step 4
		// and ends the comic in the same call.
		if( PlayerInfo.GetIns().isFirstLogin == 0 && firstLogin != null && !isComicFinished)
		{
			if(comicStep < 4 && !beginnerGuideWnd.isBattleRunning)
			{
				beginnerGuideWnd.PlayCartoonStep(++comicStep);
			}
			if(comicStep >= 4)
			{
				EndCartoonPlay();
			}
		}
	}

	/// <summary>
	/// 结束动漫播放
	/// </summary>
	private void EndCartoonPlay()
	{
		// firstLogin must not be null and must carry FirstLoginEvent. The caller has already
		// checked it for null.
		FirstLoginEvent frisLoginEvent   = firstLogin.GetComponent<FirstLoginEvent>();

		frisLoginEvent.SendGetFollowerInfoRQ();

		//等待特效1级
		GameObject waitFX = PrefabMgr.Instance().GetPrefab("1.wait");
		// The wait effect is stored in loadFX. Message 54 destroys it through Destory1Wait.
		beginnerGuideWnd.loadFX = NGUITools.AddChild(gameObject, waitFX);
		beginnerGuideWnd.loadFX.transform.localPosition = new Vector3(0, 0, -1);
		waitFX = null;


		//播放完动漫后选中页面
		//OpeningCartoon8
		Transform end = transform.FindChild("GuidePanel/OpeningCartoon8");
		// The final comic panel is centred, loses its BoxCollider so it no longer takes clicks,
		// and fades to alpha 0 over 0.3 seconds.
		if(end != null)
		{
			end.localPosition = Vector3.zero;
			Destroy(end.GetComponent<BoxCollider>());
			TweenAlpha.Begin(end.gameObject, 0.3f, 0);
		}
		isComicFinished = true;
		// loadFX is switched off while it is moved to layer 12, then switched back on.
		beginnerGuideWnd.loadFX.SetActive(false);
		NGUITools.SetLayer(beginnerGuideWnd.loadFX, 12);
		beginnerGuideWnd.loadFX.SetActive(true);
	}

	private void Des(GameObject obj)
	{
		// Null-checked helpers. Des destroys the object, and the SetActive and SetColliderFalse
		// helpers below change state only when their target exists.
		if(obj != null){Destroy(obj);}
	}

	//等待特效
	private void Destory1Wait()
	{
		NGUITools.Destroy(beginnerGuideWnd.loadFX);
	}

	private void SetActiveTrue(GameObject obj)
	{
		if(obj != null){obj.SetActive(true);}
	}
	
	private void SetActiveFalse(GameObject obj)
	{
		if(obj != null){obj.SetActive(false);}
	}

	private void SetColliderFalse(GameObject obj)
	{
		if(obj.collider != null){obj.collider.enabled = false;}
	}
	
	private void LoadCartoonBattleFX()
	{
		// Starts loading the "StartBattle_BeginnerGuide" effect through the main Loader and shows
		// a wait effect until StartBattle_BeginnerGuide removes it.
		Loader loader = GameTools.GetMain().GetComponent<Loader>();
		StartCoroutine(loader.LoadFXPrefab(gameObject, "StartBattle_BeginnerGuide"));

		GameObject waitFX = PrefabMgr.Instance().GetPrefab("1.wait");
		bodyAnimation = NGUITools.AddChild(gameObject, waitFX);
		waitFX = null;
	}
	
	private void StartBattle_BeginnerGuide()
	{
		BattleMgr.GetIns().StartBattle_BeginnerGuide();
		NGUITools.Destroy(bodyAnimation);
	}

	private void ComicBattleFinish()
	{
		// Puts the comic back on step 3 and clears the battle flag, so the next OnCartoonClick
		// plays step 4 and then ends the comic.
		beginnerGuideWnd.PlayCartoonStep(3);
		comicStep = 3;
		beginnerGuideWnd.isBattleRunning = false;

	}

	private void Update()
	{
		// Does nothing above level 22. After the strong guide, any left-mouse press while the mask
		// is not blocking hides the guide and its frame effect at once.
		if(PlayerInfo.GetIns().lv > 22)
		{
			return;
		}
		//鼠标左键
		if(Input.GetKeyDown(KeyCode.Mouse0) && beginnerGuideWnd.isStrongGuideFinished && beginnerGuideWnd.guideMask.collider.enabled == false)
		{
			beginnerGuideWnd.SetBeginnerGuideVisible(false, 0);
			if(beginnerGuideWnd.btnFrameFX != null)
			{
				beginnerGuideWnd.DestroyBtnFrameFx();
			}
		}
	}

	void desctroyBtnFrameFx()
	{
		// A wrapper with no parameters around DestroyBtnFrameFx.
		beginnerGuideWnd.DestroyBtnFrameFx();
	}
}
