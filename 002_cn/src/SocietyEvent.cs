/*
 * Drives the society (chapter map) window: it registers message listeners in Start, plays a timed
 * entry sequence in Show, and removes the same listeners in Close. Clicks on chapters, sub-levels,
 * sweep buttons and reward items all read their IDs from the UIData component on the clicked
 * object or its parent. They then query BaseData tables, send session requests or open other
 * windows. Chapter switches run wnd.LeaveAnimation with a method name, and LeaveEnd later
 * dispatches that name by SendMessage. The WndMgr showing flag is held true during transitions,
 * and OnLeverBtnClick ignores clicks while it is set.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class SocietyEvent:BaseEvent
{
	private SocietyWnd wnd;
	private GameObject society_panel;	//面板根节点
	
	private GameObject passChapter_particle_prefab;
	private GameObject passChapter_particle;
	
	private int selChapterID;		// 选中的章节ID
	
	/// <summary>
	/// wnd must be fetched before the listeners are added, because the EventToggleUpdate listener
	/// is bound to wnd.UpdateToggle.
	/// </summary>
	private void Start()
	{
		wnd=(SocietyWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_SOCIETY);
	
		passChapter_particle_prefab=PrefabMgr.Instance().GetPrefab("gong_xi_guo_guan");
		
		//添加监听事件
		Messenger.AddListener<int,int>(EventID.DROP_UPDATE_INFO,OnToggleRushDelegate);		//快速战斗
		Messenger.AddListener<int>(EventID.EventToggleUpdate,wnd.UpdateToggle);		//章节状态修改
		Messenger.AddListener<int>(EventID.SESSION_GET_CHAPTER_FORCE,OnEateDelegate);		//扫荡
		Messenger.AddListener(9999,OnBattleEnd);		//战斗结束
		Messenger.AddListener(10191,ShowFightingInfo);	//显示章节战斗结果
		Messenger.AddListener(EventID.SESSION_UPDATE_USER_INFO,OpenNextToggle); //开启下一个章节菜单
		Messenger.AddListener(EventID.GameDisconnection,UpdateGameDisconnect);	//网络连接断开
	}
	
	public override void Show()
	{
		base.Show();
		
		WndMgr.Instance().SetShowing(true);
		
		society_panel=GameTools.GetGameObject("society_panel",gameObject);
		
		// Entry is chained by Invoke: at 0.6s WaitOtherWnd runs, at 1.1s BeginMove runs, and at
		// 1.6s MoveEnd clears the showing flag.
		Invoke("WaitOtherWnd",0.6f);
		
		Music.getInit().FadeInBGMusic("SocietyMusic",2.5f,2.5f,true);
	}
	
	//断线重连时内存清除，需要重新获取章节信息
	private void UpdateGameDisconnect()
	{
		// After a disconnect, chapter info is requested again with ID 0.
		SessionMgr.Instance().SendGetToggleInfoRQ(0);
	}
	
	private void WaitOtherWnd()
	{
		// The showing flag is cleared only around the player-info call and then set again, so the
		// panel slide still counts as a transition.
		WndMgr.Instance().SetShowing(false);
		GameTools.GetPlayerInfoNotGongGao();
		WndMgr.Instance().SetShowing(true);
		
		Invoke("BeginMove",0.5f);
	}
	
	//开始移动UI
	private void BeginMove()
	{
		society_panel.SetActive(true);
		// MoveFrom starts the panel at y -2 and eases it back to its placed position over 0.5s,
		// matching the MoveEnd delay.
		iTween.MoveFrom(society_panel,iTween.Hash("y",-2f,"time",0.5f,"easetype","easeOutCubic"));
		Invoke("MoveEnd",0.5f);
		
		Music.getInit().PlaySound("FaerieShow");
	}
	
	//移动结束
	private void MoveEnd()
	{
		WndMgr.Instance().SetShowing(false);
		wnd.ShowCompleted();
	}
	
	//点击章节Toggle
	private void OnLeverBtnClick ()
	{
		if(WndMgr.Instance().GetShowing())
			return;
		GameObject clickToggle=UICamera.currentTouch.current;
		// The chapter ID comes from the UIData on the clicked Toggle's parent; the boxed value
		// must be an int for this cast to succeed.
		selChapterID=(int)clickToggle.transform.parent.GetComponent<UIData>().Data;
		
		if(wnd.GetCurChapter()==selChapterID)
			return;
		
		// A chapter that is already loaded is switched to locally through the leave animation. Any
		// other chapter is requested from the server instead.
		if(Manager<ToggleMgr>.GetIns().IsLoadChapter(selChapterID))
		{
			wnd.LeaveAnimation("OnLoadChapter");
			return;
		}
		
		SessionMgr.Instance().SendGetToggleInfoRQ((uint)selChapterID);
	}
	
	//选中章节改变
	private void OnLoadChapter()
	{
		// A non-positive selection falls back to the current chapter and closes the battle loading
		// window.
		if(selChapterID<=0)
		{
			WndMgr.Instance().CloseWnd(WndID.WND_ID_BATTLE_LOAD);
			selChapterID=wnd.GetCurChapter();
		}
		// The old selection is reset to Normal before the new one becomes Active, so only one
		// chapter stays highlighted.
		wnd.SetChapterState(wnd.GetSelectChapter(),SocietyWnd.ToggleState.Normal);
		wnd.SetChapterState(selChapterID,SocietyWnd.ToggleState.Active);
		wnd.ShowSubLeverList(selChapterID);
	}
	
	//设置按钮不可用（点击提示开启条件）
	private void OnLeverDisAbleBtnClick()
	{
		GameObject clickToggle=UICamera.currentTouch.current;			
		int selectChapter=(int)clickToggle.transform.parent.GetComponent<UIData>().Data;
		// The tip shows the name of the chapter whose ID is one lower than the clicked one,
		// together with the clicked chapter's name.
		int id=selectChapter-1;
		GameTools.ShowTips(201099,BaseData.GetInst().GetMixData(id)["name"].ToString(),BaseData.GetInst().GetMixData(selectChapter)["name"].ToString());
	}
	
	//点击子章节Toggle
	private void OnSubLeverBtnClick()
	{
		GameObject clickToggle=UICamera.currentTouch.current;
		if(clickToggle==null)
			return;
		GameObject clickChild=clickToggle.transform.parent.gameObject;
		UIData uiData=clickChild.GetComponent<UIData>();
		
		if(uiData==null)
			return;
		Debug.Log(uiData.Data.ToString());
		
		SocietyChildWnd childWnd=(SocietyChildWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SocietyChild);
		
		if(childWnd!=null)
		{
			childWnd.SetToggleID(wnd.GetSelectChapter(),(int)uiData.Data);
		}
		
		// The battle's toggle ID is set even when the child window fails to open.
		BattleMgr.GetIns().ToggleID=(int)uiData.Data;
		
	}
	
	//快速战斗 结果的回调
	private void OnToggleRushDelegate(int resid,int count)
	{
	}
	
	//扫荡	结果的回调
	private void OnEateDelegate(int chapterID)
	{
		IDictionary tempDict=BaseData.GetInst().GetMixData(chapterID);
		List<RewardVO> rewardList=new List<RewardVO>();;
		// Exactly three rewards are read. For i=0 the keys are "obtainItem1" and "item1Num", and
		// for i=2 they are "obtainItem3" and "item3Num".
		for(int i=0;i<3;i++)
		{
			RewardVO rewardVO=new RewardVO();
			rewardVO.id=int.Parse(tempDict["obtainItem"+(i+1)].ToString());
			rewardVO.num=int.Parse(tempDict["item"+(i+1)+"Num"].ToString());
			
			rewardList.Add(rewardVO);
		}
		
		// The three rewards float up one after another, 0.5s apart, while the chapter is marked as
		// swept and the award window opens.
		StartCoroutine(DisplayRewardItem_IEnumerator(wnd.GetWndGameObject(),rewardList,0.5f));
		wnd.SetEaten(chapterID);
		
		WndMgr.Instance().ShowWnd(WndID.WND_ID_ReceiveAward);
	}
	
	public override void Close()
	{
		ClearParticle();
		
		// Each removal uses the same message ID and handler that Start registered.
		Messenger.RemoveListener<int,int>(EventID.DROP_UPDATE_INFO,OnToggleRushDelegate);
		Messenger.RemoveListener<int>(EventID.EventToggleUpdate,wnd.UpdateToggle);
		Messenger.RemoveListener<int>(EventID.SESSION_GET_CHAPTER_FORCE,OnEateDelegate);
		Messenger.RemoveListener(9999,OnBattleEnd);
		Messenger.RemoveListener(10191,ShowFightingInfo);
		Messenger.RemoveListener(EventID.SESSION_UPDATE_USER_INFO,OpenNextToggle);
		Messenger.RemoveListener(EventID.GameDisconnection,			UpdateGameDisconnect);
		
		base.Close();
		Music.getInit().FadeInBGMusic("Default",2.5f,2.5f,true);	
	}
	
	private void ClearParticle()
	{
		// 清除组小猿成功特效
		if(passChapter_particle !=null)
		{
			UnityEngine.Object.Destroy(passChapter_particle);
		}
		// The prefab reference is also dropped, so PlayPassEffect has to fetch it again before it
		// instantiates.
		passChapter_particle_prefab=null;
	}
	
	// 战斗结束		显示成功特效
	private void OnBattleEnd()
	{
		//判断是否是主线关卡			
		if(wnd.GetSelectChapter()>=Manager<ToggleMgr>.GetIns().FIRSTTOGGLEID
			&& wnd.GetSelectChapter()<=Manager<ToggleMgr>.GetIns().FINALTOGGLEID)
		{
			Debug.Log("------------------------------wnd.GetSelectChapter()"+wnd.GetSelectChapter());
			Debug.Log("------------------------------ToggleMgr.GetIns().FIRSTTOGGLEID"+Manager<ToggleMgr>.GetIns().FIRSTTOGGLEID);
			Debug.Log("------------------------------ToggleMgr.GetIns().FINALTOGGLEID"+Manager<ToggleMgr>.GetIns().FINALTOGGLEID);
			
			// The selected ID is mapped to its parent chapter through the parentCrossing field,
			// and both pass checks use that parent.
			int chapterID=int.Parse(BaseData.GetInst().GetMixData(wnd.GetSelectChapter())["parentCrossing"].ToString());
			Debug.Log("------------------------------chapterID"+chapterID);
			
			if(BattleMgr.GetIns().IsBattleWin && Manager<ToggleMgr>.GetIns().IsPassed(chapterID) 
			&& Manager<ToggleMgr>.GetIns().IsPassing(chapterID))
			{
				StartCoroutine(PlayPassEffect());
			}
			
		}
	}
	
	private IEnumerator PlayPassEffect()
	{
		// After a 0.3s delay, any earlier effect is destroyed so at most one instance is kept in
		// passChapter_particle.
		yield return new WaitForSeconds(0.3f);
		ClearParticle();
		
		GameObject root =Utility.GetRoot();
		passChapter_particle_prefab=PrefabMgr.Instance().GetPrefab("gong_xi_guo_guan");
		passChapter_particle=GameTools.AddPrimaryChild(root,passChapter_particle_prefab);
	}
	
	// 播放剧情动画
	private void OnStoryBtnClick ()
	{
		GameObject clickBtn=UICamera.currentTouch.current;
		UIData uiData=clickBtn.GetComponent<UIData>();
		if(uiData!=null && uiData.Data!=null)
		{
			ToggleStoryWnd storyWnd=(ToggleStoryWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_ToggleStory);
			if(storyWnd==null)
				return;
			storyWnd.SetChapter((int)uiData.Data);
		}
	}
	
	// 跳转剧情动画
	private void OnContinueBtnClick()
	{
		wnd.LeaveAnimation("OnContinue");
	}
	
	private void OnContinue()
	{		
		int toggleID=Manager<ToggleMgr>.GetIns().GetLatestToggle();
		IDictionary tempDict=BaseData.GetInst().GetMixData(toggleID);
		// Continue jumps to the parent chapter of the latest toggle and makes it the Active
		// chapter.
		int crossing=int.Parse(tempDict["parentCrossing"].ToString());
		wnd.SetChapterState(wnd.GetSelectChapter(),SocietyWnd.ToggleState.Normal);
		wnd.SetChapterState(crossing,SocietyWnd.ToggleState.Active);
		wnd.ShowSubLeverList(crossing);
	}
	
	// 显示战斗准备界面
	private void ShowFightingInfo()
	{
		Manager<DropMgr>.GetIns().battleResult=1;
		FightingInformationWnd infoWnd=(FightingInformationWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FightingInformation);
		if(infoWnd==null)
			return;
		infoWnd.SetRepeated(true);
	}
	
	//扫荡的回调
	private void OnEatBtnClick_Yes()
	{
		GameObject click=UICamera.currentTouch.current;
		UIData uiData=click.transform.parent.GetComponent<UIData>();
		if(uiData!=null&&uiData.Data!=null)
		{
			// The boxed Data has to be unboxed as int before it is converted to uint; a direct
			// uint cast would fail on a boxed int.
			SessionMgr.Instance().SendGetForce((uint)(int)uiData.Data);
		}
	}
	
	private void OnEatBtnClick_No()
	{
		GameTools.ShowTips(201019);
	}
	
	private void OnEatBtnClick_End()
	{
		GameTools.ShowTips(201080);
	}
	
	private void GoodsInformation()
	{
		GameObject click=UICamera.currentTouch.current;
		UIData uiData=click.transform.GetComponent<UIData>();
		if(uiData==null)
			return;
		
		int itemID=(int)uiData.Data;
		// Skill entries are redirected through their itemid field, so prop data and cType are read
		// for the linked item.
		if(BaseData.GetInst().GetPropType(itemID)==PropType.Skill)
		{
			itemID=int.Parse(BaseData.GetInst().GetMixData(itemID)["itemid"].ToString());
		}
		int cType=int.Parse(BaseData.GetInst().GetPropData(itemID)["cType"].ToString());
		// cType 4, 11, 12 and 13 open the equipment window, 1 the follower window, 2 the skill
		// window, and any other value the prop window.
		if(cType==4||cType==11||cType==12||cType==13)
		{
			EquipInfoWnd equipWnd=(EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
			if(equipWnd==null)
				return;
			equipWnd.ShowInfo(itemID,-1,EquipInfoWnd.BtnShowType.CloseOnly);
		}
		else if(cType==1)
		{
			FollowerInfoWnd followerWnd=(FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
			if(followerWnd==null)
				return;
			followerWnd.ShowInfo(itemID,false,-1,FollowerInfoWnd.BtnShowType.CloseOnly);
		}
		else if(cType==2)
		{
			SkillInfoWnd skillWnd=(SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
			if(skillWnd==null)
				return;
			// The skill window receives the original clicked ID, not the remapped itemID.
			skillWnd.ShowInfo(0,(int)uiData.Data,-1,SkillInfoWnd.BtnShowType.CloseOnly,false,null);
		}
		else
		{
			PropInfoWnd propWnd=(PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
			if(propWnd==null)
				return;
			propWnd.SetProp(itemID,-1);
		}
	}
	
	public IEnumerator DisplayRewardItem_IEnumerator(GameObject parent,List<RewardVO> rewardList,float intervalTime)
	{
		for(int i=0;i<rewardList.Count;i++)
		{
			DisplayRewardItem(parent,rewardList[i].id,rewardList[i].num);
			yield return new WaitForSeconds(intervalTime);
		}
	}
	
	/// <summary>
	/// 显示动态生成的获得物品
	/// </summary>
	/// <param name='parent'>
	/// Parent.
	/// </param>
	/// <param name='propID'>
	/// Prop. 道具/小伙伴/技能ID
	/// </param>
	public void DisplayRewardItem(GameObject parent,int propID,int rewardNum)
	{
		if(BaseData.GetInst().GetPropType(propID)==PropType.Skill)
		{
			propID=int.Parse(BaseData.GetInst().GetMixData(propID)["itemid"].ToString());
		}
		IDictionary tempDic=BaseData.GetInst().GetPropData(propID);
		string propName=tempDic["name"].ToString();
		GameObject rewardItem=NGUITools.AddChild(parent,PrefabMgr.Instance().GetPrefab("4_RewardItem"));
		rewardItem.layer=LayerMask.NameToLayer("Default");
		// Each reward starts at local (-100,-200,-50) and MoveTo carries it to local y 280.
		rewardItem.transform.localPosition=new Vector3(-100,-200,-50);
		UILabel rewardDes=GameTools.GetComponent<UILabel>("rewardDes_RewardItem",rewardItem);
		UISprite img_head=GameTools.GetComponent<UISprite>("img_RewardItem",rewardItem);
		UISprite img_frame=GameTools.GetComponent<UISprite>("frame_RewardItem",rewardItem);
			
		rewardDes.text=propName+" × "+rewardNum;
		GameTools.SetQualitySprite(img_frame,int.Parse(tempDic["quality"].ToString()),1);
		GameTools.SetIconSprite(img_head,propID,0.53097343f);
		img_frame.transform.localScale=new Vector3(65,65,1);
		img_head.transform.localScale=new Vector3(60,60,1);
		img_head.transform.localPosition=new Vector3(0,0,-1);
			
		// With duringTime 2, the zero-length PunchScale serves as a timer that calls Fade at 1.6s.
		// Fade then takes 0.4s, so the fade ends at 2.0s, when MoveTo also completes.
		float duringTime=2;
		object []o=new object[2]{rewardItem,duringTime*1/5};
		iTween.MoveTo(rewardItem,iTween.Hash("y",280,"islocal",true,"time",duringTime,"delay",0,"easetype",iTween.EaseType.linear,
		"oncomplete","Des","oncompletetarget",this.gameObject,"oncompleteparams",rewardItem));
		iTween.PunchScale(rewardItem,iTween.Hash("z",0,"time",0,"delay",duringTime*4/5,
			"onstart","Fade","onstarttarget",this.gameObject,"onstartparams",o));
			
	}
	
	private void Fade(object[] param)
	{
		GameObject rewardItem=(GameObject)param[0];
		float total=(float)param[1];
		
		TweenAlpha.Begin(rewardItem,total,0f);
		// The zero-time ShakePosition delays Des by the fade length. Des may therefore be reached
		// from both this chain and MoveTo, and it skips an object that is already gone.
		iTween.ShakePosition(rewardItem,iTween.Hash("z",0,"time",0,"delay",total,
		"oncomplete","Des","oncompletetarget",this.gameObject,"oncompleteparams",rewardItem));
	}
	
	private void Des(GameObject obj)
	{
		if(obj!=null)
			Destroy(obj);
	}
	
	//球是否解锁（点击lock提示等级）
	public void LvIsLock()
	{
		GameObject click=UICamera.currentTouch.current;
		UIData uiData=click.transform.parent.GetComponent<UIData>();
		int level=(int)uiData.Data;
		GameTools.ShowTips(201073
		                   ,BaseData.GetInst().GetMixData(level)["Level"].ToString()
		                   )	;
	}
	
	private void EnterEnd()
	{			
		WndMgr.Instance().SetShowing(false);
		
		// Players below level 4 get guide message 2 with true.
		if(PlayerInfo.GetIns().lv<4)
			BeginnersGuideMessenger.Broadcast<bool>(2,true);
	}
	
	public void LeaveEnd(string _callback)
	{
		wnd.ClearSubLeverList();
		WndMgr.Instance().SetShowing(false);
		wnd.toggleParent.transform.localPosition=Vector3.zero;
		// An empty callback only resets the list and position. Any other name must match a method
		// on a component of this GameObject, such as OnLoadChapter or OnContinue.
		if(!_callback.Equals(string.Empty))
		{
			gameObject.SendMessage(_callback);
		}
		
	}
	
	/*
	 * 战斗准备界面更新类型到达一定等级开启下一个章节
	 */
	private void OpenNextToggle()
	{
		// The locked sub-level in wnd.lockToggle is checked on each user-info update against its
		// Level field. Once the player's level is high enough, it gets the OnSubLeverBtnClick
		// handler, its lock icon is hidden, and lockToggle is cleared so the unlock happens once.
		if(wnd.lockToggle==null)
			return;
		UIData uiData=wnd.lockToggle.GetComponent<UIData>();
		int id=(int)uiData.Data;
		//开启下一个章节
		IDictionary toggleInfo=BaseData.GetInst().GetMixData(id);
		GameObject clockIcon=GameTools.GetGameObject("Sub_lv_lock",wnd.lockToggle);
		if(PlayerInfo.GetIns().lv>=int.Parse(toggleInfo["Level"].ToString()))
		{
			GameTools.EventClick("SubLeversItem_Btn_Type",wnd.lockToggle,wnd.GetWndGameObject(),"OnSubLeverBtnClick");
			clockIcon.SetActive(false);
			wnd.lockToggle=null;
		}
		
	}
}
