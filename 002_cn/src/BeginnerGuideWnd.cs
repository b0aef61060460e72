/*
 * Runs a beginner tutorial overlay on top of the game's other windows. For each step it reads that
 * step's fields from a guide table through GetData, then finds the button the player must press in
 * another window. It highlights that button, sends its click to this window, and places an arrow,
 * a frame effect and a text box around it. ButtonMessage is the entry point for a step: it
 * restores the previous button, calls SetBtnHide and then ProcessGuideStep, which fills originBtn,
 * functionTarget and functionName for SetBtnNormal to write back later. Other members grey out
 * home-page buttons by player level and broadcast trigger guides when inventory conditions hold,
 * sending each result through SessionMgr.SendGuideUpdate.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

// 引导 ui
public class BeginnerGuideWnd : BaseWnd {
	
	// 当前的大步骤 ID
	public int StepID;
	
	// 大步骤的时候使用的本地指针
	private List< GuideVo > guideVOList = new List< GuideVo >();
	
	// 是否强引导全部结束
	public bool isStrongGuideFinished;
	
	// 按钮位阵 ( 遮盖之前的按钮 )
	private List< GameObject > btnList = new List< GameObject >();
	
	// 目标按钮的原始消息响应函数
	public string functionName = string.Empty;

	// 被重新设置消息响应对象的按钮
	public GameObject originBtn;
	
	// 原始按钮层级
	public int formerLayer;

	// 是否引导添加过 Panel 组件
	public bool isPanelAdded = false;
	
	// 是否引导点按钮时回调 GuideWnd
	public bool isFromGuide = false;
	
	private int formerCartoonStep = 1;
	
	// 卡通播放组件设置
	private int cartoonNum = 0;
	
	private bool isCartoonAdd = false;
	
	private GameObject formerCartoon;
	private GameObject curCartoon;
	
	public List< GameObject > cartoonList = new List< GameObject >();
	
	/// <summary>
	/// While non-null, SetBtnFrameFX will not create another effect; DestroyBtnFrameFx removes its
	/// parent container and resets this to null.
	/// </summary>
	public GameObject btnFrameFX;

	// 播放卡通点击时将其失活防止过度点击
	public bool isTouched = false;
	
	// 是否是断线重连后重回引导
	public bool isFromReconnect = false;
	
	/// <summary>
	/// Values start at 1, so TriggerGuide is 5; used as the broadcast message type and as the value
	/// stored in curGuideType.
	/// </summary>
	public enum GuideBroadcastType : uint {
		WeakGuide = 1, 
		StrongGuide, 
		GetUIType, 
		Upgrade, 
		TriggerGuide, 
	};
	
	/// <summary>
	/// TriggerGuide here is 3 and is compared with the table's "partitioning" field, unlike
	/// GuideBroadcastType.TriggerGuide which is 5.
	/// </summary>
	public enum GuideType : uint {
		
		// 弱引导
		WeakGuide = 1, 
		
		// 强引导
		StrongGuide, 
		
		// 触发引导
		TriggerGuide, 
	}
	
	// 当前引导阶段
	public int curGuideStage = 1;
	
	// 当前引导类型
	public int curGuideType = 1;
	public GameObject tabNew;
	
	public static int LevelRestrict = 23;

	/// <summary>
	/// Overwritten by SetOtherBtnFalse with the level-based list and by SetHomepageBtnHide with the
	/// FunctionMgr list; the two sources are not merged.
	/// </summary>
	private List<string> shownBtnList = new List<string>();
	public bool isBattleRunning = false;
	
	public enum CurGuideStage {
		Residue = 1, // 抓战俘之前
		SwordFight, // 研武
		Slave, // 打死土匪+掌门叙话 之后
		Boss // n 次攻击 Boss 之后
	}

	/// <summary>
	/// Depth values for the overlay parts: the button effect (-700) and the text item (-701) get
	/// far more negative z than the mask (-1), which the comment in addBtnFx relies on to keep
	/// effects above the mask; the arrow sits at -8.
	/// </summary>
	private const int MaskPos_Z = -1;
	private const int ItemPos_Z = -701;
	private const int ArrayPos_Z = -8;
	private const int BtnFX_Z = -700;

	public GameObject guidePanel;
	public GameObject guideMask;
	public GameObject loadFX;
	public GameObject guideItem;
	public GameObject guideArrow;
	public GameObject LengthBox;
	private UILabel guideContent;
	public UITexture BeginnerGuide_guideGirl;

	// 按钮消息响应的目标
	public GameObject functionTarget;
	
	/// <summary>
	/// Set by ReassignButtonMessage to whichever button had its click redirected.
	/// </summary>
	public GameObject curClickObj; // 本次要让玩家点击的物体

	/// <summary>
	/// Numbered 1 to 4 to match the table's "direction" field; 0 hides the arrow and -1 leaves it
	/// untouched in SetArrayDirection.
	/// </summary>
	private enum Direction {
		LEFT = 1,
		RIGHT,
		DOWN,
		UP
	};
	
	/// <summary>
	/// Sixteen menu button names that level gating may grey out, filled once by AddAllBtnList from
	/// InitEvent.
	/// </summary>
	private List< string > allBtnList = new List< string >();

	/// <summary>
	/// Must run before any step is processed, because ButtonMessage and its helpers dereference
	/// guidePanel, guideMask, guideItem, guideArrow and guideContent found here by child name.
	/// </summary>
	public override void InitEvent()
	{
		guidePanel = GameTools.GetGameObject( "GuidePanel", wndObject );
		guideMask = GameTools.GetGameObject( "GuideMask", wndObject );
		guideItem = GameTools.GetGameObject( "BeginnerGuideItem", wndObject );
		guideArrow = GameTools.GetGameObject( "xin_shou_yin_dao_jian_dou", wndObject );
		guideContent = GameTools.GetComponent< UILabel >( "dialogContents", wndObject );
		BeginnerGuide_guideGirl = GameTools.GetComponent< UITexture >( "BeginnerGuide_guideGirl", wndObject );
        LengthBox = PrefabMgr.Instance().GetPrefab("xin_shou_yin_dao_kuang_2");
		GameTools.SetFollLGSprite( BeginnerGuide_guideGirl, 73219, 1.0f, "Default", false );

		// 等级 4 会弹《鬼影书卷》，所以禁止弹《强引导剧情》
		if( PlayerInfo.GetIns().lv >= 4 ) {
			isStrongGuideFinished = true;
		}else {
			isStrongGuideFinished = false;
		}

		guideVOList = Manager< FunctionMgr >.GetIns().GetserverTableList();
		
		// Fills allBtnList once; calling InitEvent again would append the names a second time.
		AddAllBtnList();

		// 先将引导物品设为透明
		setChildsAlpha( guideItem.transform, 0, 0 );
	}

	public override void Show()
	{
		base.Show();
		
		// 若不是第一次登陆的玩家才会渐隐
		if( PlayerInfo.GetIns().isFirstLogin == 0 )
		{
			//播放渐隐 
        	Utility.GetRoot().SendMessage( "fadeIn" );
		}
		
		Music.getInit().FadeInBGMusic("Default", 2.5f, 2.5f, true);
	}

	public override void Close ()
	{
		base.Close ();
	}

	private  void BeginnerGuideBattle()
	{	
		// Sets the battle toggle before the delayed callback starts the battle effects.
		BattleMgr.GetIns().ToggleID = 140110;
		// A zero-time shake is used only as a timer: after a 0.05 s delay iTween calls
		// LoadCartoonBattleFX on the window object.
		iTween.ShakePosition( wndObject, iTween.Hash("z", 0, "time" , 0, "delay", 0.05, "oncomplete", "LoadCartoonBattleFX", "oncompletetarget", wndObject));
	}

	// 播放卡通前后的动画播放结束后调用
	private void onFinished()
	{
		// Shared completion callback for the before- and after-battle movies; the window object's
		// OnCartoonClick handler advances the cartoon.
		wndObject.SendMessage( "OnCartoonClick" );
	}
	
	// 播放卡通动画
	public void PlayCartoonStep( int step )
	{
		// Only steps 1 to 3 exist; any other value does nothing.
		if( step < 1 || step > 3 )
		{	
			return;
		}
		
		// 第 1 步播放前播放
		if( step == 1 )
		{
			// Step 1 plays the pre-battle movie and continues through onFinished when it ends.
			GuideMovieWnd.ShowBeforeBattleMovie( onFinished );
		}
		else if( step == 2 )
		{	
			// Step 2 marks the battle as running and starts it through the delayed callback in
			// BeginnerGuideBattle.
			isBattleRunning = true;
			BeginnerGuideBattle();
		}
		// 第 3 步播放后播放
		else if( step == 3 )
		{
			//战斗结束
			GuideMovieWnd.ShowAfterBattleMovie( onFinished );
			
			// 发送第一步在主页播放卡通结束
			SessionMgr.Instance().SendGuideUpdate( 310003, 1, -1, "\"\"" );
			// BattleContent is handed to the Des callback after a 0.3 s delay, while FXContent
			// below is destroyed at once.
			GameObject battleContentObj = GameObject.Find( "BattleContent" );
			if( battleContentObj != null ) {
				iTween.ShakePosition(battleContentObj, 
					iTween.Hash( "z" , 0,"time",0,"delay",0.3 , "oncomplete", "Des", "oncompletetarget" , wndObject,"oncompleteparams",battleContentObj));
				
			}
			
			GameObject FXContentObj = GameObject.Find( "FXContent" );
			if( FXContentObj != null ) {
				GameObject.Destroy( FXContentObj );
			}
		
			// Puts game speed back to normal once the scripted battle is over.
			Time.timeScale = 1;

		}
	} // end void PlayCartoonStep( StepID )

	/// <summary>
	/// 计算箭头旋转角度
	/// </summary>
	/// <param name="directionIndex">引导方向编号</param>
	public Vector3 AttowRotation( int directionIndex )
	{
		switch( directionIndex )
		{
			case 1:
				return new Vector3( 0, 180, 90 );
			case 2:
				return new Vector3( 0, 0, 90 );
			case 3:
				return new Vector3( 0, 0, 0 );
			case 4:
				return new Vector3( 0, 0, 180 );
			default:
				return new Vector3( 0, 0, 0 );
		} // end switch( directionIndex )
	} // end void ArrtowRotation( directionIndex )

	// 引导时响应目标 UI 按钮点击
	public void ButtonMessage()
	{
		// 弱引导在玩家每做一件事的时候都会响应按钮消息
		// 但是策划策略上几个弱引导想要玩家做的东西是相同的
		// 比如两个弱引导都是想让玩家点顶部菜单栏的铁匠铺
		// 但是如果玩家点击其中一个以后另一个并没有消失
		// 这就会出现让玩家看到的始终是上一个弱引导的东西的情况
		// 1 与 3 引导的问题
		if( isStrongGuideFinished )
		{	
			// 恢复点击的按钮
			SetBtnNormal();
		} // end if( isStrongGuideFinished )
		
		GDebug.Log2( " StepID = " + StepID );
		// Step 300019 jumps ahead to 300022 when the disciple at lineup position (0, 0) already
		// has a weapon, so the weapon-equipping steps are skipped.
		if( StepID == 300019 )
		{
			// 阵中第一个弟子是否装备武器
			EquipVo myWeapon = Manager< LineUpMgr >.GetIns().GetWeapon( Manager< FollowerMgr >.GetIns().GetFollower( Manager< LineUpMgr >.GetIns().GetFollowerByPos( 0, 0 ).InsID, false ) );
			if( myWeapon != null )
			{
				StepID = 300022;
			}
		}

		// 显示引导物品
		if( !isStrongGuideFinished )
		{
			// Only during the strong guide does the full overlay fade in, over 0.5 s.
			SetBeginnerGuideVisible( true, 0.5f );
		}

		SetBtnHide( StepID );

		ProcessGuideStep( StepID );
		
		// Step 300007 pulls the button to the effect depth (-700) and the window to -1.5, just
		// behind the mask depth of -1.
		if( StepID == 300007 )
		{
			Vector3 originBtnTmpPos = originBtn.transform.localPosition;
			originBtn.transform.localPosition = new Vector3( originBtnTmpPos.x, originBtnTmpPos.y, BtnFX_Z );
			Vector3 tmpPos = wndObject.transform.localPosition;
			wndObject.transform.localPosition = new Vector3( tmpPos.x, tmpPos.y, MaskPos_Z - 0.5f );
		}
		
		// ProcessGuideStep always clears allowGuideClick first, so step 300018 turns it back on
		// afterwards; the button's parent goes to z -2 (ArrayPos_Z + 6).
		if( StepID == 300018 )
		{
			HomePageWnd  homePageWnd = (HomePageWnd)WndMgr.Instance().GetWnd( WndID.WND_ID_HOMEPAGE );
			if( homePageWnd != null ) {
				homePageWnd.allowGuideClick = true;
			}
			
			Vector3 parentTmpPos = originBtn.transform.parent.localPosition;
			originBtn.transform.parent.localPosition = new Vector3( parentTmpPos.x, parentTmpPos.y, ArrayPos_Z + 6 );
		}
		
		// If the boss button is hidden, the arrow is parked at z -1500 (the value used when the
		// guide is hidden), the frame effect is switched off, the text fades in, and the following
		// step is reported done.
		if( StepID == 300069 ) {
			if( !originBtn.activeSelf ) {
				guideArrow.transform.localPosition = new Vector3( guideArrow.transform.localPosition.x, guideArrow.transform.localPosition.y, -1500 );
				btnFrameFX.SetActive( false );
				setChildsAlpha( guideItem.transform, 0.5f, 1 );
				SessionMgr.Instance().SendGuideUpdate( StepID + 1, 2, -1, "\"\"" );
			}else {
				guideItem.SetActive( false ); 
			}
		}
		
		if( StepID == 300078 ) {
			GuideItemFadeIn();
		}
		
		// The button's normal sprite name tells whether it is already in the clicked state; with
		// no UIImageButton the rest of ButtonMessage is skipped.
		if( StepID == 300087 ) {
			UIImageButton imgBtn = originBtn.GetComponent< UIImageButton >();
			if( imgBtn == null ) {
				return; 
			}
			
			// 已点击状态
			if( imgBtn.normalSprite == "Toggle57" ) {
				guideArrow.transform.localPosition = new Vector3( guideArrow.transform.localPosition.x, guideArrow.transform.localPosition.y, -1500 );
				btnFrameFX.SetActive( false );
				GuideItemFadeIn();
			}else { // 未点击状态
				guideItem.SetActive( false ); 
			}
		}

		// These two steps show the text box only when the table gives a description other than
		// "#".
		if( StepID == 300093 || StepID == 300096 ) {
			if( GetData( StepID, "des" ) != "#" ) {
				SetGuideItem( StepID );
				GuideItemFadeIn();
			}
		}
		
		// Pins the arrow and frame effect to a fixed row height: the arrow ends at y -292 + 150 =
		// -142 and the effect at y -292 + 30 = -262, shifted 20 to the left.
		if( StepID == 300095 ) {
			float fixedY = -292;
			guideArrow.transform.localPosition = new Vector3( guideArrow.transform.localPosition.x, fixedY, guideArrow.transform.localPosition.z );
			guideArrow.transform.localPosition += new Vector3( 0, 150, 0 );
			btnFrameFX.transform.localPosition = new Vector3( btnFrameFX.transform.localPosition.x, fixedY, btnFrameFX.transform.localPosition.z );
			btnFrameFX.transform.localPosition += new Vector3( -20, 30, 0 );
		}
	} // end void ButtonMessage()
	
	// 引导时根据阶段显示对应的按钮
	private void SetBtnHide( int stepID )
	{
		HomePageWnd  homePageWnd = (HomePageWnd)WndMgr.Instance().GetWnd( WndID.WND_ID_HOMEPAGE );
		HomeCommonWnd homeCommonWnd = (HomeCommonWnd)WndMgr.Instance().GetWnd( WndID.WND_ID_HOMECOMMON );

		string btnName = "\"\"";
		switch( stepID )
		{
		case ( int ) GuideStep.s1:
			// 显示顶部菜单栏按钮
			btnName = "HomeCommon_Btn_Society";
			// Step s1 also greys out every button not open at the player's level, after the
			// society button is unlocked.
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			// 隐藏其它菜单栏按钮
			SetOtherBtnFalse();
			break;
		case ( int ) GuideStep.s5:
			btnName = "HomeCommon_Btn_Market";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			break;
		case ( int ) GuideStep.s8:
			btnName = "HomeCommon_Btn_LineUp";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			break;
		case ( int ) GuideStep.s30:
			btnName = "HomeCommon_Btn_Encounter";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			break;
		// Step s26 unlocks five home-page buttons at once, sending one update for each name.
		case ( int ) GuideStep.s26:
			btnName = "HomePage_Btn5_Bag";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			btnName = "HomePage_Btn8_Grudge";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			btnName = "HomePage_Btn9_Letter";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			btnName = "HomePage_Btn6_Map";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			btnName = "HomePage_Btn7_Talk";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			break;
		case ( int ) GuideStep.s34:
			btnName = "HomePage_Btn2_Equip";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			break;
		case ( int ) GuideStep.s38:
			btnName = "HomeCommon_Btn_Training";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			break;
		case ( int ) GuideStep.s44:
			btnName = "HomePage_Btn3_Skill";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			break;
		case ( int ) GuideStep.s66:
			btnName = "HomePage_Btn4_Auction";
			SetBtnActiveState( btnName, true );
			SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, -1, btnName );
			break;
		default:
			break;
		}
		
	} // end void SetBtnHide
	
	
	// 隐藏除了引导按钮以外的所有按钮
	public void SetOtherBtnFalse()
	{		
		this.shownBtnList = GetOpenButton();
		
		for( int i = 0; i < allBtnList.Count; i++ ) {
			if( !shownBtnList.Contains( allBtnList[ i ] ) ) {
				SetBtnActiveState( allBtnList[ i ], false );
			}
		} // end for()
	} // end void SetOtherBtnFalse()
	
	// 获取开启的按钮集合
	public List< string > GetOpenButton() {
		List< string > tmpList = new List< string >();
		
		int myLv = PlayerInfo.GetIns().lv;
		switch( myLv )
		{
		case 1:
			AddLevel1( tmpList );
			break;
		case 2:
			AddLevel2( tmpList );
			break;
		case 3:
			AddLevel2( tmpList );
			break;
		case 4:
			AddLevel4( tmpList );
			break;
		case 5:
			AddLevel5( tmpList );
			break;
		case 6:
			AddLevel6( tmpList );
			break;
		case 7:
			AddLevel7( tmpList );
			break;
		case 8:
			AddLevel8( tmpList );
			break;
		case 9:
			AddLevel8( tmpList );
			break;
		case 10:
			AddLevel8( tmpList );
			break;
		case 11:
			AddLevel8( tmpList );
			break;
		case 12:
			AddLevel12( tmpList );
			break;
		default:
			if( myLv > 12  ) {
				AddLevel12( tmpList );
			}
			break;
		} // end switch
		return tmpList;
	} // end void GetOpenLevel()

	// 加等级 1 开启的按钮
	private void AddLevel1( List< string > nameList ) {
		// 首页
		nameList.Add( "HomeCommon_Btn_HomePage"); 
		// 社会
		nameList.Add( "HomeCommon_Btn_Society"  ); 
		// 设置
		nameList.Add( "HomePage_Btn91_Setting" ); 
		// 伙伴
		nameList.Add( "HomePage_Btn1_Foll" ); 
	}
	
	// 加等级 2 开启的按钮
	private void AddLevel2( List< string > nameList ) {
		AddLevel1( nameList );
		// 商城
		nameList.Add( "HomeCommon_Btn_Market" ); 
		nameList.Add( "HomeCommon_Btn_LineUp" ); 
	}
	
	// 加 4 级开启的按钮
	private void AddLevel4( List< string > nameList ) {
		// Adds six names, including one (the achievement button) that allBtnList does not contain,
		// so SetOtherBtnFalse never greys that button.
		AddLevel2( nameList );
		// 背包
		nameList.Add( "HomePage_Btn5_Bag" ); 
		// 恩怨录
		nameList.Add( "HomePage_Btn8_Grudge" ); 
		// 书信
		nameList.Add( "HomePage_Btn9_Letter" ); 
		// 地图
		nameList.Add( "HomePage_Btn6_Map" ); 
		// 聊天
		nameList.Add( "HomePage_Btn7_Talk" ); 
		//成就
		nameList.Add( "HomePage_Btn_Achievement" ); 
	}
	
	// 加 5 级开启的按钮
	private void AddLevel5( List< string > nameList ) {
		AddLevel4( nameList );
		nameList.Add( "HomeCommon_Btn_Encounter" );
	}

	// 加 6 级开启的按钮
	private void AddLevel6( List< string > nameList ) {
		AddLevel5( nameList );
		// 装备
		nameList.Add( "HomePage_Btn2_Equip" ); 
	}
	// 加 7 级开启的按钮
	private void AddLevel7( List< string > nameList ) {
		AddLevel6( nameList );
		nameList.Add( "HomeCommon_Btn_Training" );
	}
	
	// 加 8 级开启的按钮
	private void AddLevel8( List< string > nameList ) {
		AddLevel7( nameList );
		// 技能
		nameList.Add( "HomePage_Btn3_Skill" );
	}

	// 加12级开启的按钮
	private void AddLevel12( List< string > nameList ) {
		AddLevel8( nameList );
		nameList.Add( "HomePage_Btn4_Auction" ); 
	}

	// 根据按钮名称设置按钮状态
	private void SetBtnActiveState( string btnName, bool state )
	{
		HomePageWnd homePageWnd = ( HomePageWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_HOMEPAGE );
		HomeCommonWnd homeCommonWnd = ( HomeCommonWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_HOMECOMMON );
		
		if( btnName.Length >= 5 && btnName.Substring( 0, 5 ).ToLower() == "homec" ) {
			if( homeCommonWnd == null ) {
				return;
			}
			
			GameObject commonBtn = GameTools.GetGameObject( btnName, homeCommonWnd.GetWndGameObject() );
			if( commonBtn != null ) {
				BtnTweenAction( commonBtn, state );
			}
		} else if( btnName.Length >= 5 && btnName.Substring( 0, 5 ).ToLower() == "homep" ) {
			if( homePageWnd == null ) {
				GDebug.Log5( " 根据按钮名称设置按钮状态 homePageWnd == null " );
				return;
			}
			
			GameObject pageBtn = GameTools.GetGameObject( btnName, homePageWnd.GetWndGameObject() );
			if( pageBtn != null ) {
				GDebug.Log5( " 根据按钮名称设置按钮状态为 StepID = " + StepID + " pageBtn.name = " + pageBtn.name + " state = " + state );
				BtnTweenAction( pageBtn, state );
			}
		}
	} // end void SetBtnActiveState()
	
	// 按钮显示或置灰时的动画
	private void BtnTweenAction( GameObject btn, bool state )
	{
		GDebug.Log5( " #################### btn.name = " + btn.name );
		UISprite btnSprite = btn.transform.GetChild( 0 ).GetComponent< UISprite >();
		if( state ) {
			btn.SetActive( true );
			if( btn.collider != null ) {
				btn.collider.enabled = true;
			}
			btnSprite.color = new Color32( 255, 255, 255, 255 );
			float scaleTime = 0.7f;
			// The two scale tweens overlap: the grow to 2x runs for 0.7 s and the shrink back to
			// 1x starts at 0.7 - 0.3 = 0.4 s and lasts 0.5 s, giving a pop effect.
			iTween.ScaleTo( btn, iTween.Hash( "scale", new Vector3( 2, 2, 1 ), "time", scaleTime ) );
			iTween.ScaleTo( btn, iTween.Hash( "scale", new Vector3( 1, 1, 1 ), "time", 0.5, "delay", scaleTime - 0.3 ) );
		} else {
			// The grey tint is applied at once, but the collider is switched off only through the
			// zero-time shake's callback, SetColliderFalse on the window object, 0.1 s later.
			btnSprite.color = new Color32( 125, 125, 125, 255 );
			iTween.ShakeScale( btn, iTween.Hash( "z", 0, "time", 0, "delay", 0.1, "oncomplete", "SetColliderFalse", "oncompletetarget", wndObject, "oncompleteparams", btn ) );
		}
	} // end void BtnTweenAction()

	#region New Code
	/// <summary>
	/// Only home-common and home-page names are listed, so SetBtnActiveState can route each one by
	/// its prefix.
	/// </summary>
	private void AddAllBtnList()
	{
		if( allBtnList == null ) return;
		
		allBtnList.Add( "HomeCommon_Btn_Encounter" );
		allBtnList.Add( "HomeCommon_Btn_HomePage"  );
		allBtnList.Add( "HomeCommon_Btn_LineUp"    );
		allBtnList.Add( "HomeCommon_Btn_Market"    );
		allBtnList.Add( "HomeCommon_Btn_Society"   );
		allBtnList.Add( "HomeCommon_Btn_Training"  );
		

		allBtnList.Add( "HomePage_Btn5_Bag"        );
		allBtnList.Add( "HomePage_Btn8_Grudge"     );
		allBtnList.Add( "HomePage_Btn9_Letter"     );
		allBtnList.Add( "HomePage_Btn6_Map"        );
		allBtnList.Add( "HomePage_Btn91_Setting"   );
		allBtnList.Add( "HomePage_Btn7_Talk"       );
		allBtnList.Add( "HomePage_Btn4_Auction"    );
		allBtnList.Add( "HomePage_Btn2_Equip"      );
		allBtnList.Add( "HomePage_Btn1_Foll"       );
		allBtnList.Add( "HomePage_Btn3_Skill"      );
	}

	// 引导物品渐显
	private void GuideItemFadeIn()
	{
		// Fades the text item's direct children to full opacity over 0.5 s.
		setChildsAlpha( guideItem.transform, 0.5f, 1 );
	}
	
	// 设置引导界面显示或隐藏
	public void SetBeginnerGuideVisible( bool state, float fadeTime )
	{
		guidePanel.SetActive( state );
		
		if( state ) {
			wndObject.transform.localPosition = new Vector3( 0, 0, 0 );
			Vector3 arrowPos = guideArrow.transform.localPosition;
			guideArrow.transform.localPosition = new Vector3( arrowPos.x, arrowPos.y, ArrayPos_Z );
			if( !guideArrow.activeSelf ) {
				guideArrow.SetActive( true );
			}
			
			if( !guideMask.collider.enabled ) {
				guideMask.collider.enabled = true;
			}
			
			setChildsAlpha( guideItem.transform, fadeTime, 1 );
			TweenAlpha.Begin( guideMask, fadeTime, 0.63f );
		} else {
			setChildsAlpha( guideItem.transform, fadeTime, 0 );
			TweenAlpha.Begin( guideMask, fadeTime, 0 );
			Vector3 arrowPos = guideArrow.transform.localPosition;
			guideArrow.transform.localPosition = new Vector3( arrowPos.x, arrowPos.y, -1500 );
		}
		
		// During step s26 the panel stays active even when the guide is being hidden.
		if( StepID == ( int ) GuideStep.s26 ) {
			guidePanel.SetActive( true );
		}
	} // end void SetBeginnerGuideVisible()

	// 恢复上一个引导按钮
	public void SetBtnNormal()
	{
		if( btnList.Count > 0 && btnList[ 0 ] != null ) {
			GDebug.Log5( "btnList[0].name = " + btnList[ 0 ].name );
			SetBtnNormal( btnList[ 0 ] );
			btnList.Clear();
		}
	}
	
	// 处理引导步骤
	private void ProcessGuideStep( int stepID )
	{
		HomePageWnd homePageWnd = ( HomePageWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_HOMEPAGE );
		if( homePageWnd != null ) {
			// Cleared on every step; ButtonMessage turns it back on only for step 300018.
			homePageWnd.allowGuideClick = false;
		}
		
		// 按钮所在 UI 界面
		int uiType = int.Parse( GetData( stepID, "uitype" ) );
		if( uiType == -1 ) {
			return;
		}
		
		string buttonName = GetData( stepID, "buttonname" );
		BaseWnd baseWnd = WndMgr.Instance().GetWnd( uiType );
		if( baseWnd == null ) {
			GDebug.Log5( " 根据 UIType 获取的 BaseWnd 为空 !!! " );
			return;
		}
		
		GameObject uiObj = baseWnd.GetWndGameObject();

		// The "table" field has three forms: "*" does no lookup and keeps the previous originBtn,
		// "#" searches the window directly for buttonName, and any other value names a container
		// whose row number childindex holds the button.
		if( GetData( stepID, "table" ) != "*" ) {
			// 下个界面点击装备按钮时 table 为空
			if( GetData( stepID, "table" ) == "#" ) {
				originBtn = GameTools.GetGameObject( buttonName, uiObj );
			} else {
				Transform tableTran = GameTools.GetGameObject( GetData( stepID, "table" ), uiObj ).transform;
				int childIndex = int.Parse( GetData( stepID, "childindex" ) );
				if( childIndex == -1 ) {
					return;
				}
				
				// An empty container means the target row cannot exist, so every step in the same
				// segment is marked done instead.
				if( tableTran.childCount == 0 ) {
					GDebug.Log5( " 根据 table 字段获取的物体子物体数为 0 !!! 把该大步的剩余小步全都设置为完成 ! " );
					SetRestStepDone( stepID );
					return;
				}
				UITable tmpTable = tableTran.GetComponent< UITable >();
				// With a UITable the row comes from its children list, so childindex follows the
				// table's sorted order rather than the transform order.
				if( tmpTable != null ) {
					originBtn = GameTools.GetGameObject( buttonName, tmpTable.children[ childIndex ].gameObject );
				} else {
					originBtn = GameTools.GetGameObject( buttonName, tableTran.GetChild(childIndex).gameObject );
				}
			}
			
			if( originBtn == null ) {
				GDebug.Log5( " originBtn == null !!! stepID = " + stepID );
				return;
			}
		} // end if (GetData (stepID, "table") != "*")

		// 选择弟子
		if( stepID == 300028 ) {
			GameObject table = GameTools.GetGameObject( "Disciple_Tbl_SoulTable", uiObj );
			for( int i = 0;i < table.transform.childCount;i++ ) {
				GDebug.Log5( "buttonName = " + buttonName );
				GameObject nextBtn = GameTools.GetGameObject( buttonName, table.transform.GetChild( i ).gameObject );
				if( nextBtn.activeSelf ) {
					UIData uiData = nextBtn.transform.parent.gameObject.GetComponent< UIData >();
					FollowerVo lgData = ( FollowerVo )uiData.Data;
					
					// 选择可招募且未拥有的弟子
                    if (!Manager<FollowerMgr>.GetIns().IsHaveFoll(lgData) && Manager<FollowerMgr>.GetIns().CanRecruit(lgData))
                    {
                        originBtn = nextBtn;
                        break;
                    }
				}
			}
		} // end if( stepID == 300028 )

		if( stepID == 300029 ) {
			Vector3 pos = wndObject.transform.localPosition;
			wndObject.transform.localPosition = new Vector3( pos.x, pos.y, pos.z );
		}
		
		if( stepID == 300033 )
		{
			// If the item clone is absent the step stops with no arrow or redirect.
			GameObject grid = GameTools.GetGameObject( "AdventureLGGrid", uiObj );
			Transform itemTran = grid.transform.FindChild( "MoneygodItem(Clone)" );
			if( itemTran == null ) {
				return;
			}
			originBtn = GameTools.GetGameObject( buttonName, itemTran.gameObject );
		}
		
		// 历练课堂
		if( stepID == 300041 )
		{
			// Chooses the first info cell whose add icon is hidden; if none, originBtn keeps its
			// earlier value.
			GameObject grid = GameTools.GetGameObject("trainingLGGrid",uiObj );
			Transform residueTran = grid.transform.FindChild("6_Training_ResidueLGItem(Clone)");
			GameObject listObj = GameTools.GetGameObject( "Training_ResidueLGItem_ListTbl", residueTran.gameObject );
			Transform infoTran = GameTools.GetGameObject( "Training_ResidueLGItem_InforTbl", listObj.transform.GetChild( 0 ).gameObject ).transform;
			for( int i = 0; i < infoTran.childCount; i++ ) {
				Transform tmpTran = infoTran.transform.GetChild( i );
				if( !GameTools.GetGameObject( "ResidueLGItem_InforTbl_Sprite_AddIcon", tmpTran.gameObject ).activeSelf ) {
					originBtn = GameTools.GetGameObject( buttonName, tmpTran.gameObject );
					break;
				}
			}
		}
		
		// 比武
		if( stepID == 300060 )
		{
			GameObject gridObj = GameTools.GetGameObject("trainingLGGrid",uiObj );
			Transform swordFightTran = gridObj.transform.FindChild("3_Training_LunJianLGItem(Clone)");
			Transform tableTran = GameTools.GetGameObject( "Training_LunJianLGItem_ListTbl", swordFightTran.gameObject).transform;
			// Always uses row 33 and scrolls the list to y 5030 so that row is on screen, but only
			// when the button there is active.
			GameObject original = GameTools.GetGameObject( buttonName, tableTran.GetChild( 33 ).gameObject );
			if( original.activeSelf ) {
				originBtn = original;
				tableTran.localPosition = new Vector3( tableTran.localPosition.x, 5030, tableTran.localPosition.z );
			}
		}
		
		// 抓俘虏
		if( stepID == 300064 || stepID == 300112 )
		{
			GameObject gridObj = GameTools.GetGameObject( "trainingLGGrid",uiObj );
			Transform slaveTran = gridObj.transform.FindChild("2_Training_CatchSlaveLGItem(Clone)");
			if( slaveTran != null ) {
				originBtn = GameTools.GetGameObject( buttonName, slaveTran.gameObject );
				// When 300064's button is hidden, that step is reported done and the guide
				// re-enters ButtonMessage as step 300112. The return stops this call from acting
				// on the old step.
				if( stepID == 300064 && !originBtn.activeInHierarchy ) {
					SessionMgr.Instance().SendGuideUpdate( stepID, 2, -1, "\"\"" );
					StepID = 300112;
					ButtonMessage();
					return;
				}
			}else {
				GDebug.Log5( " 没找到 2_Training_CatchSlaveLGItem(Clone) " );
			}
		}
		
		// boss 战
		if( stepID == 300069 )
		{
			GameObject gridObj = GameTools.GetGameObject( "trainingLGGrid",uiObj );
			Transform bossTran = gridObj.transform.FindChild("1_Training_BossLGItem(Clone)");
			// With no boss item the frame effect is removed and the arrow parked, but the rest of
			// the step still runs with the earlier originBtn.
			if( bossTran != null ) {
				originBtn = GameTools.GetGameObject( buttonName, bossTran.gameObject );
			}else {
				GDebug.Log5( " 没找到 1_Training_BossLGItem(Clone) " );
				if( btnFrameFX != null ) {
					DestroyBtnFrameFx();	
				}
				guideArrow.transform.localPosition = new Vector3( guideArrow.transform.localPosition.x, guideArrow.transform.localPosition.y, -1500 );
			}
		}
		
		// 服务器明确表示这一步是注入内力
		if( stepID == 300072 )
		{	
			// Scans the four skill slots for the first inactive image and targets the button with
			// the same slot number: buttonName minus its last character plus the index. Example:
			// slots 1 and 2 active and slot 3 inactive gives i = 3. buttonName must not be empty
			// for the Substring call.
			int i = 1;
			GameObject table  = GameTools.GetGameObject( GetData( stepID, "table" ), uiObj );
			int childIndex = int.Parse( GetData( stepID, "childindex" ) );
			GameObject cell = table.transform.GetChild( childIndex ).gameObject;
			for( ; i <= 4; i++ ) {
				GameObject tmpBtn = GameTools.GetGameObject( "LineUpFollItem_Sprt_SkillImg" + i, cell );
				if( tmpBtn != null && !tmpBtn.activeSelf )
				{
					originBtn = GameTools.GetGameObject( buttonName.Substring( 0, buttonName.Length - 1 ) + i, cell );
					break;
				}
			}
		}

		// 红牌进化
		if( stepID == ( int ) GuideStep.s76 || stepID == ( int ) GuideStep.s77 )
		{
			TrainingWnd trainingWnd = ( TrainingWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_TRAINING );
			GameObject obj = trainingWnd != null ? trainingWnd.trainingBreakArrayLG : null;
			if( obj != null ) {
				originBtn = GameTools.GetGameObject( buttonName, obj );
			}else {
				originBtn = null;
				GDebug.Log5( " 没找到 4_BreakArrayLGItem(Clone) " );
			}
			
			// A missing or hidden button skips this step entirely: the previous button is
			// restored, the step reported done, the guide hidden, the effect removed, and
			// ButtonMessage re-run with StepID + 1. A missing s76 button therefore moves straight
			// on to the next step.
			if( originBtn == null || !originBtn.activeInHierarchy ) {
				SetBtnNormal();
				SessionMgr.Instance().SendGuideUpdate( stepID, 2, -1, "\"\"" );
				SetBeginnerGuideVisible( false, 0 );
				if( btnFrameFX != null ) {
					DestroyBtnFrameFx();
				}
				StepID++;
				ButtonMessage();
				return;
			}
		} // end if there
		
		// 合成
		if( stepID == ( int ) GuideStep.s89 )
		{
			GameObject composeTable	= GameTools.GetGameObject( "Equipment_obj_composeTabel", uiObj );
			// The first row lacking the button marks this step and the next one done and stops;
			// otherwise the first row with an active button is chosen.
			for( int i = 0; i < composeTable.transform.childCount; i++ ) {
				GameObject tmp = GameTools.GetGameObject( buttonName, composeTable.transform.GetChild( i ).gameObject );
				if( tmp == null ) {
					SessionMgr.Instance().SendGuideUpdate( stepID, 2, -1, "\"\"" );
					SessionMgr.Instance().SendGuideUpdate( stepID + 1, 2, -1, "\"\"" );
					return;
				}else {
					if( tmp.activeSelf ) {
						originBtn = tmp;
						break;
					}
				}
			}
		}	
		
		// 伏虎引导
		if (stepID == 300105) {
			
			Transform follTrans = GameTools.GetGameObject( "Disciple_Tbl_FollTable", uiObj ).transform;
            
			UIPanel tmpPanel =  follTrans.parent.GetComponent<UIPanel>();
			if( tmpPanel == null )
			{
				return;
			}
			
			// Culling is switched off so rows scrolled out of view still exist while the list is
			// moved.
			tmpPanel.cullWhileDragging = false;
			tmpPanel.widgetsAreStatic = false;
			
			for( int i = 0;i < follTrans.childCount;i++ ) {
				GameObject nextBtn = GameTools.GetGameObject( buttonName, (follTrans).transform.GetChild( i ).gameObject );
				if( nextBtn.activeSelf ) {
					originBtn = nextBtn;
					// Scrolls so the first active row lines up: y = 255 + 158 * (i - 1), e.g. row
					// 0 gives 97 and row 2 gives 413.
					follTrans.localPosition = new Vector3( follTrans.localPosition.x, 255 + 158 * ( i - 1 ), follTrans.localPosition.z );
					break;
				}
			}
		}

		// A hidden target loses its effect and arrow, but the redirect, the text and the server
		// update below still run.
		if( ( originBtn != null && !originBtn.activeSelf) || ( originBtn != null && !originBtn.activeInHierarchy ) )
		{
			if( btnFrameFX != null ) {
				DestroyBtnFrameFx();	
			}
			guideArrow.transform.localPosition = new Vector3( guideArrow.transform.localPosition.x, guideArrow.transform.localPosition.y, -1500 );
		}

		if( originBtn != null ) {
			formerLayer = originBtn.layer;
		}
		// 强引导弟子和武器上引导美工按钮默认高亮
		if( buttonName != "#" && !isStrongGuideFinished ) {
			SetBtnHighLight( originBtn );
		}

		// 重新分配按钮的消息响应函数
		ReassignButtonMessage( originBtn );
		
		// After this the list holds only the button redirected for this step, which SetBtnNormal()
		// will restore.
		if( btnList.Count > 0 ) {
			btnList.Clear();
		}
		
		// 添加是为了可以使用 SetBtnNormal() 方法恢复按钮
		if( originBtn != null ) {
			btnList.Add( originBtn );
		}

		// 设置按钮周围的特效
		SetBtnFrameFX( originBtn, stepID );

		// A direction of 0 hides the arrow here instead of placing it.
		if( int.Parse( GetData( stepID, "direction" ) ) != 0 ) {
			SetArrayDirection( originBtn, stepID );
		}
		else {
			guideArrow.SetActive( false );
		}

		// A description of "#" hides the text box; a missing field reads as "-1", which still
		// calls SetGuideItem.
		if( GetData( stepID, "des" ) != "#" ) {
			SetGuideItem( stepID );
		}
		else {
			guideItem.SetActive( false );	
		}
		
		// The redirected click is forwarded to the target window by default; the steps below
		// instead route it to a filter-confirm handler. These assignments come after
		// ReassignButtonMessage, so they replace the handler name it saved.
		functionTarget = uiObj;

		// 选择出阵弟子
		if( stepID == ( int ) GuideStep.s11 ) {
			LineUpWnd lineUpWnd = ( LineUpWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_LINEUP );
			if( lineUpWnd == null ) {
				GDebug.Log5( " 选择出阵弟子确定按钮 ， GetWnd( (int)UIType.LineUp ) 为空 " );
				return;
			}
			functionTarget = lineUpWnd.GetWndGameObject();
			functionName = "OnFilterOkBtnClick_Foll";
		}

		// 选择装备
		if( stepID == ( int ) GuideStep.s21 ) {
			LineUpWnd lineUpWnd = ( LineUpWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_LINEUP );
			if( lineUpWnd == null ) {
				GDebug.Log5( " 选择装备确定按钮 ， GetWnd( (int)UIType.LineUp ) 为空 " );
				return;
			}
			functionTarget = lineUpWnd.GetWndGameObject();
			functionName = "OnFilterOkBtnClick_Equip";
		}
		
		// 选择武功参悟
		if( stepID == ( int ) GuideStep.s49 ) {
			UnderstandWnd understandWnd = ( UnderstandWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_UNDERSTAND );
			if( understandWnd == null ) {
				GDebug.Log5( " 选择参悟武功确定按钮 ， GetWnd( (int)UIType.Understand ) 为空 " );
				return;
			}
			
			functionTarget = understandWnd.GetWndGameObject();
			functionName = "OnFilterOkBtnClick";
		}
		
		// 抓战俘
		if( stepID == ( int ) GuideStep.s64 || stepID == ( int ) GuideStep.s112 ) {
			TrainingWnd trainingWnd = ( TrainingWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_TRAINING );
			if( trainingWnd == null ) {
				GDebug.Log5( " 抓战俘空位 ， GetWnd( (int)UIType.Training ) 为空 " );
				return;
			}
			
			// For the prisoner steps only the target object changes; the saved handler name is
			// kept.
			functionTarget = trainingWnd.GetSlaveLg();
		}
		
		// 册封
		if( stepID == ( int ) GuideStep.s74 ) {
			LineUpWnd lineUpWnd = ( LineUpWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_LINEUP );
			if( lineUpWnd == null ) {
				GDebug.Log5( " 选择装备确定按钮 ， GetWnd( (int)UIType.LineUp ) 为空 " );
				return;
			}
			functionTarget = lineUpWnd.GetWndGameObject();
			functionName = "OnFilterOkBtnClick_Skill";
		}
		
		// 镶嵌引导
		if( stepID == 300083 ) {
			InlayWnd inlayWnd = ( InlayWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_INLAY );
			if( inlayWnd == null ) {
				GDebug.Log5( " 触发引导 -> 选择镶嵌宝石确定按钮， GetWnd( (int)UIType.LineUp ) 为空 " );
				return;
			}			
			functionTarget = inlayWnd.GetWndGameObject();
			functionName = "OnFilterOkBtnClick";
		}
		
		// 洗髓引导
		if( stepID == ( int ) GuideStep.s100 ) {
			TransferWnd transferWnd = ( TransferWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_TRANSFER );
			if( transferWnd == null ) {
				GDebug.Log5( " 触发引导 -> 选择弟子传功宝石确定按钮， GetWnd( (int)UIType.LineUp ) 为空 " );
				return;
			}
			
			functionTarget = transferWnd.GetWndGameObject();
			functionName = "OnFilterOkBtnClick";
		}


		if( isStrongGuideFinished )
		{
			int currentPartitioning = int.Parse( GetData( stepID, "partitioning" ).ToString() );
			int currentTab = int.Parse( GetData( stepID, "istab" ).ToString() );
			// A tab step ends here without being reported done.
			if( currentTab == 1 ) {
				return;
			}
			
			if( originBtn != null ) {
				GDebug.Log5( " 通知服务器此步弱引导完成 !!! stepID = " + stepID );
			}
			
			// 通知服务器，强引导后的按键不可再次响应引导步骤
			SessionMgr.Instance().SendGuideUpdate( stepID, 2, -1, "\"\"" );
			
			// On the recruit-effect window, a step that uses this particular box effect also has
			// its following step reported done.
			if( int.Parse( GetData( stepID, "uitype" ).ToString() ) == ( int ) WndID.RecruitEffect )
			{
				if( GetData( stepID, "btnfxname" ).ToString() == "xin_shou_yin_dao_box_fx_2" )
					SessionMgr.Instance().SendGuideUpdate( stepID + 1, 2, -1, "\"\"" );			
			}
			
			int nextPartitioning = int.Parse( GetData( stepID + 1, "partitioning" ).ToString() );
			int currentClassify = int.Parse( GetData( stepID, "classify" ).ToString() );
			int nextClassify = int.Parse( GetData( stepID + 1, "classify" ).ToString() );
			

			// 当前引导阶段判断
			curGuideType = 1;
			// The type becomes the trigger broadcast value (5) only when this step's segment is a
			// trigger guide (3) and the next step has the same classify. Example: partitioning 3
			// with classify 2 followed by classify 2 gives 5; followed by classify 3 it stays 1.
			if( currentClassify == nextClassify && currentPartitioning == ( int ) GuideType.TriggerGuide ) {
				curGuideType = ( int ) GuideBroadcastType.TriggerGuide;
			}
		} // end if( isStrongGuideFinished )
	} // end void ProcessGuideStep( int stepID )
	
	private void MoveToTop( Transform table, GameObject originBtn, string buttonName )
	{
		for( int i = 0; i < table.childCount; i++ ) {
			GameObject follBtn = GameTools.GetGameObject( buttonName, ( table as Transform ).transform.GetChild( i ).gameObject );
			if( follBtn.activeSelf ) {
				originBtn = follBtn;
				table.localPosition = new Vector3( table.localPosition.x, ( 215 + 160 * ( i - 1 ) ), table.localPosition.z );
				break;
			}
		}
	} // end MoveToTop()
	
	/// <summary>
	/// The effect lives under the btnFX_Panel container made by addBtnFx, so destroying the parent
	/// removes both. The field is reset only when a parent exists.
	/// </summary>
	public void DestroyBtnFrameFx() {
		if( btnFrameFX != null && btnFrameFX.transform.parent != null ) {
			GameObject.Destroy( btnFrameFX.transform.parent.gameObject );
			btnFrameFX = null;
		}
	}
	
	/// <summary>
	/// Adds the frame effect once per target: nothing is created when istab is -1 or 1, when the
	/// effect name is "#", or while btnFrameFX still exists.
	/// </summary>
	private void SetBtnFrameFX( GameObject originBtn, int stepID ) {
		if( originBtn == null ) {
			GDebug.Log5( " 设置按钮边框特效时 originBtn 为空 " );
			return;
		}
		
		int istab = int.Parse( GetData( stepID, "istab" ) );
		if( istab == -1 ) {
			return;
		}	
		
		string btnfxname = GetData( stepID, "btnfxname" );
		string btnfxname_multiple_x = GetData( stepID, "btnfxname_multiple_x" );
		string btnfxname_multiple_y = GetData( stepID, "btnfxname_multiple_y" );
		if( istab == 1 || btnfxname == "#" || btnFrameFX != null ) {
			return;
		}
		
		float x, y;
		// Scale falls back to 1 only for text that is not a number; a missing field reads as "-1"
		// and parses to -1. Example: x "1.5" and y "#" give a scale of (1.5, 1).
		bool isXOK = float.TryParse(btnfxname_multiple_x, out x);
		bool isYOK = float.TryParse(btnfxname_multiple_y, out y);
		x = isXOK ? x : 1;
		y = isYOK ? y : 1;
		
		GameObject fx = addBtnFx( originBtn, btnfxname, x, y );
		btnFrameFX = fx;
		
		// Fixed pixel offsets for two steps whose effect would otherwise sit too high.
		switch( stepID )
		{
		case 300041:
			// 调整伤兵特效向下浮动 20 个像素
			fx.transform.localPosition += new Vector3( 0, -20, 0 );
			break;
			
		// 调整比武库存战俘特效向下浮动 35 个像素
		case 300060:
			fx.transform.localPosition += new Vector3( 0, -35, 0 );
			break;
		default:
			break;
		}
		
	} // end void SetBtnFrameFX( GameObject originBtn, uint stepID )

	/// <summary>
	/// Creates the container as a sibling of the target, so the target must have a parent. The
	/// container copies the target's x and y and takes z = -700 plus the target's z, e.g. -700 for
	/// a target at z 0. The effect prefab inside it is tilted -90 on x and scaled 480. The returned
	/// object is the effect, not the container.
	/// </summary>
	private GameObject addBtnFx(GameObject targetBtn, string pfbName, float btnfxname_multiple_x, float btnfxname_multiple_y ) {
		
		GameObject frameFX = NGUITools.AddChild( targetBtn.transform.parent.gameObject );
		frameFX.name = "btnFX_Panel";
		NGUITools.SetLayer( frameFX, 12 );
		frameFX.transform.localScale = new Vector3( btnfxname_multiple_x, btnfxname_multiple_y, 1 );
		
		// 防止遮罩阴影盖住按钮特效
		frameFX.transform.localPosition = new Vector3( targetBtn.transform.localPosition.x, targetBtn.transform.localPosition.y, BtnFX_Z + targetBtn.transform.localPosition.z );
		
		GameObject fx = NGUITools.AddChild( frameFX, PrefabMgr.Instance().GetPrefab( pfbName ) );
		fx.transform.rotation = Quaternion.Euler( new Vector3( -90, 0, 0 ) );
		fx.transform.localScale = new Vector3( 480, 480, 480 );
		fx.transform.localPosition = Vector3.zero;
		
		return fx;
	}
	
	// 设置按钮高亮
	private void SetBtnHighLight( GameObject originBtn ) {
		// 先隐藏目标按钮，防止重新显示按钮后，按钮上的特效闪烁
		originBtn.SetActive( false );
		
		GameObject parentObj;
		UIPanel tmpPanel = originBtn.GetComponent< UIPanel >();
		if( tmpPanel == null ) {
			UIPanel panel = originBtn.AddComponent< UIPanel >();
			// Records that the panel was added here, so SetBtnNormal does not remove a panel the
			// button already had.
			isPanelAdded = true;
		}
		NGUITools.SetLayer( originBtn, 12 );
		
		if( StepID == ( int ) GuideStep.s2 || StepID == ( int ) GuideStep.s13 || StepID == ( int ) GuideStep.s23 ) {
			parentObj = originBtn.transform.parent.gameObject;
			Object.Destroy( originBtn.GetComponent< UIPanel >() );
			parentObj.AddComponent< UIPanel >();
			// The parent's children are switched off and on around the layer change so the new
			// panel picks them up.
			NGUITools.SetActiveChildren( parentObj, false );
			parentObj.SetActive( false );
			NGUITools.SetLayer( parentObj, 12 );
			NGUITools.SetActiveChildren( parentObj, true );
			GameObject lvLockObj = GameTools.GetGameObject( "Sub_lv_lock", parentObj );
			lvLockObj.gameObject.SetActive( false );
			parentObj.SetActive( true );
		}
		
		if( StepID == ( int ) GuideStep.s18 ) {
			originBtn.transform.localScale = new Vector3( 1.4f, 1.4f, originBtn.transform.localScale.z );
			originBtn.transform.localPosition = new Vector3( originBtn.transform.localPosition.x, originBtn.transform.localPosition.y - 32, -13000 );
		}

		originBtn.SetActive( true );

	} // end void SetBtnHighLight
	
	// 恢复按钮原始响应消息
	private void SetBtnNormal( GameObject originBtn ) {
		originBtn.SetActive( false );
		
		if( isPanelAdded && ( originBtn.GetComponent< UIPanel >() as UIPanel ) != null ) {
			Object.Destroy( originBtn.GetComponent< UIPanel >() );
			isPanelAdded = false;
		}
		
		UIDragPanelContents dragPanelContens = originBtn.GetComponent< UIDragPanelContents >();
		if( dragPanelContens != null && dragPanelContens.enabled == false ) {
			dragPanelContens.enabled = true;
		}
		
		// Step 300019 keeps the button on the guide layer.
		if( StepID != 300019 )
			NGUITools.SetLayer( originBtn, formerLayer );
		
		// Undoes step s18's enlargement and returns the button to z 0.
		if( StepID == ( int ) GuideStep.s18 ) {
			originBtn.transform.localScale = new Vector3( 1, 1, originBtn.transform.localScale.z );
			originBtn.transform.localPosition = new Vector3( originBtn.transform.localPosition.x, originBtn.transform.localPosition.y, 0 );
		}

		UIButtonMessage uiButtonMsg = originBtn.GetComponent< UIButtonMessage >();
		// Restores from the shared functionTarget and functionName fields, so these must still
		// hold the values from the step that redirected this button. A checkbox is given back its
		// own OnActivate handler.
		if( uiButtonMsg != null ) {
			uiButtonMsg.target = functionTarget;
			uiButtonMsg.functionName = functionName;
		} else {
			UICheckbox uiCheckbox = originBtn.GetComponent< UICheckbox >();
			if( uiCheckbox != null ) {
				uiCheckbox.eventReceiver = originBtn;
				uiCheckbox.functionName = "OnActivate";
			}
		}
		
		GDebug.Log5( "StepID = " + StepID );
		
		// 抓战俘先隐藏不激活，后再激活，否则会出现伤兵溜梯，所以这里针对抓战俘的引导步骤不允许激活
		if( StepID != 300112 ) {
			originBtn.SetActive( true );
		}
		GDebug.Log5( " ########################  StepID = " + StepID );

		// 恢复父物体的层级
		if( StepID == 300003 || StepID == 300014 || StepID == 300024 ) {
			GameObject parentObj = originBtn.transform.parent.gameObject;
			UIPanel tmpPanel = parentObj.GetComponent< UIPanel >() as UIPanel;
			if( tmpPanel != null ) {
				Object.Destroy( tmpPanel );
			}
			NGUITools.SetActiveChildren( parentObj, false );
			parentObj.SetActive( false );
			NGUITools.SetLayer( parentObj, formerLayer );
			NGUITools.SetActiveChildren( parentObj, true );

			GameObject lvLockObj = GameTools.GetGameObject( "Sub_lv_lock", parentObj );
			lvLockObj.gameObject.SetActive( false );
			parentObj.SetActive( true );		
		}
		
		if( StepID == ( int ) GuideStep.s26 )
		{
			GameObject gift = null;
			Drop2Wnd drop2Wnd = WndMgr.Instance().GetWnd(WndID.WND_ID_Drop2) as Drop2Wnd;
			if( drop2Wnd != null ) {
				gift = GameTools.GetGameObject( "Drop2_Btn_SoulList", drop2Wnd.GetWndGameObject() );
			}
			
			// When the soul-list button is missing, a bare child of the guide panel at (40, -28)
			// serves as the anchor; the new effect replaces btnFrameFX with a scale of (1, 0.4).
			if( gift == null ) {
				gift = NGUITools.AddChild( guidePanel );
				gift.transform.localPosition = new Vector3( 40, -28 );
			}
			
			btnFrameFX = addBtnFx( gift, "xin_shou_yin_dao_kuang_2", 1, 0.4f );
		} // end if( StepID == ( int ) GuideStep.s26 )

	} // end void SetBtnNormal
	
	// 重新分配按钮的消息响应函数
	private void ReassignButtonMessage( GameObject originBtn ) {
		if( originBtn == null ) {
			GDebug.Log5( " 重新分配响应函数时 originBtn 为空 " );
			return;
		}
		
		curClickObj = originBtn;
		UIButtonMessage btnMsg = originBtn.GetComponent< UIButtonMessage >();
		// 响应函数由 UIButtonMessage 管理
		if( btnMsg != null ) {
			if( btnMsg.functionName != "ReassignedButtonMessage" ) {
				functionName = btnMsg.functionName;
			}
			btnMsg.functionName = "ReassignedButtonMessage";
			btnMsg.target = wndObject;
		} else { // 响应函数由 UICheckbox 管理
			UICheckbox checkBox = originBtn.GetComponent< UICheckbox >();
			if( checkBox != null ) {
				functionName = string.Empty;
				checkBox.eventReceiver = wndObject;
				checkBox.functionName = "ReassignedButtonMessage";
			}
		}
		
		// 引导时禁止按钮拖动
		UIDragPanelContents dragPanelContents = originBtn.GetComponent< UIDragPanelContents >();
		if( dragPanelContents != null ) {
			dragPanelContents.enabled = false;
		}
	} // end ReassignButtonMessage
	
	/// <summary>
	/// Sets only the z angle and keeps x and y; any value outside the four directions, including 0,
	/// gives 0 degrees.
	/// </summary>
	private void RotateArrow( GameObject target, int direction ) {
		
		float zRotation = 0;
		switch( direction ) {
			case ( int ) Direction.LEFT:
				zRotation = 270;
				break;
			case ( int ) Direction.RIGHT:
				zRotation = 90;
				break;
			case ( int ) Direction.DOWN:
				zRotation = 0;
				break;
			case ( int ) Direction.UP:
				zRotation = 180;
				break;			
		} // end switch
		target.transform.localEulerAngles = new Vector3( target.transform.localEulerAngles.x, target.transform.localEulerAngles.y, zRotation );
	}
	
	// 根据箭头指向和按钮位置设置箭头位置
	private void SetArrayDirection( GameObject originBtn, int stepID) {
		
		if( originBtn == null ) {
			GDebug.Log5( " 根据箭头指向和按钮位置设置箭头位置时 originBtn 为空 " );
			return;
		}
		
		int direction = int.Parse( GetData( stepID, "direction" ) );
		if( direction == -1 ) {
			return;
		}
		
		BoxCollider boxCollider = originBtn.GetComponent< Collider >() as BoxCollider; 
		Vector3 originBtnSize = new Vector3( 0, 0, 0 );
		if( boxCollider != null ) {
			originBtnSize = boxCollider.size;
		}

		float height = 170; // 箭头高度
		float moveLen = 0;
		switch( direction ) {
		case 0:
			guideArrow.SetActive( false );
			break;
		case ( int ) Direction.LEFT:
			// Copying the world position first turns the button's position into the arrow's local
			// frame before the offset is added.
			guideArrow.transform.position = originBtn.transform.position;
			Vector3 curPos = guideArrow.transform.localPosition;
			
			moveLen = ( height + originBtnSize.x ) /2;
			
			guideArrow.transform.localPosition = new Vector3( curPos.x + moveLen, curPos.y, ArrayPos_Z );
			
			break;
		case ( int ) Direction.RIGHT:
			guideArrow.transform.position = originBtn.transform.position;
			Vector3 curPos1 = guideArrow.transform.localPosition;
			moveLen = ( height + originBtnSize.x ) /2;			
			guideArrow.transform.localPosition = new Vector3( curPos1.x - moveLen, curPos1.y, ArrayPos_Z );
			break;
		case ( int ) Direction.DOWN:
			guideArrow.transform.position = originBtn.transform.position;
			Vector3 curPos2 = guideArrow.transform.localPosition;
			moveLen = ( height + originBtnSize.y ) /2;
			guideArrow.transform.localPosition = new Vector3( curPos2.x, curPos2.y + moveLen, ArrayPos_Z );
			break;
		case ( int ) Direction.UP:
			guideArrow.transform.position = originBtn.transform.position;
			Vector3 curPos3 = guideArrow.transform.localPosition;
			moveLen = ( height + originBtnSize.y ) /2;
			guideArrow.transform.localPosition = new Vector3( curPos3.x, curPos3.y - moveLen, ArrayPos_Z );
			break;
		}
		RotateArrow( guideArrow, direction );
				
		// These steps override the computed x with a fixed -185 and keep the computed y.
		if( StepID == ( int ) GuideStep.s18 || StepID == 300071 || StepID == 300091 || StepID == 300094 ) {
			Vector3 tmpPos = guideArrow.transform.localPosition;
			guideArrow.transform.localPosition = new Vector3( -185, tmpPos.y, ArrayPos_Z );
		}
		
	} // end void SetArrayDirection()

	// 设置和引导物品有关内容
	private void SetGuideItem( int stepID ) {
		Vector3 originPos = guideItem.transform.localPosition;
		int contentPosX = int.Parse( GetData( stepID, "contentposx" ) );
		int contentPosY = int.Parse( GetData( stepID, "contentposy" ) );
		if( contentPosX == -1 || contentPosY == -1 ) {
			return;
		}
		
		guideItem.transform.localPosition = new Vector3( contentPosX, contentPosY, ItemPos_Z );
		string des = GetData( stepID, "des" );
		guideContent.text = des;
		
		if( stepID == 300203 )
		{
			guideItem.transform.localPosition += new Vector3( 0, -30, 0);
		}

		guideItem.SetActive( true );
	} // end void SetGuideItem
	
	// 获取引导表中该步骤的字段值
	public string GetData( int stepID, string field ) {
		IDictionary tmpDic = BaseData.GetInst().GetMixData( stepID );
		if( tmpDic == null ) {
			GDebug.Log5( " BaseData.GetInst().GetMixData( stepID ) 为空 , stepID = " + stepID );
			return "-1";
		}
		
		if( tmpDic.Contains( field ) ){
			return tmpDic[ field ].ToString();
		}else {
			GDebug.Log5( " BaseData.GetInst().GetMixData( stepID ) 获得的字典里不含有 " + field + " 字段 " );
			return "-1";
		}
	} // end string GetData()
	
	// 获取改 UI 界面下发生的所有引导 ID
	public List< int > GetStepID( int uitype ) {
		List< int > idList = new List< int >(); 
		for( int i = ( int ) GuideStep.s1; i < ( int ) GuideStep.s105; i++ ) {
			int tmpUiType = int.Parse( GetData( i, "uitype" ) );
			if( tmpUiType == -1 ) {
				return null;
			}
			
			// 只获取 uiType 对应的所有引导 ID
			if( tmpUiType == uitype ) {
				idList.Add( i );
			}
		} // end for()
		
		return idList;
	} // end List< GuideVo > GetStepID()
	
	/// <summary>
	/// Returns s1 once the strong guide is over; otherwise returns the step's "record" field. A
	/// record of -1 or no record finishes the strong guide through BeginnerGuideEvent and removes
	/// the effect, and both that path and a missing component return -1.
	/// </summary>
	public int GetReconnectStepID() {
		if( isStrongGuideFinished ) {
			GDebug.Log5( " 强引导结束，不用返回引导步骤ID " );
			return ( int ) GuideStep.s1;
		}
		
		GDebug.Log5( " 断线重连后返回一个在主页的引导步骤ID StepID = " + StepID );
		int curStepID = 0;
			
		curStepID = int.Parse( GetData( StepID, "record" ) );
		GDebug.Log5( " curStepID = " + curStepID );
		if( curStepID == -1 ) {
			
			BeginnerGuideEvent beginnerGuideEvent = wndObject.GetComponent< BeginnerGuideEvent >();
			if( beginnerGuideEvent != null ) {
				beginnerGuideEvent.StrongGuideFinished();
				if( btnFrameFX != null ) {
					DestroyBtnFrameFx();
				}
			} else {
				GDebug.Log5( " BeginnerGuideEvent 组件没获取到 !!! " );
				return -1;
			}
		}
		
		return curStepID;
	} // end int GetReconnectStepID()
	
	// 洗髓课堂
	public void BroadcastTriggerGuide_Skill( SkillVo skill ) {
		List< FollowerOnLineVo > lineUpList = Manager< LineUpMgr >.GetIns().GetList( 0 );
		int followerSkillItemID = int.Parse( BaseData.GetInst().GetMixData( skill.resId )[ "itemid" ].ToString() );
		if( PlayerInfo.GetIns().lv < 5 || lineUpList == null || ( lineUpList != null && lineUpList.Count == 0 ) ) {
			return;
		}
		
		for( int i = 0; i < lineUpList.Count; i++ ) {
			FollowerVo curFoll = Manager< FollowerMgr >.GetIns().GetFollower( lineUpList[ i ].InsID, true );
			if( curFoll.giftSkill == 0 ) {
				continue;
			}
			GDebug.Log5( " lineUpList[i].giftSkill = " + curFoll.giftSkill );
			int followerGiftSkillItemID = int.Parse( BaseData.GetInst().GetMixData( curFoll.giftSkill )[ "itemid" ].ToString() );
			if( followerGiftSkillItemID == followerSkillItemID ) {
				// 武功列表中被伙伴占用的技能，则不能洗髓
				return;
			}
		}
		
		BeginnersGuideMessenger.Broadcast< int >( ( int ) GuideBroadcastType.TriggerGuide, ( int ) TriggerGuideIndex.DiscipleCultivate );
		SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, 1, "\"\"" );
	} // end int BroadcastTriggerGuide_Skill()
	
	// 镶嵌引导
	public void BroadcastTriggerGuide_Inlay( EquipVo equip ) {
		IDictionary propData = BaseData.GetInst().GetPropData( equip.resId );
		if( propData == null ) {
			return;
		}
		
		int quality = int.Parse( propData[ "quality" ].ToString() );
		if( quality <= 1 ) {
			return;
		}
		
		BeginnersGuideMessenger.Broadcast< int >( ( int ) GuideBroadcastType.TriggerGuide, ( int ) TriggerGuideIndex.EquipInlay );
		SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, 2, "\"\"" );
	} // end void BroadcastTriggerGuide_Inlay()
	
	// 洗练引导
	public void BroadcastTriggerGuide_Forge() {
		BeginnersGuideMessenger.Broadcast< int >( ( int ) GuideBroadcastType.TriggerGuide, ( int ) TriggerGuideIndex.EquipForge );
		SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, 3, "\"\"" );
	} // end void BroadcastTriggerGuide_Forge
	
	// 合成引导
	public void BroadcastTriggerGuide_Compose() {
		bool suffice = false;
		// 点击铁匠铺
		for( int i = 1; i < 5; i++ ) {
			List< MaterialVo > materialList = Manager< MaterialMgr >.GetIns().GetList( i, false );
			for( int j = 0; j < materialList.Count; j++ ) {
				if( materialList[ j ].resId != 71915 &&
					materialList[ j ].resId != 71916 &&
				materialList[ j ].count >= 5 ) {
					suffice = true;
					break;
				}
			}
			
			if( suffice ) {
				break;
			}
		}
		if( !suffice ) {
			return;
		}
		
		BeginnersGuideMessenger.Broadcast< int >( ( int ) GuideBroadcastType.TriggerGuide, ( int ) TriggerGuideIndex.EquipCompose );
		SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, 4, "\"\"" );
	} // end void BroadcastTriggerGuide_Compose()
	
	// 洗髓引导
	public void BroadcastTriggerGuide_Transfer( ) {
		List< FollowerVo > allFollList = Manager< FollowerMgr >.GetIns().GetList( false );
		List< FollowerOnLineVo > lineUpList = Manager< LineUpMgr >.GetIns().GetList( 0 );
		if( allFollList.Count - lineUpList.Count < 1 ) {
			return;
		}
		
		for( int i = 0; i < allFollList.Count; i++ ) {
			FollowerVo follVo = allFollList[ i ];
			if( !follVo.lineUp && follVo.lv > 1 ) {
				BeginnersGuideMessenger.Broadcast< int >( ( int ) GuideBroadcastType.TriggerGuide, ( int ) TriggerGuideIndex.DiscipleTransfer );
				SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, 5, "\"\"" );
				return;
			}
		}
	} // end void BroadcastTriggerGuide_Transfer()
	
	// 通灵引导
	public void BroadcastTriggerGuide_Cultivate( ) {
		List< PackageVo > emptyCell = Manager< PackageMgr >.GetIns().GetList();
		for( int i = 0; i < emptyCell.Count; i++ ) {
			if( emptyCell[ i ].resId == 71904 && emptyCell[ i ].count >= 10 ) {
				BeginnersGuideMessenger.Broadcast< int >( ( int ) GuideBroadcastType.TriggerGuide, ( int ) TriggerGuideIndex.DiscipleCultivate );
				SessionMgr.Instance().SendGuideUpdate( ( int ) GuideStep.s1, 2, 6, "\"\"" );
				return;
			}
		}	
	} // end void BroadcastTriggerGuide_Cultivate()

	// 对弟子突破条件判断
	public void BroadcastTriggerGuide_Break() {
        List<FollowerVo> allFollList = Manager<FollowerMgr>.GetIns().GetList(false);

        for (int i = 0; i < allFollList.Count; i++)
        {

            if (Manager<FollowerMgr>.GetIns().CanBreak(allFollList[i]) != FollowerMgr.FollowerState.CanBreakOut)
            {
                continue;
            }

            BeginnersGuideMessenger.Broadcast<int>((int)GuideBroadcastType.TriggerGuide, (int)TriggerGuideIndex.DiscipleBreak);
            SessionMgr.Instance().SendGuideUpdate((int)GuideStep.s1, 2, 7, "\"\"");
            return;
        }
	} // end void BroadcastTriggerGuide_Break()

	/// <summary>
	/// Returns 0 for a null list, 5 (GuideBroadcastType.TriggerGuide) if any step's partitioning is
	/// 3, and 1 otherwise; the result is on the same scale as curGuideType.
	/// </summary>
	public int ContainsTriggerGuide( List< int > stepIDList ) {
		if( stepIDList == null ) {
			return 0;
		}
		
		// 看看强引导中是否有触发引导
		for( int i = 0; i < stepIDList.Count; i++ ) {
			int partitioning = int.Parse( GetData( stepIDList[ i ], "partitioning" ) ) ;
			if( partitioning == ( int ) GuideType.TriggerGuide ) {
				return ( int ) GuideBroadcastType.TriggerGuide;
			}
		} // end for()
		
		return ( int ) GuideType.WeakGuide;
	} // end int ContainsTriggerGuide() 
	
	/// <summary>
	/// True when the FunctionMgr trigger-guide state list contains this index.
	/// </summary>
	public bool IsTriggered( TriggerGuideIndex index ) {
		List< int > triggerGuideList = Manager< FunctionMgr >.GetIns().GetTriggerGuideStateList();
		if( triggerGuideList.Contains( ( int ) index ) ) {
			return true;
		}
		
		return false;
	}
	#endregion
	
	// 根据 stepID 将该大段的后续步骤全都设置为完成
	private void SetRestStepDone( int stepID ) {
		List< GuideVo > voList = Manager< FunctionMgr >.GetIns().GetserverTableList();
		
		// 强弱引导，玩家第几步需要引导结束的第几步
		int classify = int.Parse( GetData( stepID, "classify" ) );
		
		// 大段数，玩家第几段需要引导结束的第几段
		int partitioning = int.Parse( GetData( stepID, "partitioning" ) );
		
		// 遍历所有引导步骤
		for( int i = 0; i < voList.Count; i++ ) {
			// 若强弱引导类型 以及 段编号相同则将该步发送为完成状态
			if( classify == int.Parse( GetData( voList[ i ].StepID, "classify" ) ) &&
				partitioning == int.Parse( GetData( voList[ i ].StepID, "partitioning" ) ) ) {
				SessionMgr.Instance().SendGuideUpdate( voList[ i ].StepID, 2, -1, "\"\"" );
			}
		} // end for()
	} // end void SetRestStepDone(  )
	
	/// <summary>
	/// 将不需要的开启按钮隐藏
	/// </summary>
	public void SetHomepageBtnHide() {
		shownBtnList = Manager< FunctionMgr >.GetIns().GetShownBtnList();
		
		HomePageWnd homePageWnd = ( HomePageWnd )WndMgr.Instance().GetWnd( ( int )WndID.WND_ID_HOMEPAGE );
		if( homePageWnd == null ) {
			return;
		}
		
		for( int i = 0; i < allBtnList.Count; i++ ) {
			if( allBtnList[ i ].Length >= 5 && allBtnList[ i ].Substring( 0, 5 ).ToLower() == "homep" ) {
				if( !shownBtnList.Contains( allBtnList[ i ] ) ) {
					GameObject pageBtn = GameTools.GetGameObject( allBtnList[ i ], homePageWnd.GetWndGameObject() );
					if( pageBtn.collider != null ) {
						pageBtn.collider.enabled = false;
					}
					
					TweenAlpha.Begin( pageBtn , 0.5f , 0.3f  );
				}
			}
		}
	}

	// 设置所有子物体的透明度
	private void setChildsAlpha( Transform tf, float fadeTime, float alpha ) {
		for( int i = 0; i < tf.childCount; i++ ) {
			TweenAlpha.Begin( tf.GetChild( i ).gameObject, fadeTime, alpha );
		}
	} // end void setChildsAlpha()
}
