/*
 * Hosts eight feature panels (jackpot betting, god of wealth with the mysterious shop, energy
 * recovery, level rewards, soul condensing, mysterious shop, turn soul and lottery) inside one
 * right-hand grid. Each panel is built from a prefab the first time it is shown, and later calls
 * only refresh it from manager singletons such as Manager<JackPotVo> and PlayerInfo. Clicks on the
 * selection buttons and on panel controls go by method name to handlers on wndObject, mainly
 * AdventureEvent. Those handlers, or server replies, call back into the Show*, Set* and Update*
 * methods here. AnimationControl keeps itemType as the shared "current panel" state: it slides the
 * old panel out, slides the new one in and highlights its button. InitEvent must run before any
 * panel is shown, because every panel is parented to AdventureLGGrid and the highlight uses
 * uiTrainingSelect.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
public class AdventureWnd : BaseWnd
{
	/// <summary>
	/// Parent of every lazily created feature panel. It is assigned in InitEvent, so any Show
	/// method that instantiates a panel needs InitEvent to have run first.
	/// </summary>
	public UIGrid AdventureLGGrid;//右侧LG的Grid
	/// <summary>
	/// Looked up again and hidden on every Show call.
	/// </summary>
	GameObject obj_Panel;//右侧整个面板
	/// <summary>
	/// Effect object inside the god-of-wealth panel. It is found and activated only when that panel
	/// is first created.
	/// </summary>
	public GameObject juXingEffectGather;
	
	//金币和神秘商店相关
	public GameObject MoneygodItemLg;
	/// <summary>
	/// Fetched again on every UpdateMoneyGold call, but this class never writes its text.
	/// </summary>
	public UILabel SurplusTime;////剩余时间
	public UILabel typeTime;////神秘商店剩余时间
	
	//右侧SM的Grid
	public UIGrid trainingSMGrid;
	
	//领取奖励相关
	public GameObject LeverRewardItemLg;
	public UILabel RewardCurVip;
	public UILabel RewardCurGlodCount;
	UIPanel pnlLeverReward;
	public UITable tblLeverReward;
	public int types;//神秘商店的类型
	
	//体力恢复
	private bool isLoad;
	private GameObject objEnergyItemLg;
	
	//转生相关控件
	public GameObject objTurnSoulItemLg;
	/// <summary>
	/// The turn-soul controls below are looked up once, when showTurnSoulPanel first creates the
	/// panel. SetTurnSoulInfo and CreateFollowerInfo assume they are already filled.
	/// </summary>
	private UIImageButton needFollHighFrame;//转生需求战魂品质边框
	private UISprite needFollFrame;//转生需求战魂头像边框
	private UILabel needFollName;//转生需求战魂名字
	private UISprite needFollImg;//转生需求战魂头像
	private UILabel needFollCengCi;//转生需求战魂层次
	/// <summary>
	/// Every three-element array holds the three material slots. Index i maps to the scene objects
	/// whose names end in i + 1.
	/// </summary>
	private UIImageButton[] needMaterialHighFrame = new UIImageButton[3];//转生需求材料品质边框
	private UIImageButton[] needMaterialHighFrameNull = new UIImageButton[3];
	private UILabel[] needMaterialName = new UILabel[3];//转生需求材料名字
	private UILabel[] needMaterialNum = new UILabel[3];//转生需求材料数量
	private UISprite[] needMaterialFrame = new UISprite[3];//转生需求材料边框
	private UISprite[] needMaterialIcon = new UISprite[3];//转生需求材料标示图标
	private UISprite[] needMaterialImg = new UISprite[3];//转生需求材料图标
	private UISprite[] needMaterialMengBan = new UISprite[3];//转生需求材料蒙版
	private GameObject noEnoughTurnSoulMaterials;//材料不足
	private GameObject turnSoulBtn;//转生按钮
	private GameObject[] needMaterObjNull = new GameObject[3];// 转生需求材料为空的UIobj
	private GameObject[] needMaterObj = new GameObject[3];// 转生需求材料不为空的UIobj
	/// <summary>
	/// Filled by SetTurnSoulInfo. The isEnough* checks read entries 0, 1 and 2 directly, so they
	/// are only valid after that call and need at least three materials.
	/// </summary>
	private List<AdvancedMaterialVo> advancedMaterialList;// 进阶需要的材料集合
	private GameObject needFollowerObj;// 转生需求战魂不为null的UIobj
	private GameObject needFollowerNullObj;// 转生需求战魂为null的UIobj
	//转生创建的战魂控件
	private UILabel createFollowerName;//创建完成的战魂名字
	private UISprite createFollowerFrame;//创建完成的战魂边框
	private UISprite createFollowerImg;//创建完成的战魂头像
	/// <summary>
	/// Shown when a resulting follower is displayed. It is toggled opposite to
	/// cretaeFollowerObjNull.
	/// </summary>
	public GameObject createFollowerObj;//创建完成的战魂不为空
	public GameObject cretaeFollowerObjNull;//创建完成的战魂为空的UIobj
	private UISprite createFollowerMengBan;//创建完成的战魂蒙版
	
	//彩池相关
	public GameObject objJackPotItemLg;
	//竞猜
	private GameObject objNotBet;
	private GameObject objBet;
	//开奖
	private GameObject objNotOpen;
	private GameObject objOpen;
	//成就
	private GameObject objNotAchieve;
	private GameObject objAchieve;
	private UIImageButton btnBet;
	private GameObject jackResult_Position;
	private UILabel jackResult;
	private UILabel jackPotAllGold;
	private UILabel jackpotRewardGold;
	private UILabel jackpotTimeNotBet;
	private UILabel jackpotXiePercent;
	private UILabel jackpotGongPercent;
	private UILabel jackpotFangPercent;
	private UILabel jackpotminPercent;
	private UISlider jackpotXieSlider;
	private UISlider jackpotGongSlider;
	private UISlider jackpotFangSlider;
	private UISlider jackpotMinSlider;
	private UILabel jackpotTimeNotAchieve;
	private UILabel jackpotSelectedSprite;
	private UILabel jackpotSelectLabel;
	private GameObject jackpotSelectedObj;
	private UILabel jackpotNoSelectedLabel;
	
	private UIAtlas jackPotAtlas;
	
	//抽奖相关
	public GameObject objLotteryItemLg;
	/// <summary>
	/// The lottery arrays have eight slots. SetLotteryInfoItem writes slot i for lottery entry i,
	/// so the lottery list can hold at most eight entries.
	/// </summary>
	public GameObject[] adventureLotteryObj = new GameObject[8];
	public GameObject[] adventureLotteryDeActive = new GameObject[8];
	public GameObject[] adventureLotteryActive = new GameObject[8];
	public UISprite[] adventureLotteryIconNum = new UISprite[8];
	public UISprite[] adventureLotteryHaveReceive = new UISprite[8];
	public UILabel[] adventureLotteryNum = new UILabel[8];
	public UILabel[] adventureLotteryNameOrNum = new UILabel[8];
	/// <summary>
	/// Local x and y of each lottery slot. They are captured again every time SetLotteryInfoItem
	/// runs.
	/// </summary>
	public float[] lotteryItemX = new float[8];
	public float[] lotteryItemY = new float[8];
	
	//凝魂
	private ItemType itemType = ItemType.None;
	/// <summary>
	/// The type whose button was last centred in the selection scroller. It keeps SetItemBtnActive
	/// from re-centring when the same type is highlighted again.
	/// </summary>
	private ItemType _oldItemType = ItemType.None;// 旧的ItwmType
	public GameObject CondenesSoulObj;
	public UITable condense_table;
	public UIPanel condense_panel;
	public UILabel soulValue;
    public List<FollowerVo> souls;
	/// <summary>
	/// Set to true by ShowCondensePanel after the condense panel has been shown.
	/// </summary>
	public bool isListener = false;
	/// <summary>
	/// Running suffix for condense item names. It is never reset here, so every AddSoulItem call
	/// gives a new name: "b10000", then "b10001", and so on.
	/// </summary>
	private int soulIndex = 0;
	
	//神秘商城相关
	public GameObject objMysteriousShopItemLg;//神秘商店
	public UITable mysteriousShopTable; //神秘商店列表Table
	private GameObject mysteriuosShopItem;//神秘商店Item
	private List<MysteriousShopVo> mysteriousShopList;//神秘商店兑换列表
	public UILabel mysteriousShopHaveSoulCount;//神秘商店拥有的战魂数量
	public UILabel mysteriousShopRefreshTimeLabel;//神秘商店刷新时间
	public UIPanel mySteriousShopList_Panel;//神秘商店滚动面板
	public UISprite mysteriousShopHaveExchangedIcon;//神秘商店已经兑换过图标
	public GameObject mysteriousShopExchangeBtn;//神秘商店兑换按钮
	private UIImageButton btnMysteriousRefresh;//神秘商店刷新按钮
	
	/// <summary>
	/// 历练滚动条
	/// </summary>
	UIGrid grdItem;
	/// <summary>
	/// Added to the selection grid in InitEvent. SetItemBtnActive sets its centeredObject to the
	/// parent of the highlighted button.
	/// </summary>
	UITrainingSelect uiTrainingSelect;
	
	public ItemType firstItemType;
	
	/// <summary>
	/// The values are explicit and not in order (Lottery = 10, None = 100). SetItemBtnActive and
	/// GetNowShowGameObj each map every value except None to a button or a panel.
	/// </summary>
	public enum ItemType
	{
		JackPot = 0, //彩池
		MoneyGold = 1, //金币(神秘商店也在里面处理)
		EnergyRecover = 2, //体力恢复
		LeverReward = 3, //领取等级奖励
		CondenesSoul = 4, //凝魂
		MysteriousShop = 5, //神秘商店
		TurnSoul = 6, //转生
		None = 100,
		Lottery = 10, //抽奖
	};
	
	/// <summary>
	/// Run once at window setup. It caches both grids and the jackpot atlas, binds the eight
	/// selection buttons by name to handlers on wndObject, attaches UITrainingSelect to the
	/// selection grid and points the drag viewport at the level-2 UI camera.
	/// </summary>
	public override void InitEvent()
    {        
		AdventureLGGrid = GameTools.GetComponent<UIGrid>("AdventureLGGrid", wndObject);
		trainingSMGrid = GameTools.GetComponent<UIGrid>("Adventure_obj_trainingSMGrid", wndObject);
		jackPotAtlas = PrefabMgr.Instance().GetAtlas("BXJG_AtlasAdventure");
		
		// The last argument is the name of the handler method that runs on wndObject when the
		// named button is clicked.
		GameTools.EventClick("Adventure_MDSMItem_btn", wndObject, "OnMoneyGoldItemSMClick");
		GameTools.EventClick("Adventure_GradeSMItem_btn", wndObject, "OnLeverRewardItemSMClick");
		GameTools.EventClick("Adventure_EnergySMItem_Btn", wndObject, "OnEnergyItemSMClick");
		
		GameTools.EventClick("Adventure_TurnSoulSMItem_btn", wndObject, "OnTurnSoulSMClick");
		GameTools.EventClick("Adventure_JackPotSMItem_btn", wndObject, "OnJackPotSMClick");
		GameTools.EventClick("Adventure_Soul_btn", wndObject, "OnSoulSMClick");
		GameTools.EventClick("Adventure_MysteriousShop_btn", wndObject, "OnMysteriousShopClick");
		GameTools.EventClick("Adventure_LotterySMItem_btn", wndObject, "OnLotterySMClick");
		
		
		// Refers to the same grid object as trainingSMGrid above, so UITrainingSelect is attached
		// to the selection grid.
		grdItem = GameTools.GetComponent<UIGrid>("Adventure_obj_trainingSMGrid", wndObject);
		// AddComponent adds a new component on each call, so calling InitEvent twice would put two
		// selectors on the grid.
		uiTrainingSelect = grdItem.gameObject.AddComponent<UITrainingSelect>();
		
		UIViewport uiViewport = GameTools.GetComponent<UIViewport>("AdventureLGGrid_Draggable", wndObject);
		uiViewport.sourceCamera = GameTools.GetUICameraL2();
	}
	
	//关闭方法
	public override void Close()
	{
		
		// Only a panel that was actually switched to gets animated. It slides left while the
		// selection panel slides up; both take 0.5 s with easeInCubic. The window then closes
		// through delayClose and the hide sound plays.
		if(itemType != ItemType.None)
		{
			iTween.MoveTo(GetNowShowGameObj(itemType), iTween.Hash("x", -2f, "time", 0.5f, "easetype", "easeInCubic"));
			iTween.MoveTo(GameTools.GetGameObject("AdventureSMPanel", GetWndGameObject()), iTween.Hash("y", 2f, "time", 0.5f, "easetype", "easeInCubic"));
		}
		
		delayClose();
		Music.getInit().PlaySound("FaerieHide");
	}
	
	
	public override void Show()
    {
		base.Show();
		// The right-hand panel root is hidden on every show. Callers make feature panels visible
		// through ShowCertainPanel and the Show* methods.
		obj_Panel = GameTools.GetGameObject("Adventure_obj_Panel", wndObject);
		obj_Panel.SetActive(false);
		
		// 当断网的时候，隐藏子界面
    	if(!JFSocket.GetInstance().tclientEx.Connected)
		{
			NGUITools.SetActive(AdventureLGGrid.gameObject, false);
			NGUITools.SetActive(trainingSMGrid.gameObject, false);
		}
    }
	
	public override void ShowCompleted()
	{
		base.ShowCompleted( );
    }
	
	/// <summary>
	/// 展示滚动条里相应的面板，如jackpot
	/// </summary>
	/// <param name='ty'>
	/// ItemType。目标类型
	/// </param>
	public void ShowCertainPanel(ItemType ty)
	{
		// Picks what happens when the window is opened on a given feature. Energy recovery and
		// level reward send a refresh request and show the panel right away with the data already
		// cached. Lottery and jackpot only send a request, and the panel is not shown by this
		// call. God of wealth goes through the same AdventureEvent handler as its button.
		// MysteriousShop and None have no branch, so nothing happens for them.
		if(ty == ItemType.EnergyRecover)
		{
			SessionMgr.Instance().SendGetForceInfo();
			ShowEnergyRecover();
		}
    	else if(ty == ItemType.LeverReward)
		{
    		SessionMgr.Instance().SendGetLrvelAwareInfo();
			ShowLeverReward();
    	}
        else if(ty == ItemType.MoneyGold)
		{
			wndObject.GetComponent<AdventureEvent>().OnMoneyGoldItemSMClick();
		}
        else if(ty == ItemType.Lottery)
		{
			SessionMgr.Instance().SendGetLuckDrowInfo();
		}
		else if(ty == ItemType.TurnSoul)
		{
			showTurnSoulPanel();
		}
		else if(ty == ItemType.JackPot)
		{
			SessionMgr.Instance().SendJackPotInfo();
		}
		else if(ty == ItemType.CondenesSoul)
		{
			ShowCondensePanel();
		}
	}
	
	/// <summary>
	/// Resets the clip area of the selection list panel through GameTools.ResetPanelClip_Origin.
	/// </summary>
	public void SetClippingPanel()
	{
		UIPanel AdventureSMList = GameTools.GetComponent<UIPanel>("AdventureSMList", wndObject);
		GameTools.ResetPanelClip_Origin(AdventureSMList, false);
	}
	
	
	/// <summary>
	/// 展示财神Item
	/// </summary>
    public void ShowMoneyGold()
	{
		// The god-of-wealth panel is built and its fortune button bound to OnLuckyClick only when
		// it does not exist yet. Later calls just refresh the labels and switch to it.
		if(MoneygodItemLg == null)
		{
			MoneygodItemLg = NGUITools.AddChild(AdventureLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("MoneygodItem"));
			GameTools.EventClick("Moneygod_Btn_GoodFortune", MoneygodItemLg, wndObject, "OnLuckyClick");
			
			juXingEffectGather = GameTools.GetGameObject("ju_xing_Effect_Gather", MoneygodItemLg);
			
			juXingEffectGather.SetActive(true);
		}
		UpdateMoneyGold();
		
		
		AnimationControl(ItemType.MoneyGold);
    }
	
	/// <summary>
	/// 更新赚和神秘的界面
	/// </summary>
	public void UpdateMoneyGold()
	{
		// Returns early while the panel has not been created, so data that arrives before the
		// first show is not shown here. ShowMoneyGold calls this method again after it creates the
		// panel.
		if(MoneygodItemLg == null)
		{
			return;
		}
		
		SurplusTime = GameTools.GetComponent<UILabel>("MoneygodItem_Lbl_SurplusTime", MoneygodItemLg);
		
		UILabel Neednum = GameTools.GetComponent<UILabel>("MoneygodItem_Lbl_Neednum", MoneygodItemLg);
		Neednum.text = Manager<GodOfWealthVo> .GetIns().needmoney.ToString();
		UILabel Existingnum = GameTools.GetComponent<UILabel>("MoneygodItem_Lbl_Existingnum", MoneygodItemLg);
		
		// The current-gold label turns red when the player cannot pay needmoney and white
		// otherwise. For example, gold 90 with needmoney 100 gives red.
		if(PlayerInfo.GetIns().gold < Manager<GodOfWealthVo> .GetIns().needmoney)
		{
			Existingnum.color = new Color(255f, 0f, 0f, 255f);
		}
		else
		{
			Existingnum.color =  new Color(255f, 255f, 255f, 255f);
		}
		Existingnum.text = PlayerInfo.GetIns().gold.ToString();
		
		UILabel SFnum = GameTools.GetComponent<UILabel>("MoneygodItem_Lbl_SF", MoneygodItemLg);
		
		// The remaining count is shown with a "次" suffix, for example "3次".
		SFnum.text = Manager<GodOfWealthVo> .GetIns().conunt.ToString() + "次";
		
		UILabel nowmoney = GameTools.GetComponent<UILabel>("MoneygodItem_Lbl_nowmoney", MoneygodItemLg);
		nowmoney.text = Manager<GodOfWealthVo> .GetIns().nowmoney.ToString();
		
		UILabel typeNum = GameTools.GetComponent<UILabel>("MoneygodItem_Lbl_typeNum", MoneygodItemLg);
		typeNum.text = Manager<GodOfWealthVo> .GetIns().getmoney.ToString();
		
		GameObject typeblack = GameTools.GetGameObject("MoneygodItem_Lbl_Black", MoneygodItemLg);
		GameObject typeblessing = GameTools.GetGameObject("MoneygodItem_Lbl_Blessing", MoneygodItemLg);
		
		// A type of 0 shows the black state object. Any other value shows the blessing object
		// instead.
		if(Manager<GodOfWealthVo>.GetIns().type == 0)
		{
			typeblack.gameObject.SetActive(true);
			typeblessing.gameObject.SetActive(false);
		}
		else
		{
			typeblack.gameObject.SetActive(false);
			typeblessing.gameObject.SetActive(true);
		}
		
		typeTime = GameTools.GetComponent<UILabel>("MoneygodItem_Lbl_typeTime", MoneygodItemLg);
	}
	
	/// <summary>
	/// 显示等级奖励
	/// </summary>
	public void ShowLeverReward()
	{
		// If the panel already exists, only the VIP and gold header is refreshed and the panel
		// re-enabled; the rows are left as they are. A new panel gets both the header and the full
		// row list. In both cases the scroll panel is looked up again and handed to
		// ResetLvRewardPanel on the window object.
		if(LeverRewardItemLg != null)
		{
			ShowLeverRewardTip();
			
			LeverRewardItemLg.SetActive(true);
		}
		else
		{
			LeverRewardItemLg = NGUITools.AddChild(AdventureLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("ReceiveItem"));
			
			ShowLeverRewardTip();
			ShowLeverRewardItem();
		}
		
		pnlLeverReward = GameTools.GetComponent<UIPanel>("Receive_LqItem_List", LeverRewardItemLg);
		wndObject.SendMessage("ResetLvRewardPanel", pnlLeverReward);
		
		
		AnimationControl(ItemType.LeverReward);
	}
	
	/// <summary>
	/// Writes the player's VIP level and gold into the header labels. It needs LeverRewardItemLg to
	/// exist.
	/// </summary>
	private void ShowLeverRewardTip()
	{
		RewardCurVip = GameTools.GetComponent<UILabel>("ReceiveItem_PreVipLv_Sprite", LeverRewardItemLg);
		RewardCurVip.text = PlayerInfo.GetIns().viplv.ToString();
		
		RewardCurGlodCount = GameTools.GetComponent<UILabel>("ReceiveItem_PreHaveGold_AccountLabel", LeverRewardItemLg);
		RewardCurGlodCount.text = PlayerInfo.GetIns().gold.ToString();
	}
	
	/// <summary>
	/// 展示等级详情的奖励等
	/// </summary>
	public void ShowLeverRewardItem()
	{
		// Builds or refreshes one row per entry in GradeMgr.award. It stops quietly if the panel,
		// the award list or the table is missing.
		if(LeverRewardItemLg == null)
		{
			return ;
		}
		List<int> gdVo = Manager<GradeMgr>.GetIns().award;
		if(gdVo == null)
		{
			return ;
		}
		
		tblLeverReward = GameTools.GetComponent<UITable>("Receive_LqItem_ListTbl", LeverRewardItemLg);
		if(tblLeverReward == null)
		{
			return ;
		}
		
		// award[i] pairs with the config record 420000 + i. For example, the third entry (i = 2)
		// reads record 420002. A missing record is logged and skipped, so its row is neither
		// created nor updated.
		for(int i = 0; i < gdVo.Count; i++)
		{
			int resId = 420000 + i;
			System.Collections.IDictionary data = BaseData.GetInst().GetMixData(resId);
			if(data == null)
			{
				GDebug.Log5(resId + "base data is null");
				continue;
			}
			// The lv, Ingot, vip and Demand fields are parsed with int.Parse, so a non-numeric
			// config value throws FormatException and stops the whole row pass.
			int lv =  int.Parse(data["lv"].ToString());
			int ingot = int.Parse(data["Ingot"].ToString());
			int vipL = int.Parse(data["vip"].ToString());
			int demand = int.Parse(data["Demand"].ToString());
			
			GameObject obj = null;
			
			// On the first pass each row is instantiated, named with the padded 1-based index and
			// given that index as UIData. The handlers read this index back as leverRewardIndex.
			// On later passes the same name finds the row. If any row is missing, the method
			// returns before Reposition and before isLoad is set.
			if(!isLoad)
			{
				obj = NGUITools.AddChild(tblLeverReward.gameObject, PrefabMgr.Instance().GetPrefab("ReceiveLqListItem"));
				
				obj.name = "ReceiveLqListItem" + Rename(i + 1);
				
				UIData data3 = obj.GetComponent<UIData>();
					if(data3 == null)
				{
					data3 = obj.AddComponent<UIData>();
				}
				data3.Data = i + 1;
				
			}
			else
			{
				string objName = "ReceiveLqListItem" + Rename(i + 1);
				Transform t = tblLeverReward.transform.FindChild(objName);
				if(t == null)
				{
					return ;
				}
				obj = t.gameObject;
			}
			
			GameObject getBtnObj = GameTools.GetGameObject("ReceiveItm_btn_Gold", obj);
			GameObject haveReceive = GameTools.GetGameObject("ReceiveItm_img_Already", obj);
			GameObject grayBtnObj = GameTools.GetGameObject("ReceiveItm_btn_GrayGold", obj);
			GameObject vipObj = GameTools.GetGameObject("ReceiveItm_Vip", obj);
			GameObject goldObj = GameTools.GetGameObject("ReceiveItm_img_Gold", obj);
			UILabel vipLbl = GameTools.GetComponent<UILabel>("ReceiveItm_Label_Vip", obj);
			UILabel goldLbl = GameTools.GetComponent<UILabel>("ReceiveItm_lbl_tip_GoldCount", obj);
			GameObject tipLv = GameTools.GetGameObject("ReceiveItm_lbl_tip_Lv", obj);
			UILabel lbl = tipLv.GetComponent<UILabel>();
			GameObject tipUpLv = GameTools.GetGameObject("ReceiveItm_lbl_tip_Vip_Lv", obj);
			UILabel upLbl = tipUpLv.GetComponent<UILabel>();
			GameObject tipGetVip = GameTools.GetGameObject("ReceiveItm_Got_Vip", obj);
			UILabel getVipLbl = GameTools.GetComponent<UILabel>("ReceiveItm_Label_Got_Vip", obj);
			
			// Every pass binds the claim button to GetReceive and the grey button to
			// GetGrayReceive on the window object.
			GameTools.EventClick("ReceiveItm_btn_Gold", obj, wndObject, "GetReceive");
			GameTools.EventClick("ReceiveItm_btn_GrayGold", obj, wndObject, "GetGrayReceive");
			
			// A non-zero Demand means the row also needs a VIP level: the VIP marker shows
			// "VIP{Demand}" and the level goes into the alternate label. With Demand 0 only the
			// plain level label shows.
			if(demand != 0)
			{
				vipObj.SetActive(true);
				tipLv.SetActive(false);
				
				tipUpLv.SetActive(true);
				upLbl.text = lv.ToString() + "级";
				vipLbl.text = "VIP" + demand.ToString();
			}
			else
			{
				vipObj.SetActive(false);
				tipLv.SetActive(true);
				
				tipUpLv.SetActive(false);
				lbl.text = lv.ToString() + "级";
				getVipLbl.text = "VIP" + ingot.ToString();
			}
			
			
			// A non-zero vip field adds a VIP reward tag. Before the tag is shown, the gold label
			// and gold icon are lifted to local y = 15.
			if(vipL == 0)
			{
				goldLbl.text = ingot.ToString();
				tipGetVip.SetActive(false);
			}
			else
			{
				Transform goldLblTransform = goldLbl.gameObject.transform;
				goldLblTransform.localPosition = new Vector3(goldLblTransform.localPosition.x, 15f, goldLblTransform.localPosition.z);
				Transform goldObjTransform = goldObj.transform;
				goldObjTransform.localPosition = new Vector3(goldObjTransform.localPosition.x, 15f, goldObjTransform.localPosition.z);
				
				goldLbl.text = ingot.ToString();
				tipGetVip.SetActive(true);
				getVipLbl.text = "VIP" + vipL.ToString();
			}
			
			// A row can be claimed only when both the level and the VIP requirement are met. Among
			// those rows, an award value of 0 shows the claim button and any other value shows the
			// "already received" mark. For example, level 30 against a required 25 but VIP 2
			// against a Demand of 3 shows the grey button.
			if(PlayerInfo.GetIns().lv >= lv && PlayerInfo.GetIns().viplv >= demand) 
			{
				if(Manager<GradeMgr>.GetIns().award[i] == 0)
				{
					getBtnObj.gameObject.SetActive(true);
					haveReceive.gameObject.SetActive(false);
					grayBtnObj.gameObject.SetActive(false);
				}
				else
				{
					getBtnObj.gameObject.SetActive(false);
					haveReceive.gameObject.SetActive(true);
					grayBtnObj.gameObject.SetActive(false);
				}
			}
			else
			{
				getBtnObj.gameObject.SetActive(false);
				haveReceive.gameObject.SetActive(false);
				grayBtnObj.gameObject.SetActive(true);
			}
		
		}
		// The table is re-laid out only after every row has been handled. Setting isLoad here
		// makes later passes reuse the rows.
		tblLeverReward.Reposition();
		isLoad = true;
	}
	
	/// <summary>
	/// 刷新领取奖励
	/// </summary>
	public void UpdateLeverReward()
	{
		// Refreshes only the row whose claim button was clicked, instead of rebuilding the list.
		// The row is the parent of AdventureEvent.getRewardBtn.
		ShowLeverRewardTip();
		
		AdventureEvent adventureEvent = wndObject.GetComponent<AdventureEvent>();
		int index = adventureEvent.leverRewardIndex;
		GameObject obj = adventureEvent.getRewardBtn.transform.parent.gameObject;
		
		GameObject getBtnObj = GameTools.GetGameObject("ReceiveItm_btn_Gold", obj);
		GameObject haveReceive = GameTools.GetGameObject("ReceiveItm_img_Already", obj);
		
		// leverRewardIndex is the 1-based UIData index stored on the row, so award[index - 1] is
		// that row's state.
		if(Manager<GradeMgr>.GetIns().award[index - 1] == 0)
		{
			getBtnObj.gameObject.SetActive(true);
			haveReceive.gameObject.SetActive(false);
		}
		else
		{
			getBtnObj.gameObject.SetActive(false);
			haveReceive.gameObject.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Zero-pads a row index so the row names have a fixed width: 7 gives "0007", 42 gives "0042"
	/// and 123 gives "0123". Values of 1000 or more get a single leading zero, so 1000 gives
	/// "01000".
	/// </summary>
	private string Rename(int index)
	{
		if(index < 10)
		{
			return "000" + index;
		}
		else if(index < 100)
		{
			return "00" + index;
		}
		else
		{
			return "0" + index;
		}
	}
	
	public void Setupgold()
	{
		PlayerInfo.GetIns().gold = PlayerInfo.GetIns().gold;
	}
	
	public void GetGrayStatus()
	{
		
	}
	
	/// <summary>
	/// 展示体力恢复
	/// </summary>
	public void ShowEnergyRecover()
	{
		// The energy panel is created and its eat button bound to OnEatBtnClick on first use.
		// Every call then rebuilds its state with SetEat before switching to it.
		Debug.Log("ShowEnergyRecover");
		if(objEnergyItemLg == null)
		{
			objEnergyItemLg = NGUITools.AddChild(AdventureLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("EnergyRecoveryLG"));
			GameTools.EventClick("EnergyRecoveryLG_Btn_Eat", objEnergyItemLg, wndObject, "OnEatBtnClick");
		}
		
		SetEat();
		AnimationControl(ItemType.EnergyRecover);
	}
	
	/// <summary>
	/// 更新界面（体力恢复）
	/// </summary>
	private void UpdateEnergyRecover()
	{
		SetEat();
	}
	
	
	/// <summary>
	/// 设置吃饭的界面
	/// </summary>
	public void SetEat()
	{
		// Draws the lunch (12–14) and dinner (18–20) energy windows from the device's local clock.
		// The jackpot code adds deltaTimeServer to the time; this method does not. Only
		// DateTime.Hour is compared, so 13:59 still counts as lunch and 14:00 does not.
		if(objEnergyItemLg == null)
		{
			return;
		}
		
		int LunchTime = 12; //吃饭起始时间
		int LunchTimeOver = 14; //吃饭过了时间
		int DinnerTime = 18; //吃饭起始时间
		int DinnerTimeOver = 20; //吃饭过了时间
		UISprite SpecialSprite_Lunch = GameTools.GetComponent<UISprite>("EnergyRecoveryLG_Sprt_Lunch", objEnergyItemLg);
		UISprite SpecialSprite_Dinner = GameTools.GetComponent<UISprite>("EnergyRecoveryLG_Sprt_Dinner", objEnergyItemLg);
		UILabel Time_Lunch = GameTools.GetComponent<UILabel>("EnergyRecoveryLG_Lbl_Lunch", objEnergyItemLg);
		UILabel Time_Dinner = GameTools.GetComponent<UILabel>("EnergyRecoveryLG_Lbl_Dinner", objEnergyItemLg);
		GameObject EatEnable = GameTools.GetGameObject("EnergyRecoveryLG_Obj_EatEnable", objEnergyItemLg);
		GameObject EatDisable = GameTools.GetGameObject("EnergyRecoveryLG_Obj_EatDisable", objEnergyItemLg);
		GameObject EatBtn = GameTools.GetGameObject("EnergyRecoveryLG_Btn_Eat", objEnergyItemLg);
		
		DateTime nowdateTime = System.DateTime.Now;
		// Before 12:00 both windows show as not yet open, and the eat button is hidden.
		if(nowdateTime.Hour < LunchTime)
		{
			GameTools.SetImage(SpecialSprite_Lunch, "BXJG_AtlasAdventure", "Adventure_06", 1f);
			GameTools.SetImage(SpecialSprite_Dinner, "BXJG_AtlasAdventure", "Adventure_06", 1f);
			Time_Lunch.text = "正午(" + LunchTime + "点-" + LunchTimeOver + "点)\n时间未到" ;
			Time_Dinner.text = "黄昏(" + DinnerTime + "点-" + DinnerTimeOver + "点)\n时间未到";
			Time_Lunch.color = new Color32(128, 128, 128, 255);
			Time_Dinner.color = new Color32(128, 128, 128, 255);
			NGUITools.SetActive(EatEnable, false);
			NGUITools.SetActive(EatDisable, true);
			NGUITools.SetActive(EatBtn, false);
		}
		else if(nowdateTime.Hour >= LunchTime && nowdateTime.Hour < LunchTimeOver)
		{
			if(ReceivePhysicalStrengthVo.GetIns().lunch == 1)
			{
				GameTools.SetImage(SpecialSprite_Lunch, "BXJG_AtlasAdventure", "Adventure_06", 1f);
				GameTools.SetImage(SpecialSprite_Dinner, "BXJG_AtlasAdventure", "Adventure_06", 1f);
				Time_Lunch.text = "正午(" + LunchTime + "点-" + LunchTimeOver + "点)\n已经充过能了";
				Time_Dinner.text = "黄昏(" + DinnerTime + "点-" + DinnerTimeOver + "点)\n时间未到";
				Time_Lunch.color = new Color32(128, 128, 128, 255);
				Time_Dinner.color = new Color32(128, 128, 128, 255);
				NGUITools.SetActive(EatEnable, false);
				NGUITools.SetActive(EatDisable, true);
				NGUITools.SetActive(EatBtn, false);
			}
			else
			{
				GameTools.SetImage(SpecialSprite_Lunch, "BXJG_AtlasAdventure", "Adventure_09", 1f);
				GameTools.SetImage(SpecialSprite_Dinner, "BXJG_AtlasAdventure", "Adventure_06", 1f);
				Time_Lunch.text = "正午(" + LunchTime + "点-" + LunchTimeOver + "点)\n可以充能了";
				Time_Dinner.text = "黄昏(" + DinnerTime + "点-" + DinnerTimeOver + "点)\n时间未到";
				Time_Lunch.color = new Color32(0, 255, 0, 255);
				Time_Dinner.color = new Color32(128, 128, 128, 255);
				NGUITools.SetActive(EatEnable, true);
				NGUITools.SetActive(EatDisable, false);
				NGUITools.SetActive(EatBtn, true);
			}
		}
		else if(nowdateTime.Hour < DinnerTime)
		{
			GameTools.SetImage(SpecialSprite_Lunch, "BXJG_AtlasAdventure", "Adventure_06", 1f);
			GameTools.SetImage(SpecialSprite_Dinner, "BXJG_AtlasAdventure", "Adventure_06", 1f);
			if(ReceivePhysicalStrengthVo.GetIns().lunch == 1)
			{
				Time_Lunch.text = "正午(" + LunchTime + "点-" + LunchTimeOver + "点)\n已经充过能了";
			}
			else
			{
				Time_Lunch.text = "正午(" + LunchTime + "点-" + LunchTimeOver + "点)\n时间过了";
			}
			Time_Dinner.text = "黄昏(" + DinnerTime + "点-" + DinnerTimeOver + "点)\n时间未到";
			Time_Lunch.color = new Color32(128, 128, 128, 255);
			Time_Dinner.color = new Color32(128, 128, 128, 255);
			NGUITools.SetActive(EatEnable, false);
			NGUITools.SetActive(EatDisable, true);
			NGUITools.SetActive(EatBtn, false);
		}
		else if(nowdateTime.Hour >= DinnerTime && nowdateTime.Hour < DinnerTimeOver)
		{
			GameTools.SetImage(SpecialSprite_Lunch, "BXJG_AtlasAdventure", "Adventure_06", 1f);
			if(ReceivePhysicalStrengthVo.GetIns().lunch == 1)
			{
				Time_Lunch.text = "正午(" + LunchTime + "点-" + LunchTimeOver + "点)\n已经充过能了";
			}
			else
			{
				Time_Lunch.text = "正午(" + LunchTime + "点-" + LunchTimeOver + "点)\n时间过了";
			}
			Time_Lunch.color = new Color32(128, 128, 128, 255);
			if(ReceivePhysicalStrengthVo.GetIns().dinner == 1)
			{
				GameTools.SetImage(SpecialSprite_Dinner, "BXJG_AtlasAdventure", "Adventure_06", 1f);
				Time_Dinner.text = "黄昏(" + DinnerTime + "点-" + DinnerTimeOver + "点)\n已经充过能了";
				Time_Dinner.color = new Color32(128, 128, 128, 255);
				NGUITools.SetActive(EatEnable, false);
				NGUITools.SetActive(EatDisable, true);
				NGUITools.SetActive(EatBtn, false);
			}
			else
			{
				GameTools.SetImage(SpecialSprite_Dinner, "BXJG_AtlasAdventure", "Adventure_09", 1f);
				Time_Dinner.text = "黄昏(" + DinnerTime + "点-" + DinnerTimeOver + "点)\n可以充能了";
				Time_Dinner.color = new Color32(0, 255, 0, 255);
				NGUITools.SetActive(EatEnable, true);
				NGUITools.SetActive(EatDisable, false);
				NGUITools.SetActive(EatBtn, true);
			}
		}
		else
		{
			GameTools.SetImage(SpecialSprite_Lunch, "BXJG_AtlasAdventure", "Adventure_06", 1f);
			GameTools.SetImage(SpecialSprite_Dinner, "BXJG_AtlasAdventure", "Adventure_06", 1f);
			if(ReceivePhysicalStrengthVo.GetIns().lunch == 1)
			{				
				Time_Lunch.text = "正午(" + LunchTime + "点-" + LunchTimeOver + "点)\n已经充过能了";
			}
			else
			{
				Time_Lunch.text = "正午(" + LunchTime + "点-" + LunchTimeOver + "点)\n时间过了" ;
			}
			
			if(ReceivePhysicalStrengthVo.GetIns().dinner == 1)
			{
				Time_Dinner.text = "黄昏(" + DinnerTime + "点-" + DinnerTimeOver + "点)\n已经充过能了";
			}
			else
			{
				Time_Dinner.text = "黄昏(" + DinnerTime + "点-" + DinnerTimeOver + "点)\n时间过了";
			}
			Time_Lunch.color = new Color32(128, 128, 128, 255);
			Time_Dinner.color = new Color32(128, 128, 128, 255);
			NGUITools.SetActive(EatEnable, false);
			NGUITools.SetActive(EatDisable, true);
			NGUITools.SetActive(EatBtn, false);
		}
	}
	
	/// <summary>
	/// 按钮状态改变
	/// </summary>
	public void SetItemBtnActive(ItemType _itemType)
	{
		// First resets the buttons that ClearAllItemBtnStatus covers to their unselected look. For
		// None the method returns after this reset and highlights nothing.
		ClearAllItemBtnStatus();
		string btnstring = null;
		
		switch(_itemType)
		{
		case ItemType.EnergyRecover:
			btnstring = "Adventure_EnergySMItem_Btn";
			break;
		case ItemType.MoneyGold:
			btnstring = "Adventure_MDSMItem_btn";
			break;
		case ItemType.LeverReward:
			btnstring = "Adventure_GradeSMItem_btn";
			break;
		case ItemType.Lottery:
			btnstring = "Adventure_LotterySMItem_btn";
			break;
		case ItemType.TurnSoul:
			btnstring = "Adventure_TurnSoulSMItem_btn";
			break;
		case ItemType.JackPot:
			btnstring = "Adventure_JackPotSMItem_btn";
			break;
		case ItemType.CondenesSoul:
			btnstring = "Adventure_Soul_btn";
			break;
		case ItemType.MysteriousShop:
			btnstring = "Adventure_MysteriousShop_btn";
			break;
		default:
			return;
		}
		
		// The chosen button gets the Qualitybox2 sprite in every state.
		UIImageButton btn = GameTools.GetGameObject(btnstring, wndObject).GetComponent<UIImageButton>();

		if(btn != null)
		{
			GameTools.SetImgBtn(btn, "BXJG_AtlasToggle", "Qualitybox2", "Qualitybox2", "Qualitybox2", "Qualitybox2", true);
			// The scroller is re-centred only when the type changes, so highlighting the same
			// panel again does not move it.
			if(_oldItemType != _itemType)
			{
				_oldItemType = _itemType;
				uiTrainingSelect.centeredObject = btn.transform.parent.gameObject;
			}
			
		}
	}
	
	/// <summary>
	/// 关闭按钮的碰撞体开关
	/// </summary>
	public void CancelBtnCollider()
	{
		// Turns off the colliders of all eight selection buttons so clicks cannot reach them;
		// showBtnCollider turns them back on. Each button is found by name on every call.
		UIImageButton btn_EnergyItem = GameTools.GetGameObject("Adventure_EnergySMItem_Btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton btn_MDSMItem = GameTools.GetGameObject("Adventure_MDSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton btn_GradeSMItem = GameTools.GetGameObject("Adventure_GradeSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton btn_LotterSMItem = GameTools.GetGameObject("Adventure_LotterySMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_TurnSoulSMItem = GameTools.GetGameObject("Adventure_TurnSoulSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_JackPotSMItem = GameTools.GetGameObject("Adventure_JackPotSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_shenmiSMItem = GameTools.GetGameObject("Adventure_MysteriousShop_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_CondensSMItem = GameTools.GetGameObject("Adventure_Soul_btn", wndObject).GetComponent<UIImageButton>();
		
		btn_EnergyItem.collider.enabled = false;
		btn_MDSMItem.collider.enabled = false;
		btn_GradeSMItem.collider.enabled = false;
		btn_LotterSMItem.collider.enabled = false;
		Btn_TurnSoulSMItem.collider.enabled = false;
		Btn_JackPotSMItem.collider.enabled = false;
		Btn_shenmiSMItem.collider.enabled = false;
		Btn_CondensSMItem.collider.enabled = false;
	}
	
	/// <summary>
	/// 开启按钮的碰撞体开关
	/// </summary>
	public void showBtnCollider()
	{
		UIImageButton btn_EnergyItem = GameTools.GetGameObject("Adventure_EnergySMItem_Btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton btn_MDSMItem = GameTools.GetGameObject("Adventure_MDSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton btn_GradeSMItem = GameTools.GetGameObject("Adventure_GradeSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton btn_LotterSMItem = GameTools.GetGameObject("Adventure_LotterySMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_TurnSoulSMItem = GameTools.GetGameObject("Adventure_TurnSoulSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_JackPotSMItem = GameTools.GetGameObject("Adventure_JackPotSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_shenmiSMItem = GameTools.GetGameObject("Adventure_MysteriousShop_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_CondensSMItem = GameTools.GetGameObject("Adventure_Soul_btn", wndObject).GetComponent<UIImageButton>();
		
		btn_EnergyItem.collider.enabled = true;
		btn_MDSMItem.collider.enabled = true;
		btn_GradeSMItem.collider.enabled = true;
		btn_LotterSMItem.collider.enabled = true;
		Btn_TurnSoulSMItem.collider.enabled = true;
		Btn_JackPotSMItem.collider.enabled = true;
		Btn_shenmiSMItem.collider.enabled = true;
		Btn_CondensSMItem.collider.enabled = true;
	}
	
	/// <summary>
	///  清除所有按钮状态
	/// </summary>
	private void ClearAllItemBtnStatus()
	{
		// Gives seven selection buttons their unselected look: Qualitybox16 for normal, hover and
		// disabled, Qualitybox2 for pressed. The lottery button is not among them.
		UIImageButton btn_EnergyItem = GameTools.GetGameObject("Adventure_EnergySMItem_Btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton btn_MDSMItem = GameTools.GetGameObject("Adventure_MDSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton btn_GradeSMItem = GameTools.GetGameObject("Adventure_GradeSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_TurnSoulSMItem = GameTools.GetGameObject("Adventure_TurnSoulSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_JackPotSMItem = GameTools.GetGameObject("Adventure_JackPotSMItem_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_shenmiSMItem = GameTools.GetGameObject("Adventure_MysteriousShop_btn", wndObject).GetComponent<UIImageButton>();
		UIImageButton Btn_CondensSMItem = GameTools.GetGameObject("Adventure_Soul_btn", wndObject).GetComponent<UIImageButton>();
		
		GameTools.SetImgBtn(btn_EnergyItem, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox2", "Qualitybox16", true);
		GameTools.SetImgBtn(btn_MDSMItem, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox2", "Qualitybox16", true);
		GameTools.SetImgBtn(btn_GradeSMItem, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox2", "Qualitybox16", true);
		GameTools.SetImgBtn(Btn_TurnSoulSMItem, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox2", "Qualitybox16", true);
		GameTools.SetImgBtn(Btn_JackPotSMItem, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox2", "Qualitybox16", true);
		GameTools.SetImgBtn(Btn_shenmiSMItem, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox2", "Qualitybox16", true);
		GameTools.SetImgBtn(Btn_CondensSMItem, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox2", "Qualitybox16", true);
	}
	
	// 展示抽奖面板
	public void SetLotteryPanel()
	{        
		// The lottery panel is built and its draw button bound to OnLotteryBtnClick only once.
		// Both paths then fill the slots; SetLotteryInfoItem also switches the display to the
		// lottery panel.
		if(objLotteryItemLg != null)
		{
			NGUITools.SetActive(objLotteryItemLg, true);
			SetLotteryInfoItem();
		}
		else
		{
			objLotteryItemLg = NGUITools.AddChild(AdventureLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("Adventure_Lottery"));
			GameTools.EventClick("Adventure_Btn_LotteryBtn", objLotteryItemLg, wndObject, "OnLotteryBtnClick");
			SetLotteryInfoItem();
		}
	}
	
	// 设置奖品信息Item
	public void SetLotteryInfoItem()
	{
		// Slot i shows entry i of the lottery list. Each slot's controls are found again by the
		// suffix i + 1 on every call.
		List<LotteryVo> lotteryVoList = Manager<LotteryMgr>.GetIns().GetList();
		
		for(int i = 0;i < lotteryVoList.Count;i++)
		{
			adventureLotteryObj[i] = GameTools.GetGameObject("AdventureLottery_Obj_Item" + (i + 1),objLotteryItemLg);
			adventureLotteryDeActive[i] = GameTools.GetGameObject("AdventureLottery_Btn_DeActive" + (i + 1),objLotteryItemLg);
			adventureLotteryActive[i] = GameTools.GetGameObject("AdventureLottery_Obj_Active" + (i + 1),objLotteryItemLg);
			
			adventureLotteryNameOrNum[i] = GameTools.GetComponent<UILabel>("AdventureLottery_Lbl_NameOrNum" + (i + 1),objLotteryItemLg);
			adventureLotteryNum[i] = GameTools.GetComponent<UILabel>("AdventureLottery_Lbl_Num" + (i + 1),objLotteryItemLg);
			UISprite adventureLotteryFrame = GameTools.GetComponent<UISprite>("AdventureLottery_Obj_FrameDeactive" + (i + 1),objLotteryItemLg);
			adventureLotteryHaveReceive[i] = GameTools.GetComponent<UISprite>("AdventureLottery_Sprt_HaveReceive" + (i + 1),objLotteryItemLg);
			adventureLotteryIconNum[i] = GameTools.GetComponent<UISprite>("AdventureLottery_Sprt_IconNum" + (i + 1),objLotteryItemLg);
			UISprite adventureLotteryImg = GameTools.GetComponent<UISprite>("AdventureLottery_Sprt_Img" + (i + 1),objLotteryItemLg);
			UISprite adventureLotteryQuality = GameTools.GetComponent<UISprite>("AdventureLottery_Sprt_Quality" + (i + 1),objLotteryItemLg);
			UISprite adventureLotterySign = GameTools.GetComponent<UISprite>("AdventureLottery_Sprt_Sign" + (i + 1),objLotteryItemLg);
			
			// The slot's old UIData is destroyed and a new one added that carries the prize resid.
			// OnDeActiveObjClick can then read which prize the slot holds.
			if(adventureLotteryActive[i].GetComponent<UIData>() != null)
			{
				NGUITools.Destroy(adventureLotteryActive[i].GetComponent<UIData>());
			}
			UIData uiData = (UIData)adventureLotteryActive[i].AddComponent("UIData");
			uiData.Data = lotteryVoList[i].resid;
			
			GameTools.EventClick("AdventureLottery_Obj_Active" + (i + 1), objLotteryItemLg, wndObject, "OnDeActiveObjClick");
			GameTools.EventClick("AdventureLottery_Btn_DeActive" + (i + 1), objLotteryItemLg, wndObject, "OnDeActiveBtnClick");
			
			lotteryItemX[i] = adventureLotteryObj[i].transform.localPosition.x;
			lotteryItemY[i] = adventureLotteryObj[i].transform.localPosition.y;
			
			// Each slot is first reset to "deactive hidden, received mark shown". A slot whose
			// prop data is missing keeps this default state.
			NGUITools.SetActive(adventureLotteryDeActive[i], false);
			NGUITools.SetActive(adventureLotteryHaveReceive[i].gameObject, true);
			
			System.Collections.IDictionary dic = BaseData.GetInst().GetPropData(lotteryVoList[i].resid);
			if(dic != null)
			{
				int quality = int.Parse(dic["quality"].ToString());
				int cType = int.Parse(dic["cType"].ToString());
				
				string strName = dic["name"].ToString();
				
				// cType 22 and cType 21 are handled the same way: the count goes into the
				// name-or-number label. Every other type shows the item name there, plus a
				// separate count badge only when the count is above 1.
				if(cType == 22)
				{			
					NGUITools.SetActive(adventureLotteryNameOrNum[i].gameObject, true);
					adventureLotteryNameOrNum[i].text = lotteryVoList[i].count.ToString();
					GameTools.SetIconSprite(adventureLotteryImg, lotteryVoList[i].resid, 1f);
					GameTools.SetQualitySprite(adventureLotteryQuality, quality, 1f);
				}
				else if(cType == 21)
				{
					NGUITools.SetActive(adventureLotteryNameOrNum[i].gameObject, true);
					adventureLotteryNameOrNum[i].text = lotteryVoList[i].count.ToString();
					GameTools.SetIconSprite(adventureLotteryImg, lotteryVoList[i].resid, 1f);
					GameTools.SetQualitySprite(adventureLotteryQuality, quality, 1f);
				}
				else
				{
					if(lotteryVoList[i].count > 1)
					{
						NGUITools.SetActive(adventureLotteryNum[i].gameObject, true);
						NGUITools.SetActive(adventureLotteryIconNum[i].gameObject, true);
						adventureLotteryNum[i].text = lotteryVoList[i].count.ToString();
					}
					else
					{
						NGUITools.SetActive(adventureLotteryNum[i].gameObject, false);
						NGUITools.SetActive(adventureLotteryIconNum[i].gameObject, false);
					}
					NGUITools.SetActive(adventureLotteryNameOrNum[i].gameObject, true);
					adventureLotteryNameOrNum[i].text = strName;
					GameTools.SetIconSprite(adventureLotteryImg, lotteryVoList[i].resid, 1f);
					GameTools.SetQualitySprite(adventureLotteryQuality, quality, 1f);
				}
				
				// A follower prize shows the extra marker sprite.
				if(BaseData.GetInst().GetPropType(lotteryVoList[i].resid) ==  PropType.Follower)
				{
					NGUITools.SetActive(adventureLotterySign.gameObject, true);
				}
				else
				{
					NGUITools.SetActive(adventureLotterySign.gameObject, false);
				}
				
				// get == 1 shows the received mark and hides the slot frame. Any other value does
				// the opposite.
				if(lotteryVoList[i].get == 1)
				{
					NGUITools.SetActive(adventureLotteryHaveReceive[i].gameObject, true);
					NGUITools.SetActive(adventureLotteryFrame.gameObject, false);
				}
				else
				{
					NGUITools.SetActive(adventureLotteryHaveReceive[i].gameObject, false);
					NGUITools.SetActive(adventureLotteryFrame.gameObject, true);
				}
			}
		}
		
		AnimationControl(ItemType.Lottery);
	}
	
	/// <summary>
	/// 转生面板
	/// </summary>
	public void showTurnSoulPanel()
	{
		// Looks up and caches every turn-soul control, binds the handlers, and gives each material
		// frame an empty UIData, all only on first creation. This method only switches to the
		// panel; SetTurnSoulInfo fills in a follower's details.
		if(objTurnSoulItemLg == null)
		{
			objTurnSoulItemLg = NGUITools.AddChild(AdventureLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("Adventure_TurnSoul"));
			needFollowerObj = GameTools.GetGameObject("Adventure_Obj_NeedSoul", objTurnSoulItemLg);
			needFollowerNullObj = GameTools.GetGameObject("Adventure_Obj_NeedSoulNUll", objTurnSoulItemLg);
			needFollHighFrame = GameTools.GetComponent<UIImageButton>("TurnSoul_Btn_NeedSoulHighFrame", objTurnSoulItemLg);
			needFollFrame = GameTools.GetComponent<UISprite>("TurnSoul_Sprite_NeedSoulFrame", objTurnSoulItemLg);
			needFollName = GameTools.GetComponent<UILabel>("TurnSoul_Label_NeedSoul", objTurnSoulItemLg);
			needFollImg = GameTools.GetComponent<UISprite>("TurnSoul_Sprite_NeedSoulImg", objTurnSoulItemLg);
			needFollCengCi = GameTools.GetComponent<UILabel>("TurnSoul_Label_CengCi", objTurnSoulItemLg);
			noEnoughTurnSoulMaterials = GameTools.GetGameObject("Adventure_Btn_NoEnoughTurnSoul", objTurnSoulItemLg);
			turnSoulBtn = GameTools.GetGameObject("Adventure_Btn_TurnSoul", objTurnSoulItemLg);
			createFollowerMengBan = GameTools.GetComponent<UISprite>("TurnSoul_Sprite_GetSoulMengBan", objTurnSoulItemLg);
			createFollowerName = GameTools.GetComponent<UILabel>("TurnSoul_Label_GetSoulName", objTurnSoulItemLg);
			createFollowerFrame = GameTools.GetComponent<UISprite>("TurnSoul_Sprite_GetSoulFrame", objTurnSoulItemLg);
			createFollowerImg = GameTools.GetComponent<UISprite>("TurnSoul_Sprite_GetSoulImg", objTurnSoulItemLg);
			createFollowerObj = GameTools.GetGameObject("Adventure_Obj_GetSoul", objTurnSoulItemLg);
			cretaeFollowerObjNull = GameTools.GetGameObject("TurnSoul_Obj_GetSoulnull", objTurnSoulItemLg);
			
			UIData uiData = null;
			for(int i = 0; i < 3; i++)
			{
				needMaterialHighFrame[i] = GameTools.GetComponent<UIImageButton>("Adventure_Btn_NeedMaterialsHighFrmae" + (i + 1), objTurnSoulItemLg);
				needMaterialHighFrameNull[i] = GameTools.GetComponent<UIImageButton>("Adventure_Btn_NeedMaterialsNullHighFrmae" + (i + 1), objTurnSoulItemLg);
				needMaterialFrame[i] = GameTools.GetComponent<UISprite>("Adventure_Sprite_NeedMaterialsFrame" + (i + 1), objTurnSoulItemLg);
				needMaterialIcon[i] = GameTools.GetComponent<UISprite>("Adventure_Sprite_NeedMaterialsIcon" + (i + 1), objTurnSoulItemLg);
				needMaterialImg[i] = GameTools.GetComponent<UISprite>("Adventure_Sprite_NeedMaterialsImg" + (i + 1), objTurnSoulItemLg);
				needMaterialMengBan[i] = GameTools.GetComponent<UISprite>("Adventure_Obj_NeedmaterialsMengBan" + (i + 1), objTurnSoulItemLg);
				needMaterialNum[i] = GameTools.GetComponent<UILabel>("Adventure_Label_NeedMaterialsNum" + (i + 1), objTurnSoulItemLg);
				needMaterialName[i] = GameTools.GetComponent<UILabel>("Adventure_Label_NeedMaterialsName" + (i + 1), objTurnSoulItemLg);
				needMaterObjNull[i] = GameTools.GetGameObject("Adventure_Obj_NeedMaterialsNUll" + (i + 1), objTurnSoulItemLg);
				needMaterObj[i] = GameTools.GetGameObject("Adventure_Obj_Needmaterials" + (i + 1), objTurnSoulItemLg);
				
				// The empty UIData reserves the component that SetTurnSoulInfo later replaces with
				// the material resid.
				uiData = (UIData)needMaterialHighFrame[i].gameObject.AddComponent("UIData");
				uiData.Data = null;
				
				GameTools.EventClick("Adventure_Btn_NeedMaterialsHighFrmae" + (i+1), objTurnSoulItemLg, wndObject, "OnNeedMaterialsHighFrame");
				GameTools.EventClick("Adventure_Btn_NeedMaterialsNullHighFrmae" + (i+1), objTurnSoulItemLg, wndObject, "OnNeedMaterialsHighFrameNull");
			}
			
			GameTools.EventClick("Adventure_Btn_NoEnoughTurnSoul", objTurnSoulItemLg, wndObject, "OnClickNoEnoughMaterials");
			GameTools.EventClick("Adventure_Btn_TurnSoul",objTurnSoulItemLg,wndObject,"OnClickTurnSoulBtn");
			GameTools.EventClick("Adventure_Btn_TurnSoulHelp", objTurnSoulItemLg, wndObject, "OnTurnSoulHelpClick");
			
			GameTools.EventClick("TurnSoul_Btn_NeedSoulHighFrame", objTurnSoulItemLg, wndObject, "OnClickHighFrame");
			GameTools.EventClick("TurnSoul_Btn_NeedSoulNullHighFrame", objTurnSoulItemLg, wndObject, "OnClickNullHighFrame");
		}
		
		AnimationControl(ItemType.TurnSoul);
	}
	
	/// <summary>
	/// 设置转生的详细信息
	/// </summary>
	/// <param name='f'>F.战魂的VO</param>
	public void SetTurnSoulInfo(FollowerVo f)
	{
		// The follower is stored on both the "not enough" button and the turn-soul button through
		// fresh UIData, so either handler can read which follower was picked.
		if(noEnoughTurnSoulMaterials.gameObject.GetComponent<UIData>() != null)
		{
			NGUITools.Destroy(noEnoughTurnSoulMaterials.gameObject.GetComponent<UIData>());
		}
		UIData dataNoEnoughMaterials = (UIData)noEnoughTurnSoulMaterials.gameObject.AddComponent("UIData");
		dataNoEnoughMaterials.Data = f;
		
		if(turnSoulBtn.gameObject.GetComponent<UIData>() != null)
		{
			NGUITools.Destroy(turnSoulBtn.gameObject.GetComponent<UIData>());
		}
		UIData dataTurnSoulBtn = (UIData)turnSoulBtn.gameObject.AddComponent("UIData");
		dataTurnSoulBtn.Data = f;
		
		NGUITools.SetActive(createFollowerObj, true);
		NGUITools.SetActive(cretaeFollowerObjNull, false);
		// 需要去除战魂
		if(AdventureEvent.clickNullHighFrame)
		{
			AdventureEvent.clickNullHighFrame = false;
			NGUITools.SetActive(needFollowerObj, true);
			NGUITools.SetActive(needFollowerNullObj, false);
			
			// 显示材料
			for(int i = 0; i < 3; i++)
			{
				NGUITools.SetActive(needMaterObjNull[i], false);
				NGUITools.SetActive(needMaterObj[i], true);
			}
		}
		
		// 是否具有转生功能
		System.Collections.IDictionary dic = BaseData.GetInst().GetMixData(f.resId);
		// CEDuality is the follower's quality and Product is the resid of the follower it turns
		// into. With Product 0 the result labels keep whatever they showed before.
		int __nowCEDuality = int.Parse(dic["CEDuality"].ToString());
		int __productResid = int.Parse(dic["Product"].ToString());
		if(__productResid != 0)
		{
			System.Collections.IDictionary dic2 = BaseData.GetInst().GetMixData(__productResid);
			int __qualityN = int.Parse(dic2["CEDuality"].ToString());
			createFollowerName.text = GameTools.GetColorByQuality(int.Parse(dic2["CEDuality"].ToString())) + dic2["name"].ToString();
			GameTools.SetImage(createFollowerFrame, "AtlasFrame", GetAdvancendFrame(__qualityN), 1f);
			GameTools.SetBattleFollSprite(createFollowerImg, __productResid);
		}
		
		if(createFollowerFrame.gameObject.GetComponent<UIData>() != null)
		{
			NGUITools.Destroy(createFollowerFrame.gameObject.GetComponent<UIData>());
		}
		// The product resid is attached to the result frame so OnClickCreateFollowerFrame can read
		// it.
		UIData dataCreateFollowerFrame = (UIData)createFollowerFrame.gameObject.AddComponent("UIData");
		dataCreateFollowerFrame.Data = __productResid;
		
		GameTools.EventClick("TurnSoul_Sprite_GetSoulFrame", objTurnSoulItemLg, wndObject, "OnClickCreateFollowerFrame");
		
		GameTools.SetQualityBtnSprite(needFollHighFrame, __nowCEDuality);
		GameTools.SetQualitySprite(needFollFrame, __nowCEDuality, 1f);
		GameTools.SetIconSprite(needFollImg, f.resId, 1f);
		needFollName.text = GameTools.GetColorByQuality(int.Parse(dic["CEDuality"].ToString())) + dic["name"].ToString();
		
		NGUITools.SetActive(needFollCengCi.gameObject, true);
		needFollCengCi.text = "觉醒层次:" + f.flyUp;
		
		advancedMaterialList = Manager<MaterialMgr>.GetIns().GetAdvancedMaterial(f.resId);
		// The loop writes to three-element arrays and calls the isEnough* checks, which read
		// entries 0 to 2. The material list must therefore have exactly three entries.
		for(int i = 0; i < advancedMaterialList.Count; i++)
		{
			if(needMaterialHighFrame[i].gameObject.GetComponent<UIData>() != null)
			{
				NGUITools.Destroy(needMaterialHighFrame[i].gameObject.GetComponent<UIData>());
			}
			UIData dataMaterial = (UIData)needMaterialHighFrame[i].gameObject.AddComponent("UIData");
			dataMaterial.Data = advancedMaterialList[i].resId;
			// The result follower is masked when any material is short, when the follower is in
			// the lineup (lineUp), or when flyUp is below 10.
			if(!isEnoughPropMaterial() || !isEnoughSoulMaterial() || !isEnoughStornMaterial()
				|| f.lineUp || f.flyUp < 10)
			{
				NGUITools.SetActive(createFollowerMengBan.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(createFollowerMengBan.gameObject, false);
			}
			
			// 判断是否是神阶的材料
			if(advancedMaterialList[i].resId < 70001)
			{
				NGUITools.SetActive(needMaterialIcon[i].gameObject, true);
				int itemId = int.Parse(BaseData.GetInst().GetMixData(advancedMaterialList[i].resId)["itemid"].ToString());
				int quality = int.Parse(BaseData.GetInst().GetPropData(itemId)["quality"].ToString());
				GameTools.SetQualityBtnSprite(needMaterialHighFrame[i], quality);
				GameTools.SetQualitySprite(needMaterialFrame[i], quality, 1f);
				needMaterialName[i].text = GameTools.GetColorByQuality(quality) + BaseData.GetInst().GetPropData(itemId)["name"].ToString();
				GameTools.SetIconSprite(needMaterialImg[i], itemId, 1f);
				needMaterialNum[i].text = advancedMaterialList[i].count.ToString();
				NGUITools.SetActive(needMaterObjNull[i], false);
				if(Manager<SkillMgr>.GetIns().GetSkillCount(advancedMaterialList[i].resId) == null)
				{
					NGUITools.SetActive(needMaterialMengBan[i].gameObject, true);
				}
				else
				{
					NGUITools.SetActive(needMaterialMengBan[i].gameObject, false);
				}
			}
			else
			{
				int quality = int.Parse(BaseData.GetInst().GetPropData(advancedMaterialList[i].resId)["quality"].ToString());
				NGUITools.SetActive(needMaterialIcon[i].gameObject, true);
				GameTools.SetQualityBtnSprite(needMaterialHighFrame[i], quality);
				GameTools.SetQualitySprite(needMaterialFrame[i], quality, 1f);
				needMaterialName[i].text = GameTools.GetColorByQuality(quality) + BaseData.GetInst().GetPropData(advancedMaterialList[i].resId)["name"].ToString();
				GameTools.SetIconSprite(needMaterialImg[i], advancedMaterialList[i].resId, 1f);
				needMaterialNum[i].text = advancedMaterialList[i].count.ToString();
				NGUITools.SetActive(needMaterObjNull[i], false);
				
				// The other ids are counted by range. Above 73000 they are counted with
				// FollowerMgr.GetSoulCount, from 71002 to 73000 with PackageMgr.GetPropCount, and
				// below that with MaterialMgr.GetMaterialCount. The mask shows when the owned
				// amount is below the required count; for example, needing 5 and owning 3 shows
				// the mask.
				if(advancedMaterialList[i].resId > 73000)
				{
					if(Manager<FollowerMgr>.GetIns().GetSoulCount(advancedMaterialList[i].resId) >= advancedMaterialList[i].count)
					{
						NGUITools.SetActive(needMaterialMengBan[i].gameObject, false);
					}
					else
					{
						NGUITools.SetActive(needMaterialMengBan[i].gameObject, true);
					}
				}
				// 道具
				else if(advancedMaterialList[i].resId <= 73000 && advancedMaterialList[i].resId > 71001)
				{
					if(Manager<PackageMgr>.GetIns().GetPropCount(advancedMaterialList[i].resId) >= advancedMaterialList[i].count)
					{
						NGUITools.SetActive(needMaterialMengBan[i].gameObject, false);
					}
					else
					{
						NGUITools.SetActive(needMaterialMengBan[i].gameObject, true);
					}
				}
				// 石头
				else
				{
					if(Manager<MaterialMgr>.GetIns().GetMaterialCount(advancedMaterialList[i].resId, 1) >= advancedMaterialList[i].count)
					{
						NGUITools.SetActive(needMaterialMengBan[i].gameObject, false);
					}
					else
					{
						NGUITools.SetActive(needMaterialMengBan[i].gameObject, true);
					}
				}
				
				
			}
		}
		
		// 如果觉醒层次小于十
		if(f.flyUp < 10)
		{
			NGUITools.SetActive(noEnoughTurnSoulMaterials.gameObject, true);
			NGUITools.SetActive(turnSoulBtn.gameObject, false);
		}
		// 判断是否是转生的材料足够
		else if(!isEnoughPropMaterial() || !isEnoughSoulMaterial() || !isEnoughStornMaterial())
		{
			NGUITools.SetActive(noEnoughTurnSoulMaterials.gameObject, true);
			NGUITools.SetActive(turnSoulBtn.gameObject, false);
		}
		else if(f.lineUp)// 是否上阵
		{
			NGUITools.SetActive(noEnoughTurnSoulMaterials.gameObject, false);
			NGUITools.SetActive(turnSoulBtn.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(noEnoughTurnSoulMaterials.gameObject, false);
			NGUITools.SetActive(turnSoulBtn.gameObject, true);
		}
		
	}
	
	/// <summary>
	/// 判断进阶精铁数量是否足够
	/// </summary>
	/// <returns>true 是 false 否</returns>
	public bool isEnoughSoulMaterial()
	{
		// Checks only the first material. It is true only when that id is above 73000 and
		// FollowerMgr holds at least the required count; for example, needing 10 and owning 12
		// gives true. Any id outside the range gives false.
		if(advancedMaterialList[0].resId > 73000)
		{
			if(Manager<FollowerMgr>.GetIns().GetSoulCount(advancedMaterialList[0].resId) >= advancedMaterialList[0].count)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// 判断进阶道具材料数量是否足够
	/// </summary>
	/// <returns>true 是 false 否</returns>
	public bool isEnoughPropMaterial()
	{
		// Checks only the second material. It is true only for an id from 71002 to 73000 whose
		// PackageMgr count meets the requirement, so the turn-soul button depends on the materials
		// coming in this slot order.
		if(advancedMaterialList[1].resId <= 73000 && advancedMaterialList[1].resId > 71001)
		{
			if(Manager<PackageMgr>.GetIns().GetPropCount(advancedMaterialList[1].resId) >= advancedMaterialList[1].count)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
		
	}
	
	/// <summary>
	/// 判断进阶专属材料数量是否足够
	/// </summary>
	/// <returns>true 是 false 否</returns>
	public bool isEnoughStornMaterial()
	{
		// Checks only the third material. It is true only for an id from 70002 to 71001 whose
		// MaterialMgr count meets the requirement.
		if(advancedMaterialList[2].resId <= 71001 && advancedMaterialList[2].resId > 70001)
		{
			if(Manager<MaterialMgr>.GetIns().GetMaterialCount(advancedMaterialList[2].resId, 1) >= advancedMaterialList[2].count)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}
	
	/// <summary>
	/// 转生成功后，回到初始状态
	/// </summary>
	public void CreateFollowerInfo()
	{
		// After a successful turn soul, the follower and material slots go back to their empty
		// versions and the "not enough" button replaces the turn-soul button. The new follower,
		// read from FollowerMgr.resId, is shown as the result.
		NGUITools.SetActive(needFollowerObj, false);
		NGUITools.SetActive(needFollowerNullObj, true);
		
		NGUITools.SetActive(createFollowerObj, true);
		NGUITools.SetActive(cretaeFollowerObjNull, false);
		NGUITools.SetActive(noEnoughTurnSoulMaterials.gameObject, true);
		NGUITools.SetActive(turnSoulBtn.gameObject, false);
		for(int i = 0; i < 3; i++)
		{
			NGUITools.SetActive(needMaterObjNull[i], true);
			NGUITools.SetActive(needMaterObj[i], false);
		}
		
		System.Collections.IDictionary dic = BaseData.GetInst().GetMixData(Manager<FollowerMgr>.GetIns().resId);
		int __qualityN = int.Parse(dic["CEDuality"].ToString());
		createFollowerName.text = GameTools.GetColorByQuality(int.Parse(dic["CEDuality"].ToString())) + dic["name"].ToString();
		GameTools.SetImage(createFollowerFrame, "AtlasFrame", GetAdvancendFrame(__qualityN), 1f);
		GameTools.SetBattleFollSprite(createFollowerImg, Manager<FollowerMgr>.GetIns().resId);
	}
	
	/// <summary>
	/// Maps quality 1 to 5 to a frame sprite in AtlasFrame. Any other value uses the quality-1
	/// frame.
	/// </summary>
	private string GetAdvancendFrame(int quality)
	{
		switch(quality)
		{
		case 1:
			return "Fighting12";
		case 2:
			return "Fighting14";
		case 3:
			return "Fighting10";
		case 4:
			return "Fighting5";
		case 5:
			return "Fighting9";
		default:
			return "Fighting12";
		}
	}
	
	/// <summary>
	/// 展示JackPot面板
	/// </summary>
	public void showJackPotPanel()
	{
		// The controls and the four button handlers are cached and bound only when the panel is
		// first created. Every call then refreshes the info, switches to the panel and re-arms the
		// pot refresh timer.
		if(objJackPotItemLg == null)
		{
			objJackPotItemLg = NGUITools.AddChild(AdventureLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("Adventure_JackPot"));
			objBet = GameTools.GetGameObject("Adventure_JackPot_Bet", objJackPotItemLg);
			objNotBet = GameTools.GetGameObject("Adventure_JackPot_NotBet", objJackPotItemLg);
			objNotOpen = GameTools.GetGameObject("Adventure_JackPot_NotOpen", objJackPotItemLg);
			objOpen = GameTools.GetGameObject("Adventure_JackPot_Open", objJackPotItemLg);
			objNotAchieve = GameTools.GetGameObject("Adventure_JackPot_NotAchieve", objJackPotItemLg);
			objAchieve = GameTools.GetGameObject("Adventure_JackPot_Achieve", objJackPotItemLg);
			
			jackResult_Position = GameTools.GetGameObject("AdventureJackPot_Result_Position", objJackPotItemLg);
			jackResult = GameTools.GetComponent<UILabel>("AdventureJackPot_Label_Result", objJackPotItemLg);
			jackPotAllGold = GameTools.GetComponent<UILabel>("AdventureJackPot_Label_AllGlod", objJackPotItemLg);
			jackpotRewardGold = GameTools.GetComponent<UILabel>("AdventureJackPot_Label_GoldPercent", objJackPotItemLg);
			jackpotTimeNotBet = GameTools.GetComponent<UILabel>("AdventureJackPot_Label_TimeNotBet", objJackPotItemLg);
			jackpotXiePercent = GameTools.GetComponent<UILabel>("AdventureJackPot_Label_XiePerCent", objJackPotItemLg);
			jackpotGongPercent = GameTools.GetComponent<UILabel>("AdventureJackPot_Label_GongPerCent", objJackPotItemLg);
			jackpotFangPercent = GameTools.GetComponent<UILabel>("AdventureJackPot_Label_FangPerCent", objJackPotItemLg);
			jackpotminPercent = GameTools.GetComponent<UILabel>("AdventureJackPot_Label_MinPerCent", objJackPotItemLg);
			jackpotXieSlider = GameTools.GetComponent<UISlider>("AdventureJackPot_Slider_Xie", objJackPotItemLg);
			jackpotGongSlider = GameTools.GetComponent<UISlider>("AdventureJackPot_Slider_Gong", objJackPotItemLg);
			jackpotFangSlider = GameTools.GetComponent<UISlider>("AdventureJackPot_Slider_Fang", objJackPotItemLg);
			jackpotMinSlider = GameTools.GetComponent<UISlider>("AdventureJackPot_Slider_min", objJackPotItemLg);
			jackpotTimeNotAchieve = GameTools.GetComponent<UILabel>("AdventureJackPot_Label_TimeNotAchieve", objJackPotItemLg);
			jackpotSelectedSprite = GameTools.GetComponent<UILabel>("AdventureJackPot_Sprite_Selected", objJackPotItemLg);
			jackpotSelectedObj = GameTools.GetGameObject("AdventureJackPot_Obj_Selected", objJackPotItemLg);
			jackpotNoSelectedLabel = GameTools.GetComponent<UILabel>("AdventureJackPot_Label_NoSelected", objJackPotItemLg);
			btnBet = GameTools.GetComponent<UIImageButton>("AdventureJackPot_Btn_Bet", objJackPotItemLg);
			
			GameTools.EventClick("AdventureJackPot_Btn_Bet", objJackPotItemLg, wndObject, "OnBetBtnClick");
			GameTools.EventClick("AdventureJackPot_Btn_Change", objJackPotItemLg, wndObject, "OnChangeBetBtnClick");
			GameTools.EventClick("AdventureJackPot_Label_Top3", objJackPotItemLg, wndObject, "OnClickTopThreeBtn");
			GameTools.EventClick("AdventureJackPot_Label_Help", objJackPotItemLg, wndObject, "OnClickJackPotHelpBtn");
		}
		SetJackPotInfo();
		AnimationControl(ItemType.JackPot);
		
		// Uses server-adjusted time, meaning local time plus deltaTimeServer. The timeStamp values
		// are in milliseconds: the delay is divided by 1000 to get seconds and hours are
		// multiplied by 60*60*1000.
		DateTime nowTime = System.DateTime.Now.Add(Manager<JackPotVo>.GetIns().deltaTimeServer);
		long nowTimeStamp = (long)GameTools.GetTimeStamp(nowTime);
		long delayTime = 0;
		AdventureEvent adventureEvent = wndObject.GetComponent<AdventureEvent>();
		// The running refresh is cancelled before a new one is scheduled, so showing the panel
		// again never leaves two timers running.
		adventureEvent.CancelUpdatePot();
		
		// Waits until the end of whichever interval between the ascending stamps 0 to 4 contains
		// the current time. For example, now = 1,000,000 and timeStamp[2] = 1,600,000 inside stage
		// 1 give a delay of 600,000 ms.
		if(nowTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[0] && nowTimeStamp < Manager<JackPotVo>.GetIns().timeStamp[1])
		{
			delayTime = Manager<JackPotVo>.GetIns().timeStamp[1] - nowTimeStamp;
		}
		else if(nowTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[1] && nowTimeStamp < Manager<JackPotVo>.GetIns().timeStamp[2])
		{
			delayTime = Manager<JackPotVo>.GetIns().timeStamp[2] - nowTimeStamp;
		}
		else if(nowTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[2] && nowTimeStamp < Manager<JackPotVo>.GetIns().timeStamp[3])
		{
			delayTime = Manager<JackPotVo>.GetIns().timeStamp[3] - nowTimeStamp;
		}
		else if(nowTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[3] && nowTimeStamp < Manager<JackPotVo>.GetIns().timeStamp[4])
		{
			delayTime = Manager<JackPotVo>.GetIns().timeStamp[4] - nowTimeStamp;
		}
		else if(nowTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[4] && nowTime.Hour < 24)
		{
			delayTime = Manager<JackPotVo>.GetIns().timeStamp[4] + ((24 - GameTools.GetDateTimeByTimeStamp(Manager<JackPotVo>.GetIns().timeStamp[4]).Hour)*60*60*1000) - nowTimeStamp;
		}
		else
		{
			delayTime = Manager<JackPotVo>.GetIns().timeStamp[0] - nowTimeStamp;
		}
		
		// The delay becomes whole seconds plus 2. In the example above that is 600 + 2 = 602
		// seconds, so the refresh fires just after the boundary.
		adventureEvent.StartUpdatePot(delayTime / 1000 + 2);
	}
	
	/// <summary>
	/// 展示未竞猜面板，十八点到八点展示未开奖，其余展示开奖
	/// </summary>
	private void ShowNotBetPanel()
	{
		// Shows the "no bet" view. The jackpot panel must already exist, otherwise the method does
		// nothing.
		if(objJackPotItemLg == null)
		{
			return;
		}
		
		NGUITools.SetActive(objNotBet, true);
		NGUITools.SetActive(objBet, false);
		
		DateTime nowTime = System.DateTime.Now.Add(Manager<JackPotVo>.GetIns().deltaTimeServer);
	
		AdventureEvent adventureEvent = wndObject.GetComponent<AdventureEvent>();
		
		jackResult_Position.transform.localPosition = new Vector3(0f, 103f, 0f);
		// From 18:00 to 07:59 server time, the pot is shown as not yet drawn: the total pot is
		// displayed, the bet countdown starts and the change countdown stops.
		if(nowTime.Hour >= 18 || nowTime.Hour < 8)
		{
			NGUITools.SetActive(objNotOpen, true);
			NGUITools.SetActive(objOpen, false);
			jackPotAllGold.text = Manager<JackPotVo>.GetIns().currentGold.ToString();
			
			adventureEvent.StartBetCutDown();
			adventureEvent.CancelChangeCutDown();
		}
		else
		{
			// From 8:00 to 17:59 the draw result view is shown, with one bet button image before
			// 13:00 and another after. Both countdowns stop.
			if(nowTime.Hour >= 8 && nowTime.Hour < 13)
			{				
				GameTools.SetImgBtn(btnBet, "BXJG_AtlasAdventure", "Adventure_79", "Adventure_79", "Adventure_79", "Adventure_79", true);
			}
			else
			{
				GameTools.SetImgBtn(btnBet, "BXJG_AtlasAdventure", "Adventure_80", "Adventure_80", "Adventure_80", "Adventure_80", true);
			}
			
			NGUITools.SetActive(objNotOpen, false);
			NGUITools.SetActive(objOpen, true);
			// The reward label shows the pot divided by rank. For example, a currentGold of 10000
			// and a rank of 4 show 2500.
			jackpotRewardGold.text = (Manager<JackPotVo>.GetIns().currentGold / Manager<JackPotVo>.GetIns().rank).ToString();
			
			adventureEvent.CancelBetCutDown();
			adventureEvent.CancelChangeCutDown();
		}
	}
	
	/// <summary>
	/// 展示当前的竞猜类型
	/// </summary>
	private void ShowBetPanel()
	{
		if(objJackPotItemLg == null)
		{
			return;
		}
		
		AdventureEvent adventureEvent = wndObject.GetComponent<AdventureEvent>();
		NGUITools.SetActive(objNotBet, false);
		NGUITools.SetActive(objBet, true);
		jackResult_Position.transform.localPosition = new Vector3(0f, 0f, 0f);
		// choice 0 means no pick. Picks 1 to 4 show durability, attack, defence or speed, each in
		// its own color markup.
		if(Manager<JackPotVo>.GetIns().choice == 0)
		{
			NGUITools.SetActive(jackpotSelectedObj.gameObject, false);
			NGUITools.SetActive(jackpotNoSelectedLabel.gameObject, true);
		}
		else
		{
			NGUITools.SetActive(jackpotSelectedObj.gameObject, true);
			NGUITools.SetActive(jackpotNoSelectedLabel.gameObject, false);
			if(Manager<JackPotVo>.GetIns().choice == 1)
			{
				jackpotSelectedSprite.text = "[00ffff]耐久[-]";
			}
			else if(Manager<JackPotVo>.GetIns().choice == 2)
			{
				jackpotSelectedSprite.text = "[00f050]攻击[-]";
			}
			else if(Manager<JackPotVo>.GetIns().choice == 3)
			{
				jackpotSelectedSprite.text = "[0074ff]防御[-]";
			}
			else if(Manager<JackPotVo>.GetIns().choice == 4)
			{
				jackpotSelectedSprite.text = "[fcef11]速度[-]";
			}
		}
		jackpotXiePercent.text = Manager<JackPotVo>.GetIns().percent[0] + "%";
		jackpotGongPercent.text = Manager<JackPotVo>.GetIns().percent[1] + "%";
		jackpotFangPercent.text = Manager<JackPotVo>.GetIns().percent[2] + "%";
		jackpotminPercent.text = Manager<JackPotVo>.GetIns().percent[3] + "%";

		// Each slider shows percent / 100 × 10 / 3, so 30% fills the bar and 15% fills half of it
		// (0.5).
		float a = (Manager<JackPotVo>.GetIns().percent[0] / 100f) * 10 / 3f;
		float b = (Manager<JackPotVo>.GetIns().percent[1] / 100f) * 10 / 3f;
		float c = (Manager<JackPotVo>.GetIns().percent[2] / 100f) * 10 / 3f;
		float d = (Manager<JackPotVo>.GetIns().percent[3] / 100f) * 10 / 3f;

		jackpotXieSlider.sliderValue = a;
		jackpotGongSlider.sliderValue = b;
		jackpotFangSlider.sliderValue = c;
		jackpotMinSlider.sliderValue = d;
		
		bool flag = false;
		
		DateTime nowTime = System.DateTime.Now.Add(Manager<JackPotVo>.GetIns().deltaTimeServer);
		long nowTimeStamp = (long)GameTools.GetTimeStamp(nowTime);
		
		// Each stage between two stamps includes both ends, so a time exactly on a boundary
		// belongs to the earlier stage. A signType of 0 shows the achieved view; any other value
		// shows not-achieved and starts the change countdown below.
		if(nowTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[0] && nowTimeStamp <= Manager<JackPotVo>.GetIns().timeStamp[1])
		{
			if(Manager<JackPotVo>.GetIns().signType[0] == 0)
			{
				flag = true;
				NGUITools.SetActive(objAchieve, true);
				NGUITools.SetActive(objNotAchieve, false);
			}
			else
			{
				flag = false;
				NGUITools.SetActive(objAchieve, false);
				NGUITools.SetActive(objNotAchieve, true);
			}
		}
		else if(nowTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[1] && nowTimeStamp <= Manager<JackPotVo>.GetIns().timeStamp[2])
		{
			if(Manager<JackPotVo>.GetIns().signType[1] == 0)
			{
				flag = true;
				NGUITools.SetActive(objAchieve, true);
				NGUITools.SetActive(objNotAchieve, false);
			}
			else
			{
				flag = false;
				NGUITools.SetActive(objAchieve, false);
				NGUITools.SetActive(objNotAchieve, true);
			}
		}
		else if(nowTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[2] && nowTimeStamp <= Manager<JackPotVo>.GetIns().timeStamp[3])
		{
			if(Manager<JackPotVo>.GetIns().signType[2] == 0)
			{
				flag = true;
				NGUITools.SetActive(objAchieve, true);
				NGUITools.SetActive(objNotAchieve, false);
			}
			else
			{
				flag = false;
				NGUITools.SetActive(objAchieve, false);
				NGUITools.SetActive(objNotAchieve, true);
			}
		}
		else if(nowTimeStamp >= Manager<JackPotVo>.GetIns().timeStamp[3] && nowTimeStamp <= Manager<JackPotVo>.GetIns().timeStamp[4])
		{
			if(Manager<JackPotVo>.GetIns().signType[3] == 0)
			{
				flag = true;
				NGUITools.SetActive(objAchieve, true);
				NGUITools.SetActive(objNotAchieve, false);
			}
			else
			{
				flag = false;
				NGUITools.SetActive(objAchieve, false);
				NGUITools.SetActive(objNotAchieve, true);
			}
		}
		else
		{
			// Outside every stage both achievement views are hidden, and the countdown is handled
			// the same way as in the achieved case.
			flag = true;
			NGUITools.SetActive(objAchieve, false);
			NGUITools.SetActive(objNotAchieve, false);
		}
		
		if(flag)
		{
			adventureEvent.CancelBetCutDown();
			adventureEvent.CancelChangeCutDown();
		}
		else
		{
			adventureEvent.CancelBetCutDown();
			adventureEvent.StartChangeCutDown();
		}
	}
	
	/// <summary>
	/// 展示彩池的横幅信息
	/// </summary>
	public void SetJackPotInfo()
	{
		if(objJackPotItemLg == null)
		{
			return;
		}
		
		// isAuction == 1 shows a failed bet regardless of luckType. luckType 0 to 4 maps to "not
		// announced" or one of the four attributes; any other value leaves the previous text.
		if(Manager<JackPotVo>.GetIns().isAuction == 1)
		{
			jackResult.text = "竞猜失败";
		}
		else
		{
			if(Manager<JackPotVo>.GetIns().luckType == 0)
			{
				jackResult.text = "未公布";
			}
			else if(Manager<JackPotVo>.GetIns().luckType == 1)
			{
				jackResult.text = "耐久";
			}
			else if(Manager<JackPotVo>.GetIns().luckType == 2)
			{
				jackResult.text = "攻击";
			}
			else if(Manager<JackPotVo>.GetIns().luckType == 3)
			{
				jackResult.text = "防御";
			}
			else if(Manager<JackPotVo>.GetIns().luckType == 4)
			{
				jackResult.text = "速度";
			}
		}
		
		DateTime nowTime = System.DateTime.Now.Add(Manager<JackPotVo>.GetIns().deltaTimeServer);
		
		// At night (18:00–07:59) or with no pick made, the no-bet view is shown; otherwise the bet
		// view.
		if(nowTime.Hour >= 18 || nowTime.Hour < 8 || Manager<JackPotVo>.GetIns().choice == 0)
		{
			ShowNotBetPanel();
		}
		else
		{
			ShowBetPanel();
		}
	}
	
	/// <summary>
	/// 设置下次开奖时间
	/// </summary>
	public void SetTimeNotBet(string t)
	{
		// Ignored until the jackpot panel exists. The caller passes the countdown text already
		// formatted.
		if(objJackPotItemLg == null)
		{
			return;
		}
		jackpotTimeNotBet.text = t;
	}
	
	/// <summary>
	/// 设置成就未达成的剩余时间
	/// </summary>
	public void SetTimeNotAchieve(string t)
	{
		// Ignored until the jackpot panel exists, like SetTimeNotBet.
		if(objJackPotItemLg == null)
		{
			return;
		}
		jackpotTimeNotAchieve.text = t;
	}
	
	/// <summary>
	/// 展示凝魂面板
	/// </summary>
	public void ShowCondensePanel()
	{
		// On first creation the panel's scroll area is passed to ResetCondensePanel and the shop
		// button bound to GoToShop.
		if(CondenesSoulObj == null)
		{ 
			CondenesSoulObj = NGUITools.AddChild(AdventureLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("AdventureSoul"));
			condense_table = GameTools.GetComponent<UITable>("AdventureSoul_tbl", CondenesSoulObj);
			condense_panel = GameTools.GetComponent<UIPanel>("AdventurnSoul_list", CondenesSoulObj);			
			soulValue = GameTools.GetComponent<UILabel>("AdventureSoul_count", CondenesSoulObj);
			
			wndObject.SendMessage("ResetCondensePanel", condense_panel);
			
			GameTools.EventClick("AdventureSoul_btn", CondenesSoulObj, wndObject, "GoToShop");
		}
		
		// Values above 999999 are shown divided by 10000, with no unit appended. For example,
		// 1,234,567 shows "123".
		if(PlayerInfo.GetIns().soulValue > 999999)
		{
			soulValue.text = (PlayerInfo.GetIns().soulValue / 10000).ToString();
		}
		else
		{
			soulValue.text = PlayerInfo.GetIns().soulValue.ToString();
		}
					
		condense_table.repositionNow = true;
		AnimationControl(ItemType.CondenesSoul);	
		isListener = true;
	}
	
	/// <summary>
	/// 凝魂可以凝集的战魂
	/// </summary>
	public void AddSoulList()
	{
		// Adds at most eight items; a list of 12 souls gives 8 items. Existing children are not
		// removed, so a second call appends another batch.
		souls = Manager<SoulMgr>.GetIns().GetAdventureSoulList();
		int _soulcount = souls.Count > 8 ? 8 : souls.Count;
		for(int i = 0; i < _soulcount; i++)
		{				
			AddSoulItem(i);	
		}
		condense_table.Reposition();
	}
	
	/// <summary>
	/// 获得战魂列表的物体
	/// </summary>
	/// <param name='_index'>
	/// _index. 
	/// </param>
	public void AddSoulItem(int _index)
    { 
		// An index past the end of the soul list is ignored.
		if(souls.Count <= _index)
		{
			return;
		}
		
		GameObject obj = NGUITools.AddChild(condense_table.gameObject, PrefabMgr.Instance().GetPrefab("Condense_item"));        	
        obj.name = "b" + (10000 + soulIndex);
		soulIndex ++;
		
		FollowerVo f = souls[_index];
		
		// The follower VO is stored on the item so OnSoulSMFrameClick and OnCondenesSoulSell can
		// tell which soul was clicked.
		UIData data = obj.GetComponent<UIData>();

		if(data == null)
		{
			data = obj.AddComponent<UIData>();
		}

		data.Data = f;
		
		System.Collections.IDictionary dic = BaseData.GetInst().GetPropData(f.resId);
		UISprite soulFrame = GameTools.GetComponent<UISprite>("condense_soul_frame", obj);
		UISprite soulImg = GameTools.GetComponent<UISprite>("condense_soul_img", obj);
		UILabel soulCount = GameTools.GetComponent<UILabel>("condense_soul_num", obj);
		UILabel soulName = GameTools.GetComponent<UILabel>("condense_soul_name", obj);
			
		int quality = int.Parse(dic["quality"].ToString());
		
		
		GameTools.SetQualitySprite(soulFrame, quality, 1f);
		GameTools.SetFollSMSprite(soulImg, f.resId, 1f);
		GameTools.EventClick("condense_soul_frame_bt", obj, wndObject, "OnSoulSMFrameClick");
		
		soulCount.text = f.soulCount.ToString();
	
		soulName.text = GameTools.GetColorByQuality(quality) + dic["name"].ToString();

		UILabel condense_num = GameTools.GetComponent<UILabel>("condense_num", obj);
		condense_num.text = GetYuanSoulPrice(f.resId).ToString();
		
		GameTools.EventClick("condense_soul_btn", obj, wndObject, "OnCondenesSoulSell");
	}
	
	/// <summary>
	/// Price = round((force/9 + defense/4.5 + hp/22.5 + intellect/4.5) / 3) from the follower's mix
	/// data. For example, 90, 45, 225 and 45 give (10+10+10+10)/3 = 13.33, which rounds to 13.
	/// </summary>
	public int GetYuanSoulPrice(int _resId)
	{
		System.Collections.IDictionary followerData = BaseData.GetInst().GetMixData(_resId);
		int Price = Mathf.RoundToInt((int.Parse(followerData["forceValue"].ToString())/9f + int.Parse(followerData["defenseValue"].ToString())/4.5f + int.Parse(followerData["hpValue"].ToString())/22.5f + int.Parse(followerData["intellectValue"].ToString())/4.5f)/3f);
		return Price;
	}
	
	/// <summary>
	/// 获取当前面板类型
	/// </summary>
	/// <returns>
	/// The item type.
	/// </returns>
	public ItemType GetItemType()
	{
		return itemType;
	}
	
	/// <summary>
	/// 展示神秘商城
	/// </summary>
	public void showMysteriousShopPanel()
	{
		// The controls are cached on first creation and the list's scroll area is passed to
		// ResetMysteriousShopPanel. The rows are added later by AddMysteriousShopList.
		if(objMysteriousShopItemLg == null)
		{
			objMysteriousShopItemLg = NGUITools.AddChild(AdventureLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("Adventure_MysteriousShop"));
			mysteriousShopTable = GameTools.GetComponent<UITable>("MysteriousShop_ExchangeTabel", objMysteriousShopItemLg);
			mysteriousShopHaveSoulCount = GameTools.GetComponent<UILabel>("MysteriousShop_Label_HaveSoulCount", objMysteriousShopItemLg);
			mysteriousShopRefreshTimeLabel = GameTools.GetComponent<UILabel>("MysteriousShop_Label_RefreshTime", objMysteriousShopItemLg);
			mySteriousShopList_Panel = GameTools.GetComponent<UIPanel>("MysteriousShop_ExchangeList", objMysteriousShopItemLg);
			btnMysteriousRefresh = GameTools.GetComponent<UIImageButton>("MysteriousShop_Btn_RefreshBtn", objMysteriousShopItemLg);
			
			wndObject.SendMessage("ResetMysteriousShopPanel", mySteriousShopList_Panel);
			
			mysteriousShopTable.repositionNow = true;
		}
		
		SetMysteriousRefreshBtn();
		AnimationControl(ItemType.MysteriousShop);
	}
	
	// 设置刷新按钮
	public void SetMysteriousRefreshBtn()
	{
		// Does nothing until the shop panel exists. From 20 refreshes on, the button uses
		// Follower52 in every state; below that it uses Follower11, with Follower12 when pressed.
		if(btnMysteriousRefresh == null)
		{
			return;
		}
		
		if(Manager<MysteriousShopMgr>.GetIns().GetRefreshTimes() >= 20)
		{
			GameTools.SetImgBtn(btnMysteriousRefresh, "AtlasHomePage1", "Follower52", 
				"Follower52", "Follower52", "Follower52", true);
		}
		else
		{
			GameTools.SetImgBtn(btnMysteriousRefresh, "AtlasHomePage1", "Follower11", 
				"Follower11", "Follower12", "Follower11", true);
		}
	}
	
	// 添加兑换列表
	public void AddMysteriousShopList()
   {
		// An empty or null list returns before the refresh and go-to buttons are bound, so those
		// buttons only work once a non-empty list has been added.
		mysteriousShopList = Manager<MysteriousShopMgr>.GetIns().GetList();
			
		if(mysteriousShopList == null || mysteriousShopList.Count == 0)
		{
			return;
		}
		
		for(int i = 0;i < mysteriousShopList.Count;i++)
		{
			// Each row is named by its 1-based position and carries its MysteriousShopVo in
			// UIData. Existing rows are not removed, so calling again appends duplicates.
			mysteriuosShopItem = NGUITools.AddChild(mysteriousShopTable.gameObject, 
				PrefabMgr.Instance().GetPrefab("MysteriousShop_ExchangeItem"));
			mysteriuosShopItem.name = (i + 1).ToString();
			
			UIData data = (UIData)mysteriuosShopItem.AddComponent("UIData");
			data.Data = mysteriousShopList[i];
			SetMysteriousShopItemInfo(mysteriuosShopItem);
		}
		
		GameTools.EventClick("MysteriousShop_Btn_RefreshBtn", objMysteriousShopItemLg, wndObject, "OnClickMysteriousShopRefreshBtn");
		GameTools.EventClick("MysteriousShop_Btn_GoNingLian", objMysteriousShopItemLg, wndObject, "OnGotoNingLianBtn");
		mysteriousShopTable.Reposition();
	}
	
	public void setMysteriousShopHaveSoul()
	{
		// Needs the shop panel to exist, because the label is only assigned when the panel is
		// created.
		mysteriousShopHaveSoulCount.text = PlayerInfo.GetIns().soulValue.ToString();
	}
	
	/// <summary>
	/// Fills one row from the MysteriousShopVo in its UIData. A row without UIData is left
	/// untouched.
	/// </summary>
	private void SetMysteriousShopItemInfo(GameObject obj)
	{
		if(obj == null)
		{
			return ;
		}
		
		GameObject soulObj = GameTools.GetGameObject("MysteriousShop_SoulIconObj", obj);
		UILabel soulCount = GameTools.GetComponent<UILabel>("MysteriousShop_Label_SoulCount", obj);
		UILabel exchangeName = GameTools.GetComponent<UILabel>("MysteriousShop_Lable_ExchangeName", obj);
		UISprite exchangeFrame = GameTools.GetComponent<UISprite>("MysteriousShop_Sprite_Frame", obj);
		UISprite exchangeImg = GameTools.GetComponent<UISprite>("MysteriousShop_Sprite_Image", obj);
		UIImageButton exchangeHighFrame = GameTools.GetComponent<UIImageButton>("MysteriousShop_ExchangeHighFrame", obj);
		UILabel exchangeNeedSoul = GameTools.GetComponent<UILabel>("MysteriousShop_Lable_ExchangeNeedSoul", obj);
		// These two fields are overwritten for every row, so after a full list build they refer to
		// the last row.
		mysteriousShopHaveExchangedIcon = GameTools.GetComponent<UISprite>("MysteriousShop_Sprite_HaveExchangedIcon", obj);
		mysteriousShopExchangeBtn = GameTools.GetGameObject("MysteriousShop_Btn_Exchange", obj);
		UISprite soulIcon = GameTools.GetComponent<UISprite>("MysteriousShop_Sprite_SoulIcon", obj);
		
		UIData data = (UIData)obj.GetComponent("UIData");
		
		if(data != null)
		{
			MysteriousShopVo _mo = (MysteriousShopVo)data.Data;
			
			// A count of 1 hides the count badge; larger counts show it.
			if(_mo.count == 1)
			{
				NGUITools.SetActive(soulObj, false);
			}
			else
			{
				NGUITools.SetActive(soulObj, true);
				NGUITools.SetActive(soulCount.gameObject, true);
				soulCount.text = _mo.count.ToString();
			}
			System.Collections.IDictionary dic = BaseData.GetInst().GetPropData(_mo.resid);
			int quality = int.Parse(dic["quality"].ToString());
			int exchangeSoul = int.Parse(dic["Concisely"].ToString());
			

			exchangeName.text = GameTools.GetColorByQuality(quality) + dic["name"].ToString();
			GameTools.SetIconSprite(exchangeImg, _mo.resid, 1f);
			GameTools.SetQualitySprite(exchangeFrame, quality, 1f);
			GameTools.SetQualityBtnSprite(exchangeHighFrame, quality);
			// Cost = count × the item's Concisely value. For example, 3 × 50 shows 150.
			exchangeNeedSoul.text = (_mo.count * exchangeSoul).ToString();
			// isDrawed == 1 shows the "already exchanged" icon in place of the exchange button.
			if(_mo.isDrawed == 1)
			{
				NGUITools.SetActive(mysteriousShopHaveExchangedIcon.gameObject, true);
				NGUITools.SetActive(mysteriousShopExchangeBtn, false);
			}
			else
			{
				NGUITools.SetActive(mysteriousShopHaveExchangedIcon.gameObject, false);
				NGUITools.SetActive(mysteriousShopExchangeBtn, true);
			}
			
			PropType pType = BaseData.GetInst().GetPropType(_mo.resid);
			if(pType == PropType.Follower)
			{
				NGUITools.SetActive(soulIcon.gameObject, true);
			}
			else
			{
				NGUITools.SetActive(soulIcon.gameObject, false);
			}
			GameTools.EventClick("MysteriousShop_Btn_Exchange", obj, wndObject, "OnClickMysteriousShopExchangeBtn");
			GameTools.EventClick("MysteriousShop_ExchangeHighFrame", obj, wndObject, "OnClickExchangeHighFrame");
		}
	}
	
	/// <summary>
	///  重置神秘商店的刷新时间
	/// </summary>
	/// <param name='tx'>
	/// Tx.
	/// </param>
	public void ResetmysteriousShopLeftTimeInfo(string tx)
	{
		// Needs the shop panel to exist; the text is formatted by the caller.
		mysteriousShopRefreshTimeLabel.text = tx;
	}
	
	/// <summary>
	/// 执行动画方法
	/// </summary>
	/// <param name='_itemType'>
	/// _item type.
	/// </param>
	private void AnimationControl(ItemType _itemType)
	{
		// Showing the panel that is already current only refreshes its data, with no animation.
		if(itemType == _itemType)
		{
			return;
		}
		
		// While WndMgr reports a transition in progress, the request is dropped entirely and
		// itemType stays unchanged.
		if(!WndMgr.Instance().GetShowing())
		{
			WndMgr.Instance().SetShowing(true);
			
			// The outgoing panel is captured before itemType changes, then the new type's button
			// is highlighted.
			GameObject now = GetNowShowGameObj(itemType);
			itemType = _itemType;
			SetItemBtnActive(itemType);
			
			GameObject no = GetNowShowGameObj(itemType);
			
			if(now != null)
			{
				// The offset is twice the aspect ratio. On 1920×1080 that is about 3.56: the old
				// panel slides that far left while the new one slides in from the same distance
				// right, both over 0.5 s. HideGameObject is called on the window object when the
				// slide-in completes.
				iTween.MoveTo(now, iTween.Hash("x", -(Screen.width * 1f/Screen.height * 1f) * 2, "time", 0.5f, "easetype", "linear"));
			}
			if(no != null)
			{
				no.SetActive(true);
				iTween.MoveFrom(no, iTween.Hash("x", (Screen.width * 1f/Screen.height * 1f) * 2, "time", 0.5f, "easetype", "linear", 
					                            "oncompletetarget", GetWndGameObject(), "oncomplete", "HideGameObject"));
			}
		}
	}
	
	/// <summary>
	/// 获取当前可见的对象
	/// </summary>
	/// <returns>
	/// The now show game object.
	/// </returns>
	/// <param name='_itemType'>
	/// _item type.
	/// </param>
	public GameObject GetNowShowGameObj(ItemType _itemType)
	{
		// Returns null for None and for any panel that has not been created yet, so callers must
		// handle null.
		switch(_itemType)
		{
		case ItemType.JackPot:
			return objJackPotItemLg;
		case ItemType.MoneyGold:
			return MoneygodItemLg;
		case ItemType.EnergyRecover:
			return objEnergyItemLg;
		case ItemType.LeverReward:
			return LeverRewardItemLg;
		case ItemType.CondenesSoul:
			return CondenesSoulObj;
		case ItemType.MysteriousShop:
			return objMysteriousShopItemLg;
		case ItemType.TurnSoul:
			return objTurnSoulItemLg;
		case ItemType.Lottery:
			return objLotteryItemLg;
		default:
			return null;
		}
	}
	
	/// <summary>
	/// 获取当前面板的对象
	/// </summary>
	/// <returns>
	/// The no active game object.
	/// </returns>
	public GameObject GetNoActiveGameObj()
	{
		// Returns the object of the current panel, or null when none has been shown.
		return GetNowShowGameObj(itemType);
	}
	
	/// <summary>
	/// 获取左侧滚动条Grid
	/// </summary>
	/// <returns>
	/// The LG grid.
	/// </returns>
	public UIGrid GetLGGrid()
	{
		// Returns the grid that parents all feature panels.
		return AdventureLGGrid;
	}
}
