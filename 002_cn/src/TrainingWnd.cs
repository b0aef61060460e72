/*
 * Runs a training window built on NGUI, with a top strip of seven selector buttons and a lower
 * grid that shows one large feature panel at a time: Boss, Slave, LunJian, Residue, BreakArray,
 * DragVein/DragNest and Suppress. Each panel is created from a prefab the first time its Show
 * method runs. At that point it is put on layer 18, its UIStretch children are bound to the
 * layer-10 camera and it is linked to the shared draggable camera; later calls only refresh its
 * contents. Every Show method except ShowDragNest ends in AnimationControl, which records
 * curPanel, highlights the matching selector and slides the old panel out while the new one slides
 * in. Data comes from singleton managers and BaseData tables. Clicks are bound by handler-method
 * name and routed through wndObject. InitEvent must run first, because it finds the grids and
 * creates the selector buttons that everything else parents to or reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class TrainingWnd : BaseWnd
{
	/// <summary>
	/// Values run from 0 to 11 in declaration order; None is pinned to 100 so that it lies outside
	/// that run.
	/// </summary>
	public enum FightType
	{
		mainShow,
		noEnter,
		wareHouse,
		power,
		resource,
		collect,
		Official,
		Visitl,
		Ranking,
		OfficialFight,
		BoosFight,
		OfficialBossFighting,
		None = 100,
	}
	/// <summary>
	/// The numeric values matter. SetSMIcon uses (int)ItemType as an index into pos, so BreakArray
	/// through DragVein (0 to 6) must stay within the seven slots that setTopSMItem assigns. Fight
	/// (7) and None (100) are never passed there. None also means "no panel" for curPanel and
	/// _oldItemType.
	/// </summary>
	public enum ItemType
	{
		Boss = 4,
		Slave = 3,           		 //  开奴隶
		Sword = 2,					//　比武
		BreakArray = 0,				//阵法集市
		Residue = 1,				//　残片集市
		DragVein = 6,             //开矿
		Suppress = 5,
		Fight = 7,
		None = 100
	}

	/// <summary>
	/// Both equal the 105-unit cell pitch that PlaceMatrix, PlaceMatrix2, DropFromAbove and Drop
	/// write as literals, so changing these constants alone moves no block.
	/// </summary>
	private const int ArrayDistance = 105;
	private const int ColumnDistance = 105;
	
	public int countLine1 = 1;
	public int countLine1Column1 = 1;
	public int countLine1Column2 = 1;
	public int countLine1Column3 = 1;
	public int countLine1Column4 = 1;
	public int countLine1Column5 = 1;
	public int countLine2 = 1;
	public int countLine2Column1 = 1;
	public int countLine2Column2 = 1;
	public int countLine2Column3 = 1;
	public int countLine2Column4 = 1;
	public int countLine2Column5 = 1;
	
	/// <summary>
	/// ShowLineUp adds this to the reward text and its caption when a box lists more than three
	/// rewards. It is added with +=, so each such display moves them further, and
	/// isRewardPosChanged records that it was applied.
	/// </summary>
	public Vector3 RewardPosOffset = new Vector3 (0f, 10f, 0f);
    /// <summary>
    /// Holds at most the single line-up popup. ShowLineUp creates the popup only while this list is
    /// empty and afterwards reads every widget of it through itemList[0].
    /// </summary>
    public List<GameObject> itemList = new List<GameObject>();
    /// <summary>
    /// Type of the panel currently shown. AnimationControl returns early when asked for this same
    /// type and uses the current value to find the panel to slide out.
    /// </summary>
    public ItemType curPanel = ItemType.None;
    public int curSuppressIndex = 1;    
    /// <summary>
    /// Rows created by ShowSuppressBattlePanel, kept so ClearRankItem can destroy them before the
    /// ranking is rebuilt.
    /// </summary>
    public List<GameObject> rankItemList = new List<GameObject>();
    public bool[] isBattleEntered = new bool[4];  
    public bool isAni = true;
    /// <summary>
    /// One entry per ItemType value, giving that selector's 1-based slot in the top strip. A
    /// negative entry means the slot is the absolute value and the button is masked. The default
    /// -1..-8 masks every selector and orders them by enum value, and players below level 7 keep
    /// this because setTopSMItem changes nothing for them.
    /// </summary>
    public int[] pos = new int[]{-1,-2,-3,-4,-5,-6,-7,-8};
    public ItemType firstItemType = ItemType.None;

    private GameObject[] lunJianNoEnoughLv = new GameObject[4];
	//拖动摄像机
	public UIDraggableCamera trainingLGGrid_Draggable;
    //训练武将界面的 UIPanel	
	private UIPanel pnlSM;
    //训练Grid
    private UIGrid trainingLGGrid;
    private GameObject objTipsPanel;
    private GameObject trainingSMPanel;
	private GameObject trainingLGPanel;
    //训练武将选择按钮
    private GameObject bossSMItem;
    private GameObject slaveSMItem;
    private GameObject lunJianSMItem;
    private GameObject breakArraySMItem;
    private GameObject suppressSMItem;
    private GameObject residueSMItem;
    private GameObject dragVeinItemSM;
    
    /// <summary>
    /// One mask sprite per selector, found inside each button prefab; SetSMIcon shows the mask on
    /// selectors whose pos entry is negative.
    /// </summary>
    private UISprite bossSMMengban;
    private UISprite slaveSMMengban;
    private UISprite lunjianSMMengban;
    private UISprite breakArraySMMengban;
    private UISprite suppressSMMengban;
    private UISprite residteSMMengban;
    private UISprite dragVeinSMMengban;
    
    //训练武将按钮物体的父物体
    private UIGrid grdItem;
    /// <summary>
    /// Added to the selector grid in InitEvent. SetItemBtnActive sets its centeredObject to the
    /// parent of the newly highlighted button.
    /// </summary>
    private UITrainingSelect uiTrainingSelect;
    //训练武将选择按钮物体的预设
    private GameObject trainingSMItem;
	//大小金刚
	public GameObject trainingBossLg;
	private UILabel BossPlayerName;
	private UILabel PlayerNameTips;
	private UITexture Playerbk;
	private GameObject PlayerObject;
	public UIImageButton ThroughBtn;
	private UISprite GoodsImg1;
	private UISprite GoodsImg2;
	private UISprite GoodsImg3;
	//猎奴
	private GameObject trainingSlaveLg;
	//潜龙
	public GameObject trainingLunJianLg;
	//潜龙列表物体
	private GameObject LunJianLGItemList;
	//潜龙玩家列表
	public UITable trainingLunJiangTable;
	//潜龙玩家列表项
	private GameObject trainingLunJiangItem;
	public UILabel storageMoney;
	private UILabel leftFightNum;
	private UILabel PlayerVip;
	private UILabel nowLabel;
	private UISprite yiLiangSprite;
	//残片集市
	public GameObject trainingResidueLg;
	//残片集市列表物体
	private GameObject ResidueLGItemList;
	/// <summary>
	/// Chip rows in display order, produced by SkillChipMgr.DownList. The row index i used by
	/// ShowResiduePanel is also the index SetResidueInfo reads here, so the list must not change
	/// between building a row and filling its icons.
	/// </summary>
	private List<SkillChipVo> SkillChipList;
	private List<SkillChipMaterialVo> materialList;
	//残片集市列表项合成材料区
	private GameObject trainingResidueInfoItem;
	//残片集市列表项
	private GameObject trainingResidueItem;
	public UISprite haveCompoundSprite;
	//成功合成按扭
	private UIImageButton ResidueTblItem_Btn_Compose;
	public UITable trainingResidueTbl;
	private UIAtlas skillTypeAtlas;
	public UIGrid trainingResidueInfoTbl;
	/// <summary>
	/// Raw list from SkillChipMgr.GetList. It is passed through DownList to produce SkillChipList.
	/// </summary>
	private List<SkillChipVo> SkillChipListSort;
	private UILabel nullResidueTips;
	public UIImageButton btnCompose;

	public FightType fightType;
	private GameObject fightLG;
	private UISprite FightBgImg_spr;
	private GameObject fightMainShow;
	private GameObject fightNoEnter;
	private GameObject fightWareHouse;
	private GameObject fightPower;
	private GameObject fightResource;
	private GameObject fightCollect;
	private GameObject OfficialObject;
	private GameObject VisitlObject;
	private GameObject RankingObject;
	private GameObject OfficialFightObject;
	private GameObject BoosFightObject;
	private GameObject OfficialBossFightingObject;
	public UILabel fightTimeShow;
	private GameObject fightTimeMask;
	private UILabel fightPowerWYShowLab;
	private UILabel fightPowerRYShowLab;
	private UISprite WY_pro_img;
	private GameObject powerIcon_position;
	private UILabel powerMine_Lab;
	public UILabel powerInfo_Lab;
	public UILabel powerTime_Lab;
	private GameObject powerOneImg;
	private UILabel powerOneLabel;
	public UILabel collectTime_Lab;
	private UILabel collect_RYAdd_Lab;
	private UILabel collect_WYAdd_Lab;
	public UILabel collectInfo_Lab;
	private UILabel collectMine_Lab;
	private UISprite collectOneImg;
	private UILabel collectOneLabel;
	private UILabel fightResourceWYShowLab;
	private UILabel fightResourceRYShowLab;
	private UILabel resourceMine_Lab;
	public UILabel resourceInfo_Lab;
	public UILabel resourceTime_Lab;
	private GameObject resourceOneImg;
	private UILabel resourceOneLabel;
	
	//panel
	private GameObject SpriteSha;
	private GameObject PerGoldUp;
	public bool iLingQuBtnDown = false;

    //地脉是否显示
    private bool isNestShow = false;
    /// <summary>
    /// The nest currently drawn in the nest view. ShowDragNest compares its Quality with the
    /// incoming nest to choose between a full rebuild and an in-place update. UpdateHoleObj reads
    /// holes from it, and ClearNestList resets it to null so the next ShowDragNest rebuilds.
    /// </summary>
    private DragonNestVo chooseNestVo;
    public bool isFromSkillQuickSkip = false;
    
    //角色三阵法
    public GameObject trainingBreakArrayLG;
    public bool isRewardPosChanged;
    public bool isBreakArrayLoaded;
    /// <summary>
    /// Chosen reward level. CheckBreakArrayFinished uses curArrayLevel - 1 as the reward index, and
    /// falls back to DestroysMgr.isBox - 1 when this is 0.
    /// </summary>
    public int curArrayLevel;
    /// <summary>
    /// CheckBreakArrayFinished sets this when it opens the reward window and skips the reward step
    /// while it is true, so the window opens once per latch.
    /// </summary>
    public bool isBreakArrayFinished;
    public GameObject goodsFrame1;
    public GameObject goodsFrame2;
    public GameObject goodsFrame3;
    private GameObject battleList1;
    private GameObject battleList2;
    private GameObject battleList3;
    private GameObject battleList5;
    private GameObject battleList6;
    private GameObject battleList7;
    private UIImageButton battleListbtn1;
    private UILabel battleListLabel1;
    private UIImageButton battleListbtn2;
    private UILabel battleListLabel2;
    private UIImageButton battleListbtn3;
    private UILabel battleListLabel3;
    private UIImageButton battleListbtn4;
    private UILabel battleListLabel4;
    private UISprite battleListSprite4;
    private UIImageButton battleListbtn5;
    private UILabel battleListLabel5;
    private UISprite battleListSprite5;
    private UIImageButton battleListbtn6;
    private UILabel battleListLabel6;
    private UISprite battleListSprite6;
    private UIImageButton battleListbtn7;
    private UILabel battleListLabel7;
    private UISprite battleListSprite7;
    private UISprite battleListbtn5_bk;
    private UISprite battleListbtn6_bk;
    private UISprite battleListbtn7_bk;
    private UIAtlas atlasboss;
    
    public UIImageButton compoundBtn;
	private UISprite spriteGoods1 ;
	private UISprite spriteGoods2 ;
	private UISprite spriteGoods3 ;
    
    public UILabel BossLeftTime;
    public UISprite BossLeftTimeSprite;
    public bool isFightBossDown;
    public bool isHaveHitBossDown;
    public bool isNotHitBossDown;
	/// <summary>
	/// Id of the current boss. IsFightBoss sets it to battleList[PointsSequence - 1], writes it to
	/// PlayerPrefs under the key bossid and passes it to SetBossInfo.
	/// </summary>
	public int resid = 0;     
	//  大小金刚时间
    public GameObject BossLeftTimeObj;
    public bool jumpBossInterface;
    public GameObject defendCountryItemLg;  // 守国物品
    public UILabel defendCountryTitle;      // 守国主题

    public GameObject backScene;        // 战斗场景
    public GameObject foreScene;        // 奖励场景
    public bool showRewardScene;

    public UILabel counDownTimeLbl;      // 倒计时文本
    public UILabel coolTime;            // 冷却时间文本

    public bool isCoolTimeOver;   //冷却时间是否结束
    /// <summary>
    /// ShowSuppressBattlePanel gives the fight button the Boss_chai_tu_82 image while this is
    /// false.
    /// </summary>
    public bool isCountDownTimeOver; //倒计时是否结束

    public GameObject coolTimeObj;
    public GameObject supressTipsPanel;

    public GameObject counDownTimeObj;

    public GameObject challengeTimesObj; // 剩余挑战次数对象

    public UIDraggablePanel draggablePanel;	//拖动数据
    public GameObject SuppressGameObject;   //守国渲染对象
    public UILabel countingDownLabel;

   /// <summary>
   /// Last type that SetItemBtnActive centred in uiTrainingSelect. Highlighting the same type again
   /// therefore repaints the button without re-centring the strip.
   /// </summary>
   private ItemType _oldItemType = ItemType.None;
    /// <summary>
    /// Set to this in InitEvent. ShowTrainingWnd calls through it, so that method depends on
    /// InitEvent having run.
    /// </summary>
    private TrainingWnd trainingWnd;

    /// <summary>
    /// Runs once to cache the selector panel, the lower grid and the draggable camera. It then
    /// creates the seven selector buttons as children of trainingSMGrid, finds each button's mask
    /// sprite and binds each click to a handler name on wndObject. The buttons start hidden and
    /// stay hidden until setTopSMItem places them.
    /// </summary>
    public override void InitEvent()
    {
		trainingWnd = this;
		pnlSM = GameTools.GetComponent<UIPanel>("trainingSMList", wndObject);
		trainingLGGrid = GameTools.GetComponent<UIGrid>("trainingLGGrid", wndObject);		
		trainingLGGrid_Draggable = GameTools.GetComponent<UIDraggableCamera>("trainingLGGrid_Draggable", wndObject);
		// Cached once because SetNoHuntBossInfo draws four list sprites from this atlas on every
		// IsFightBoss pass.
		atlasboss = PrefabMgr.Instance().GetAtlas("BXJG_AtlasBoss");
		//主界面所有按钮拖动摄像机
		UIViewport temp = GameTools.GetComponent<UIViewport>("trainingLGGrid_Draggable", wndObject);       
        temp.sourceCamera = GameTools.GetUICameraL2();   
      
        grdItem = GameTools.GetComponent<UIGrid>("trainingSMGrid", wndObject);
        // The selector component lives on the grid object itself. SetItemBtnActive later steers it
        // by setting centeredObject.
        uiTrainingSelect = grdItem.gameObject.AddComponent <UITrainingSelect>();
      
        //6吸取龙脉按钮        
        dragVeinItemSM = NGUITools.AddChild(grdItem.gameObject, PrefabMgr.Instance().GetPrefab("6_Training_DragVeinSMItem"));       
        // 5守国按钮
        suppressSMItem = NGUITools.AddChild(grdItem.gameObject, PrefabMgr.Instance().GetPrefab("5_Training_Suppress_Btn"));
        //1三界
        bossSMItem = NGUITools.AddChild(grdItem.gameObject, PrefabMgr.Instance().GetPrefab("1_Training_BossSMItem"));
        //2猎奴
        slaveSMItem = NGUITools.AddChild(grdItem.gameObject, PrefabMgr.Instance().GetPrefab("2_Training_SlaveSMItem"));
        //3比武
        lunJianSMItem = NGUITools.AddChild(grdItem.gameObject, PrefabMgr.Instance().GetPrefab("3_Training_LunJianSMItem"));
        //角色三
        breakArraySMItem = NGUITools.AddChild(grdItem.gameObject, PrefabMgr.Instance().GetPrefab("4_Training_BreakArraySMItem"));
        //角色四
        residueSMItem = NGUITools.AddChild(grdItem.gameObject, PrefabMgr.Instance().GetPrefab("7_Training_ResidueSMItem"));

        // Each mask is looked up by child name inside its own button, so the names must match the
        // button prefabs.
        bossSMMengban = GameTools.GetComponent<UISprite>("BossSMItem_Sprite_Mengban", bossSMItem);
        slaveSMMengban = GameTools.GetComponent<UISprite>("SlaveSMItem_Sprite_Mengban", slaveSMItem);
        lunjianSMMengban = GameTools.GetComponent<UISprite>("LunJianSMItem_Sprite_Mengban", lunJianSMItem);
        breakArraySMMengban = GameTools.GetComponent<UISprite>("BreakArraySMItem_Sprite_Mengban", breakArraySMItem);
        suppressSMMengban = GameTools.GetComponent<UISprite>("Suppress_Sprite_Mengban", suppressSMItem);
        dragVeinSMMengban = GameTools.GetComponent<UISprite>("DragVeinSMItem_Sprite_Mengban", dragVeinItemSM);
        residteSMMengban = GameTools.GetComponent<UISprite>("ResidueSMItem_Sprite_Mengban", residueSMItem);
        
		// The last argument is the handler method name, dispatched through wndObject. Renaming a
		// handler means changing the string here as well.
		GameTools.EventClick("Training_BossSMItem_btn", bossSMItem, wndObject, "OnBossItemClick");
		GameTools.EventClick("Training_SlaveSMItem_btn", slaveSMItem, wndObject, "OnSlaveItemClick");
		GameTools.EventClick("Training_LunJianSMItem_btn", lunJianSMItem, wndObject, "OnSwordItemClick");
		GameTools.EventClick("Training_BreakArraySMItem_btn", breakArraySMItem, wndObject, "OnBreakArrayItemClick");
        GameTools.EventClick("Training_ResidueSMItem_btn", residueSMItem, wndObject, "OnResidueItemClick");
        GameTools.EventClick("Training_DragVeinSMItem_btn", dragVeinItemSM, wndObject, "OnDragVeinItemClick");
        GameTools.EventClick("Training_Suppress_Btn", suppressSMItem, wndObject, "OnSuppressSMClick");

		GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", -3);
		
		// Selectors stay hidden until setTopSMItem has worked out their slots from the player's
		// level; showing them earlier would leave them at their prefab positions.
		canShowSmItem(false);
    }
	
	/// <summary>
	/// Re-finds the two container panels each time the window opens and starts both hidden. It also
	/// resets isNestShow so that ShowDragVein begins with the vein list rather than a previously
	/// opened nest.
	/// </summary>
	public override void Show ()
	{
		base.Show ();
        trainingSMPanel = GameTools.GetGameObject("trainingSMPanel", wndObject);
		trainingLGPanel = GameTools.GetGameObject("trainingLGGrid", wndObject);
		trainingSMPanel.SetActive(false);
		trainingLGPanel.SetActive(false);
		
		isNestShow = false;
    }
	
	/// <summary>
	/// Shows or hides all seven selector buttons together. Placement is left to SetSMIcon.
	/// </summary>
	private void canShowSmItem(bool canShow)
	{
		NGUITools.SetActive (dragVeinItemSM,canShow);
		NGUITools.SetActive (suppressSMItem,canShow);
		NGUITools.SetActive (bossSMItem,canShow);
		NGUITools.SetActive (slaveSMItem,canShow);
		NGUITools.SetActive (lunJianSMItem,canShow);
		NGUITools.SetActive (breakArraySMItem,canShow);
        NGUITools.SetActive (residueSMItem, canShow);		
	}
	
	/// <summary>
	/// Chooses the pos table from the player's level, shows the selectors, then places and masks
	/// each one through SetSMIcon. Higher levels unlock more slots. At level 12, pos is
	/// {4,5,3,2,1,-6,-7}, so Suppress (index 5) and DragVein (index 6) are masked while the other
	/// five fill slots 1 to 5. From level 35 every entry is positive. Below level 7 no branch
	/// matches and pos keeps whatever it held.
	/// </summary>
	public void setTopSMItem()
	{
		if (PlayerInfo.GetIns ().lv >=35 ) {
			pos = new int[]{6,7,5,4,3,2,1};
		}
		else if (PlayerInfo.GetIns ().lv >= 20 ) {
			pos = new int[]{5,6,4,3,2,1,-7};
		}
		else if (PlayerInfo.GetIns ().lv >= 12 ) {
			pos = new int[]{4,5,3,2,1,-6,-7};
		}
		else if (PlayerInfo.GetIns ().lv >= 11 ) {
			pos = new int[]{3,4,2,1,-5,-6,-7};
		}
		else if (PlayerInfo.GetIns ().lv >= 10 ) {
			pos = new int[]{2,3,1,-4,-5,-6,-7};
		}
		else if (PlayerInfo.GetIns ().lv >= 7 ) {
			pos = new int[]{1,2,-3,-4,-5,-6,-7};
		}
		
		canShowSmItem (true);
		
		SetSMIcon (breakArraySMItem, breakArraySMMengban.gameObject, ItemType.BreakArray);
		SetSMIcon (residueSMItem, residteSMMengban.gameObject, ItemType.Residue);
		SetSMIcon (lunJianSMItem, lunjianSMMengban.gameObject, ItemType.Sword);
		SetSMIcon (slaveSMItem, slaveSMMengban.gameObject, ItemType.Slave);
		SetSMIcon (bossSMItem, bossSMMengban.gameObject, ItemType.Boss);
		SetSMIcon (suppressSMItem, suppressSMMengban.gameObject, ItemType.Suppress);
		SetSMIcon (dragVeinItemSM, dragVeinSMMengban.gameObject, ItemType.DragVein);
	}
	
	/// <summary>
	/// Reads the slot for _itemType from pos. A negative slot shows the mask and is flipped to
	/// positive, so locked selectors still get a place. Slots are 125 units apart starting at x =
	/// 0: slot 4 lands at x = 375 and slot 7 at x = 750. Returns without changes when pos is null.
	/// </summary>
	private void SetSMIcon(GameObject _smIcon, GameObject _smMask,ItemType _itemType)
	{
		if(pos == null)
			return;
		
		int pos_ = pos[(int)_itemType];
		if (pos_ < 0) 
		{
			NGUITools.SetActive(_smMask, true);
			
			pos_ *= -1;
		}
		else
		{
			NGUITools.SetActive(_smMask, false);			
		}
		
		_smIcon.transform.localPosition = new Vector3 (125 * (pos_ - 1), 0, -2);
		
		NGUITools.SetActive (_smIcon,true);
				
	}
    
    public override void ShowCompleted()
    {		
        base.ShowCompleted();	

    }

    /// <summary>
    /// Starts the delayed close and clears jumpBossInterface along with the static guide and
    /// button-down flags of several event classes. It then slides the lower grid out to x = -1.3
    /// and the selector strip up to y = 1.3 over 0.5 s with an ease-in curve, and plays the hide
    /// sound. Both panel fields come from Show, so Show must have run before Close.
    /// </summary>
    public override void Close()
    {
		base.delayClose ();
		
        Drop2Event.residueBtnDown = false;
        InforEvent.inforFanJi = false;
        GameHelpEvent.gameHelpDown = false;
        GameHelpEvent.gameHelpResidueDown = false;
        jumpBossInterface = false;
        OpenNewFunctionEvent.curGuidTraining = false;
        OpenNewFunctionEvent.residueGuidTraining = false;
		OpenNewFunctionEvent.swordFightGuidTraining = false;
		OpenNewFunctionEvent.slaveGuidTraining = false;
        OpenNewFunctionEvent.bossGuidTraining = false;
        PackageEvent.packageBtnDown = false;
		
        // The two tweens run together, so the lower grid and the strip leave at the same time.
        iTween.MoveTo(trainingLGPanel, iTween.Hash("x", -1.3f, "time", 0.5f, "easetype", "easeInCubic"));
        iTween.MoveTo(trainingSMPanel, iTween.Hash("y", 1.3f, "time", 0.5f, "easetype", "easeInCubic"));
        Music.getInit().PlaySound("FaerieHide");
		
    }
	
	public void SetClippingPanel()
	{		
		GameTools.ResetPanelClip_Origin(pnlSM, false);
	}

    /// <summary>
    /// Builds the Boss panel on first use: adds the prefab to the grid, binds stretch and drag
    /// cameras, registers the help and last-fight clicks, and caches every label, sprite and
    /// battle-list button. Every call, first or later, refreshes the list through IsFightBoss,
    /// shows the tips overlay when CombatBossMgr.CanOpenBoss is false, and hands off to
    /// AnimationControl.
    /// </summary>
    public void ShowBossPanel()
    {
        if (trainingBossLg == null)
        {
            trainingBossLg = NGUITools.AddChild(trainingLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("1_Training_BossLGItem"));
            // Every lower-grid panel in this class is put on layer 18. PlayFX also moves effects
            // to this layer so they render with the panels.
            trainingBossLg.layer = 18;

            // UIStretch sizes itself against its uiCamera. These children are stretched against
            // the camera that renders layer 10, not the one found for the panel's own layer.
            UIStretch temp = trainingBossLg.transform.FindChild("Center").gameObject.GetComponent<UIStretch>();
            temp.uiCamera = NGUITools.FindCameraForLayer(10);

            temp = trainingBossLg.transform.FindChild("Stretch_Bottom").gameObject.GetComponent<UIStretch>();
            temp.uiCamera = NGUITools.FindCameraForLayer(10);

            temp = trainingBossLg.transform.FindChild("Stretch_Top").gameObject.GetComponent<UIStretch>();
            temp.uiCamera = NGUITools.FindCameraForLayer(10);

            UIStretch temp1 = trainingBossLg.transform.FindChild("BossLGItem_Obj_TipsPanel").gameObject.GetComponent <UIStretch>();
            temp1.uiCamera = NGUITools.FindCameraForLayer(10);

            UIDragCamera temp2 = trainingBossLg.GetComponent<UIDragCamera>();
            temp2.draggableCamera = GameTools.GetComponent<UIDraggableCamera>("trainingLGGrid_Draggable",wndObject);
	
			GameTools.EventClick("Training_Btn_Help", trainingBossLg, wndObject, "onClickHelpBtn");
            GameTools.EventClick("Training_Btn_LastFight", trainingBossLg, wndObject, "OnClickLastFight");

            BossLeftTimeObj = GameTools.GetGameObject("Training_obj_BossLeftTime", trainingBossLg);
            BossLeftTime = GameTools.GetComponent<UILabel>("Training_lbl_BossLeftTime", trainingBossLg);
            BossLeftTimeSprite = GameTools.GetComponent<UISprite>("Training_sprite_BossLeftTime", trainingBossLg);
			
			BossPlayerName = GameTools.GetComponent<UILabel>("Training_Label_UserName",trainingBossLg);
			PlayerNameTips = GameTools.GetComponent<UILabel>("Training_Label_PlayerNameTips",trainingBossLg);			
			Playerbk = GameTools.GetComponent <UITexture>("Training_Sprite_Player",trainingBossLg);
			PlayerObject =  GameTools.GetGameObject("Training_Sprite_Player",trainingBossLg);
			ThroughBtn = GameTools.GetComponent <UIImageButton>("Training_Btn_Through",trainingBossLg);
			
			GoodsImg1 = GameTools.GetComponent<UISprite>("Training_Sprite_Goods1Img",trainingBossLg);
			GoodsImg2 = GameTools.GetComponent<UISprite>("Training_Sprite_Goods2Img",trainingBossLg);
			GoodsImg3 = GameTools.GetComponent<UISprite>("Training_Sprite_Goods3Img",trainingBossLg);	

			goodsFrame1 = GameTools.GetGameObject("Training_Goods1_Frame",trainingBossLg);
			goodsFrame2 = GameTools.GetGameObject("Training_Goods2_Frame",trainingBossLg);	
			goodsFrame3 = GameTools.GetGameObject("Training_Goods3_Frame",trainingBossLg);
			
			battleList1 = GameTools.GetGameObject ("TrainingBattleList1",trainingBossLg);
			battleList2 = GameTools.GetGameObject ("TrainingBattleList2",trainingBossLg);
			battleList3 = GameTools.GetGameObject ("TrainingBattleList3",trainingBossLg);		
			battleList5 = GameTools.GetGameObject ("TrainingBattleList5",trainingBossLg);
			battleList6 = GameTools.GetGameObject ("TrainingBattleList6",trainingBossLg);
			battleList7 = GameTools.GetGameObject ("TrainingBattleList7",trainingBossLg);
			
			battleListLabel1 = GameTools.GetComponent<UILabel>("TrainingBattleList1_lbl",trainingBossLg);
			battleListbtn1 = GameTools.GetComponent<UIImageButton>("TrainingBattleList1_btn",trainingBossLg);
			battleListLabel2 = GameTools.GetComponent<UILabel>("TrainingBattleList2_lbl",trainingBossLg);
			battleListbtn2 = GameTools.GetComponent<UIImageButton>("TrainingBattleList2_btn",trainingBossLg);
			battleListLabel3 = GameTools.GetComponent<UILabel>("TrainingBattleList3_lbl",trainingBossLg);
			battleListbtn3 = GameTools.GetComponent<UIImageButton>("TrainingBattleList3_btn",trainingBossLg);
			
			battleListLabel4 = GameTools.GetComponent<UILabel>("TrainingBattleList4_lbl",trainingBossLg);
			battleListbtn4 = GameTools.GetComponent<UIImageButton>("TrainingBattleList4_btn",trainingBossLg);
			battleListSprite4 =GameTools.GetComponent<UISprite>("TrainingBattleList4_Sprite",trainingBossLg);
			
			battleListLabel5 = GameTools.GetComponent<UILabel>("TrainingBattleList5_lbl",trainingBossLg);
			battleListbtn5 = GameTools.GetComponent<UIImageButton>("TrainingBattleList5_btn",trainingBossLg);
			battleListSprite5 =GameTools.GetComponent<UISprite>("TrainingBattleList5_Sprite",trainingBossLg);
			
			battleListLabel6 = GameTools.GetComponent<UILabel>("TrainingBattleList6_lbl",trainingBossLg);
			battleListbtn6 = GameTools.GetComponent<UIImageButton>("TrainingBattleList6_btn",trainingBossLg);
			battleListSprite6 =GameTools.GetComponent<UISprite>("TrainingBattleList6_Sprite",trainingBossLg);
			
			battleListLabel7 = GameTools.GetComponent<UILabel>("TrainingBattleList7_lbl",trainingBossLg);
			battleListbtn7 = GameTools.GetComponent<UIImageButton>("TrainingBattleList7_btn",trainingBossLg);
			battleListSprite7 =GameTools.GetComponent<UISprite>("TrainingBattleList7_Sprite",trainingBossLg);
			
			battleListbtn5_bk = GameTools.GetComponent<UISprite>("TrainingBattleList5_btn_bk",trainingBossLg);
			battleListbtn6_bk = GameTools.GetComponent<UISprite>("TrainingBattleList6_btn_bk",trainingBossLg);
			battleListbtn7_bk = GameTools.GetComponent<UISprite>("TrainingBattleList7_btn_bk",trainingBossLg);
			
			spriteGoods1 =GameTools.GetComponent<UISprite>("Training_Sprite_Goods1",trainingBossLg);
			spriteGoods2 =GameTools.GetComponent<UISprite>("Training_Sprite_Goods2",trainingBossLg);
			spriteGoods3 =GameTools.GetComponent<UISprite>("Training_Sprite_Goods3",trainingBossLg);	
			SpriteSha = GameTools.GetGameObject("Training_Sprite_Sha",trainingBossLg);
			// IsFightBoss writes to the battle-list buttons and labels cached above, so it can
			// only run after them.
			IsFightBoss();
        }
        else
        {
		IsFightBoss();
        }
        GameObject bossInforionObj = GameTools.GetGameObject("BossLGItem_Obj_TipsPanel", trainingBossLg);
        if (Manager<CombatBossMgr>.GetIns().CanOpenBoss())
        {
            NGUITools.SetActive(bossInforionObj, false);
        }
        else
        {
           NGUITools.SetActive(bossInforionObj,true);
		   // While the feature is locked, Playerbk shows a fixed image id instead of the boss that
		   // SetBossInfo chose.
		   GameTools.SetFollLGSprite (Playerbk, 73047, 0.5f, "Camera_L1+(3D)", false);
        }
		AnimationControl (ItemType.Boss);
    }
	
	/// <summary>
	/// Does nothing until ShowBossPanel has cached PlayerObject, so it can be called before the
	/// Boss panel is built.
	/// </summary>
	public  void setPlayerObject(bool show)
	{
		if (PlayerObject != null) {
			PlayerObject.SetActive(show);
		}
	}
	
	/// <summary>
	/// Same guard as setPlayerObject: the label exists only after the Boss panel has been built.
	/// </summary>
	public void setLeftTime(string tx)
	{
		if (BossLeftTime != null) {
			BossLeftTime.text = tx;		
		}
	}
	
    public void ShowCurPanel(ItemType type)
    {
        switch (type)
        {
            case ItemType.Boss:
                break;
			
        }
    }
    /// <summary>
    /// Fills the Boss panel from the mix-data row for id: name, description, three gift slots, the
    /// boss image, and the id stored on the through button. A missing row leaves the panel
    /// unchanged. The method reads gifts[0] to gifts[2], so giftItemIds must hold at least three
    /// ids. All gift, list and through-button clicks are re-bound on every call.
    /// </summary>
    public void SetBossInfo(int id)
    {
        IDictionary table = BaseData.GetInst().GetMixData(id);
        if (table != null)
        {
            BossPlayerName.text = table["name"].ToString();
            PlayerNameTips.text= table["Des"].ToString();
            string giftItemIds = table["giftItemIds"].ToString();
            // Drops the first and last character before splitting on commas, so a value shaped
            // like [a,b,c] yields the three ids a, b and c.
            string[] gifts = giftItemIds.Substring(1, giftItemIds.Length - 2).Split(new char[]{','});

            // Old UIData is removed only when all three frames carry one. A new UIData is then
            // added to each frame in every case.
            if (goodsFrame1.GetComponent<UIData>() != null && goodsFrame2.GetComponent<UIData>() != null && goodsFrame3.GetComponent<UIData>() != null)
            {
                NGUITools.Destroy(goodsFrame1.GetComponent<UIData>());
                NGUITools.Destroy(goodsFrame2.GetComponent<UIData>());
                NGUITools.Destroy(goodsFrame3.GetComponent<UIData>());
            }

            UIData goods1 = (UIData)goodsFrame1.AddComponent("UIData");
            goods1.Data = gifts[0];
            UIData goods2 = (UIData)goodsFrame2.AddComponent("UIData");
            goods2.Data = gifts[1];
            UIData goods3 = (UIData)goodsFrame3.AddComponent("UIData");
            goods3.Data = gifts[2];

			// For skill-type gifts, the icon and quality come from the item named by the mix row's
			// itemid, not from the gift id itself; the same mapping is repeated for the second and
			// third gift.
			int temp = int.Parse(gifts[0]);
			if(BaseData.GetInst().GetPropType(temp) == PropType.Skill){
				IDictionary tempdata = BaseData.GetInst().GetMixData(temp);
				temp = int.Parse(tempdata ["itemid"].ToString());
			}
			IDictionary tempIDictionary = BaseData.GetInst().GetPropData(temp);			
			int quality = int.Parse(tempIDictionary["quality"].ToString());
			
			GameTools.SetQualitySprite (spriteGoods1, quality, 1f);
			GameTools.SetIconSprite(GoodsImg1,temp,1f);
					
			temp = int.Parse(gifts[1]);
			if(BaseData.GetInst().GetPropType(temp) == PropType.Skill){
				IDictionary tempdata = BaseData.GetInst().GetMixData(temp);
				temp = int.Parse(tempdata ["itemid"].ToString());
			}
			 tempIDictionary = BaseData.GetInst().GetPropData(temp);			
			 quality = int.Parse(tempIDictionary["quality"].ToString());
			
			GameTools.SetQualitySprite (spriteGoods2, quality, 1f);
			GameTools.SetIconSprite(GoodsImg2,temp,1f);
			
			temp = int.Parse(gifts[2]);
			if(BaseData.GetInst().GetPropType(temp) == PropType.Skill){
				IDictionary tempdata = BaseData.GetInst().GetMixData(temp);
				temp = int.Parse(tempdata ["itemid"].ToString());
			}
			 tempIDictionary = BaseData.GetInst().GetPropData(temp);			
			 quality = int.Parse(tempIDictionary["quality"].ToString());
			
			GameTools.SetQualitySprite (spriteGoods3, quality, 1f);
			GameTools.SetIconSprite(GoodsImg3,temp,1f);
			 
            GameTools.SetFollLGSprite(Playerbk, id, 0.5f, "Camera_L1+(3D)", false);
            // isHaveHitBossDown is consumed here. One SetBossInfo call shows SpriteSha and clears
            // the flag, and the next call hides SpriteSha again unless the flag has been set in
            // between.
            if (isHaveHitBossDown)
            {
                isHaveHitBossDown = false;
            	NGUITools.SetActive (SpriteSha,true);
            }
            else
            {
				NGUITools.SetActive (SpriteSha,false);
            }
			
            // Reuses the button's UIData when present, so repeated calls keep a single component
            // that holds the latest boss id.
            UIData BossInfo = ThroughBtn.gameObject.GetComponent<UIData>();
            if (BossInfo == null)
                BossInfo = (UIData)ThroughBtn.gameObject.AddComponent("UIData");
            BossInfo.Data = id;
            GameTools.EventClick("Training_Btn_Through", trainingBossLg,wndObject, "onThroughBtn");
            GameTools.EventClick("Training_Goods1_Frame", trainingBossLg, wndObject, "OnGoodsClick");
            GameTools.EventClick("Training_Goods2_Frame", trainingBossLg, wndObject, "OnGoodsClick");
            GameTools.EventClick("Training_Goods3_Frame", trainingBossLg, wndObject, "OnGoodsClick");			
			// Binds the seven list buttons by their place relative to the current boss, which
			// IsFightBoss always puts on button 4. Buttons 1 to 3 hold lower list indices and use
			// OnBossListClick2. Buttons 5 to 7 hold higher ones and use OnBossListClick1. Button 4
			// uses OnBossListClick3.
			for(int i=1;i<8;i++)
			{
				if(i < 4)
				{
					GameTools.EventClick("TrainingBattleList"+ i +"_btn", trainingBossLg, wndObject, "OnBossListClick2");
				}
				else if(i > 4)
				{
					GameTools.EventClick("TrainingBattleList"+ i +"_btn", trainingBossLg, wndObject, "OnBossListClick1");
				}
				else
				{
					GameTools.EventClick("TrainingBattleList"+ i +"_btn", trainingBossLg, wndObject, "OnBossListClick3");
				}
			}
		}
    }
	
	/// <summary>
	/// Resets the sprites of list slots 4 to 7 and the button images of slots 5 to 7 to one fixed
	/// look. IsFightBoss calls it after writing the labels in every stage except 10.
	/// </summary>
	public void SetNoHuntBossInfo()
	{
		GameTools.SetImage(battleListSprite4,atlasboss,"Boss_chai_tu_30",1f,true);
		GameTools.SetImage(battleListSprite5,atlasboss,"Boss_chai_tu_30",1f,true);
		GameTools.SetImage(battleListSprite6,atlasboss,"Boss_chai_tu_30",1f,true);
		GameTools.SetImage(battleListSprite7,atlasboss,"Boss_chai_tu_30",1f,true);
		
		GameTools.SetImgBtn(battleListbtn5,"BXJG_AtlasAdventure", "jiangci_37", "jiangci_37", "jiangci_37", "jiangci_37", true);
		GameTools.SetImgBtn(battleListbtn6,"BXJG_AtlasAdventure", "jiangci_37", "jiangci_37", "jiangci_37", "jiangci_37", true);
		GameTools.SetImgBtn(battleListbtn7,"BXJG_AtlasAdventure", "jiangci_37", "jiangci_37", "jiangci_37", "jiangci_37", true);		
	}

    /// <summary>
    /// Removes every UIData from the seven list buttons with DestroyImmediate. A deferred Destroy
    /// would leave the old component attached until the end of the frame, so lookups in the same
    /// frame could still find a stale boss id beside the new one.
    /// </summary>
    private void ClearBossListData()
    {
        UIImageButton[] btns = { battleListbtn1, battleListbtn2, battleListbtn3, battleListbtn4, battleListbtn5, battleListbtn6, battleListbtn7 };
        foreach (UIImageButton b in btns)
        {
            if (b == null) continue;
            foreach (UIData d in b.gameObject.GetComponents<UIData>())
                UnityEngine.Object.DestroyImmediate(d);
        }
    }

    /// <summary>
    /// Fills the seven-slot boss list as a window around the current stage PointsSequence (1 to
    /// 10), always keeping the current boss on button 4. Button k gets battleList[PointsSequence +
    /// k - 5] and the label 10 * (PointsSequence + k - 4). With PointsSequence 6, for example,
    /// button 1 gets battleList[2] labelled 30 and button 7 gets battleList[8] labelled 90. Slots
    /// that would fall before index 0 or after index 9 are hidden.
    /// </summary>
    public void IsFightBoss()
    {
		int PointsSequencxe = Manager<CombatBossMgr> .GetIns().PointsSequence ;	
		
		List < int > battleList = Manager<CombatBossMgr> .GetIns().getbattleList();		
		// The switch sits inside a loop over battleList, so it runs once per entry.
		// ClearBossListData at the start of each pass removes the UIData the previous pass added,
		// leaving one per button. Stage s reads up to index s + 2, capped at 9, so the list needs
		// that many entries plus one. An empty list skips the loop, and SetBossInfo then gets the
		// previous resid.
		for( int i =0 ;i <battleList.Count ;i ++)
		{
		ClearBossListData();
		switch (PointsSequencxe) {
		case 1:
			resid =battleList[0];
			PlayerPrefs.SetInt ("bossid",resid) ;
			NGUITools.SetActive (battleList1, false);
			NGUITools.SetActive (battleList2, false);
			NGUITools.SetActive (battleList3, false);
	
			battleListLabel4.text = "10";
			battleListLabel5.text = "20";
			battleListLabel6.text = "30";
			battleListLabel7.text = "40";
			SetNoHuntBossInfo();
			
			UIData Boss1 = (UIData)battleListbtn4.gameObject.AddComponent ("UIData");
			Boss1.Data =battleList[0];

			UIData Boss2 = (UIData)battleListbtn5.gameObject.AddComponent ("UIData");
			Boss2.Data = battleList[1];
			UIData Boss3 = (UIData)battleListbtn6.gameObject.AddComponent ("UIData");
			Boss3.Data = battleList[2];
			UIData Boss4 = (UIData)battleListbtn7.gameObject.AddComponent ("UIData");
			Boss4.Data = battleList[3];
			
			break;
		case 2:
			resid =battleList[1];
			PlayerPrefs.SetInt ("bossid",resid) ;

			NGUITools.SetActive (battleList1, false);
			NGUITools.SetActive (battleList2, false);
			NGUITools.SetActive (battleList3, true);
			
			battleListLabel3.text = "10";
			battleListLabel4.text = "20";
			battleListLabel5.text = "30";
			battleListLabel6.text = "40";
			battleListLabel7.text = "50";
			SetNoHuntBossInfo();
			
			Boss1 = (UIData)battleListbtn3.gameObject.AddComponent ("UIData");
			Boss1.Data = battleList[0];
			
			Boss2 = (UIData)battleListbtn4.gameObject.AddComponent ("UIData");
			Boss2.Data = battleList[1];

			Boss3 = (UIData)battleListbtn5.gameObject.AddComponent ("UIData");
			Boss3.Data = battleList[2];
			
			Boss4 = (UIData)battleListbtn6.gameObject.AddComponent ("UIData");
			Boss4.Data = battleList[3];
			
			Boss4 = (UIData)battleListbtn7.gameObject.AddComponent ("UIData");
			Boss4.Data = battleList[4];
			
			break;
		case 3:
			resid =battleList[2];
			PlayerPrefs.SetInt ("bossid",resid) ;

			NGUITools.SetActive (battleList1, false);
			NGUITools.SetActive (battleList2, true);
			
			battleListLabel2.text = "10";
			battleListLabel3.text = "20";
			battleListLabel4.text = "30";
			battleListLabel5.text = "40";
			battleListLabel6.text = "50";
			battleListLabel7.text = "60";
			SetNoHuntBossInfo();
			
			Boss1 = (UIData)battleListbtn2.gameObject.AddComponent ("UIData");
			Boss1.Data = battleList[0];
			
			Boss2 = (UIData)battleListbtn3.gameObject.AddComponent ("UIData");
			Boss2.Data = battleList[1];
			
			Boss3 = (UIData)battleListbtn4.gameObject.AddComponent ("UIData");
			Boss3.Data = battleList[2];
			
			Boss4 = (UIData)battleListbtn5.gameObject.AddComponent ("UIData");
			Boss4.Data = battleList[3];
			
			UIData Boss5 = (UIData)battleListbtn6.gameObject.AddComponent ("UIData");
			Boss5.Data = battleList[4];
			
			Boss5 = (UIData)battleListbtn7.gameObject.AddComponent ("UIData");
			Boss5.Data = battleList[5];
			
			break;
		case 4:
			resid =battleList[3];
			PlayerPrefs.SetInt ("bossid",resid) ;

			battleListLabel1.text = "10";
			battleListLabel2.text = "20";
			battleListLabel3.text = "30";
			battleListLabel4.text = "40";
			battleListLabel5.text = "50";
			battleListLabel6.text = "60";
			battleListLabel7.text = "70";
			SetNoHuntBossInfo();
			
			Boss1 = (UIData)battleListbtn1.gameObject.AddComponent ("UIData");
			Boss1.Data = battleList[0];
			
			Boss2 = (UIData)battleListbtn2.gameObject.AddComponent ("UIData");
			Boss2.Data = battleList[1];
			
			Boss3 = (UIData)battleListbtn3.gameObject.AddComponent ("UIData");
			Boss3.Data = battleList[2];
			
			Boss4 = (UIData)battleListbtn4.gameObject.AddComponent ("UIData");
			Boss4.Data = battleList[3];
			
			Boss5 = (UIData)battleListbtn5.gameObject.AddComponent ("UIData");
			Boss5.Data = battleList[4];
			
			UIData Boss6 = (UIData)battleListbtn6.gameObject.AddComponent ("UIData");
			Boss6.Data = battleList[5];
			
			UIData Boss7 = (UIData)battleListbtn7.gameObject.AddComponent ("UIData");
			Boss7.Data = battleList[6];
			
			break;
		case 5:
			resid =battleList[4];
			PlayerPrefs.SetInt ("bossid",resid) ;

			battleListLabel1.text = "20";
			battleListLabel2.text = "30";
			battleListLabel3.text = "40";
			battleListLabel4.text = "50";
			battleListLabel5.text = "60";
			battleListLabel6.text = "70";
			battleListLabel7.text = "80";
			SetNoHuntBossInfo ();
			
			UIData Boss8 = (UIData)battleListbtn1.gameObject.AddComponent ("UIData");
			Boss8.Data = battleList[1];
			
			UIData Boss9 = (UIData)battleListbtn2.gameObject.AddComponent ("UIData");
			Boss9.Data = battleList[2];
			
			UIData Boss10 = (UIData)battleListbtn3.gameObject.AddComponent ("UIData");
			Boss10.Data = battleList[3];
			
			UIData Boss11 = (UIData)battleListbtn4.gameObject.AddComponent ("UIData");
			Boss11.Data = battleList[4];
			
			UIData Boss12 = (UIData)battleListbtn5.gameObject.AddComponent ("UIData");
			Boss12.Data = battleList[5];
			
			UIData Boss13 = (UIData)battleListbtn6.gameObject.AddComponent ("UIData");
			Boss13.Data = battleList[6];
			
			UIData Boss14 = (UIData)battleListbtn7.gameObject.AddComponent ("UIData");
			Boss14.Data = battleList[7];
			
			break;
		case 6:
			resid =battleList[5];
			PlayerPrefs.SetInt ("bossid",resid) ;

			battleListLabel1.text = "30";
			battleListLabel2.text = "40";
			battleListLabel3.text = "50";
			battleListLabel4.text = "60";
			battleListLabel5.text = "70";
			battleListLabel6.text = "80";
			battleListLabel7.text = "90";
			SetNoHuntBossInfo();
			
			UIData Boss15 = (UIData)battleListbtn1.gameObject.AddComponent ("UIData");
			Boss15.Data = battleList[2];
			
			UIData Boss16 = (UIData)battleListbtn2.gameObject.AddComponent ("UIData");
			Boss16.Data = battleList[3];
			
			UIData Boss17 = (UIData)battleListbtn3.gameObject.AddComponent ("UIData");
			Boss17.Data = battleList[4];
			
			UIData Boss18 = (UIData)battleListbtn4.gameObject.AddComponent ("UIData");
			Boss18.Data = battleList[5];
			
			UIData Boss19 = (UIData)battleListbtn5.gameObject.AddComponent ("UIData");
			Boss19.Data = battleList[6];
			
			UIData Boss20 = (UIData)battleListbtn6.gameObject.AddComponent ("UIData");
			Boss20.Data = battleList[7];
			
			UIData Boss21 = (UIData)battleListbtn7.gameObject.AddComponent ("UIData");
			Boss21.Data = battleList[8];
			
			break;
		case 7:
			resid =battleList[6];
			PlayerPrefs.SetInt ("bossid",resid) ;
			
			battleListLabel1.text = "40";
			battleListLabel2.text = "50";
			battleListLabel3.text = "60";
			battleListLabel4.text = "70";
			battleListLabel5.text = "80";
			battleListLabel6.text = "90";
			battleListLabel7.text = "100";
			SetNoHuntBossInfo();
			
			UIData Boss22 = (UIData)battleListbtn1.gameObject.AddComponent ("UIData");
			Boss22.Data = battleList[3];
			
			UIData Boss23 = (UIData)battleListbtn2.gameObject.AddComponent ("UIData");
			Boss23.Data = battleList[4];
			
			UIData Boss24 = (UIData)battleListbtn3.gameObject.AddComponent ("UIData");
			Boss24.Data = battleList[5];
			
			UIData Boss25 = (UIData)battleListbtn4.gameObject.AddComponent ("UIData");
			Boss25.Data = battleList[6];
			
			UIData Boss26 = (UIData)battleListbtn5.gameObject.AddComponent ("UIData");
			Boss26.Data = battleList[7];
			
			UIData Boss27 = (UIData)battleListbtn6.gameObject.AddComponent ("UIData");
			Boss27.Data = battleList[8];
			
			UIData Boss28 = (UIData)battleListbtn7.gameObject.AddComponent ("UIData");
			Boss28.Data = battleList[9];
			
			break;
		case 8:
			resid =battleList[7];
			PlayerPrefs.SetInt ("bossid",resid) ;
			
			// From stage 8 the window runs past index 9, so trailing slots are hidden together
			// with the sprite of the slot before them; stages 9 and 10 hide progressively more.
			NGUITools.SetActive (battleList7, false);
			NGUITools.SetActive (battleListSprite6.gameObject, false);
			battleListLabel1.text = "50";
			battleListLabel2.text = "60";
			battleListLabel3.text = "70";
			battleListLabel4.text = "80";
			battleListLabel5.text = "90";
			battleListLabel6.text = "100";
			SetNoHuntBossInfo();
			
			UIData Boss29 = (UIData)battleListbtn1.gameObject.AddComponent ("UIData");
			Boss29.Data = battleList[4];
			
			UIData Boss30 = (UIData)battleListbtn2.gameObject.AddComponent ("UIData");
			Boss30.Data = battleList[5];
			
			UIData Boss31 = (UIData)battleListbtn3.gameObject.AddComponent ("UIData");
			Boss31.Data = battleList[6];
			
			UIData Boss32 = (UIData)battleListbtn4.gameObject.AddComponent ("UIData");
			Boss32.Data = battleList[7];
			
			UIData Boss33 = (UIData)battleListbtn5.gameObject.AddComponent ("UIData");
			Boss33.Data = battleList[8];
			
			UIData Boss34 = (UIData)battleListbtn6.gameObject.AddComponent ("UIData");
			Boss34.Data = battleList[9];
			
			break;
		case 9:
			resid =battleList[8];
			PlayerPrefs.SetInt ("bossid",resid) ;
			
			NGUITools.SetActive (battleList6, false);
			NGUITools.SetActive (battleList7, false);
			NGUITools.SetActive (battleListSprite5.gameObject, false);
			
			battleListLabel1.text = "60";
			battleListLabel2.text = "70";
			battleListLabel3.text = "80";
			battleListLabel4.text = "90";
			battleListLabel5.text = "100";
			SetNoHuntBossInfo();
			
			UIData Boss35 = (UIData)battleListbtn1.gameObject.AddComponent ("UIData");
			Boss35.Data = battleList[5];
			
			UIData Boss36 = (UIData)battleListbtn2.gameObject.AddComponent ("UIData");
			Boss36.Data = battleList[6];
			
			UIData Boss37 = (UIData)battleListbtn3.gameObject.AddComponent ("UIData");
			Boss37.Data = battleList[7];
			
			UIData Boss38 = (UIData)battleListbtn4.gameObject.AddComponent ("UIData");
			Boss38.Data = battleList[8];
			
			UIData Boss39 = (UIData)battleListbtn5.gameObject.AddComponent ("UIData");
			Boss39.Data = battleList[9];
			
			break;
		case 10:
			resid =battleList[9];
			PlayerPrefs.SetInt ("bossid",resid) ;

			NGUITools.SetActive (battleList5, false);
			NGUITools.SetActive (battleList6, false);
			NGUITools.SetActive (battleList7, false);
			NGUITools.SetActive (battleListSprite4.gameObject, false);
			
			battleListLabel1.text = "70";
			battleListLabel2.text = "80";
			battleListLabel3.text = "90";
			battleListLabel4.text = "100";
			
			UIData Boss40 = (UIData)battleListbtn1.gameObject.AddComponent ("UIData");
			Boss40.Data = battleList[6];
			
			UIData Boss41 = (UIData)battleListbtn2.gameObject.AddComponent ("UIData");
			Boss41.Data = battleList[7];
			
			UIData Boss42 = (UIData)battleListbtn3.gameObject.AddComponent ("UIData");
			Boss42.Data = battleList[8];
			
			UIData Boss43 = (UIData)battleListbtn4.gameObject.AddComponent ("UIData");
			Boss43.Data = battleList[9];
			
			break;
		}
	}
	SetBossInfo(resid);
}
	
    public GameObject GetSlaveLg()
    {
		return trainingSlaveLg;

	}


    /// <summary>
    /// Builds the Slave panel once. It binds the stretch cameras, gives the panel and its four
    /// slave slots the shared draggable camera, and attaches a CatchSlaveLGLogic if the prefab
    /// lacks one before asking it to fill the slots. Every call then sets the tips overlay from
    /// SlaveMgr.CanSlave, taking the text from tip 201076 when locked, and ends in
    /// AnimationControl.
    /// </summary>
    public void ShowSlavePanel()
    {
        if (trainingSlaveLg == null)
        {
            trainingSlaveLg = NGUITools.AddChild(trainingLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("2_Training_CatchSlaveLGItem"));
            trainingSlaveLg.layer = 18;

            UIStretch temp1 = trainingSlaveLg.transform.FindChild("Top").gameObject.GetComponent<UIStretch>();
            temp1.uiCamera = NGUITools.FindCameraForLayer(10);

            UIStretch temp3 = trainingSlaveLg.transform.FindChild("Bottom").gameObject.GetComponent<UIStretch>();
            temp3.uiCamera = NGUITools.FindCameraForLayer(10);

            UIStretch temp4 = trainingSlaveLg.transform.FindChild("CatchSlaveLGItem_Obj_TipsPanel").gameObject.GetComponent <UIStretch>();
            temp4.uiCamera = NGUITools.FindCameraForLayer(10);
			
            UIDragCamera temp = trainingSlaveLg.GetComponent<UIDragCamera>();
            temp.draggableCamera = GameTools.GetComponent<UIDraggableCamera>("trainingLGGrid_Draggable",wndObject);
                     
			// The prefab must hold children named CatchSlaveLG_Obj_Slave1 to 4. Each gets the same
			// draggable camera as the panel, so a drag that starts on a slot still scrolls the
			// grid.
			for (int i = 0; i < 4; i++)
			{
				UIDragCamera temp5 = GameTools.GetComponent<UIDragCamera>("CatchSlaveLG_Obj_Slave" + (i+1), trainingSlaveLg);
                temp5.draggableCamera = temp.draggableCamera;
			}

			CatchSlaveLGLogic temp6 = trainingSlaveLg.GetComponent<CatchSlaveLGLogic>();
			if(temp6 == null)
			{
				temp6 = trainingSlaveLg.AddComponent<CatchSlaveLGLogic>();
			}
			// SetCatchSlaveInfo runs here only when the panel is first built; later refreshes go
			// through SlaveInfoUpdate.
			temp6.SetCatchSlaveInfo();
			
        }
        GameObject capSlaveInformationObj = GameTools.GetGameObject("CatchSlaveLGItem_Obj_TipsPanel", trainingSlaveLg);
        if (Manager<SlaveMgr>.GetIns().CanSlave())
        {
           NGUITools.SetActive(capSlaveInformationObj,false);
        }
        else
        {
            UILabel lblTips = GameTools.GetComponent<UILabel>("CatchSlaveLGItem_Lbl_Txt", trainingSlaveLg);
            lblTips.text = BaseData.GetInst().GetTips(201076);

            NGUITools.SetActive(capSlaveInformationObj, true);
        }

        AnimationControl(ItemType.Slave);
    }
	
	/// <summary>
	/// Refreshes the slave slots when the panel exists, adding CatchSlaveLGLogic if it is missing.
	/// Otherwise it builds the whole panel through ShowSlavePanel, which also animates it in.
	/// </summary>
	public void SlaveInfoUpdate()
	{
		if(trainingSlaveLg != null)
		{			
			CatchSlaveLGLogic temp6 = trainingSlaveLg.GetComponent<CatchSlaveLGLogic>();
			if(temp6 == null)
			{
				temp6 = trainingSlaveLg.AddComponent<CatchSlaveLGLogic>();
			}
			temp6.SetCatchSlaveInfo();
			
		}
		else
		{
			ShowSlavePanel();
		}
	}

	/// <summary>
	/// Asks the slave logic component to redraw its rewards. Does nothing before the panel has been
	/// built.
	/// </summary>
	public void RefreshSlaveReward()
	{
		if(trainingSlaveLg != null)
		{
			CatchSlaveLGLogic temp6 = trainingSlaveLg.GetComponent<CatchSlaveLGLogic>();
			if(temp6 == null)
			{
				temp6 = trainingSlaveLg.AddComponent<CatchSlaveLGLogic>();
			}
			temp6.SetReward();
		}
	}

	/// <summary>
	/// Asks the slave logic component to reset its timer. Like RefreshSlaveReward, it does nothing
	/// before the panel exists.
	/// </summary>
	public void ResetSlaveTime()
	{
		if(trainingSlaveLg != null)
		{
			CatchSlaveLGLogic temp6 = trainingSlaveLg.GetComponent<CatchSlaveLGLogic>();
			if(temp6 == null)
			{
				temp6 = trainingSlaveLg.AddComponent<CatchSlaveLGLogic>();
			}
			temp6.ResetCatchSlaveTime();
		}
	}

	
	//潜龙排名面板加载完成
	public bool isLunJianPanelLoad = false;
	//潜龙裁剪完成
    public bool isLunJianClipping = false;
    private bool isLunJianSelfRank;
	
    /// <summary>
    /// Builds the LunJian panel on first use, then appends one row per player from
    /// SwordfightMgr.GetList; earlier rows are not removed here, which is what
    /// ClearLunJianPanelList is for. The table is shifted so the player's own row is in view. With
    /// selfrank 1 it sits at y = 205. For another rank below 1497 at list index i it sits at y = 55
    /// + 150 * i, so index 3 gives 505. At 1497 and above it uses 95 + 150 * (i - 2). When selfrank
    /// is 0, every row rewrites that last formula, so the final index wins, and an extra self row
    /// without UIData is appended.
    /// </summary>
    public void ShowLunJianPanel()
    {
        if (isLunJianPanelLoad)
        {
            return;
        }
		
        isLunJianPanelLoad = false;
        if (trainingLunJianLg == null)
        {
            trainingLunJianLg = NGUITools.AddChild(trainingLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("3_Training_LunJianLGItem"));
			GameTools.EventClick("Training_LunJian_btn_help", trainingLunJianLg, wndObject, "onClickLunJianHelpBtn");
            trainingLunJianLg.layer = 18;

            UIStretch temp = trainingLunJianLg.transform.FindChild("Top").gameObject.GetComponent<UIStretch>();
            temp.uiCamera = NGUITools.FindCameraForLayer(10);

            UIStretch temp1 = trainingLunJianLg.transform.FindChild("LunJianLGItem_Obj_TipsPanel").gameObject.GetComponent <UIStretch>();
            temp1.uiCamera = NGUITools.FindCameraForLayer(10);

            UIDragCamera temp2 = trainingLunJianLg.GetComponent<UIDragCamera>();
            temp2.draggableCamera = GameTools.GetComponent<UIDraggableCamera>("trainingLGGrid_Draggable", wndObject);

            LunJianLGItemList = GameTools.GetGameObject("Training_LunJianLGItem_List", trainingLunJianLg);
            trainingLunJiangTable = GameTools.GetComponent<UITable>("Training_LunJianLGItem_ListTbl", trainingLunJianLg);
			leftFightNum = GameTools.GetComponent<UILabel>("Traing_lbl_LunJianLeftFightNum",trainingLunJianLg);
            PlayerVip = GameTools.GetComponent<UILabel>("Training_Sprite_LunJianPlayerVip", trainingLunJianLg);
        }
        // The fight count and VIP label are refreshed on every call, including when the panel
        // already existed.
        leftFightNum.text = Manager<SwordfightMgr> .GetIns().FightCount.ToString();
        SetVipInfo();
        List<PlayerInfo> players = Manager<SwordfightMgr>.GetIns().GetList();

        for (int i = 0; i < players.Count; i++)
        {
            trainingLunJiangItem = NGUITools.AddChild(trainingLunJiangTable.gameObject, PrefabMgr.Instance().GetPrefab("Training_LunJianLGItem_ListTblItem"));

            // The index prefix keeps row names in list order, which matters when the UITable sorts
            // its children by name.
            trainingLunJiangItem.name = i + players[i].name;
            UIData PlayerInfo = (UIData)trainingLunJiangItem.AddComponent("UIData");
            PlayerInfo.Data = players[i];
            GameTools.EventClick("Training_LunJianLGItem_lookBtn", trainingLunJiangItem, wndObject, "OnClickLookBtn");
            GameTools.EventClick("Training_LunJianLGItem_fanJiBtn", trainingLunJiangItem, wndObject, "OnClickFanJiBtn");
            GameTools.EventClick("Training_LunJianLGItem_lingquBtn", trainingLunJiangItem, wndObject, "OnClickLingQuBtn");
            GameTools.EventClick("Training_LunJianLGItem_qiangBtn", trainingLunJiangItem, wndObject, "OnClickQiangBtn");
            GameTools.EventClick("Training_LunJianLGItem_zhenRongBtn", trainingLunJiangItem, wndObject, "OnClickZhenRongBtn");

            SetLunJianinfo(trainingLunJiangItem);
			//配置位置
            if (players[i].rank == Manager<SwordfightMgr>.GetIns().selfrank)
            {
                if (Manager<SwordfightMgr>.GetIns().selfrank < 1497)
                {
                    if (Manager<SwordfightMgr>.GetIns().selfrank == 1)
                    {
                        trainingLunJiangTable.transform.localPosition = new Vector3(-312, 205, 0);
                    }
                    else
                    {
						float itemH = 55 + 150 * i;
                        trainingLunJiangTable.transform.localPosition = new Vector3(-312, itemH, 0);
                    }
                }
                else
                {
					float itemH = 95 + 150 * (i - 2);
                    trainingLunJiangTable.transform.localPosition = new Vector3(-312, itemH, 0);
                }
            }
            else if (Manager<SwordfightMgr>.GetIns().selfrank == 0)
            {
				float itemH = 95 + 150 * (i - 2);
                trainingLunJiangTable.transform.localPosition = new Vector3(-312, itemH, 0);
            }
        }
        GameObject swordelationshipObj = GameTools.GetGameObject("LunJianLGItem_Obj_TipsPanel", trainingLunJianLg);
        if (Manager<SwordfightMgr>.GetIns().CanOpenLunJian())
        {
            NGUITools.SetActive(swordelationshipObj, false);
        }
        else
        {
            NGUITools.SetActive(swordelationshipObj, true);
        }

        if (Manager<SwordfightMgr>.GetIns().selfrank == 0)
        {
            GameObject cell = NGUITools.AddChild(trainingLunJiangTable.gameObject, PrefabMgr.Instance().GetPrefab("Training_LunJianLGItem_ListTblItem"));
            SetLunJianinfo(cell);
        }

        // Lays out all rows added above, including the extra self row that comes last when
        // selfrank is 0.
        trainingLunJiangTable.Reposition();
        AnimationControl(ItemType.Sword);
    }
	
	/// <summary>
	/// Runs once per isLunJianClipping latch. It resets the list panel's clip, activates the list,
	/// and removes any UIPanel from the table so that its rows are drawn and clipped by the list's
	/// panel.
	/// </summary>
	public void SetLunJianClippingPanel()
	{
		if (!isLunJianClipping)
		{
			isLunJianClipping = true;
			
			GameTools.ResetPanelClip (LunJianLGItemList.GetComponent<UIPanel> (), true);

			NGUITools.SetActive (LunJianLGItemList, true);
			if(trainingLunJiangTable.GetComponent<UIPanel>() != null)
			{
				NGUITools.Destroy(trainingLunJiangTable.GetComponent<UIPanel> ());
			}
		}
	}
	
	/// <summary>
	/// Fills one row. When selfrank is 0, every row first takes a placeholder state: NO.1501, the
	/// player's own name in green, and the buttons and extras hidden. A row whose UIData holds a
	/// PlayerInfo is then overwritten with a rank-based name colour, stored silver, bonus
	/// percentage and per-silver rate, followed by button visibility from selfrank, its rank and
	/// rtype, where later rules override earlier ones. The method also reassigns storageMoney,
	/// PerGoldUp, nowLabel and yiLiangSprite, so after a rebuild these fields point at the last row
	/// filled.
	/// </summary>
	public void SetLunJianinfo(GameObject obj)
	{
        if (obj == null)
        {
            return;
        }

        GameObject NewPlayerImg = GameTools.GetGameObject("Training_LunJianLGItem_Token",obj);
        UILabel playerName = GameTools.GetComponent<UILabel>("Training_LunJianLGItem_PlayerName", obj);
        UILabel playerRank = GameTools.GetComponent<UILabel>("Training_LunJianLGItem_PlayerRank", obj);
        UISprite playerLuck = GameTools.GetComponent<UISprite>("Training_LunJianLGItem_LuckPlayer", obj);
        storageMoney = GameTools.GetComponent<UILabel>("Training_LunJianLGItem_PlayerMoney", obj);
        
		GameObject btnFzhan = GameTools.GetGameObject("Training_LunJianLGItem_fanJiBtn", obj);
        GameObject btnLingQu = GameTools.GetGameObject("Training_LunJianLGItem_lingquBtn", obj);
        GameObject btnLook = GameTools.GetGameObject("Training_LunJianLGItem_lookBtn", obj);
        GameObject btnQiang = GameTools.GetGameObject("Training_LunJianLGItem_qiangBtn", obj);
        UILabel perGold = GameTools.GetComponent<UILabel>("Training_LunJianLGItem_GlodUpNum", obj);
        UISprite jiaChengSp = GameTools.GetComponent<UISprite>("Training_LunJianLGItem_JiaChengSprite", obj);
        UILabel jiaCheng = GameTools.GetComponent<UILabel>("Training_LunJianLGItem_JiaChenglbl", obj);
		PerGoldUp = GameTools.GetGameObject("Training_LunJianLGItem_GlodUp", obj);
        nowLabel = GameTools.GetComponent<UILabel>("Training_LunJianLGItem_NowLabel", obj);
        UILabel tipsLab = GameTools.GetComponent<UILabel>("Training_LunJianLGItem_TipsLabel", obj);
        yiLiangSprite = GameTools.GetComponent<UISprite>("Training_LunJianLGItem_yiLiangSprite", obj);
        GameObject shenJia = GameTools.GetGameObject("Training_LunJianLGItem_Shenjia", obj);
		
        NGUITools.SetActive(shenJia .gameObject,  false);
        if (Manager<SwordfightMgr> .GetIns().selfrank == 0)
        {
            NGUITools.SetActive(btnFzhan, false);
            NGUITools.SetActive(btnLingQu, false);
            NGUITools.SetActive(btnLook, false);
            NGUITools.SetActive(btnQiang, false);
			NGUITools.SetActive(playerLuck .gameObject,  false);
			NGUITools.SetActive(storageMoney .gameObject,  false);
            NGUITools.SetActive(jiaChengSp.gameObject, false);
            NGUITools.SetActive(jiaCheng.gameObject, false);
            NGUITools.SetActive(yiLiangSprite.gameObject, false);
            NGUITools.SetActive(nowLabel.gameObject, false);
            NGUITools.SetActive(NewPlayerImg , false);
			NGUITools.SetActive(tipsLab.gameObject ,  true);
            playerRank.text = "NO.1501";
            playerName.text = GameTools.EncodeColor(new Color32(0, 255, 0, 255)) + PlayerInfo.GetIns().name + ":" + PlayerInfo.GetIns().lv + "级";
		}

        UIData data = (UIData)obj.GetComponent("UIData");

        if (data != null)
        {
            string color = GameTools.EncodeColor(new Color32(255, 255, 255, 255));
            PlayerInfo player = (PlayerInfo)data.Data;
            // Top-10 names are coloured by rank: rank 1 uses quality colour 5, rank 2 magenta,
            // rank 3 a blue, and ranks 4 to 10 stay white. A top-10 row with isTest 1 shows ? ?
            // instead of its level.
            if (player.rank <= 10)
            {
                if (player.rank == 1)
                {
				    color = GameTools.GetColorByQuality (5);
                }
                else if (player.rank == 2)
                {
					color = GameTools.EncodeColor(new Color32(255, 0, 255, 255));
                }
                else if (player.rank == 3)
                {
					color = GameTools.EncodeColor(new Color32(0, 139, 255, 255));
                }
                if (player.isTest == 1)
                {
                    playerName.text = color + player.name.ToString() + ":" + "? ?";
                }
                else
                {
                    playerName.text = color + player.name.ToString() + ":" + player.lv.ToString() + "级";
                }
            }
            else
            {
                playerName.text = color + player.name.ToString() + ":" + player.lv.ToString() + "级";
            }
            playerRank.text = "NO." + player.rank.ToString();
            storageMoney.text = player.silver.ToString();
            // addition is a fraction, so 0.25 is shown as 25%.
            jiaCheng.text = (player.addition * 100f).ToString() + "%";
            perGold.text = Manager<SwordfightMgr>.GetIns().perSilver.ToString();
            NGUITools.SetActive(btnLook.gameObject, true);

             NGUITools.SetActive( yiLiangSprite.gameObject,true);
            NGUITools.SetActive(nowLabel.gameObject,true);
            NGUITools.SetActive(storageMoney.gameObject, true);
            NGUITools.SetActive(jiaChengSp.gameObject, true);
			NGUITools.SetActive(jiaCheng.gameObject ,  true);
            NGUITools.SetActive (tipsLab.gameObject,  false);

            NGUITools.SetActive(btnQiang.gameObject, true);
            NGUITools.SetActive(NewPlayerImg, false);
            // A zero bonus hides both the bonus sprite and its label after they were shown above.
            if (player.addition == 0)
            {
                NGUITools.SetActive(jiaChengSp.gameObject, false);
                NGUITools.SetActive(jiaCheng.gameObject, false);
            }
            if (player.isLuck == 1)
            {
            	NGUITools.SetActive(playerLuck.gameObject , true);      
            }
            else
            {
            	NGUITools.SetActive(playerLuck.gameObject, false);
            }
			
            // Rules for top-10 rows. With selfrank 0 or above 35, the row shows btnQiang and
            // NewPlayerImg. For selfrank 1 to 35, j = selfrank - 25 splits them: with selfrank 30,
            // j is 5, so rows ranked 5 to 10 hide NewPlayerImg while rows ranked 1 to 4 show it.
            // Both groups keep btnQiang.
            if (Manager<SwordfightMgr> .GetIns().selfrank == 0)
            {
                if (player.rank <= 10)
                {
                    NGUITools.SetActive(btnFzhan, false);
                    NGUITools.SetActive(btnLingQu, false);
                    NGUITools.SetActive(btnQiang, true);
                    NGUITools.SetActive(NewPlayerImg, true);
                }
            }
            else if (Manager<SwordfightMgr> .GetIns().selfrank > 35)
            {
                if (player.rank <= 10)
                {
                    NGUITools.SetActive(btnFzhan, false);
                    NGUITools.SetActive(btnLingQu, false);
                    NGUITools.SetActive(btnQiang, true);
                    NGUITools.SetActive(NewPlayerImg, true);
                }
            }
            else if (player.rank <= 10)
            {
                int j = Manager<SwordfightMgr> .GetIns().selfrank - 25;
                if (player.rank >= j)
                {
                    NGUITools.SetActive(btnQiang, true);
                    NGUITools.SetActive(btnFzhan, false);
                    NGUITools.SetActive(btnLingQu, false);
                    NGUITools.SetActive(NewPlayerImg, false);
                }
                else
                {
                    NGUITools.SetActive(NewPlayerImg, true);
                    NGUITools.SetActive(btnFzhan, false);
                    NGUITools.SetActive(btnLingQu, false);
                    NGUITools.SetActive(btnQiang, true);
                }

            }
            // These checks run after the rank rules and override them. The player's own row shows
            // only btnLingQu and btnLook and gets its name redrawn in green. rtype 1 hides
            // btnFzhan and btnLingQu. rtype 3 shows btnFzhan and hides btnQiang and btnLingQu.
            if (player.rank == Manager<SwordfightMgr> .GetIns().selfrank)
            {
                NGUITools.SetActive(btnLingQu, true);

                NGUITools.SetActive(btnLook, true);

                NGUITools.SetActive(btnFzhan, false);
                NGUITools.SetActive(btnQiang, false);
                playerName.text = GameTools.EncodeColor(new Color32(0, 255, 0, 255)) + player.name.ToString() + ":" + player.lv.ToString() + "级";
            }
            else if (player.rtype == 1)
            {
                NGUITools.SetActive(btnFzhan, false);
                NGUITools.SetActive(btnLingQu, false);
            }
            else if (player.rtype == 3)
            {
                NGUITools.SetActive(btnFzhan, true);
                NGUITools.SetActive(btnQiang, false);
                NGUITools.SetActive(btnLingQu, false);
            }

        }
	}
	
	/// <summary>
	/// Linear search using Equals on each row's UIData.Data. Returns the child index of the first
	/// match, or -1 when no row matches.
	/// </summary>
	public int GetLunJianIndexByData(object data)
	{
		for(int i = 0; i < trainingLunJiangTable.transform.childCount; i++)
		{
			if(trainingLunJiangTable.transform.GetChild(i).GetComponent<UIData>().Data.Equals(data))
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// Needs PlayerVip, which ShowLunJianPanel caches on its first build.
	/// </summary>
	public void SetVipInfo()
	{
		int num = PlayerInfo.GetIns().viplv;
		PlayerVip.text = "VIP" + num.ToString();
		
	}
	
	/// <summary>
	/// Destroys all rows and clears isLunJianPanelLoad. The panel object itself is kept, so the
	/// next ShowLunJianPanel only adds rows.
	/// </summary>
	public void ClearLunJianPanelList()
	{
		isLunJianPanelLoad = false;
		if(trainingLunJiangTable != null)
			GameTools.DestroyChildren(trainingLunJiangTable.transform);
	}
	
	//实现提示
	public IEnumerator ShowTips(string tips)
    {
        // Coroutine: it shows the text, waits three seconds and hides the tips panel. It has to be
        // started with StartCoroutine for the wait to take effect.
        UILabel lblTips = GameTools.GetComponent<UILabel>("Training_Lbl_Tips", wndObject);
        lblTips.text = tips;
        SetTipsPanelActive(true);
        yield return new WaitForSeconds(3.0f);
        SetTipsPanelActive(false);
    }
	
	/// <summary>
	/// Sets the tips panel active.
	/// </summary>
	/// <param name="isActive">If set to <c>true</c> is active.</param>
	public void SetTipsPanelActive(bool isActive)
	{
		NGUITools.SetActive(objTipsPanel, isActive);
	}
		
	/// <summary>
	/// Set by ShowResiduePanel so a second call does not stack rows on existing ones;
	/// ClearResiduePanelList clears it.
	/// </summary>
	public bool isResiduePanelLoad = false;
	public bool isResidueClipping = false;
	
	//残片集市的
	public void ShowResiduePanel()
	{
        // Builds the Residue panel once, then one row per skill chip, each with its material icons
        // in its own grid. The load flag is set before any early return, so even an empty list
        // blocks rebuilding until ClearResiduePanelList runs.
        if (isResiduePanelLoad)
        {
            return;
        }
		isResiduePanelLoad = true;
        if (trainingResidueLg == null)
        {
            trainingResidueLg = NGUITools.AddChild(trainingLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("6_Training_ResidueLGItem"));
            trainingResidueLg.layer = 18;

			UIStretch temp1 = trainingResidueLg.transform.FindChild("Top").gameObject.GetComponent<UIStretch>();
            temp1.uiCamera = NGUITools.FindCameraForLayer(10);

			UIStretch temp5 = trainingResidueLg.transform.FindChild("ResidueLGItem_Obj_TipsPanel").gameObject.GetComponent<UIStretch>();
            temp5.uiCamera = NGUITools.FindCameraForLayer(10);
            UIDragCamera temp2 = trainingResidueLg.GetComponent<UIDragCamera>();
            temp2.draggableCamera = GameTools.GetComponent<UIDraggableCamera>("trainingLGGrid_Draggable",
                wndObject);

            ResidueLGItemList = GameTools.GetGameObject("Training_ResidueLGItem_List", trainingResidueLg);
            nullResidueTips = GameTools.GetComponent<UILabel>("NullResidueTips", trainingResidueLg);
        }
        trainingResidueTbl = GameTools.GetComponent<UITable>("Training_ResidueLGItem_ListTbl", trainingResidueLg);
        SkillChipListSort = Manager<SkillChipMgr>.GetIns().GetList();
        SkillChipList = Manager<SkillChipMgr>.GetIns().DownList(SkillChipListSort);
        GameObject residuelabel = GameTools.GetGameObject("ResidueLGItem_Obj_TipsPanel", trainingResidueLg);
        // With no chips, and Drop2Event.residueBtnDown off, only the empty hint is shown and no
        // rows are built.
        if (SkillChipList.Count == 0 && !Drop2Event.residueBtnDown)
        {
            NGUITools.SetActive(nullResidueTips.gameObject,true);
            NGUITools.SetActive(residuelabel,false);
            return;
        }
        UIDraggablePanel test = ResidueLGItemList.GetComponent<UIDraggablePanel>();
        for (int i = 0; i < SkillChipList.Count; i++)
        {
            GameObject itemList = NGUITools.AddChild(trainingResidueTbl.gameObject, PrefabMgr.Instance().GetPrefab("Training_ResidueLGItem_ListTblItem"));			
            // Prefixing the index keeps row names in list order.
            itemList.name = string.Empty + i + itemList.name;
            // Each row has its own material grid. This field is overwritten per row, so after the
            // loop it refers to the last row's grid, which is the one repositioned at the end.
            trainingResidueInfoTbl = GameTools.GetComponent<UIGrid>("Training_ResidueLGItem_InforTbl", itemList);
            UIData data = (UIData)itemList.AddComponent("UIData");
            data.Data = SkillChipList[i];

			// Materials are the recipe for the chip's skill. One icon is added per material
			// whether or not the player owns it, and SetResidueInfo decides how each icon looks.
			materialList = Manager<SkillChipMgr>.GetIns().Material(SkillChipList[i].skillresid);
			for (int j = 0; j < materialList.Count; j++)
			{			
				trainingResidueInfoItem = 
					NGUITools.AddChild(trainingResidueInfoTbl.gameObject, PrefabMgr.Instance().GetPrefab("Training_ResidueLGItem_InforTbl_Item"));
					
					UIData data1 = (UIData)trainingResidueInfoItem.AddComponent("UIData");
					// The tag concatenates the material id and row index as text; resId 12 on row
					// 3 gives "123".
					data1.Data = materialList[j].resId.ToString() + i.ToString();
			
				GameTools.EventClick("Training_ResidueLGItem_InforTbl_residueFrame", trainingResidueInfoItem, wndObject,
				                 "OnResidueImgClick2");
				
				SetResidueInfo(trainingResidueInfoItem, i, materialList[j].resId);				
			}
			
			GameTools.EventClick("ResidueTblItem_Btn_Compose", itemList, wndObject,
					                 "OnComposeClick");	
					
			SetResidueSKillInfo(itemList);
			
        }
        // Three or fewer rows fit without scrolling, so dragging is turned off for them.
        if (SkillChipList.Count <= 3)
        {
            test.enabled = false;
        }

        if (Manager<SkillChipMgr>.GetIns().CanOpenResidue())
        {
            NGUITools.SetActive(residuelabel,false);
        }
        else
        {
            NGUITools.SetActive(residuelabel, true);
        }
        GameTools.AddEmptyDragItem(trainingResidueTbl, 593f, 30f);        
        trainingResidueTbl.Reposition();
		trainingResidueInfoTbl.Reposition();
    }
	
	/// <summary>
	/// Same one-shot clipping setup as SetLunJianClippingPanel, applied to the residue list and its
	/// table.
	/// </summary>
	public void SetResidueClippingPanel()
	{
		 if(!isResidueClipping)
		{
			isResidueClipping = true;
			
			GameTools.ResetPanelClip (ResidueLGItemList.GetComponent<UIPanel> (), true);
			
			NGUITools.SetActive (ResidueLGItemList, true);
			if(trainingResidueTbl.GetComponent<UIPanel>() != null)
			{
				NGUITools.Destroy(trainingResidueTbl.GetComponent<UIPanel> ());
			}
		}
	}

	//残片集市合成材料的信息
    public void SetResidueInfo(GameObject obj, int index, int ResidueresId)
	{
        // Styles one material icon of row index. The icon is lit with the owned count when the
        // chip's residues include ResidueresId and greyed otherwise; for duplicate resIds, the
        // first count is kept. The outcome does not depend on Hashtable order: a match ends the
        // loop in the lit state, and without a match every pass writes the greyed state. If the
        // chip owns no residues, the loop never runs and the icon keeps its prefab look and the
        // binding made by the caller.
        if (obj == null)
        {
            return;
        }

        UILabel resideNum = GameTools.GetComponent<UILabel>("Training_ResidueLGItem_InforTbl_residueNum", obj);
        UISprite residueIcon = GameTools.GetComponent<UISprite>("ResidueLGItem_InforTbl_Sprite_AddIcon", obj);
        UISprite img = GameTools.GetComponent<UISprite>("Training_ResidueLGItem_InforTbl_residueImg", obj);
        GameTools.SetIconSprite(img, ResidueresId, 0.6f);
        
        Hashtable hashtable = new Hashtable();
        for (int i = 0; i < SkillChipList[index].residues.Count; i++)
		{			
            if (!hashtable.Contains(SkillChipList[index].residues[i].resId))
            {
                hashtable.Add(SkillChipList[index].residues[i].resId, SkillChipList[index].residues[i].count);                
			}            
		}
		foreach (DictionaryEntry de in hashtable)
        {			
			if(int.Parse(de.Key.ToString()) == ResidueresId)
			{
				NGUITools.SetActive(residueIcon.gameObject,true);
				
				NGUITools.SetActive(resideNum.gameObject,true);
				
				img.color = new Color32(255, 255, 255, 255);
				resideNum.text = de.Value.ToString();
                GameTools.EventClick("Training_ResidueLGItem_InforTbl_residueFrame", obj, wndObject,
					                 "OnResidueImgClick2");
					
				break;
			}
			
        	NGUITools.SetActive(residueIcon.gameObject,false);
			
			NGUITools.SetActive(resideNum.gameObject,false);
			
			// 168 is applied to every channel, alpha included, so greyed icons are also partly
			// transparent.
			img.color = new Color32(168, 168, 168, 168);
			
			GameTools.EventClick("Training_ResidueLGItem_InforTbl_residueFrame", obj, wndObject,
					                 "OnResidueImgClick");
			
			
		}	
    }

    //残片集市的技能信息
    public void SetResidueSKillInfo(GameObject obj)
	{
        // Fills the chip header of a row from its SkillChipVo: quality frame, skill image, the
        // name coloured by quality (looked up through the prop row's itemid), and the owned count
        // when it is at least 1. haveCompoundSprite, compoundBtn and btnCompose are reassigned per
        // row.
        if (obj == null)
        {
            return;
        }

        UILabel residueSkillName = GameTools.GetComponent<UILabel>("ResidueTblItem_Label_SkillName", obj);
        UISprite skillFrame = GameTools.GetComponent<UISprite>("ResidueTblItem_Sprite_SkillFrame", obj);
        UIImageButton highSkillFrame = GameTools.GetComponent<UIImageButton>("ResidueTblItem_Btn_HighSkillFrame", obj);
        UISprite skillImg = GameTools.GetComponent<UISprite>("ResidueTblItem_Sprite_SkillImg", obj);
        UILabel skillNum = GameTools.GetComponent<UILabel>("ResidueTblItem_Label_skillNum", obj);
        UISprite skillNumIcon = GameTools.GetComponent<UISprite>("ResidueTblItem_Sprite_SkillNumIcon", obj);
		
        haveCompoundSprite = GameTools.GetComponent<UISprite>("ResidueTblItem_Sprite_HaveCompose", obj);
        compoundBtn = GameTools.GetComponent<UIImageButton>("ResidueTblItem_Btn_Compose", obj);

		btnCompose = GameTools.GetComponent<UIImageButton>("ResidueTblItem_Btn_Compose", obj);
        UIData data =(UIData) obj.GetComponent<UIData>();
        SkillChipVo v = (SkillChipVo)data.Data;
		
		IDictionary skillinfo = BaseData.GetInst().GetPropData(v.skillresid);
		int skill_id = int.Parse(skillinfo["itemid"].ToString());
        int quality = int.Parse(skillinfo["quality"].ToString());
		
		int haveCompound = v.haveCompound;
		// haveCompound 1 shows the done sprite and hides the compose button; any other value only
		// hides the sprite.
		if(haveCompound == 1)
		{
			NGUITools.SetActive(haveCompoundSprite.gameObject,true);
			NGUITools.SetActive(compoundBtn.gameObject,false);
		}
		else
		{
			NGUITools.SetActive(haveCompoundSprite.gameObject,false);
		}
		
        if (v.ownCount >= 1)
        {		
            skillNum.text = v.ownCount.ToString();

            NGUITools.SetActive(skillNumIcon.gameObject, true);
            NGUITools.SetActive(skillNum.gameObject, true);

        }
        else
        {
            NGUITools.SetActive(skillNumIcon.gameObject, false);
            NGUITools.SetActive(skillNum.gameObject, false);
        }
        GameTools.SetQualitySprite(skillFrame, quality, 1f);       

		GameTools.SetSkillSMSprite(skillImg, v.skillresid, 1f);
        GameTools.SetQualityBtnSprite(highSkillFrame, quality);       
		IDictionary skill = BaseData.GetInst().GetMixData(skill_id);
		residueSkillName.text =GameTools.GetColorByQuality(quality) +  skill["name"].ToString();
		
		ArrayList list = new ArrayList();
		for (int i = 0; i < v.residues.Count; i++)
        {
            list.Add(v.residues[i].resId);
        }
		
		List<SkillChipMaterialVo> ValueResides = Manager<SkillChipMgr>.GetIns().Material(v.skillresid);
		// canCompose becomes true while each recipe material appears among the chip's residues,
		// and becomes false at the first one missing, which stops the loop. The compose button
		// then gets Follower88 when true and Follower98 when false.
		for (int i = 0; i < ValueResides.Count; i++) 
		{
			if (list.Contains(ValueResides[i].resId))
			{
				canCompose = true;
			}
			else
			{
				canCompose = false;
				break;
			}
		}

        if (canCompose)
			{
				GameTools.SetImgBtn(btnCompose, "BXJG_AtlasFollowerFormation", "Follower88", "Follower88", "Follower88", "Follower88", true);
			}
			else
			{
				GameTools.SetImgBtn(btnCompose, "BXJG_AtlasFollowerFormation", "Follower98", "Follower98", "Follower98", "Follower98", true);
			}
	
        GameTools.EventClick("ResidueTblItem_Btn_HighSkillFrame",obj, wndObject, "OnHighBtnFrameClick");


    }
	
	private  Boolean canCompose = false;
	public bool addResidue = false;
	public int skillY = 0;
	public int skillidx = 0;
	
	/// <summary>
	/// Destroys the rows, the last row's material icons and the panel object. ShowResiduePanel
	/// builds a new panel only after ClearResiduePanelList has cleared the load flag.
	/// </summary>
	public void UpdateResidueList()
	{
		GameTools.DestroyChildren(trainingResidueTbl.transform);
		GameTools.DestroyChildren(trainingResidueInfoTbl.transform);
		NGUITools.Destroy (trainingResidueLg);
	}

	/// <summary>
	/// Clears the load flag and destroys the rows, but only when both tables are known.
	/// trainingResidueInfoTbl is the last row's grid, whose icons go with their row anyway.
	/// </summary>
	public void ClearResiduePanelList()
	{
		isResiduePanelLoad = false;
		if(trainingResidueTbl != null && trainingResidueInfoTbl != null)
		{
			GameTools.DestroyChildren(trainingResidueTbl.transform);
			GameTools.DestroyChildren(trainingResidueInfoTbl.transform);
		}
	}
	
	/// <summary>
	/// Linear search over residue rows by Equals on UIData.Data. Returns the first matching child
	/// index, or -1.
	/// </summary>
	public int GetResidueIndexByData(object data)
	{
		for(int i = 0; i < trainingResidueTbl.transform.childCount; i++)
		{
			if(trainingResidueTbl.transform.GetChild(i).GetComponent<UIData>().Data.Equals(data))
			{
				return i;
			}
		}
		return -1;
	}
	
	//角色三======================================================================
    //角色三杂项
    public int boxID;
	/// <summary>
	/// Parent of the 25 puzzle cells created by PlaceMatrix; CleanListAndBlocks and CheckOnGround
	/// walk its children.
	/// </summary>
	public GameObject blocks;
	private int blockNum;
	/// <summary>
	/// Board state for the 5 x 5 puzzle, indexed 0 to 24 with row = i / 5 and column = i % 5, and
	/// row 0 drawn at the bottom. Each cell object is named i + 1, and DestroyAround, Drop and
	/// CheckOnGround derive the index from that name, so a moved cell must be renamed. Empty cells
	/// hold null.
	/// </summary>
	public Transform[] transforms;
	/// <summary>
	/// DestroyAround sets one of these four flags for each neighbour it removes, and Rearrange
	/// reads them to pick which cells fall; Rearrange then clears all four.
	/// </summary>
	private bool isUpBrick;
	private bool isDownBrick;
	private bool isLeftBrick;
	private bool isRightBrick;
	public GameObject lineUpItem;
	public GameObject lineUpItemMask;
	public UILabel remainingTimes;
	public UILabel freeTimes;
	public UILabel payPrice;
	public UILabel tipsLabel;
	/// <summary>
	/// Cell data in board order, built by InitLineUpList from DestroysMgr.lineUplist with the row
	/// order reversed; PlaceMatrix and ShowLineUp index it by board index.
	/// </summary>
	public List<LineUpVo> list_LineUp;
	public BoxCollider breakArrayCollider;
	public bool isSkipBtnClicked;

	//失败后处理 
	public void CleanListAndBlocks()
    {
        // Drops both the local and the manager's cell lists and destroys every cell object.
        // Destroy takes effect at the end of the frame, so childCount stays fixed while the loop
        // runs. transforms is left as it is until the next PlaceMatrix replaces it.
        if (list_LineUp != null && list_LineUp.Count > 0)
        {
            list_LineUp.Clear();
            list_LineUp = null;
        }

        if (Manager<DestroysMgr>.GetIns().lineUplist != null)
        {
            Manager<DestroysMgr>.GetIns().lineUplist.Clear();
        }

        for (int i = 0; i < blocks.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(blocks.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// 角色三显示界面
    /// </summary>
    public void ShowBreakArray()
    {
        // Builds the BreakArray panel on first use. It binds stretch and drag cameras, caches the
        // window's tips label and the Blocks parent, adds a disabled 640 x 960 BoxCollider centred
        // 100 units up if the prefab has none, and binds all buttons. Every call then sets the
        // tips overlay from CanOpenBreakArray, sets isBreakArrayLoaded, writes today's remaining
        // count and animates the panel in.
        if (trainingBreakArrayLG == null)
        {
            trainingBreakArrayLG = NGUITools.AddChild(trainingLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("4_BreakArrayLGItem"));
            trainingBreakArrayLG.layer = 18;

			UIStretch temp = GameTools.GetComponent<UIStretch>("Bottom_BackScene",trainingBreakArrayLG);
            temp.uiCamera = NGUITools.FindCameraForLayer(10);

			UIStretch temp1 = GameTools.GetComponent<UIStretch>("ChooseArrayLevel",trainingBreakArrayLG);
            temp1.uiCamera = NGUITools.FindCameraForLayer(10);
			
			UIStretch temp2 = GameTools.GetComponent<UIStretch>("Bottom_ForeScene",trainingBreakArrayLG);
            temp2.uiCamera = NGUITools.FindCameraForLayer(10);
			
			UIStretch temp3 = GameTools.GetComponent<UIStretch>("Center_ForeScene",trainingBreakArrayLG);
            temp3.uiCamera = NGUITools.FindCameraForLayer(10);
			
			UIStretch temp4 = GameTools.GetComponent<UIStretch>("Top_ForeScene",trainingBreakArrayLG);
            temp4.uiCamera = NGUITools.FindCameraForLayer(10);
			
			UIStretch temp5 = trainingBreakArrayLG.transform.FindChild("BreakArrayLGItem_Obj_TipsPanel").gameObject.GetComponent <UIStretch>();
            temp5.uiCamera = NGUITools.FindCameraForLayer(10);
			
            UIDragCamera temp7 = trainingBreakArrayLG.GetComponent<UIDragCamera>();
            temp7.draggableCamera = GameTools.GetComponent<UIDraggableCamera>("trainingLGGrid_Draggable", wndObject);

            tipsLabel = GameTools.GetComponent<UILabel>("Training_Lbl_Tips", wndObject);

            blocks = GameTools.GetGameObject("Blocks", trainingBreakArrayLG);
			
			breakArrayCollider = GameTools.GetComponent<BoxCollider>("Collider_BreakArray", trainingBreakArrayLG);

            if (breakArrayCollider == null)
            {
                breakArrayCollider = GameTools.GetGameObject("Collider_BreakArray", trainingBreakArrayLG).AddComponent<BoxCollider>();
                // The fallback collider starts disabled.
                breakArrayCollider.center = new Vector3(0f, 100f, -0.25f);
                breakArrayCollider.size = new Vector3(640f, 960f, 1f);
                breakArrayCollider.enabled = false;
            }

            GameTools.EventClick("Btn_BreakArrayHelp", trainingBreakArrayLG, wndObject, "OnBreakArrayHelpClick");
            GameTools.EventClick("Btn_GoToBreakArray", trainingBreakArrayLG, wndObject, "OnGoToBreakArrayClick");
			GameTools.EventClick("Btn_Challenge1", trainingBreakArrayLG, wndObject, "OnChallengeBtnClick");
			GameTools.EventClick("Btn_Challenge2", trainingBreakArrayLG, wndObject, "OnChallengeBtnClick");
			GameTools.EventClick("Btn_Challenge3", trainingBreakArrayLG, wndObject, "OnChallengeBtnClick");
            GameTools.EventClick("Btn_GiveUp", trainingBreakArrayLG, wndObject, "OnGiveUpBtnClick");
            GameTools.EventClick("Btn_RefreshOpponent", trainingBreakArrayLG, wndObject, "OnRefreshBtnClick");
			GameTools.EventClick("RewardHighLight1", trainingBreakArrayLG, wndObject, "OnRewardItemClick");
			GameTools.EventClick("RewardHighLight2", trainingBreakArrayLG, wndObject, "OnRewardItemClick");
			GameTools.EventClick("RewardHighLight3", trainingBreakArrayLG, wndObject, "OnRewardItemClick");


        }

        GameObject breakPosObj = GameTools.GetGameObject("BreakArrayLGItem_Obj_TipsPanel", trainingBreakArrayLG);
        if (Manager<DestroysMgr>.GetIns().CanOpenBreakArray())
        {
           NGUITools.SetActive(breakPosObj,false);
        }
        else
        {
           NGUITools.SetActive(breakPosObj,true);
        }

        isBreakArrayLoaded = true;
		SetTodayBreakArrayTimes();

        AnimationControl(ItemType.BreakArray);	
    }
	
	/// <summary>
	/// Writes remainFightTimes2 into remainTimes_label, adding a UILabel to that object when it
	/// lacks one. Returns without writing when the panel has not been built.
	/// </summary>
	public void SetTodayBreakArrayTimes()
	{
		UILabel breakTimes = GameTools.GetComponent<UILabel>("remainTimes_label", trainingBreakArrayLG);
		if (breakTimes == null)
		{
			if (trainingBreakArrayLG != null)
			{
				breakTimes = GameTools.GetGameObject("remainTimes_label", trainingBreakArrayLG).AddComponent<UILabel>();
			}
			else
			{
				return;
			}
		}

		breakTimes.text = Manager<DestroysMgr>.GetIns().remainFightTimes2.ToString();
	}

    /// <summary>
    /// 选择角色三奖励
    /// </summary>
    public void ChooseArrayLevel()
    {
        // Fills the three reward slots, levels 0 to 2. SetArrayReward reads rewardVOList[level],
        // so the list needs three entries.
        for (int i = 0; i < 3; i++)
        {
            SetArrayReward(i);
        }
    }

    public void SetRoundNum()
    {
        UILabel roundNumlbl = GameTools.GetComponent<UILabel>("roundNum", trainingBreakArrayLG);
        roundNumlbl.text = Manager<DestroysMgr>.GetIns().curRound.ToString();
    }

    /// <summary>
    /// Shows the label and wraps the round number in the colour tag ffcf00; [-] closes the colour.
    /// </summary>
    public void SetBackSceneRoundNum()
    {
        UILabel roundNumlbl = GameTools.GetComponent<UILabel>("roundLabel_BackScene", trainingBreakArrayLG);
		roundNumlbl.gameObject.SetActive(true);
        roundNumlbl.text = "第 [ffcf00]" + Manager<DestroysMgr>.GetIns().curRound + "[-] 轮";
    }

    /// <summary>
    /// 设置角色三的三个奖励
    /// </summary>
    /// <param name="arrayLevel">角色三奖励</param>
    private void SetArrayReward(int arrayLevel)
    {
        // Widgets are named by 1-based level, so level 0 fills rewardFrame_level1 and its
        // siblings.
        UISprite frame = GameTools.GetComponent<UISprite>("rewardFrame_level" + (arrayLevel + 1), trainingBreakArrayLG);
        UISprite icon = GameTools.GetComponent<UISprite>("rewardImg_level" + (arrayLevel + 1), trainingBreakArrayLG);
        UILabel desLabel = GameTools.GetComponent<UILabel>("desLabel" + (arrayLevel + 1), trainingBreakArrayLG);
        UILabel numLabel = GameTools.GetComponent<UILabel>("numLabel" + (arrayLevel + 1), trainingBreakArrayLG);

        List<RewardVO> list = Manager<DestroysMgr>.GetIns().rewardVOList;

		int itemID;
		// Ids strictly between 60000 and 70000 are replaced by their mix row's itemid before the
		// icon and prop lookups; other ids are used as they are.
		if (arrayLevel < list.Count && list[arrayLevel].id > 60000 && list[arrayLevel].id < 70000)
		{
			IDictionary idic1 = BaseData.GetInst().GetMixData(list[arrayLevel].id);
			itemID = int.Parse(idic1["itemid"].ToString());
			GDebug.Log5(" itemID = " + itemID);
		}
		else
		{
			itemID = list[arrayLevel].id;
			GDebug.Log5(" itemID = " + itemID);
		}

        GameTools.SetIconSprite(icon, itemID, 1f);

        IDictionary idic = BaseData.GetInst().GetPropData(itemID);		
        int quality = int.Parse(idic["quality"].ToString());
        GameTools.SetQualitySprite(frame, quality, 1f);

		// The suffix is chosen from the original reward id, not the mapped itemID: ids of 73001
		// and above get a second line of text.
		if (list[arrayLevel].id >= 73001)
		{
			desLabel.text = idic["name"].ToString() + "\n碎片";
		}
		else
		{
			desLabel.text = idic["name"].ToString();
		}
        numLabel.text = list[arrayLevel].num.ToString();
    }

    /// <summary>
    /// 判断角色三是否完成
    /// </summary>
    public void CheckBreakArrayFinished(bool isFromWnd)
    {
        // Decides whether the puzzle is done and, on the board path, opens the reward window.
        // Nothing happens while ForeScene or ChooseArrayLevel is visible. With isFromWnd, every
        // entry in the manager's list must be type 0; otherwise every entry of transforms must be
        // null. Only the board path (isFromWnd false) with isBreakArrayFinished still false goes
        // on to the reward step.
        GameObject pnl = GameTools.GetGameObject("ForeScene", trainingBreakArrayLG);
		GameObject pnl1 = GameTools.GetGameObject("ChooseArrayLevel", trainingBreakArrayLG);
        if (pnl.activeSelf || pnl1.activeSelf)
        {
            return;
        }

        if (isFromWnd)
        {
            int tempCount = Manager<DestroysMgr>.GetIns().lineUplist.Count;
            for (int i = 0; i < tempCount; i++)
            {
                if (Manager<DestroysMgr>.GetIns().lineUplist[i].type != 0)
                {
                    return;
                }
            }
        }
        else
        {
            for (int i = 0; i < transforms.Length; i++)
            {
                if (transforms[i] != null)
                {
                    return;
                }
            }

        }

        if (!isFromWnd && !isBreakArrayFinished)
        {
            isBreakArrayFinished = true;
            BreakArrayRewardWnd temp = (BreakArrayRewardWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_BreakArrayReward);
			
            if (temp == null)
            {
                return;
            }

            GDebug.Log5(" DestroysMgr.GetIns().isBox = " + Manager<DestroysMgr>.GetIns().isBox);
            GDebug.Log5(" curArrayLevel = " + curArrayLevel);

            //取每一层的阵法奖励id时，阵法奖励下标从0开始
			int rewardIndex = 0;
			// The reward index is zero-based: curArrayLevel 2 picks rewardVOList[1], and with
			// curArrayLevel 0 the box index isBox - 1 is used instead.
			if (curArrayLevel != 0)
			{
				rewardIndex = curArrayLevel - 1;
			}
			else
			{	
				rewardIndex = Manager<DestroysMgr>.GetIns().isBox - 1;
			}
           
			GDebug.Log5(" DestroysMgr.GetIns().isBox = " + Manager<DestroysMgr>.GetIns().isBox);
			GDebug.Log5(" rewardIndex = " + rewardIndex);
		
		if(rewardIndex < Manager<DestroysMgr>.GetIns().rewardVOList.Count)
			temp.SetRewardItem(Manager<DestroysMgr>.GetIns().rewardVOList[rewardIndex]);
		else
			GDebug.Log1(" 阵型奖励 rewardIndex 越界 !!! ");
			
			// The reward list is cleared after use and a new prepare request is sent, so the next
			// round starts from fresh reward data.
			Manager<DestroysMgr>.GetIns().rewardVOList.Clear();
			
			SessionMgr.Instance().SendGetBrokenArrayPrepareInfoRQ();
        }
    }

    /// <summary>
    /// 获取角色三的剩余次数
    /// </summary>
    public void SetChallengeAndRefreshTimes()
    {
 		// Writes the remaining fights and free refreshes, adding UILabels when they are missing.
 		// The Free group is replaced by the Pay group once free refreshes reach 0.
 		remainingTimes = GameTools.GetComponent<UILabel>("remainNum", trainingBreakArrayLG);

        if (remainingTimes == null)
        {
            remainingTimes = GameTools.GetGameObject("remainNum", trainingBreakArrayLG).AddComponent<UILabel>();
        }

        remainingTimes.text = Manager<DestroysMgr>.GetIns().remainFightTimes.ToString();

        freeTimes = GameTools.GetComponent<UILabel>("freeNum", trainingBreakArrayLG);

        if (freeTimes == null)
        {
            freeTimes = GameTools.GetGameObject("freeNum", trainingBreakArrayLG).AddComponent<UILabel>();
        }

        freeTimes.text = Manager<DestroysMgr>.GetIns().remainRefreshTimes.ToString();
		
		if (Manager<DestroysMgr>.GetIns().remainRefreshTimes == 0)
		{
			GameTools.GetGameObject("Free", trainingBreakArrayLG).SetActive(false);
			GameTools.GetGameObject("Pay", trainingBreakArrayLG).SetActive(true);
		}
		else
		{
			GameTools.GetGameObject("Free", trainingBreakArrayLG).SetActive(true);
			GameTools.GetGameObject("Pay", trainingBreakArrayLG).SetActive(false);
		}
    }

    /// <summary>
    /// Creates 25 cells under blocks from list_LineUp, which must hold at least 25 entries. Each
    /// cell is scaled to 70%, named i + 1 and put in its column at x = -210 + 105 * column, so
    /// column 2 sits at 0. Every cell is parked at y = 610 until DropFromAbove or PlaceMatrix2
    /// moves it into its row. Colour and image follow the cell type 1 to 5, and types 3 and 5 need
    /// at least one entry in folls.
    /// </summary>
    public void PlaceMatrix()
    {
        blockNum = 25;
        transforms = new Transform[blockNum];

        for (int i = 0; i < blockNum; i++)
        {
            GameObject block = NGUITools.AddChild(blocks, PrefabMgr.Instance().GetPrefab("4_BrickItem"));
            block.name = (i + 1) + string.Empty;
            block.transform.localScale = new Vector3(block.transform.localScale.x * 0.7f, block.transform.localScale.y * 0.7f, block.transform.localScale.z);
            // x comes from the column alone; the row is applied later by DropFromAbove or
            // PlaceMatrix2.
            block.transform.localPosition = new Vector3(-210f + 105 * ( i % 5), 610f, -2f);

            GameTools.EventClick(block, null, wndObject, "OnBlockItemClick");
            UIDragCamera temp7 = block.AddComponent<UIDragCamera>();
            temp7.draggableCamera = GameTools.GetComponent<UIDraggableCamera>("trainingLGGrid_Draggable", wndObject);

            transforms[i] = block.transform;
            UISprite bg = GameTools.GetComponent<UISprite>("blockBG", block);
            UISprite frame = GameTools.GetComponent<UISprite>("blockFrame", block);
            UISprite img = GameTools.GetComponent<UISprite>("blockImg", block);

            Color color = new Color();

            string atlasName = "BXJG_AtlasShop";
            if (list_LineUp[i].type == 1)
            {
                color = new Color32(255, 255, 255, 255);
                GameTools.SetImage(img, atlasName, "qi_xi_28", 1f);
				// With several type-1 cells, boxID keeps the box id of the last one placed.
				boxID = list_LineUp[i].boxs;
            }
            else if (list_LineUp[i].type == 2)
            {
                color = new Color32(255, 255, 255, 255);
                GameTools.SetImage(img, atlasName, "qi_xi_30", 1f);
            }
            else if (list_LineUp[i].type == 3)
            {
                color = new Color32(76, 174, 213, 255);
                int resId = list_LineUp[i].folls[0].resId;
                GameTools.SetFollSMSprite(img, resId, 1f);
            }
            else if (list_LineUp[i].type == 4)
            {
                color = new Color32(199, 60, 61, 255);
                GameTools.SetImage(img, atlasName, "qi_xi_29", 1f);
            }
            else if (list_LineUp[i].type == 5)
            {
                color = new Color32(203, 197, 42, 255);
                int resId = list_LineUp[i].folls[0].resId;
                GameTools.SetFollSMSprite(img, resId, 1f);
            }
            bg.color = color;
            frame.color = color;

            UILabel l = getBlockType(block);
            l.text = list_LineUp[i].type + "," + i;

            // The blockType label stores "type,index", such as "3,12", and the first character is
            // parsed later as the type. Type 0 cells are destroyed right away and left null, so
            // they count as empty.
            if (list_LineUp[i].type == 0)
            {
                UnityEngine.Object.Destroy(transforms[i].gameObject);
                transforms[i] = null;
            }
        }

        GDebug.Log5("transforms.Length" + transforms.Length);
    }

	/// <summary>
	/// Snaps every cell to its row without animation, at y = -210 + row * 105 (row 0 at -210, row 4
	/// at 210). Any running iTween is removed first so it cannot keep moving the cell. The refresh
	/// button's message component is then re-enabled if it was disabled.
	/// </summary>
	public void PlaceMatrix2()
    {
       for (int i = 0 ; i < transforms.Length; i++)
       {
            if (transforms[i] != null)
            {
                iTween temp = transforms[i].GetComponent<iTween>();
                if (temp != null)
                {
                    UnityEngine.Object.Destroy(temp);
                }
                transforms[i].localPosition = new Vector3(-210f + 105 *( i % 5),  -210f + ( i / 5) * 105f , -2f);

            }
        }
        UIButtonMessage temp1 = GameTools.GetComponent<UIButtonMessage>("Btn_RefreshOpponent", trainingBreakArrayLG);
        if (temp1 != null && !temp1.enabled)
        {
            temp1.enabled = true;
        }
    }

    /// <summary>
    /// 物体从上面掉下来
    /// </summary>
    public void DropFromAbove()
    {
        // Finds the highest occupied index, then tweens every cell from its parked height down to
        // its row over 0.5 s with a delay of 0.05 s per index. Cells therefore land in index
        // order: index 0 starts at once and index 24 after 1.2 s. The highest cell uses the same
        // tween as the others.
        int maxBrickOnPosition = -1;
        for (int i = 0; i < transforms.Length; i++)
        {
            if (transforms[i] != null && i > maxBrickOnPosition)
            {
                maxBrickOnPosition = i;
            }
        }
        GDebug.Log5(" 最大的不为空的方块索引 index = " + maxBrickOnPosition);

        for (int i = 0; i < transforms.Length; i++)
        {
            if (transforms[i] != null && i == maxBrickOnPosition)
            {
                iTween.MoveTo(transforms[i].gameObject, iTween.Hash("y", -210f + (i / 5) * 105f, "islocal", true, "time", 0.5, "delay",
                                                    i * 0.05,
                                                        "easetype", iTween.EaseType.easeInQuad));
            }

            if (transforms[i] != null && i != maxBrickOnPosition)
            {
                iTween.MoveTo(transforms[i].gameObject, iTween.Hash("y", -210f + (i / 5) * 105f, "islocal", true, "time", 0.5, "delay",
                                                    i * 0.05,
                                                        "easetype", iTween.EaseType.easeInQuad));
            }
        }
    }

    /// <summary>
	/// 消除位置左上右下方块时
    /// </summary>
    /// <param name="obj"></param>
    public void DestroyAround(GameObject obj)
    {
        // Removes type-2 neighbours of the clicked cell, whose name n is 1-based. Up is index n +
        // 4, down n - 6, left n - 2 and right n; for cell "8" these are 12, 2, 6 and 8. Left is
        // skipped for names 1, 6, 11, 16 and 21, and right for 5, 10, 15, 20 and 25, so no lookup
        // wraps to another row. Each removal plays effect 2 and sets the flag Rearrange reads.
        if (int.Parse(obj.name) + 5 - 1 < 25 && transforms[int.Parse(obj.name) + 5 - 1] != null)
        {
            UILabel label = getBlockType(transforms[int.Parse(obj.name) + 5 - 1].gameObject);

            int type = Int32.Parse(label.text.Substring(0, 1));

            if (type == 2)
            {
                PlayFX(transforms[int.Parse(obj.name) + 5 - 1].gameObject, 2);
                UnityEngine.Object.Destroy(transforms[int.Parse(obj.name) + 5 - 1].gameObject);
                isUpBrick = true;
            }
        }

        if (int.Parse(obj.name) - 5 - 1 >= 0 && transforms[int.Parse(obj.name) - 5 - 1] != null)
        {
            UILabel label = getBlockType(transforms[int.Parse(obj.name) - 5 - 1].gameObject);

            int type = Int32.Parse(label.text.Substring(0, 1));

            if (type == 2)
            {
                PlayFX(transforms[int.Parse(obj.name) - 5 - 1].gameObject, 2);
                UnityEngine.Object.Destroy(transforms[int.Parse(obj.name) - 5 - 1].gameObject);

                isDownBrick = true;
            }
        }

        if (int.Parse(obj.name) != 1 &&
            int.Parse(obj.name) != 6 &&
            int.Parse(obj.name) != 11 &&
            int.Parse(obj.name) != 16 &&
            int.Parse(obj.name) != 21 &&
            transforms[int.Parse(obj.name) - 1 - 1] != null)
        {
            UILabel label = getBlockType(transforms[int.Parse(obj.name) - 1 - 1].gameObject);

            int type = Int32.Parse(label.text.Substring(0, 1));

            if (type == 2)
            {
                PlayFX(transforms[int.Parse(obj.name) - 1 - 1].gameObject, 2);
                UnityEngine.Object.Destroy(transforms[int.Parse(obj.name) - 1 - 1].gameObject);
                isLeftBrick = true;
            }
        }

        if (int.Parse(obj.name) != 5 &&
            int.Parse(obj.name) != 10 &&
            int.Parse(obj.name) != 15 &&
            int.Parse(obj.name) != 20 &&
            int.Parse(obj.name) != 25 &&
            transforms[int.Parse(obj.name) + 1 - 1] != null)
        {
            UILabel label = getBlockType(transforms[int.Parse(obj.name) + 1 - 1].gameObject);

            int type = Int32.Parse(label.text.Substring(0, 1));

            if (type == 2)
            {
                PlayFX(transforms[int.Parse(obj.name) + 1 - 1].gameObject, 2);
                UnityEngine.Object.Destroy(transforms[int.Parse(obj.name) + 1 - 1].gameObject);
                isRightBrick = true;
            }
        }
    }
	
	/// <summary>
	/// Returns the UILabel on the child named blockType, or null after a log line when the child is
	/// missing. Callers take only the first character of its text as the type, so types must be
	/// single digits.
	/// </summary>
	private UILabel getBlockType(GameObject curBlock)
	{
	   Transform curBlockType = curBlock.transform.FindChild("blockType");  
	   if ( curBlockType == null )
	   {
		   GDebug.Log5(" TrainingEvent -> OnBlockItemClick() 获取 blockType 物体为空 !!!，curBlock.name = " + curBlock.name);
		   return null;
	   }
	   
	   return curBlockType.GetComponent<UILabel>();
	}

    /// <summary>
    /// Spawns the effect prefab chosen by type under the cell's grandparent, so it is not destroyed
    /// along with a cell that is removed right after. It is offset toward the camera, moved to
    /// layer 18, and its particle system is started. Type 4 uses a z offset of -18 with no x shift;
    /// the other types shift 15 right and -8 in z.
    /// </summary>
    public void PlayFX(GameObject target, int type)
    {
		if (target == null)
		{
			GDebug.Log5(" PlayFX 函数的参数 target 为空 !!! ");
			return;
		}
		
        string path = string.Empty;
        switch (type)
        {
            case 1:
                path = "te_xun_qi_xi_xiang_zi_chu_ji";
                break;
            case 2:
                path = "te_xun_qi_xi_xui_lei";
                break;
            case 3:
				path = "te_xun_qi_xi_shan_dian";
                break;
            case 4:
                path = "te_xun_qi_xi_bao_zha";
                break;
            case 5:
				path = "te_xun_qi_xi_shan_dian";
                break;
        }
        GameObject tmp = PrefabMgr.Instance().GetPrefab(path);
        // The grandparent is the same object for every cell, so target.transform.localPosition and
        // the effect's local position share one space.
        GameObject fx = NGUITools.AddChild(target.transform.parent.parent.gameObject, tmp);
        if (type == 4)
        {
           fx.transform.localPosition = target.transform.localPosition + new Vector3(0f, 0f, -18f);
        }
        else
        {
            fx.transform.localPosition = target.transform.localPosition + new Vector3(15f, 0f, -8f);
        }
        ChangeFXLayer(fx, 18);
        fx.GetComponent<ParticleSystem>().Play();
        float duration = fx.GetComponent<ParticleSystem>().duration;

        // A zero-length tween delayed by the particle duration calls Des on wndObject with the
        // effect object once it has played.
        iTween.MoveTo(fx, iTween.Hash("z", fx.transform.position.z, "time", 0, "delay", duration,
                                   "oncomplete", "Des", "oncompletetarget", wndObject, "oncompleteparams", fx));
    }

    /// <summary>
    /// Sets the layer on the object and its direct children only; deeper descendants keep their own
    /// layer.
    /// </summary>
    private void ChangeFXLayer(GameObject fx, int layer)
    {
        for (int i = 0; i < fx.transform.childCount; i++)
        {
            fx.transform.GetChild(i).gameObject.layer = layer;
        }

        fx.layer = layer;
    }

    /// <summary>
    /// 重新排列
    /// </summary>
    public void Rearrange(GameObject obj)
    {
        // Dispatches on the row of the cleared cell (index = name - 1, with row 0 for indices 0 to
        // 4) so that cells above it fall into the gap, then clears the four neighbour flags. It
        // reads the flags DestroyAround set, so it must run after DestroyAround for the same cell.
        if (int.Parse(obj.name) - 1 >= 20 && int.Parse(obj.name) - 1 <= 24)
        {
            RearrangeLine5(obj);
        }

        if (int.Parse(obj.name) - 1 >= 15 && int.Parse(obj.name) - 1 <= 19)
        {
            RearrangeLine4(obj);
        }

        if (int.Parse(obj.name) - 1 >= 10 && int.Parse(obj.name) - 1 <= 14)
        {
            RearrangeLine3(obj);
        }

        if (int.Parse(obj.name) - 1 >= 5 && int.Parse(obj.name) - 1 <= 9)
        {
            RearrangeLine2(obj);
        }

        if (int.Parse(obj.name) - 1 >= 0 && int.Parse(obj.name) - 1 <= 4)
        {
            RearrangeLine1(obj);
        }

        isUpBrick = false;
        isDownBrick = false;
        isLeftBrick = false;
        isRightBrick = false;
    }

    /// <summary>
    /// Top row: no cells lie above, so nothing falls.
    /// </summary>
    private void RearrangeLine5(GameObject obj)
    {

    }

    /// <summary>
    /// Row 3. Drop(obj, right, up, down) moves the cell up rows above obj to down rows relative to
    /// obj. If the cell below was also cleared, the one above falls two rows (up 1 to down -1);
    /// otherwise it falls one row into obj's place. A cleared left or right neighbour lets the cell
    /// above it fall by one row.
    /// </summary>
    private void RearrangeLine4(GameObject obj)
    {
        if (!isUpBrick && isDownBrick)
        {
            Drop(obj, 0, 1, -1);
        }

        if (!isUpBrick && !isDownBrick)
        {
            Drop(obj, 0, 1, 0);
        }

        if (isLeftBrick)
        {
            Drop(obj, -1, 1, 0);
        }

        if (isRightBrick)
        {
            Drop(obj, 1, 1, 0);
        }
    }

    /// <summary>
    /// Row 2. The four up/down combinations shift the column above obj by one or two rows so that
    /// both obj's gap and any cleared cell above or below are filled. With only the lower neighbour
    /// cleared, for example, the cell one row up lands one row below obj and the cell two rows up
    /// lands in obj's place.
    /// </summary>
    private void RearrangeLine3(GameObject obj)
    {
        if (isUpBrick && isDownBrick)
        {
            Drop(obj, 0, 2, -1);
        }

        if (isUpBrick && !isDownBrick)
        {
            Drop(obj, 0, 2, 0);
        }

        if (!isUpBrick && isDownBrick)
        {
            Drop(obj, 0, 1, -1);
            Drop(obj, 0, 2, 0);
        }

        if (!isUpBrick && !isDownBrick)
        {
            Drop(obj, 0, 1, 0);
            Drop(obj, 0, 2, 1);
        }

        if (isLeftBrick)
        {
            Drop(obj, -1, 1, 0);
            Drop(obj, -1, 2, 1);
        }

        if (isRightBrick)
        {
            Drop(obj, 1, 1, 0);
            Drop(obj, 1, 2, 1);
        }
    }

    /// <summary>
    /// Row 1: the same scheme with up to three cells above. With both vertical neighbours cleared,
    /// rows +2 and +3 move to -1 and 0.
    /// </summary>
    private void RearrangeLine2(GameObject obj)
    {
        if (isUpBrick && isDownBrick)
        {
            Drop(obj, 0, 2, -1);
            Drop(obj, 0, 3, 0);
        }

        if (isUpBrick && !isDownBrick)
        {
            Drop(obj, 0, 2, 0);
            Drop(obj, 0, 3, 1);
        }

        if (!isUpBrick && isDownBrick)
        {
            Drop(obj, 0, 1, -1);
            Drop(obj, 0, 2, 0);
            Drop(obj, 0, 3, 1);
        }

        if (!isUpBrick && !isDownBrick)
        {
            Drop(obj, 0, 1, 0);
            Drop(obj, 0, 2, 1);
            Drop(obj, 0, 3, 2);
        }

        if (isLeftBrick)
        {
            Drop(obj, -1, 1, 0);
            Drop(obj, -1, 2, 1);
            Drop(obj, -1, 3, 2);
        }

        if (isRightBrick)
        {
            Drop(obj, 1, 1, 0);
            Drop(obj, 1, 2, 1);
            Drop(obj, 1, 3, 2);
        }

    }

    /// <summary>
    /// Bottom row: there is no lower neighbour, so only isUpBrick matters. The column above falls
    /// one row, or two rows when the cell above was also cleared.
    /// </summary>
    private void RearrangeLine1(GameObject obj)
    {
        if (isUpBrick)
        {
            Drop(obj, 0, 2, 0);
            Drop(obj, 0, 3, 1);
            Drop(obj, 0, 4, 2);
        }

        if (!isUpBrick)
        {
            Drop(obj, 0, 1, 0);
            Drop(obj, 0, 2, 1);
            Drop(obj, 0, 3, 2);
            Drop(obj, 0, 4, 3);
        }

        if (isLeftBrick)
        {
            Drop(obj, -1, 1, 0);
            Drop(obj, -1, 2, 1);
            Drop(obj, -1, 3, 2);
            Drop(obj, -1, 4, 3);
        }

        if (isRightBrick)
        {
            Drop(obj, 1, 1, 0);
            Drop(obj, 1, 2, 1);
            Drop(obj, 1, 3, 2);
            Drop(obj, 1, 4, 3);
        }
    }

    /// <summary>
    /// 重新排列（下落全部图块）
    /// </summary>
    public void Rearrange2(GameObject obj)
    {
        // Variant that ignores the neighbour flags: every cell above the cleared one in its column
        // falls exactly one row. CheckOnGround uses it after removing a bottom-row cell.
        if (int.Parse(obj.name) - 1 >= 20 && int.Parse(obj.name) - 1 <= 24)
        {
            Rearrange2Line5(obj);
        }

        if (int.Parse(obj.name) - 1 >= 15 && int.Parse(obj.name) - 1 <= 19)
        {
            Rearrange2Line4(obj);
        }

        if (int.Parse(obj.name) - 1 >= 10 && int.Parse(obj.name) - 1 <= 14)
        {
            Rearrange2Line3(obj);
        }

        if (int.Parse(obj.name) - 1 >= 5 && int.Parse(obj.name) - 1 <= 9)
        {
            Rearrange2Line2(obj);
        }

        if (int.Parse(obj.name) - 1 >= 0 && int.Parse(obj.name) - 1 <= 4)
        {
            Rearrange2Line1(obj);
        }
    }

    private void Rearrange2Line5(GameObject obj)
    {
    }

    private void Rearrange2Line4(GameObject obj)
    {
        Drop(obj, 0, 1, 0);
    }

    private void Rearrange2Line3(GameObject obj)
    {
        Drop(obj, 0, 1, 0);
        Drop(obj, 0, 2, 1);
    }

    private void Rearrange2Line2(GameObject obj)
    {
        Drop(obj, 0, 1, 0);
        Drop(obj, 0, 2, 1);
        Drop(obj, 0, 3, 2);
    }

    private void Rearrange2Line1(GameObject obj)
    {
        Drop(obj, 0, 1, 0);
        Drop(obj, 0, 2, 1);
        Drop(obj, 0, 3, 2);
        Drop(obj, 0, 4, 3);
    }
	
	/// <summary>
	/// Moves the cell at index name - 1 + right + 5 * upLayer to name - 1 + right + 5 * downLayer
	/// in transforms, renames it to its new 1-based index and tweens it down by 105 * (upLayer -
	/// downLayer). For cell "8" (index 7), Drop(obj, 0, 2, 1) moves index 17 to 12, renames it "13"
	/// and lowers it 105 units. Nothing happens when the source is off the board or empty. The
	/// destination is overwritten unchecked, so it must already be free.
	/// </summary>
	private void Drop(GameObject obj, int right, int upLayer, int downLayer)
	{
		if ( right > 4 || right < -4)
		{
			return;
		}
		
		if ( int.Parse(obj.name) + right + upLayer * 5 - 1 < blockNum && transforms[int.Parse(obj.name) + right + upLayer * 5 - 1] != null)
        {
            transforms[int.Parse(obj.name) + right + downLayer * 5 - 1] = transforms[int.Parse(obj.name) + right + upLayer * 5 - 1];
            transforms[int.Parse(obj.name) + right + upLayer * 5 - 1] = null;
            transforms[int.Parse(obj.name) + right + downLayer * 5 - 1].name = (int.Parse(obj.name) + right + downLayer * 5) + string.Empty;


            Transform pair = transforms[int.Parse(obj.name) + right + downLayer * 5 - 1];

            iTween.MoveTo(pair.gameObject, iTween.Hash("y", pair.localPosition.y - 105 * (upLayer - downLayer), "time", 0.4f,
                                                         "islocal", true, "easetype", iTween.EaseType.easeInBack));
        }
	}
	
	/// <summary>
	/// Counts and removes bottom-row cells (names 1 to 5) of type 1, and lets each affected column
	/// fall one row through Rearrange2. Destroy is deferred to the end of the frame, so the loop's
	/// child count and the removed cell's name stay valid while Rearrange2 reads them. Returns the
	/// number removed, or 0.
	/// </summary>
	public int CheckOnGround()
    {
        int score = 0;
        for (int i = 0, count = blocks.transform.childCount; i < count; i++)
        {
            Transform brick = blocks.transform.GetChild(i);

            UILabel otherLbl = getBlockType(brick.gameObject);

            int otherType = int.Parse(otherLbl.text.Substring(0, 1));

            if (int.Parse(brick.name) <= 5 && otherType == 1)
            {
                UnityEngine.Object.Destroy(brick.gameObject);

                Rearrange2(brick.gameObject);
                score++;
            }
        }
        
        return score;
    }
	
	//============================================================================================
    //角色3单个阵法的选中和删除列表项

    private void OnGetBoxInfo(List<RewardVO> list)
    {
        Messenger.RemoveListener<List<RewardVO>>(10229, OnGetBoxInfo);
        _boxRewardVOs = list;
        ShowLineUp(_showLineUp_type, _showLineUp_ListIndex);
    }

    /// <summary>
    /// Picks the table by prop type. Follower, skill, unique skill and monster names come from mix
    /// data; boxes use the mix row's des text; everything else uses the prop row's name.
    /// </summary>
    public string GetResName(int resID)
    {
        string name = null;
        IDictionary idic = null;

        switch (BaseData.GetInst().GetPropType(resID))
        {
            case PropType.Follower:
            case PropType.Skill:
            case PropType.UniqueSkill:
            case PropType.Monster:

                idic = BaseData.GetInst().GetMixData(resID);
                name = idic["name"].ToString();

                break;
            case PropType.Box:
			
                idic = BaseData.GetInst().GetMixData(resID);
                name = idic["des"].ToString();

                break;
            default:

                idic = BaseData.GetInst().GetPropData(resID);
                name = idic["name"].ToString();

                break;
        }

        return name;
    }
    /// <summary>
    /// Saved by ShowLineUp just before it requests a box preview, so OnGetBoxInfo can redraw the
    /// same cell.
    /// </summary>
    private int _showLineUp_type;
    private int _showLineUp_ListIndex;
    /// <summary>
    /// Box preview rewards. Null means a request is needed, and ShowLineUp sets it back to null
    /// after drawing, so every box opening asks again.
    /// </summary>
    private List<RewardVO> _boxRewardVOs;

    /// <summary>
    /// Opens the detail popup for cell listIndex of list_LineUp and slides it in from the bottom.
    /// Type 1 shows box rewards, fetched asynchronously the first time. Type 2 shows the
    /// destroy-block option, whose gold cost is 4 + curRound, so 7 in round 3. Types 3 to 5 show
    /// the enemy line-up with a fight button. The close and fight buttons move between fixed
    /// positions depending on whether fight is shown.
    /// </summary>
    public void ShowLineUp(int type, int listIndex)
    {
        Vector3 oriDes1 = new Vector3(-130f, -400f, 0);
        Vector3 oriDes2 = new Vector3(0, -400f, 0);
        Vector3 oriDes3 = new Vector3(130f, -400f, 0f);

        if (itemList.Count == 0)
        {
            trainingLGPanel = GameTools.GetGameObject("trainingLGPanel", wndObject);
            // Created once without a parent and then reused through itemList[0].
            lineUpItem = NGUITools.AddChild(null, PrefabMgr.Instance().GetPrefab("4_BreakArrayLineUpItem"));
			lineUpItem.layer = 0;

            GameTools.EventClick("Btn_Close", lineUpItem, wndObject, "OnLineUpItemCloseBtnClick");
            GameTools.EventClick("Btn_Fight", lineUpItem, wndObject, "OnLineUpItemFightBtnClick");

            itemList.Clear();
            itemList.Add(lineUpItem);
        }
        else
        {
            lineUpItem.SetActive(true);
        }
        NGUITools.SetActive(lineUpItem, true);
        lineUpItem.transform.position = new Vector3(0f, 0f , -0.2f);
		GameObject tweenAnchor = GameTools.GetGameObject("StretchAnchor_BreakArray", lineUpItem);
		lineUpItemMask = GameTools.GetGameObject("BreakArrayLineUp_Mask", lineUpItem);
		tweenAnchor.transform.localPosition = Vector3.zero;
		lineUpItemMask.transform.localPosition = Vector3.zero;
		PopWndHelper.WndShowAnimation_BottomIn(tweenAnchor, lineUpItemMask);

        UILabel rewardLbl = GameTools.GetComponent<UILabel>("rewardDes_LineUpItem", itemList[0]);
        UILabel enemyLbl = GameTools.GetComponent<UILabel>("enemyName_LineUpItem", itemList[0]);
        UILabel introLbl = GameTools.GetComponent<UILabel>("introDes_LineUpItem", itemList[0]);
        UILabel typeLbl = GameTools.GetComponent<UILabel>("typeName_LineUpItem", itemList[0]);
        UISprite icon = GameTools.GetComponent<UISprite>("img_LineUpItem", itemList[0]);
        UISprite bg = GameTools.GetComponent<UISprite>("imgBg_LineUpItem", itemList[0]);
        UISprite frame = GameTools.GetComponent<UISprite>("imgFrame_LineUpItem", itemList[0]);

        GameTools.GetGameObject("DestroyBlock", itemList[0]).SetActive(false);

        string atlasName = "BXJG_AtlasShop";
        if (type == 1)
        {
            int id = list_LineUp[listIndex].boxs;

            // A box id of 0 logs and returns before the type and index are saved, so no request is
            // sent.
            if (id == 0)
            {
                GDebug.Log5(" 宝箱id为0 !!!  ");
                return;
            }

            _showLineUp_type = type;
            _showLineUp_ListIndex = listIndex;
            // The first call for a box registers for message 10229 and sends the preview request,
            // then returns; the popup is filled when OnGetBoxInfo calls back.
            if (_boxRewardVOs == null)
            {
                Messenger.AddListener<List<RewardVO>>(10229, OnGetBoxInfo);
                SessionMgr.Instance().SendTreasureBoxPreview(id);
                return;
            }

            string rewardDesStr = string.Empty;
            string introDesStr = string.Empty;

            int rewardCount = 0;
			for (int i = 0; i < _boxRewardVOs.Count; i++)
			{
				rewardDesStr += GetResName(_boxRewardVOs[i].id) + " ";
				rewardCount += 1;
			}
			
			IDictionary tempIdic2 = BaseData.GetInst().GetMixData(201259);
            introDesStr = tempIdic2["des"].ToString();

            typeLbl.text = "宝箱";
			
            rewardLbl.text = rewardDesStr;
            introLbl.text = introDesStr;
			// More than three reward names push the reward text and its caption up by
			// RewardPosOffset, added to their current positions.
			if(rewardCount>3)
			{
                UnityEngine.GameObject BoxlowLbl = GameTools.GetGameObject("rewardLabel", itemList[0]);
                rewardLbl.transform.localPosition += RewardPosOffset;
                BoxlowLbl.transform.localPosition += RewardPosOffset;
                isRewardPosChanged = true;
			}

            Color lineColor = new Color(255f,255f,255f,255f);
            GameTools.SetImage(icon, atlasName, "qi_xi_28", 1f);
            bg.color = lineColor;
            frame.color = lineColor;


            GameTools.GetGameObject("enemyLabel", itemList[0]).SetActive(false);
            GameTools.GetGameObject("enemyName_LineUpItem", itemList[0]).SetActive(false);

            GameTools.GetGameObject("Btn_Fight", itemList[0]).SetActive(false);
            GameTools.GetGameObject("Btn_Close", itemList[0]).transform.localPosition = oriDes2;

            _boxRewardVOs = null;
        }
        else if (type == 2)
        {
            string introDesStr = string.Empty;
			
            IDictionary tempIdic = BaseData.GetInst().GetMixData(201260);
            introDesStr = tempIdic["des"].ToString();

            typeLbl.text = "石块";
            rewardLbl.text = "无";
            introLbl.text = introDesStr;

            Color lineColor2 = new Color(255f, 255f, 255f, 255f);
            GameTools.SetImage(icon, atlasName, "qi_xi_30", 1f);
            bg.color = lineColor2;
            frame.color = lineColor2;


            GameTools.GetGameObject("enemyLabel", itemList[0]).SetActive(false);
            GameTools.GetGameObject("enemyName_LineUpItem", itemList[0]).SetActive(false);

            GameTools.GetGameObject("Btn_Fight", itemList[0]).SetActive(false);
            GameTools.GetGameObject("Btn_Close", itemList[0]).transform.localPosition = oriDes1;

            GameTools.GetGameObject("DestroyBlock", itemList[0]).SetActive(true);
            GameTools.EventClick("Btn_DestroyBlock", itemList[0], wndObject, "OnDestroyBlockBtnClick");
            // The cost label is recomputed from curRound each time the popup opens.
            GameTools.GetComponent<UILabel>("needGoldNum", itemList[0]).text = "[fcef11]" + (4 + Manager<DestroysMgr>.GetIns().curRound) + "[-]";
        }
        else if (type == 3)
        {
			string introDesStr = string.Empty;
            IDictionary tempIdic = BaseData.GetInst().GetMixData(201262);
            introDesStr = tempIdic["des"].ToString();
			
			string enemyName = string.Empty;
			
			// Types 3 and 5 take the enemy reward from the mix row keyed by the player's level;
			// that row's item field names a prop, and the prop's name is shown.
			IDictionary tempIdic2 = BaseData.GetInst().GetMixData(PlayerInfo.GetIns().lv);
			int item = int.Parse(tempIdic2["item"].ToString());
			
			IDictionary tempIdic3 = BaseData.GetInst().GetPropData(item);
			
            enemyName = tempIdic3["name"].ToString();
			

            typeLbl.text = "普通守卫";
            rewardLbl.text = enemyName;
            introLbl.text = introDesStr;

            int resId = list_LineUp[listIndex].folls[0].resId;

            GameTools.SetFollSMSprite(icon, resId, 1f);

            Color lineColor3 = new Color32(76, 174, 213, 255);
            bg.color = lineColor3;
            frame.color = lineColor3;

            GameTools.GetGameObject("enemyLabel", itemList[0]).SetActive(true);
            GameTools.GetGameObject("enemyName_LineUpItem", itemList[0]).SetActive(true);

            GameTools.GetGameObject("Btn_Fight", itemList[0]).SetActive(true);
            GameTools.GetGameObject("Btn_Close", itemList[0]).transform.localPosition = oriDes1;
            GameTools.GetGameObject("Btn_Fight", itemList[0]).transform.localPosition = oriDes3;


        }
        else if (type == 4)
        {
            string introDesStr = string.Empty;

            IDictionary tempIdic = BaseData.GetInst().GetMixData(201261);
            introDesStr = tempIdic["des"].ToString();

            typeLbl.text = "炸弹守卫";
            rewardLbl.text = "无";
            introLbl.text = introDesStr;

            Color lineColor4 = new Color32(199, 60, 61, 255);
            bg.color = lineColor4;
            frame.color = lineColor4;

            GameTools.SetImage(icon, atlasName, "qi_xi_29", 1f);

            GameTools.GetGameObject("enemyLabel", itemList[0]).SetActive(true);
            GameTools.GetGameObject("enemyName_LineUpItem", itemList[0]).SetActive(true);

            GameTools.GetGameObject("Btn_Fight", itemList[0]).SetActive(true);
            GameTools.GetGameObject("Btn_Close", itemList[0]).transform.localPosition = oriDes1;
            GameTools.GetGameObject("Btn_Fight", itemList[0]).transform.localPosition = oriDes3;


        }
        else if (type == 5)
        {
            string introDesStr = string.Empty;

            IDictionary tempIdic = BaseData.GetInst().GetMixData(201263);
            introDesStr = tempIdic["des"].ToString();

            string enemyName = string.Empty;

            IDictionary tempIdic2 = BaseData.GetInst().GetMixData(PlayerInfo.GetIns().lv);
            int item = int.Parse(tempIdic2["item"].ToString());

            IDictionary tempIdic3 = BaseData.GetInst().GetPropData(item);

            enemyName = tempIdic3["name"].ToString();


            typeLbl.text = "精英守卫";
            rewardLbl.text = enemyName;
            introLbl.text = introDesStr;

            int resId = list_LineUp[listIndex].folls[0].resId;

            GameTools.SetFollSMSprite(icon, resId, 1f);
            Color lineColor5 = new Color32(203, 197, 42, 255);
            bg.color = lineColor5;
            frame.color = lineColor5;

            GameTools.GetGameObject("enemyLabel", itemList[0]).SetActive(true);
            GameTools.GetGameObject("enemyName_LineUpItem", itemList[0]).SetActive(true);

            GameTools.GetGameObject("Btn_Fight", itemList[0]).SetActive(true);
            GameTools.GetGameObject("Btn_Close", itemList[0]).transform.localPosition = oriDes1;
            GameTools.GetGameObject("Btn_Fight", itemList[0]).transform.localPosition = oriDes3;
        }

        // Enemy line-up: one cell per follower with quality frame, image, level and name, all
        // tinted with the quality colour taken from the follower's CEDuality field.
        if (type == 3 || type == 4 || type == 5)
        {
            Transform table = GameTools.GetGameObject("LineUpSMTable", lineUpItem).transform;
            for (int i = 0; i < list_LineUp[listIndex].folls.Count; i++)
            {
                GameObject cell = NGUITools.AddChild(table.gameObject, PrefabMgr.Instance().GetPrefab("4_LineUpSMItem"));
                cell.transform.localScale = new Vector3(0.9f, 0.9f, 1);

                UISprite tempBG = GameTools.GetComponent<UISprite>("frame_LineUpSMItem", cell);
                UISprite tempSprite = GameTools.GetComponent<UISprite>("img_LineUpSMItem", cell);
                UILabel lvLabel = GameTools.GetComponent<UILabel>("lvNum_LineUpSMItem", cell);
                UILabel nameLabel = GameTools.GetComponent<UILabel>("name_LineUpSMItem", cell);

                int resId = list_LineUp[listIndex].folls[i].resId;
                IDictionary idic = BaseData.GetInst().GetMixData(resId);
                int pingzhi = int.Parse(idic["CEDuality"].ToString());
                GameTools.SetQualitySprite(tempBG, pingzhi, 1f);
                GameTools.SetFollSMSprite(tempSprite, resId, 1f);

                int lv = list_LineUp[listIndex].folls[i].lv;
                lvLabel.text = lv + string.Empty;

                IDictionary idic1 = BaseData.GetInst().GetMixData(list_LineUp[listIndex].folls[i].resId);
                nameLabel.text = idic1["name"].ToString();

                string color = GameTools.GetColorByQuality(pingzhi);

                string lTemp = color;
                string lvTemp = lvLabel.text;
                string nameTemp = nameLabel.text;

                lvLabel.text = lTemp + lvTemp + "级";
                nameLabel.text = lTemp + nameTemp;
            }
            table.GetComponent<UITable>().Reposition();
        }
    }

    /// <summary>
    /// Rebuilds list_LineUp from DestroysMgr.lineUplist, which must hold 25 entries, with the rows
    /// flipped. Board row i takes manager entries 20 - 5i to 24 - 5i, so board row 0 (drawn at the
    /// bottom) holds entries 20 to 24 and row 4 holds entries 0 to 4. Columns keep their order.
    /// </summary>
    public void InitLineUpList()
    {
        if (list_LineUp != null && list_LineUp.Count > 0)
        {
            list_LineUp.Clear();
            list_LineUp = null;
        }

        list_LineUp = new List<LineUpVo>();

        for (int i = 0; i < 5; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                list_LineUp.Add(Manager<DestroysMgr>.GetIns().lineUplist[j + 20 - 5 * i]);
            }
        }
    }

    ///////////////////////////////////////////////角色四地脉
    //角色四地脉工具物体
	private GameObject dragVeinItemLG;
	/// <summary>
	/// The vein view and this nest view share a slot in the grid; ShowDragVein and ShowDragNest
	/// switch between them through isNestShow.
	/// </summary>
	private GameObject dragNestItemLG;
    /// <summary>
    /// 显示角色四地脉
    /// </summary>
    public void ShowDragVein()
    {
		// If a nest is being shown and its panel exists, this only re-activates the nest and hides
		// the vein panel, returning before AnimationControl. Otherwise it hides and clears the
		// nest view, resets isNestShow and builds or re-activates the vein panel. It then sets the
		// tips overlay and the Kuangmailin object from DragonVeinMgr.CanOpen.
		if(isNestShow == true )
		{
			if(dragNestItemLG != null)
			{
               dragNestItemLG.SetActive(true);
               if(dragVeinItemLG != null)
                  dragVeinItemLG.SetActive(false);
			   return;
			}			
		}
		else
		{
			if (dragNestItemLG != null)
			{
				dragNestItemLG.SetActive(false);
			}
		}
		
		ClearNestList();
		isNestShow = false;
        if ( dragVeinItemLG == null )
        {
            dragVeinItemLG = NGUITools.AddChild(trainingLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("5_Training_DragVeinLGItem"));
            dragVeinItemLG.layer = 18;

            Transform tempTansform = dragVeinItemLG.transform.FindChild("Top");
            UIStretch temp = tempTansform.gameObject.GetComponent<UIStretch>();
            temp.uiCamera = NGUITools.FindCameraForLayer(10);

            tempTansform = dragVeinItemLG.transform.FindChild("Bottom");
            temp = tempTansform.gameObject.GetComponent<UIStretch>();
            temp.uiCamera = NGUITools.FindCameraForLayer(10);

            tempTansform = dragVeinItemLG.transform.FindChild("DragVeinLGItem_Obj_TipsPanel");
            UIStretch temp2 = tempTansform.gameObject.GetComponent <UIStretch>();
            temp2.uiCamera = NGUITools.FindCameraForLayer(10);

            UIDragCamera temp3 = dragVeinItemLG.GetComponent<UIDragCamera>();
            temp3.draggableCamera = GameTools.GetComponent<UIDraggableCamera>("trainingLGGrid_Draggable",
                wndObject);

            // The four nest buttons Drag1 to Drag4 share one handler; UpdateDragVein attaches each
            // button's nest as UIData.
            GameTools.EventClick("DragVeinLG_Btn_Help", dragVeinItemLG, wndObject, "OnDragVeinHelpBtnClick");
            GameTools.EventClick("DragVeinLG_Btn_Drag1", dragVeinItemLG, wndObject, "OnDragVeinBtnClick");
            GameTools.EventClick("DragVeinLG_Btn_Drag2", dragVeinItemLG, wndObject, "OnDragVeinBtnClick");
            GameTools.EventClick("DragVeinLG_Btn_Drag3", dragVeinItemLG, wndObject, "OnDragVeinBtnClick");
            GameTools.EventClick("DragVeinLG_Btn_Drag4", dragVeinItemLG, wndObject, "OnDragVeinBtnClick");

            // UpdateDragVein runs here only on the first build; later data changes need an
            // explicit call.
            UpdateDragVein();
        }
        else
        {
            NGUITools.SetActive(dragVeinItemLG, true);
        }

        GameObject tips = GameTools.GetGameObject("DragVeinLGItem_Obj_TipsPanel", dragVeinItemLG);
        GameObject kuang = GameTools.GetGameObject("DragVeinLG_Kuangmailin", dragVeinItemLG);
        if (Manager<DragonVeinMgr>.GetIns().CanOpen())
        {
             NGUITools.SetActive(tips,false);
            NGUITools.SetActive(kuang,true);
        }
        else
        {
            UILabel lblTips = GameTools.GetComponent<UILabel>("DragVeinLGItem_Lbl_Txt", dragVeinItemLG);
            lblTips.text = BaseData.GetInst().GetTips(201245);
            NGUITools.SetActive(tips,true);
            NGUITools.SetActive(kuang,false);
        }

        AnimationControl(ItemType.DragVein);
    }

    /// <summary>
    /// 角色四地脉4个孔数据更新
    /// </summary>
    public void UpdateDragVein()
    {
        // Attaches nest i to button Drag(i + 1), reusing an existing UIData. Does nothing before
        // the vein panel exists or when the manager has no list.
        if (dragVeinItemLG == null)
        {
            return;
        }
        List<DragonNestVo> list = Manager<DragonVeinMgr>.GetIns().GetDragonNestList();
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = GameTools.GetGameObject("DragVeinLG_Btn_Drag" + (i + 1), dragVeinItemLG);
            UIData data = obj.GetComponent<UIData>();
            if ( data == null )
            {
                data = obj.AddComponent<UIData>();
               
            }
			data.Data = list[i];
        }
    }


    /// <summary>
    /// Switches to the nest view for nv. It sets isNestShow, hides the vein panel, and either
    /// re-shows the nest panel or builds it (building also sends SetClipping to wndObject). A first
    /// nest, or one of a different Quality, clears the list and rebuilds the holes through
    /// AddDragNestList. The same quality redraws the existing hole objects through UpDataNestList.
    /// This method does not call AnimationControl.
    /// </summary>
    public void ShowDragNest(DragonNestVo nv)
    {	
		
		isNestShow = true;
		if ( dragVeinItemLG != null )
		{
			dragVeinItemLG.SetActive(false);
		}
		
        if (dragNestItemLG != null)
        {
			// AnimationControl slides panels along x, so x is put back to 0 before the panel is
			// shown again.
			dragNestItemLG.transform.localPosition = new Vector3(0f,dragNestItemLG.transform.localPosition.y, dragNestItemLG.transform.localPosition.z);
			dragNestItemLG.SetActive(true);
            trainingLGGrid.Reposition();
        }
        else
        {
            dragNestItemLG = NGUITools.AddChild(trainingLGGrid.gameObject,
                PrefabMgr.Instance().GetPrefab("5_Training_DragNestLGItem"));
            dragNestItemLG.layer = 18;

            Transform tempTansform = dragNestItemLG.transform.FindChild("Top");
            UIStretch temp = tempTansform.gameObject.GetComponent<UIStretch>();
            temp.uiCamera = NGUITools.FindCameraForLayer(10);

            tempTansform = dragNestItemLG.transform.FindChild("Bottom");
            temp = tempTansform.gameObject.GetComponent<UIStretch>();
            temp.uiCamera = NGUITools.FindCameraForLayer(10);

            UIDragCamera temp3 = dragNestItemLG.GetComponent<UIDragCamera>();
            temp3.draggableCamera = GameTools.GetComponent<UIDraggableCamera>("trainingLGGrid_Draggable",
                wndObject);
            
            wndObject.SendMessage("SetClipping");

            GameTools.EventClick("DragNestLGItem_Btn_Quit", dragNestItemLG, wndObject, "OnDragNestQuitBtnClick");
        }
		
		// With a nest already chosen, a null nv changes nothing.
		if( chooseNestVo == null )
		{
			ClearNestList();
			chooseNestVo = nv;
			AddDragNestList(nv);
		}
		else if( nv !=null )
		{
          if( chooseNestVo.Quality != nv.Quality )
			{
			  ClearNestList();
			  chooseNestVo = nv;
			  AddDragNestList(nv);
			}
			else 
			{
                chooseNestVo = nv;
				UpDataNestList(nv);
			}
		}
    }

    /// <summary>
    /// Resets the clip of the hole list panel. Does nothing before the nest panel exists.
    /// </summary>
    public void SetDragonClipping()
    {
        if (dragNestItemLG == null)
        {
            return;
        }
        UIPanel pnl = GameTools.GetComponent<UIPanel>("DragNestLGItem_Pnl_List", dragNestItemLG);
        GameTools.ResetPanelClip(pnl, true);
    }

    /// <summary>
    /// 角色四矿脉刷新
    /// </summary>
    /// <param name="nv"></param>
    private void AddDragNestList( DragonNestVo nv )
    {
		// Writes the nest header, then lays out holes by EliteCount. A count of 1 puts three holes
		// in a top row with hole 0 enlarged in the middle. A count of 2 puts two enlarged holes
		// side by side. Any multiple of 3 puts EliteCount / 3 rows of three enlarged holes. Other
		// counts, 0 included, write the header but add no holes. A null nv clears the header.
		Debug.Log("AddDragNestList");
        if (dragNestItemLG == null)
        {
            return;
        }
        UILabel lblQuality =GameTools.GetComponent<UILabel>("DragNestLGItem_Lbl_Quality", dragNestItemLG);
        UILabel lblTimes = GameTools.GetComponent<UILabel>("DragNestLGItem_Lbl_Times", dragNestItemLG);
        UILabel lblLv = GameTools.GetComponent<UILabel>("DragNestLGItem_Lbl_Lv", dragNestItemLG);
        UISprite vip = GameTools.GetComponent<UISprite>("DragNestLGItem_Sprt_Vip", dragNestItemLG);

        if (nv == null)
        {
            lblQuality.text = string.Empty;
            lblTimes.text = string.Empty;
            lblLv.text = string.Empty;
            GameTools.SetVipSprt(vip);
            return;
        }
        lblQuality.text = nv.DragonQualityToString();
        lblTimes.text = nv.Times.ToString() + "次";
        lblLv.text = nv.DragonLvToString();
        GameTools.SetVipSprt(vip);

		List<DragonHoleVo> lstHole = nv.GetDragonHoleList();
        
        if (lstHole == null)
        {
           return; 
        }
		int eliNum = nv.EliteCount;
		Debug.Log("eliteNum : "+eliNum);
		// 3 % 3 is 0 as well, so an EliteCount of 3 uses AddHoleElite3 with one row.
		if( eliNum == 1)
		{
        	AddHoleElite1( lstHole );
		}
		else if( eliNum == 2 )
		{
			AddHoleElite2( lstHole );
		}
		else if ( eliNum% 3 == 0 )
		{
			AddHoleElite3( lstHole, eliNum/3 );
		}
    }

	/// <summary>
	/// 同步更新矿脉信息
	/// </summary>
	private void UpDataNestList( DragonNestVo nv )
	{
		// Writes the same header as AddDragNestList, then redraws hole objects 0 to count - 1 in
		// place through UpdateHoleObj. UpdateHoleObj reads holes from chooseNestVo, so
		// ShowDragNest assigns it before calling here.
		if (dragNestItemLG == null)
        {
            return;
        }
		UILabel lblQuality =GameTools.GetComponent<UILabel>("DragNestLGItem_Lbl_Quality", dragNestItemLG);
        UILabel lblTimes = GameTools.GetComponent<UILabel>("DragNestLGItem_Lbl_Times", dragNestItemLG);
        UILabel lblLv = GameTools.GetComponent<UILabel>("DragNestLGItem_Lbl_Lv", dragNestItemLG);
        UISprite vip = GameTools.GetComponent<UISprite>("DragNestLGItem_Sprt_Vip", dragNestItemLG);

        if (nv == null)
        {
            lblQuality.text = string.Empty;
            lblTimes.text = string.Empty;
            lblLv.text = string.Empty;
			
            GameTools.SetVipSprt(vip);
            return;
        }
        lblQuality.text = nv.DragonQualityToString();
        lblTimes.text = nv.Times.ToString() + "次";
        lblLv.text = nv.DragonLvToString();
        GameTools.SetVipSprt(vip);

        List<DragonHoleVo> lstHole = nv.GetDragonHoleList();
        
        if (lstHole == null)
        {
           return; 
        }
		for(int i = 0 ; i < lstHole.Count; i ++)
		{
		   UpdateHoleObj(i);	
		}
        
	}

    /// <summary>
    /// Destroys the large holes in the list panel by looking up children named 0 to childCount - 1,
    /// the names AddHole gives from hole positions, so other children such as the small-hole table
    /// stay. It then empties that table, scrolls back to the top and clears chooseNestVo.
    /// </summary>
    public void ClearNestList()
    {
        if (dragNestItemLG == null)
        {
            return;
        }
        Transform trfList = GameTools.GetTransform("DragNestLGItem_Pnl_List", dragNestItemLG);
        Transform trfNestSM = GameTools.GetTransform("DragNestLGItem_Tbl_NestSM", dragNestItemLG);
        if (trfList == null)
        {
            return;
        }
        if (trfNestSM == null)
        {
            return;
        }
        int count = trfList.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform trf = trfList.FindChild(i.ToString());
            if (trf != null)
            {
                NGUITools.Destroy(trf.gameObject);
            }
        }
        GameTools.DestroyChildren(trfNestSM);
        ScrollListToOrigin();
		chooseNestVo = null;
    }
	
	/// <summary>
	/// Stops any SpringPanel still moving the list, then shifts the draggable panel by minus its
	/// current y so it ends at 0; a panel at y 240 is moved by -240.
	/// </summary>
	private void ScrollListToOrigin()
	{
		if (dragNestItemLG == null)
		{
			return;
		}
		UIDraggablePanel dPanel = GameTools.GetComponent<UIDraggablePanel>("DragNestLGItem_Pnl_List", dragNestItemLG);
		if ( dPanel == null )
		{
			return;
		}
		SpringPanel sPanel = dPanel.GetComponent<SpringPanel>();
		if ( sPanel != null )
		{
			sPanel.enabled = false;
		}
		
		if ( dPanel != null )
		{
			dPanel.MoveRelative(new Vector3(0, -dPanel.transform.localPosition.y, 0));
		}
	}

    /// <summary>
    /// 通过index取得hole
    /// </summary>
    private GameObject GetHoleObj(int index)
    {
        // Looks for the hole named index among the large holes in the list panel first, then in
        // the small-hole table. Returns null when the panel, either container or the hole is
        // missing.
        if (dragNestItemLG == null)
        {
            return null;
        }
        Transform trfList = GameTools.GetTransform("DragNestLGItem_Pnl_List", dragNestItemLG);
        Transform trfNestSM = GameTools.GetTransform("DragNestLGItem_Tbl_NestSM", dragNestItemLG);
        if (trfList == null)
        {
            return null;
        }
        if (trfNestSM == null)
        {
            return null;
        }

        Transform trfobj = trfList.FindChild(index.ToString());
        if ( trfobj != null)
        {
            return trfobj.gameObject;
        }
        
        trfobj = trfNestSM.FindChild(index.ToString());
         if ( trfobj != null)
        {
            return trfobj.gameObject;
        }

        return null;
    }

    /// <summary>
    /// Refreshes hole index from chooseNestVo: stores the hole as UIData, then sets colours, icon,
    /// name and timer the same way SetDragHoleItem does, without touching scale.
    /// </summary>
    public void UpdateHoleObj(int index)
    {
        GameObject obj = GetHoleObj(index);
        if (obj == null)
        {
            return;
        }
        UIData data = obj.GetComponent<UIData>();
        if ( data == null )
        {
            data = obj.AddComponent<UIData>();
        }
        if (chooseNestVo == null)
        {
            return;
        }
        DragonHoleVo hv = chooseNestVo.GetHole(index);
        data.Data = hv;

        UISprite bottomColor = GameTools.GetComponent<UISprite>("DragNestItem_bottomColorBg", obj);
        UISprite topColor = GameTools.GetComponent<UISprite>("DragNestItem_topColorBg", obj);
        UISprite icon = GameTools.GetComponent<UISprite>("DragNestItem_Sprt_Img", obj);
        UILabel lblTime = GameTools.GetComponent<UILabel>("DragNestItem_Lbl_Time", obj);
        UILabel lblName = GameTools.GetComponent<UILabel>("DragNestItem_Lbl_Name", obj);
        if (hv.IsOccupy())
        {
            bottomColor.color = GameTools.GetColor(hv.Quality);
            topColor.color = GameTools.GetColor(hv.Quality);
            GameTools.SetBattleFollSprite(icon, hv.ResID);
            
			
            // An occupied hole with an empty Occupant shows the same fixed name string as a free
            // hole.
            if( hv.Occupant == string.Empty)
			{
				lblName.text = "矿脉守卫";
			}
			else
			{
			lblName.text = hv.Occupant;
			}
            if (hv.IsSelf)
            {   
				lblTime.text = GameTools.GetColorByQuality( 2 ) + hv.TimeCutDown.ToString();
                lblName.color = Color.green;
            }
            else
            {
                lblTime.text = GameTools.GetColorByQuality( 1 ) + hv.TimeCutDown.ToString();
                lblName.color = Color.white;
            }
        }
        else
        {
            GameTools.SetBattleFollSprite(icon, 73431);
            bottomColor.color = GameTools.GetColor(hv.Quality);
            topColor.color = GameTools.GetColor(hv.Quality);
            lblTime.text = GameTools.GetColorByQuality(1) + hv.TimeCutDown.ToString();
            lblName.text = "矿脉守卫";
            lblName.color = Color.white;
        }

        // The header count is overwritten with this hole's RemainTime, so the last hole refreshed
        // decides what it shows.
        UILabel lblTimes = GameTools.GetComponent<UILabel>("DragNestLGItem_Lbl_Times", dragNestItemLG);
        lblTimes.text = hv.RemainTime.ToString() + "次";
    }

    /// <summary>
    /// Writes nv.Times into the header; nv must not be null.
    /// </summary>
    public void UpdateNestTimes(DragonNestVo nv)
    {
        if (dragNestItemLG == null)
        {
            return;
        }
        UILabel lblTimes = GameTools.GetComponent<UILabel>("DragNestLGItem_Lbl_Times", dragNestItemLG);
        lblTimes.text = nv.Times.ToString() + "次";
    }

    /// <summary>
    /// Each call takes one second off every hole timer through CutDownSingleHole. It covers the
    /// large holes directly under the list panel, skipping the table object itself, and the small
    /// holes inside the table.
    /// </summary>
    public void UpdateNestTime()
    {
        if (dragNestItemLG == null)
        {
            return;
        }
        if (chooseNestVo == null)
        {
            return;
        }
        Transform trfList = GameTools.GetTransform("DragNestLGItem_Pnl_List", dragNestItemLG);
        Transform trfNestSM = GameTools.GetTransform("DragNestLGItem_Tbl_NestSM", dragNestItemLG);
        if (trfList == null)
        {
            return;
        }
        if (trfNestSM == null)
        {
            return;
        }

        for (int i = 0; i < trfList.childCount; i++)
        {
            if (trfList.GetChild(i) != trfNestSM)
            {
                Transform trf = trfList.GetChild(i);
                CutDownSingleHole(trf);
            }
        }
        for (int j = 0; j < trfNestSM.childCount; j++)
        {
            Transform trf = trfNestSM.GetChild(j);
            CutDownSingleHole(trf);
        }
    }

    /// <summary>
    /// Only objects whose UIData holds exactly a DragonHoleVo count, since GetType equality is used
    /// rather than is. Free holes are left alone. Self-held holes use quality colour 2 for the
    /// timer and others use 1.
    /// </summary>
    private void CutDownSingleHole(Transform trf)
    {
        if (trf == null)
        {
            return;
        }
        UIData udata = trf.GetComponent<UIData>();
        if (udata == null)
        {
            return;
        }
        if (udata.Data == null)
        {
            return;
        }
        if (!udata.Data.GetType().Equals(typeof(DragonHoleVo)))
        {
            return;
        }
        DragonHoleVo hv = (DragonHoleVo)udata.Data;

        if (!hv.IsOccupy())
        {
            return;
        }

        // The int cast truncates, so any timer below one second counts as 0 and stops here.
        if ((int)hv.TimeCutDown.TotalSeconds == 0)
        {
            return;
        }

        hv.TimeCutDown = hv.TimeCutDown.Subtract(new TimeSpan(0, 0, 1));

        UILabel lblTime = GameTools.GetComponent<UILabel>("DragNestItem_Lbl_Time", trf.gameObject);
        if (lblTime == null)
        {
            return;
        }
        if (hv.IsSelf)
        {
			lblTime.text = GameTools.GetColorByQuality(2) + hv.TimeCutDown.ToString();
        }
        else
        {
			lblTime.text = GameTools.GetColorByQuality(1) + hv.TimeCutDown.ToString();
        }
    }

    /// <summary>
    /// Instantiates one hole under parent, names it by hv.Position (the key that GetHoleObj and
    /// ClearNestList use), attaches hv and styles it. pos is applied only when isSelfPos is true;
    /// holes placed in the table are positioned by UITable.Reposition.
    /// </summary>
    private void AddHole(DragonHoleVo hv, GameObject parent, Vector3 pos, bool isSelfPos = false, bool isLarge = false)
    {
        GameObject obj = null;
        obj = NGUITools.AddChild(parent, PrefabMgr.Instance().GetPrefab("DragNestItem"));
        obj.name = hv.Position.ToString();
        UIData data = obj.AddComponent<UIData>();
        data.Data = hv;
        SetDragHoleItem(obj, hv, isLarge);
        
        if (isSelfPos)
        {
            obj.transform.localPosition = pos;
        }

        GameTools.EventClick("DragNestItem_Sprt_Frame", obj, wndObject, "OnDragonHoleBtnClick");
    }

    /// <summary>
    ///  角色四地脉中sm 例举
    /// </summary>
    /// <param name="lstHole"></param>
    private void AddHoleElite1(List<DragonHoleVo>lstHole)
    {
        // Needs at least three holes. Adds a 640 x 640 empty list item at y = -585, then holes 1,
        // 0 and 2 from left to right, with hole 0 enlarged and 27 units lower. The remaining holes
        // go into the table.
        if (dragNestItemLG == null)
        {
            return;
        }
        if (lstHole == null)
        {
            return;
        }
        int firstNum = 3;
        if (lstHole.Count < firstNum)
        {
            return;
        }

        GameObject listObj = GameTools.GetGameObject("DragNestLGItem_Pnl_List", dragNestItemLG);
        UITable tbl = GameTools.GetComponent<UITable>("DragNestLGItem_Tbl_NestSM", dragNestItemLG);

        GameObject obj3 = GameTools.AddListEmpty(listObj, 640, 640);
        obj3.transform.localPosition = new Vector3(0f, -585f, 0f);
    
        AddHole(lstHole[1], listObj, new Vector3(-185f, -393f, 0f),true, false);
        AddHole(lstHole[0], listObj, new Vector3(0f, -420f, 0f), true, true);
        AddHole(lstHole[2], listObj, new Vector3(185f,-393f, 0f), true, false);
		
        tbl.transform.localPosition = new Vector3(-325f, -538.5f, 0f);
        for (int i = firstNum; i < lstHole.Count; i++)
        {
            AddHole(lstHole[i], tbl.gameObject, new Vector3(0f, 0f, 0f), false, false);
        }
        // Tall spacers pad the table to a multiple of four, then four short spacers follow. With
        // 10 holes, 7 go to the table, 7 % 4 = 3 and 4 - 3 = 1, so one tall spacer is added; a
        // remainder of 0 gives 4, which is mapped to 0.
        int count = (4 - ((lstHole.Count - 3) % 4));
        count = count == 4 ? 0 : count;
        for (int i = 0; i < count; i++)
        {
            GameTools.AddEmptyDragItem(tbl, 112f, 166f);
        }
        for (int i = 0; i < 4; i++)
        {
            GameTools.AddEmptyDragItem(tbl, 112f, 70f);
        }
        tbl.Reposition();
    }
	
	/// <summary>
	/// Two-hole variant: holes 0 and 1 are both enlarged at x = -140 and 140. The table padding
	/// counts from hole 2, so 6 holes leave 4 in the table and need no tall spacer.
	/// </summary>
	private void AddHoleElite2(List<DragonHoleVo>lstHole)
    {
        if (dragNestItemLG == null)
        {
            return;
        }
        if (lstHole == null)
        {
            return;
        }
        int firstNum = 2;
        if (lstHole.Count < firstNum)
        {
            return;
        }

        GameObject listObj = GameTools.GetGameObject("DragNestLGItem_Pnl_List", dragNestItemLG);
        UITable tbl = GameTools.GetComponent<UITable>("DragNestLGItem_Tbl_NestSM", dragNestItemLG);

        GameObject obj3 = GameTools.AddListEmpty(listObj, 640, 640);
        obj3.transform.localPosition = new Vector3(0f, -585f, 0f);
    
        AddHole(lstHole[0], listObj, new Vector3(-140f, -420f, 0f),true, true);
        AddHole(lstHole[1], listObj, new Vector3(140f, -420f, 0f), true, true);
		
        tbl.transform.localPosition = new Vector3(-325f, -538.5f, 0f);
        for (int i = firstNum; i < lstHole.Count; i++)
        {
            AddHole(lstHole[i], tbl.gameObject, new Vector3(0f, 0f, 0f), false, false);
        }
        int count = (4 - ((lstHole.Count - 2) % 4));
        count = count == 4 ? 0 : count;
        for (int i = 0; i < count; i++)
        {
            GameTools.AddEmptyDragItem(tbl, 112f, 166f);
        }
        for (int i = 0; i < 4; i++)
        {
            GameTools.AddEmptyDragItem(tbl, 112f, 70f);
        }
        tbl.Reposition();
    }
    
    /// <summary>
    /// Places multi rows of three enlarged holes at x = -170, 0 and 170, each row 240 units below
    /// the previous one, and moves the table down 235 per extra row. With multi 2 the rows sit at y
    /// -420 and -660 and the table at -773.5. Needs at least 3 * multi holes.
    /// </summary>
    private void AddHoleElite3(List<DragonHoleVo>lstHole, int multi = 1)
    {
        if (dragNestItemLG == null)
        {
            return;
        }
        if (lstHole == null)
        {
            return;
        }
        int firstNum = 3 * multi;
        if (lstHole.Count < firstNum)
        {
            return;
        }

        GameObject listObj = GameTools.GetGameObject("DragNestLGItem_Pnl_List", dragNestItemLG);
        UITable tbl = GameTools.GetComponent<UITable>("DragNestLGItem_Tbl_NestSM", dragNestItemLG);

        GameObject obj3 = GameTools.AddListEmpty(listObj, 640, 640);
        obj3.transform.localPosition = new Vector3(0f, -585f, 0f);
		
		for (int i = 0; i < multi; i++)
		{
           for (int j = 0; j < 3; j++)
           {
               AddHole(lstHole[j + 3 * i], listObj, new Vector3(-170f + j * 170f, -420f - i*240f, 0f), true, true);
           }
		}
		
        tbl.transform.localPosition = new Vector3(-325f, -538.5f  - (multi -1)* 235, 0f);
        for (int i = firstNum; i < lstHole.Count; i++)
        {
            AddHole(lstHole[i], tbl.gameObject, new Vector3(0f, 0f, 0f), false, false);
        }
        int count = (4 - ((lstHole.Count - 3*multi) % 4));
        count = count == 4 ? 0 : count;
        for (int i = 0; i < count; i++)
        {
            GameTools.AddEmptyDragItem(tbl, 112f, 166f);
        }
        for (int i = 0; i < 4; i++)
        {
            GameTools.AddEmptyDragItem(tbl, 112f, 70f);
        }
        tbl.Reposition();
    }

    /// <summary>
    /// Styles one hole. Occupied holes show the occupant's image, their quality colour, a timer
    /// coloured by ownership and the occupant name, which is green when the hole is the player's
    /// own. Free holes show a fixed image, the hole's quality colour and the fixed name string.
    /// </summary>
    private void SetDragHoleItem(GameObject obj, DragonHoleVo hv, bool isLarge = false)
    {
        if (obj == null)
        {
            return;
        }
        UISprite bottomColor = GameTools.GetComponent<UISprite>("DragNestItem_bottomColorBg", obj);
        UISprite topColor = GameTools.GetComponent<UISprite>("DragNestItem_topColorBg", obj);
        UISprite icon = GameTools.GetComponent<UISprite>("DragNestItem_Sprt_Img", obj);
        UILabel lblTime = GameTools.GetComponent<UILabel>("DragNestItem_Lbl_Time", obj);
        UILabel lblName = GameTools.GetComponent<UILabel>("DragNestItem_Lbl_Name", obj);

        if (hv.IsOccupy())
        {
            bottomColor.color = GameTools.GetColor(hv.Quality);
            topColor.color = GameTools.GetColor(hv.Quality);
            GameTools.SetBattleFollSprite(icon, hv.ResID);

			
            if( hv.Occupant == string.Empty)
			{
				lblName.text = "矿脉守卫";
			}
			else
			{
			lblName.text = hv.Occupant;
			}

            if (hv.IsSelf)
            {
 				lblTime.text = GameTools.GetColorByQuality( 2 ) + hv.TimeCutDown.ToString();
                lblName.color = Color.green;
            }
            else
            {
                lblTime.text = GameTools.GetColorByQuality( 1 ) + hv.TimeCutDown.ToString();
                lblName.color = Color.white;
            }
		}
        else
        {

            GameTools.SetBattleFollSprite(icon, 73431);
            Debug.Log("hv.pinzhi  = " + hv.Quality);
            bottomColor.color = GameTools.GetColor(hv.Quality);
            topColor.color = GameTools.GetColor(hv.Quality);
            lblTime.text = GameTools.GetColorByQuality(1) + hv.TimeCutDown.ToString();
            lblName.text = "矿脉守卫";
            lblName.color = Color.white;
        }
		
        // Enlarged holes scale the object by 1.3 and the timer label to 17, so the timer's
        // on-screen size is 17 * 1.3 = 22.1, close to the 20 used on normal holes.
        if (isLarge)
		{
           lblTime.transform.localScale = new Vector3(17,17,17);
           lblTime.transform.localPosition = new Vector3(0f,-60f,-3f);
           lblName.transform.localPosition = new Vector3(0f, -90f, -3f);
           obj.transform.localScale = new Vector3(1.3f,1.3f, 1.3f);
		}
		else
		{
			lblTime.transform.localScale = new Vector3(20,20,20);
			lblTime.transform.localPosition = new Vector3(0f,-60f,-3f);
           	lblName.transform.localPosition = new Vector3(0f, -90f, -3f);
			obj.transform.localScale = new Vector3(1,1, 1);
		}
    }

    /// <summary>
    /// Sets the flag and re-runs ShowDragVein, so true re-shows an existing nest panel and false
    /// returns to the vein list.
    /// </summary>
    public void SetIsNestShow(bool b)
    {
        isNestShow = b;
        ShowDragVein();
    }

    public bool IsNestShow()
    {
        return isNestShow;
    }
	//===================================================
	//通用代码

	public void SetItemBtnActive(ItemType _itemType)
	{
        // Resets every selector to the normal look, then gives the selector for _itemType the
        // active image. Types without a selector, Fight and None, return right after the reset and
        // leave none highlighted.
        ClearAllItemBtnStatus();
		
        string btnName = null;
        
		UIImageButton temp;
        switch (_itemType)
        {
            case ItemType.Boss:
				
                btnName = "Training_BossSMItem_btn";
				temp = GameTools.GetGameObject(btnName, bossSMItem).GetComponent<UIImageButton>();
                break;
            case ItemType.Slave:

                btnName = "Training_SlaveSMItem_btn";
				temp = GameTools.GetGameObject(btnName, slaveSMItem).GetComponent<UIImageButton>();
                break;
            case ItemType.Sword:

                btnName = "Training_LunJianSMItem_btn";
				temp = GameTools.GetGameObject(btnName, lunJianSMItem).GetComponent<UIImageButton>();
                break;
            case ItemType.BreakArray:

                btnName = "Training_BreakArraySMItem_btn";
				temp = GameTools.GetGameObject(btnName, breakArraySMItem).GetComponent<UIImageButton>();
                break;
            case ItemType.Residue:

                btnName = "Training_ResidueSMItem_btn";
				temp = GameTools.GetGameObject(btnName, residueSMItem).GetComponent<UIImageButton>();
                break;
            case ItemType.DragVein:
                btnName = "Training_DragVeinSMItem_btn";
				temp = GameTools.GetGameObject(btnName, dragVeinItemSM).GetComponent<UIImageButton>();
                break;
            case ItemType.Suppress:
                btnName = "Training_Suppress_Btn";
				temp = GameTools.GetGameObject(btnName, suppressSMItem).GetComponent<UIImageButton>();
                break;
		default:
                return;
		}
		
		if(temp != null)
		{
			GameTools.SetImgBtn(temp, "BXJG_AtlasToggle","Qualitybox2","Qualitybox2","Qualitybox2","Qualitybox2",true);
			// The strip is re-centred only when the type differs from the last one centred, so
			// repeated highlights of the same selector do not move it.
			if(_oldItemType != _itemType)
			{
				_oldItemType = _itemType;
				uiTrainingSelect.centeredObject = temp.transform.parent.gameObject;
			}
		}
	}
	
	/// <summary>
	/// All seven selectors get the same image set; its third image, Qualitybox2, is the one
	/// SetItemBtnActive uses for the active selector.
	/// </summary>
	private void ClearAllItemBtnStatus()
	{
		UIImageButton temp0 = GameTools.GetGameObject("Training_BossSMItem_btn", bossSMItem).GetComponent<UIImageButton>();
		UIImageButton temp1 = GameTools.GetGameObject("Training_SlaveSMItem_btn", slaveSMItem).GetComponent<UIImageButton>();
		UIImageButton temp2 = GameTools.GetGameObject("Training_LunJianSMItem_btn", lunJianSMItem).GetComponent<UIImageButton>();
		UIImageButton temp3 = GameTools.GetGameObject("Training_BreakArraySMItem_btn", breakArraySMItem).GetComponent<UIImageButton>();
		UIImageButton temp4 = GameTools.GetGameObject("Training_ResidueSMItem_btn", residueSMItem).GetComponent<UIImageButton>();
		UIImageButton temp5 = GameTools.GetGameObject("Training_DragVeinSMItem_btn", dragVeinItemSM).GetComponent<UIImageButton>();
		UIImageButton temp6 = GameTools.GetGameObject("Training_Suppress_Btn", suppressSMItem).GetComponent<UIImageButton>();
		
		GameTools.SetImgBtn(temp0, "BXJG_AtlasToggle","Qualitybox16","Qualitybox16","Qualitybox2","Qualitybox16",true);
		GameTools.SetImgBtn(temp1, "BXJG_AtlasToggle","Qualitybox16","Qualitybox16","Qualitybox2","Qualitybox16",true);
		GameTools.SetImgBtn(temp2, "BXJG_AtlasToggle","Qualitybox16","Qualitybox16","Qualitybox2","Qualitybox16",true);
		GameTools.SetImgBtn(temp3, "BXJG_AtlasToggle","Qualitybox16","Qualitybox16","Qualitybox2","Qualitybox16",true);
		GameTools.SetImgBtn(temp4, "BXJG_AtlasToggle","Qualitybox16","Qualitybox16","Qualitybox2","Qualitybox16",true);
		GameTools.SetImgBtn(temp5, "BXJG_AtlasToggle","Qualitybox16","Qualitybox16","Qualitybox2","Qualitybox16",true);
		GameTools.SetImgBtn(temp6, "BXJG_AtlasToggle","Qualitybox16","Qualitybox16","Qualitybox2","Qualitybox16",true);
	}

    /// <summary>
    /// Deactivates every child of the lower grid. curPanel is not changed, so a following
    /// AnimationControl for the same type still returns early.
    /// </summary>
    public void HideAllPanel()
    {
		if(trainingLGGrid != null)
		{
			for(int i = 0; i < trainingLGGrid.transform.childCount; i ++)
			{
				GameObject temp = trainingLGGrid.transform.GetChild(i).gameObject;
				temp.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Routes an outside request to the matching panel through the Dialog wrappers and
	/// ShowDragVein. Boss only sets jumpBossInterface and shows nothing here.
	/// </summary>
	public void ShowTrainingWnd(ItemType optType)
	{
		switch(optType)
		{
			case ItemType.Boss:
			
				jumpBossInterface = true;
				break;
			case ItemType.BreakArray:
				trainingWnd.ShowBreakArrayDialog();
				break;
			case ItemType.DragVein:
				trainingWnd.ShowDragVein();
				break;
			case ItemType.Residue:
				trainingWnd.ShowResidueDialog();
				break;
			case ItemType.Sword:
				trainingWnd.ShowLunJianDialog();
				break;
			case ItemType.Slave:
				trainingWnd.ShowSlaveDialog();
				break;
			case ItemType.Suppress:
				trainingWnd.ShowSuppressPanel();
				break;
			default:
				break;
		}
	}

    public void ShowSlaveDialog()
    {
		List < PlayerInfo > slaveList = Manager < SlaveMgr > .GetIns().GetSlavelist();
		if (slaveList.Count >= 0)
		{
			this.ShowSlavePanel();
		}
    }
	
	
    /// <summary>
    /// Opens the LunJian panel only when the manager lists at least one player.
    /// </summary>
    public void ShowLunJianDialog()
    {
        List<PlayerInfo> plList = Manager<SwordfightMgr>.GetIns().GetList();
		if(plList.Count > 0 )
		{
			this.ShowLunJianPanel();
		}
    }
	
	/// <summary>
	/// Opens the Residue panel only when there is at least one chip, so the empty-list branch of
	/// ShowResiduePanel is not reached through this path.
	/// </summary>
	public void ShowResidueDialog()
    {
        List<SkillChipVo> clList = Manager<SkillChipMgr>.GetIns().GetList();
		if ( clList.Count>0)
		{
			ShowResiduePanel();
		}
    }

    /// <summary>
    /// Requires a line-up list from DestroysMgr; its contents are not checked here.
    /// </summary>
    public void ShowBreakArrayDialog()
    {
		if (Manager<DestroysMgr>.GetIns().lineUplist != null)
		{
			this.ShowBreakArray();
		}
    }

	public ItemType GetCurType()
	{
		return curPanel;
	}
	
	#region zheng fa
	
    /// <summary>
    /// Uses Unity's implicit bool on SuppressGameObject, so a destroyed object counts as absent.
    /// </summary>
    public void SetSuppressObjectShowAndHide(bool bshow)
    {
        if (SuppressGameObject)
        {
            SuppressGameObject.SetActive(bshow);
        }
    }
 
    /// <summary>
    /// Builds the Suppress panel once: binds UIStretch cameras under each top-level child, caches
    /// scene, timer and list widgets, and hides both scenes. Every call then re-binds the fore
    /// scene's stretch cameras, shows the fore scene, hides the back scene and animates the panel
    /// in.
    /// </summary>
    public void ShowSuppressPanel()
    {
        if (defendCountryItemLg == null)
        {
            defendCountryItemLg = NGUITools.AddChild(trainingLGGrid.gameObject, PrefabMgr.Instance().GetPrefab("Suppress"));
            defendCountryItemLg.layer = 18;
            SuppressGameObject = GameTools.GetGameObject("SuppressRole_3D", defendCountryItemLg);
            for (int i = 0; i < defendCountryItemLg.transform.childCount; i++)
            {
                SetUIStretchCamera(defendCountryItemLg.transform.GetChild(i).gameObject);
            }
            supressTipsPanel = GameTools.GetGameObject("SuppressLGItem_Obj_TipsPanel", defendCountryItemLg);
            supressTipsPanel.SetActive(false);

            defendCountryTitle = GameTools.GetComponent<UILabel>("titleSprite_DefendCountry", defendCountryItemLg);
            backScene = GameTools.GetGameObject("BackScene_DefendCountry", defendCountryItemLg);
            backScene.SetActive(false);
            foreScene = GameTools.GetGameObject("ForeScene_DefendCountry", defendCountryItemLg);
            foreScene.SetActive(false);

            coolTime = GameTools.GetComponent<UILabel>("coolingTime", defendCountryItemLg);
            coolTimeObj = GameTools.GetGameObject("CoolTime", defendCountryItemLg);

            counDownTimeLbl = GameTools.GetComponent<UILabel>("countingDownTime", defendCountryItemLg);
            countingDownLabel = GameTools.GetComponent<UILabel>("countingDownLabel", defendCountryItemLg);

            counDownTimeObj = GameTools.GetGameObject("CountDownTime", defendCountryItemLg);

            challengeTimesObj = GameTools.GetGameObject("RemainChallengeTimes", defendCountryItemLg);

            draggablePanel = GameTools.GetComponent<UIDraggablePanel>("DraggablePanel_Suppress", defendCountryItemLg);

            // The level check happens only during the first build. A player below 20 at that
            // moment gets the tips panel and no button bindings, and the bindings are not added on
            // later calls.
            if (PlayerInfo.GetIns().lv < 20)
            {
                supressTipsPanel.SetActive(true);

                UIStretch temp5 = defendCountryItemLg.transform.FindChild("SuppressLGItem_Obj_TipsPanel").
                    gameObject.GetComponent<UIStretch>();
                temp5.uiCamera = NGUITools.FindCameraForLayer(10);
            }
            else
            {
                GameTools.EventClick("HelpBtn_DefendCountry", defendCountryItemLg, wndObject, "OnDefendCountryHelpBtnClick");
                GameTools.EventClick("1_BattleVSBtn_SL", defendCountryItemLg, wndObject, "OnDefendCountryChallenClick");
                GameTools.EventClick("2_BattleVSBtn_WD", defendCountryItemLg, wndObject, "OnDefendCountryChallenClick");
                GameTools.EventClick("3_BattleVSBtn_EM", defendCountryItemLg, wndObject, "OnDefendCountryChallenClick");
                GameTools.EventClick("4_BattleVSBtn_HS", defendCountryItemLg, wndObject, "OnDefendCountryChallenClick");
                GameTools.EventClick("CloseRewardBtn_DefendCountry", defendCountryItemLg, wndObject, "OnDefendCountryRewardBackClick");
                GameTools.EventClick("ShareBtn_DefendCountry", defendCountryItemLg, wndObject, "OnDefendCountryRewardShareClick");
                GameTools.EventClick("BackBtn_DefendCountry", defendCountryItemLg, wndObject, "OnDefendCountryBackClick");
                GameTools.EventClick("FightBtn_DefendCountry", defendCountryItemLg, wndObject, "OnDefendCountryFightClick");
            }
        }
        // Re-bound on every call because SetUIStretchCamera skips children that were inactive
        // during the first build.
        SetUIStretchCamera2(foreScene);
        foreScene.SetActive(true);
        backScene.SetActive(false);
			
		AnimationControl(ItemType.Suppress);
    }

    /// <summary>
    /// GetComponentsInChildren without true skips inactive objects, so stretches under hidden
    /// children keep their old camera.
    /// </summary>
    public void SetUIStretchCamera(GameObject obj)
    {
        Camera cam = NGUITools.FindCameraForLayer(10);
        UIStretch[] stretches = obj.GetComponentsInChildren<UIStretch>();
        for (int i = 0; i < stretches.Length; i++)
        {
            stretches[i].uiCamera = cam;
        }
    }

    /// <summary>
    /// Checks only the direct children of obj, but unlike SetUIStretchCamera it reaches inactive
    /// ones too.
    /// </summary>
    public void SetUIStretchCamera2(GameObject obj)
    {
        Camera cam = NGUITools.FindCameraForLayer(10);

        for (int i = 0; i < obj.transform.childCount; i++)
        {
            UIStretch sTemp = obj.transform.GetChild(i).GetComponent<UIStretch>();

            if (sTemp != null)
            {
                sTemp.uiCamera = cam;
            }
        }
    }

    /// <summary>
    /// Hides both scenes and fills last week's rank, total damage and three rewards, stopping at
    /// the first missing widget. It reads rewards[0] to rewards[2], so the reward list must hold
    /// three entries.
    /// </summary>
    public void ShowSuppressRewardInfo()
    {
        foreScene.SetActive(false);
        backScene.SetActive(false);
        UILabel rankNum = GameTools.GetComponent<UILabel>("rankNum", defendCountryItemLg);
		if(rankNum == null)
		{
			return;
		}
        rankNum.text = Manager<SuppressMgr>.GetIns().lastWeekRank.ToString();
        UILabel totalDamageValue = GameTools.GetComponent<UILabel>("totalDamageValue", defendCountryItemLg);
		if(totalDamageValue == null)
		{
			return;
		}
        totalDamageValue.text = Manager<SuppressMgr>.GetIns().totalHurtValue.ToString();

        List<RewardVO> rewards = Manager<SuppressMgr>.GetIns().GetRewardVOList();
        for (int i = 0; i < 3; i++)
        {
            IDictionary tempIdic = BaseData.GetInst().GetPropData(rewards[i].id);
            int pingzhi = int.Parse(tempIdic["quality"].ToString());
		
            UISprite rewardImg = GameTools.GetComponent<UISprite>("rewardImg_level" + (i + 1) + "_DF", defendCountryItemLg);
			if(rewardImg == null)
			{
				return;
			}
			UISprite rewardFrame = GameTools.GetComponent<UISprite>("rewardFrame_level" + (i + 1) + "_DF", defendCountryItemLg);
			if(rewardFrame == null)
			{
				return;
			}
			GameTools.SetQualitySprite(rewardFrame, pingzhi, 1f);
			
			GameTools.SetIconSprite(rewardImg, rewards[i].id, 1f);
            UILabel rewardNum = GameTools.GetComponent<UILabel>("rewardNum" + (i + 1) + "_DF", defendCountryItemLg);
            rewardNum.text = rewards[i].num.ToString();
        }
    }

    /// <summary>
    /// Shows the back scene at x = 0; an index below 0 stops there. Index 1 to 4 sets the title,
    /// and any other index leaves it empty. It then fills best damage, remaining uses as
    /// usable/total, and the damage ranking, rebuilt after ClearRankItem.
    /// </summary>
    public void ShowSuppressBattlePanel(int index)
    {
        backScene.SetActive(true);
        backScene.transform.localPosition = new Vector3(0f, 0f, backScene.transform.localPosition.z);
        SetUIStretchCamera(backScene);
        if (index < 0)
        {
            return;
        }
        defendCountryTitle.text = getDefendCountryTitle(index);

        UILabel highestDamageValue = GameTools.GetComponent<UILabel>("highestDamageValue", defendCountryItemLg);
        if (highestDamageValue == null)
        {
            return;
        }
        highestDamageValue.text = Manager<SuppressMgr>.GetIns().totalHurtValue.ToString();

        UILabel remainChallengeTimes = GameTools.GetComponent<UILabel>("remainTimesLabel", defendCountryItemLg);
        if (remainChallengeTimes == null)
        {
            return;
        }
        remainChallengeTimes.text = Manager<SuppressMgr>.GetIns().usableTimes.ToString() 
            + "/" + Manager<SuppressMgr>.GetIns().totalTimes.ToString();
        int tempTime = Manager<SuppressMgr>.GetIns().usableTimes;

        GameObject listObj = GameTools.GetGameObject("DamageList", defendCountryItemLg);
        List<SuppressRankVO> rankVOs = Manager<SuppressMgr>.GetIns().GetRankVOList();
		ClearRankItem();
        for (int i = 0; i < rankVOs.Count; i++)
        {
            GameObject itemObj = NGUITools.AddChild(listObj, PrefabMgr.Instance().GetPrefab("RankItem"));
			rankItemList.Add(itemObj);
            GameTools.EventClick(null, itemObj, wndObject, "OnRankItemClick");
            UILabel content = GameTools.GetComponent<UILabel>("content_RankItem", itemObj);
            itemObj.name = rankVOs[i].rank + "." + rankVOs[i].name;
            // Row text wraps the entry in its colour tag: rank 3, name A, damage 500 and colour
            // ff0000 read [ff0000]3.A(500)[-].
            content.text = "[" + rankVOs[i].color + "]" + rankVOs[i].rank + "." + rankVOs[i].name + "";
            String power = rankVOs[i].damageValue.ToString();
            content.text += "(" + power + ")[-]";
            NGUITools.AddWidgetCollider(itemObj);

        }

        // With no ranking entries, 50 numbered placeholder rows are drawn instead.
        if (rankVOs.Count == 0)
        {
            for (int i = 0; i < 50; i++)
            {
                GameObject itemObj = NGUITools.AddChild(listObj, PrefabMgr.Instance().GetPrefab("RankItem"));
                rankItemList.Add(itemObj);
                UILabel content = GameTools.GetComponent<UILabel>("content_RankItem", itemObj);
                content.text = (i + 1) + ".";
                NGUITools.AddWidgetCollider(itemObj);
            }
        }

        listObj.GetComponent<UITable>().Reposition();
        // Dragging is off only for 1 to 8 real entries; an empty ranking keeps it on because of
        // the 50 placeholders.
        if (rankVOs.Count < 9 && rankVOs.Count != 0)
        {
            draggablePanel.enabled = false;
        }
        else
        {
            draggablePanel.enabled = true;
        }
        GameObject fightBtnObj = GameTools.GetGameObject("FightBtn_DefendCountry", defendCountryItemLg);
        UISprite fangxing = fightBtnObj.transform.GetChild(0).GetComponent<UISprite>();
        UIImageButton btn = fightBtnObj.GetComponent<UIImageButton>();
		btn.normalSprite = "Boss_chai_tu_03";
		btn.hoverSprite = "Boss_chai_tu_03";
		btn.pressedSprite = "Boss_chai_tu_03";
		GameTools.SetImage(fangxing, "BXJG_AtlasBoss", "Boss_chai_tu_03", 1f);
        // The fight button starts with Boss_chai_tu_03 and switches to Boss_chai_tu_82 when no
        // uses remain or the countdown is not over; either condition alone is enough.
        if (tempTime == 0)
        {
            btn.normalSprite = "Boss_chai_tu_82";
            btn.hoverSprite = "Boss_chai_tu_82";
            btn.pressedSprite = "Boss_chai_tu_82";
			GameTools.SetImage(fangxing, "BXJG_AtlasShop", "Boss_chai_tu_82", 1f);
        }
        if (!isCountDownTimeOver)
        {
            btn.normalSprite = "Boss_chai_tu_82";
            btn.hoverSprite = "Boss_chai_tu_82";
            btn.pressedSprite = "Boss_chai_tu_82";
			GameTools.SetImage(fangxing, "BXJG_AtlasShop", "Boss_chai_tu_82", 1f);
        }

        // The fore scene slides out to the left while the back scene comes in from the right over
        // 0.5 s. SuppressHide is called on the window when the slide-out ends.
        if (isAni)
        {
            iTween.MoveTo(foreScene, iTween.Hash("x", -(Screen.width * 1f/Screen.height * 1f) * 2f,
            "time", 0.5f, "easetype", "linear", "oncomplete", "SuppressHide", "oncompletetarget", GetWndGameObject()));

            iTween.MoveFrom(backScene, iTween.Hash("x", Screen.width * 1f/Screen.height * 1f * 2f,
            "time", 0.5f, "easetype", "linear"));
        }
    }

    /// <summary>
    /// Titles exist for indices 1 to 4; any other index gives an empty title.
    /// </summary>
    private string getDefendCountryTitle(int index)
    {
        switch (index)
        {
            case 1:
                return "灭世震天";
            case 2:
                return "杀戮力神";
            case 3:
                return "狡诈蜘蛛";
            case 4:
                return "阴险声波";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Hides the fore scene and puts it back at x = 0, undoing the slide-out offset so the next
    /// ShowSuppressPanel shows it in place.
    /// </summary>
    public void HideSuppress()
    {
        foreScene.SetActive(false);
        foreScene.transform.localPosition = new Vector3(0f, 0f,
            foreScene.transform.localPosition.z);
    }
	
	/// <summary>
	/// Destroys every row ShowSuppressBattlePanel recorded, placeholders included, and empties the
	/// record.
	/// </summary>
	public void ClearRankItem()
	{
		for(int i = 0; i < rankItemList.Count; i++)
		{
			UnityEngine.Object.Destroy(rankItemList[i]);
		}
		rankItemList.Clear();
	}
	/// <summary>
	/// Resets the ranking list's clip; draggablePanel is cached by ShowSuppressPanel, so that must
	/// have run first.
	/// </summary>
	public void SetRankListPanel()
	{
		GameTools.ResetPanelClip_Origin(draggablePanel.GetComponent<UIPanel>(), true);
		
	}	

    #endregion
	//整体动画
	public void AnimationControl (ItemType _itemType)
	{
		// Does nothing when _itemType is already curPanel, or while WndMgr's showing flag is
		// already set; in the second case curPanel is untouched, so a later call can retry.
		// Otherwise it sets that flag, records the new panel, highlights its selector and slides
		// the panels. The old panel moves to x = -2 * aspect and the new one is activated and
		// brought in from x = +2 * aspect over 0.5 s; at 1136 x 640 that travel is 2 * 1.775 =
		// 3.55 units. HideGameObject is called on the window when the new panel arrives.
		if(curPanel == _itemType)
		{
			return;
		}
		if (!WndMgr.Instance().GetShowing())
		{
			WndMgr.Instance().SetShowing(true);
		
			GameObject oldObj = GetNowShowGameObj(curPanel);
		
			curPanel = _itemType;
			SetItemBtnActive(curPanel);
		
			GameObject showObj = GetNowShowGameObj(curPanel);

			if (oldObj != null)
			{
				iTween.MoveTo (oldObj, iTween.Hash (
					"x", -(Screen.width * 1f / Screen.height * 1f) * 2f,
					"time", 0.5f,
					"easetype", "linear"));
			}

			if (showObj != null)
			{
				showObj.SetActive(true);
				iTween.MoveFrom (showObj, iTween.Hash (
					"x", Screen.width * 1f / Screen.height * 1f * 2f,
					"time", 0.5f,
					"easetype", "linear",
					"oncomplete", "HideGameObject",
					"oncompletetarget", GetWndGameObject ()));
			}
		}
	}
	
	/// <summary>
	/// Maps a type to its panel object. Returns null for types without a panel or whose panel is
	/// not built yet. DragVein resolves to the nest view while isNestShow is true.
	/// </summary>
	private GameObject GetNowShowGameObj(ItemType _itemType)
    {
        switch (_itemType)
        {
            case ItemType.Boss:
                return trainingBossLg;
            case ItemType.BreakArray:
                return trainingBreakArrayLG;
            case ItemType.DragVein:
			
				if(isNestShow)
				{
                    return dragNestItemLG; 
				}
				else
				{
                    return dragVeinItemLG;
				}
            case ItemType.Sword:
                return trainingLunJianLg;
            case ItemType.Residue:
                return trainingResidueLg;
            case ItemType.Suppress:
                return defendCountryItemLg;
            case ItemType.Slave:
                return trainingSlaveLg;
            default:
                return null;
        }
    }

	/// <summary>
	/// Returns the panel object for curPanel, through the same mapping AnimationControl uses.
	/// </summary>
	public GameObject GetNoActiveGameObj()
	{
		return GetNowShowGameObj(curPanel);
	}

	public UIGrid GetLGGrid()
	{
		return trainingLGGrid;
	}
	
	/// <summary>
	/// These two toggle the selector strip container found in Show, so Show must have run first.
	/// </summary>
	public void HideFollImgTop()
	{
		NGUITools.SetActive(trainingSMPanel, false);
	}
	
	public void ShowFollImgTop()
	{
		NGUITools.SetActive(trainingSMPanel,true);
	}
}
