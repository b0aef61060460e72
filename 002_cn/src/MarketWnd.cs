/*
 * Runs an NGUI shop window with three tabs: recruiting, props and gift bags. InitEvent finds each
 * widget by name under wndObject and binds clicks by handler name. ShowOpt and the Show*Panel
 * methods switch tabs through SetPanelActive, which also records currType. Prop and gift rows are
 * built from MallMgr's mall list, filtered by type 1 or 2, once per Clear*List call, and each row
 * carries its PackageVo in a UIData component that lookups and removals match with Equals. Recruit
 * slots are refreshed from MallMgr's first-time flags and by label setters indexed by recruitTable
 * child order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class MarketWnd: BaseWnd
{
	/// <summary>
	/// 招募十次限制
	/// </summary>
	private const int TENMAX = 2;

	/// <summary>
	/// 招募一百次限制
	/// </summary>
	private const int HUNDREDMAX = 1;

	/// <summary>
	/// 招募一千次限制
	/// </summary>
	private const int THOUSANDMAX = 1;

	/// <summary>
	/// Tab identifiers. None is the starting value of currType and matches no panel, so the first
	/// ShowOpt call with a real tab always goes through.
	/// </summary>
	public enum OptType
	{
		Recruit = 0,
		Prop,
		Gift,
		None,
	}
	
	public bool jumpPropInterface;
	/// <summary>
	/// Tab last passed to SetPanelActive. ShowOpt compares against it to skip reselecting the open
	/// tab.
	/// </summary>
	public OptType currType = OptType.None;
	
    private GameObject recruitPanel;
    private GameObject recruitPanelItem;
	
	private GameObject propsPanel;
	
	public GameObject giftBagPanel;
	
	public UIPanel pnlRecruit;
	public UIPanel pnlProps;
	public UIPanel pnlGiftBag;
	
	private GameObject propsActive;
    private GameObject PropsNormal;
	
	private GameObject recruitActive;
	private GameObject recruitNormal;
	
	private GameObject giftActive;
	private GameObject giftNormal;
	
	/// <summary>
	/// Filled in InitEvent. Slot i holds widget number i+1, tagged with UIData i.
	/// </summary>
	private GameObject[] recruiItems = new GameObject[3];
    private GameObject[] tenRecruitItems = new GameObject[3];

    public GameObject firstShiRecruit;
    public GameObject firstBaiRecruit;
    public GameObject firstWanRecruit;

	public UITable propsTable;
	public UITable giftTable;
	
	private UITable recruitTable;
	
	private UIDraggablePanel propsList;
	private UIDraggablePanel giftList;
	private UIDraggablePanel rechargeList;
	
	private UILabel daoJUNum;

	public bool isFirstShi = false;

	private ArrayList packList;

	private UILabel titleLabel;
	
	private UIInput input;
	
	private UILabel priceLabel;
	
	private GameObject addBtn;
	
	private GameObject reduceBtn;
	
	private GameObject market_panel;
	
	private UISprite daoJuImg;
	private UISprite daoFrame;
	private UIImageButton daoHighFrame;
	private UILabel nameLabel;
	private UILabel inforLabel;
	
	private GameObject giftItem;
	private UISprite liBaoFrame;
	private UISprite liBaoImg;
	private UILabel nameLabel2;
	private UILabel inforLabel2;
	private UILabel priceLabel2;
	private UILabel bargainPriceLabel2;

    public UIImageButton btnRecruitItme1;
    public UIImageButton btnRecruitItme2;
    public UIImageButton btnRecruitItme3;

	private UILabel liBaoTips;
	private UILabel daoJuTips;
	
	/// <summary>
	/// Per-slot values read and written through GetTimeStamp and SetTimeStamp. Init allocates three
	/// entries while InitEvent runs.
	/// </summary>
	public double[] timeStamp;
	public DateTime shitime;
	/// <summary>
	/// True once the props table has been built. ShowPropsPanel returns early while it is set, and
	/// ClearPropsList resets it so the next show rebuilds the rows.
	/// </summary>
	public bool isPropsUpdate;
    public bool isGiftUpdate;

    public GameObject shiPlayGold;
    public GameObject baiPlayGold;
    public GameObject wanPlayGold;

    public UILabel recruitLabel;

    public GameObject spriteWan;
    public GameObject spriteBai;
    public GameObject spriteShi;

    public OptType marketOptType;
	
	/// <summary>
	/// Must run before the other methods: it creates dicPropIdName and, through Init, timeStamp,
	/// and later calls use both without null checks.
	/// </summary>
	public override void InitEvent()
	{
		recruitPanel = GameTools.GetGameObject("Market_Obj_recruitPanel", wndObject);
        recruitTable = GameTools.GetComponent<UITable>("Market_Tbl_RecruitTable", wndObject);

        // The numbered recruit widgets map to tiers in reverse: item 1 is the Wan slot and item 3
        // the Shi slot. isFirstRecruit reads MallMgr's arrays at index 2 for Wan and index 0 for
        // Shi.
        wanPlayGold=GameTools.GetGameObject("Market_obj_RecruitItme1Play", wndObject);
        baiPlayGold = GameTools.GetGameObject("Market_obj_RecruitItme2Play", wndObject);
        shiPlayGold = GameTools.GetGameObject("Market_obj_RecruitItme3Play", wndObject);

		propsPanel = GameTools.GetGameObject("Market_Obj_DaoJuPanel", wndObject);
		giftBagPanel = GameTools.GetGameObject("Market_Obj_LiBaoPanel", wndObject);
		
		pnlRecruit = GameTools.GetComponent<UIPanel>("Market_Pnl_RecruitContent", wndObject);
		pnlProps = GameTools.GetComponent<UIPanel>("Market_Pnl_DaoJiContent", wndObject);
		pnlGiftBag = GameTools.GetComponent<UIPanel>("Market_Obj_LiBaoPanel2", wndObject);
		
		propsActive = GameTools.GetGameObject("Market_Btn_DaoJuActive", wndObject);
        PropsNormal = GameTools.GetGameObject("Market_Btn_DaoJuNomal", wndObject);
		recruitActive = GameTools.GetGameObject("Market_Btn_ShuoTuDiActive", wndObject);
		recruitNormal = GameTools.GetGameObject("Market_Btn_ShuoTuDiNomal", wndObject);
		giftActive = GameTools.GetGameObject("Market_Btn_LiBaoActive", wndObject);
		giftNormal = GameTools.GetGameObject("Market_Btn_LiBaoNomal", wndObject);

        recruitLabel = GameTools.GetComponent<UILabel>("Market_lbl_RecruitLabel", wndObject);
        AgainRecruitTimes = GameTools.GetComponent<UILabel>("Market_lbl_AgainRecruitTimes", wndObject);


        firstShiRecruit = GameTools.GetGameObject("Market_Item_RecruitItme3_FirstRecruitIcon", wndObject);
        firstBaiRecruit = GameTools.GetGameObject("Market_Item_RecruitItme2_FirstRecruitIcon", wndObject);
        firstWanRecruit = GameTools.GetGameObject("Market_Item_RecruitItme1_FirstRecruitIcon", wndObject);
      

        btnRecruitItme1 = GameTools.GetComponent<UIImageButton>("Market_Btn_RecruitItme1", wndObject);
        btnRecruitItme2 = GameTools.GetComponent<UIImageButton>("Market_Btn_RecruitItme2", wndObject);
        btnRecruitItme3 = GameTools.GetComponent<UIImageButton>("Market_Btn_RecruitItme3", wndObject);

        spriteWan = GameTools.GetGameObject("Market_sprite_Wan", wndObject);
        spriteBai = GameTools.GetGameObject("Market_sprite_Bai", wndObject);
        spriteShi = GameTools.GetGameObject("Market_sprite_Shi", wndObject);

        market_panel = GameTools.GetGameObject("market_panel", wndObject);
		
		// Only the Normal tab buttons take clicks. SetBtnActive hides the Normal button of the
		// selected tab and shows its Active twin instead.
		GameTools.EventClick("Market_Btn_ShuoTuDiNomal", wndObject, "OnRecruitOptBtnClick");
		GameTools.EventClick("Market_Btn_DaoJuNomal", wndObject, "OnPropsOptBtnClick");
		GameTools.EventClick("Market_Btn_LiBaoNomal", wndObject, "OnGiftBagOptBtnClick");
		GameTools.EventClick("Market_Btn_ChongZhi", wndObject, "OnRechargeOptBtnClick");
      
		
		propsTable = GameTools.GetComponent<UITable>("Market_Tbl_DaoJuTable", wndObject);
		giftTable = GameTools.GetComponent<UITable>("Market_Tbl_LiBaoTable", wndObject);
		
		liBaoTips = GameTools.GetComponent<UILabel>("Market_Label_LiBaoTips", wndObject);
		daoJuTips = GameTools.GetComponent<UILabel>("Market_Label_DaoJuTips", wndObject);
		
		dicPropIdName=new Dictionary<int,GameObject>();
		Init();

		// Stores the zero-based slot (0, 1 or 2) in UIData on each recruit item and ten-recruit
		// button. The click handlers are bound by name on the matching Market_Btn_RecruitItme and
		// Market_Btn_TenRecruitItme objects.
		for (int i = 0; i < 3; i++)
		{
			recruiItems[i] = GameTools.GetGameObject("Market_Item_RecruitItme" + (i + 1), wndObject);
			recruiItems[i].AddComponent<UIData>().Data = i;
            tenRecruitItems[i] = GameTools.GetGameObject("Market_Btn_TenRecruitItme" + (i + 1), wndObject);
            tenRecruitItems[i].AddComponent<UIData>().Data = i;
			GameTools.EventClick("Market_Btn_RecruitItme" + (i + 1), wndObject, "OnRecruitBtnClick");
            GameTools.EventClick("Market_Btn_TenRecruitItme" + (i + 1), wndObject, "OnTenRecruitBtnClick");
		}
	}
	
	public override	void Show()
	{
		base.Show();

        // market_panel is set inactive on every Show.
        market_panel.SetActive(false);
	
	}

    public override void ShowCompleted()
    {
        base.ShowCompleted();

        GameTools.GetPlayerInfoNotGongGao();
    }
	
	public override void Close()
	{
        // Resets the package index that ShowPropsPanel reads to place the props table, and empties
        // MallMgr's mall list, before the closing animation starts.
        PackageEvent.packageIndx = 0;

        Manager<MallMgr>.GetIns().GetMalllist().Clear();

		// Slides market_panel to y -2.5 over 0.5 seconds with a cubic ease-in, while delayClose
		// handles the window itself.
		iTween.MoveTo(market_panel, iTween.Hash(
		                                        "y",-2.5f,
		                                        "time", 0.5f,
		                                        "easetype" , "easeInCubic"));
		base.delayClose();

        Music.getInit().PlaySound("FaerieHide");
	}
	
	private void Init()
	{
		timeStamp =new double[3];
	}
    //第一次招募的物品，可以免费的图片
    public void isFirstRecruit()
    {
        // For each tier, the free-first icon is hidden and the normal sprite is shown when
        // isFirstTime is 1, or when it is 0 and timeTemp is also 0. Any other combination shows
        // the icon, for example isFirstTime 0 with timeTemp 120. Index 2 drives the Wan slot, 1
        // the Bai slot and 0 the Shi slot.
        if (Manager<MallMgr>.GetIns().isFirstTime[2] == 1)
        {
            NGUITools.SetActive(firstWanRecruit, false);
            NGUITools.SetActive(spriteWan.gameObject, true);
        }
        else if (Manager<MallMgr>.GetIns().isFirstTime[2] == 0 && Manager<MallMgr>.GetIns().timeTemp[2] == 0)
        {
            NGUITools.SetActive(firstWanRecruit, false);
            NGUITools.SetActive(spriteWan.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(firstWanRecruit, true);
            NGUITools.SetActive(spriteWan.gameObject, false);
        }

        if (Manager<MallMgr>.GetIns().isFirstTime[1] == 1)
        {
            NGUITools.SetActive(firstBaiRecruit, false);
            NGUITools.SetActive(spriteBai.gameObject, true);
        }
        else if (Manager<MallMgr>.GetIns().isFirstTime[1] == 0 && Manager<MallMgr>.GetIns().timeTemp[1] == 0)
        {
            NGUITools.SetActive(firstBaiRecruit, false);
            NGUITools.SetActive(spriteBai.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(firstBaiRecruit, true);
            NGUITools.SetActive(spriteBai.gameObject, false);
        }

        if (Manager<MallMgr>.GetIns().isFirstTime[0] == 1)
        {
            NGUITools.SetActive(firstShiRecruit, false);
            NGUITools.SetActive(spriteShi.gameObject, true);
        }
        else if(Manager<MallMgr>.GetIns().isFirstTime[0] == 0 && Manager<MallMgr>.GetIns().timeTemp[0] == 0)
        {
            NGUITools.SetActive(firstShiRecruit, false);
            NGUITools.SetActive(spriteShi.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(firstShiRecruit, true);
            NGUITools.SetActive(spriteShi.gameObject, false);
        }

    }
	public void UpdatePropsList()
	{
		// ClearPropsList resets isPropsUpdate first. Without that, ShowPropsPanel would return
		// early and the emptied table would stay empty.
		ClearPropsList();
		ShowPropsPanel();
	}
	public void UpdatePropCount()
	{
        // Refreshes counts and labels on rows that already exist. Only the first row per resId is
        // in dicPropIdName.
        foreach (int resId in dicPropIdName.Keys)
        {
            GameObject obj = dicPropIdName[resId];
            SetPropsInformation(obj);
        }
	}
	
	public void UpdateGiftList()
	{
		ClearGiftList();
		ShowGiftBagPanel();
	}
	public void UpdateRechargeList()
	{
		ClearReChargeList();
	}
	
	public void SetBtnActive(OptType type)
	{
		// Each tab has a Normal/Active pair, and exactly one of each pair is shown. With None, all
		// three Normal buttons show.
		NGUITools.SetActive(recruitNormal, type == OptType.Recruit  ? false : true);
		NGUITools.SetActive(recruitActive, type == OptType.Recruit  ? true: false);
		NGUITools.SetActive(PropsNormal, type == OptType.Prop  ? false : true);
		NGUITools.SetActive(propsActive, type == OptType.Prop  ? true : false);
		NGUITools.SetActive(giftNormal, type == OptType.Gift  ? false : true);
		NGUITools.SetActive(giftActive, type == OptType.Gift  ? true : false);
	}
	
	public void SetPanelActive(OptType type)
	{
		// Only the panel matching type is shown. None hides all three and sets currType to None.
		NGUITools.SetActive(recruitPanel, type == OptType.Recruit ? true : false);
		NGUITools.SetActive(propsPanel, type == OptType.Prop ? true : false);
		NGUITools.SetActive(giftBagPanel, type == OptType.Gift ? true: false);
		
        currType = type;

	}

	public void ShowOpt(OptType type)
	{
		// Reselecting the current tab does nothing. ShowOpt only changes panels; the tab buttons
		// change through SetBtnActive.
		if (currType == type)
		{
			return;
		}
		
		switch (type)
		{
            
		case OptType.Recruit:

            ShowRecruitPanel();

			break;
			
		case OptType.Prop:
            
			ShowPropsPanel();
			
			
			break;
			
		case OptType.Gift:
			
            ShowGiftBagPanel();
			break;
			
		// None leaves the panels and currType as they are.
		default:
			break;
		}
	}

    public void ShowRecruitPanel()
    {
       

        SetPanelActive(OptType.Recruit);//界面状态现在是选中的
    }


    public void UpdatePropPanel(int resId)
    {
        // resId must have a row in dicPropIdName. Otherwise the dictionary indexer throws
        // KeyNotFoundException, for example when the props tab has not been built yet.
        GameObject obj = dicPropIdName[resId];
        SetPropsInformation(obj); //设置道具信息
    }
    
    public void ShowPropsPanel()
    {
        // The panel is switched before the guard, so selecting the tab still shows it when the
        // rows already exist.
        SetPanelActive(OptType.Prop);//道具按键现在选中的

        if (isPropsUpdate)
        {
            return;
        }
        
        isPropsUpdate = true;

        // Index values 1, 2 and 3 all put the table at the same place. Any other value, including
        // the 0 that Close sets, leaves its position unchanged.
        if(PackageEvent.packageIndx == 1)
        {
            propsTable.transform.localPosition = new Vector3(-295, 206, -1);
        }
        else if(PackageEvent.packageIndx == 2)
        {
            propsTable.transform.localPosition = new Vector3(-295, 206, -1);
        }
        else if(PackageEvent.packageIndx == 3)
        {
            propsTable.transform.localPosition = new Vector3(-295, 206, -1);
        }

        List<PackageVo> lv = Manager<MallMgr>.GetIns().GetMalllist();
        packList = new ArrayList();

        for (int i = 0; i < lv.Count; i++)
        {
            
            // Type 1 entries are props. Other types, such as the type 2 gift bags, are skipped
            // here.
            if(lv[i].type == 1)
            {
                GameObject item = NGUITools.AddChild(propsTable.gameObject, PrefabMgr.Instance().GetPrefab("MarketDaoJuItem"));
                // Prefixing the loop index gives each row a distinct name; entry 4 becomes "4"
                // followed by the prefab object's name.
                item.name = string.Empty + i + item.name;

              

                item.AddComponent<UIData>().Data = lv[i]; //商品信息

                // For duplicate resIds the first row is kept, so later rows with the same resId
                // are not refreshed by UpdatePropCount or UpdatePropPanel.
                if (!dicPropIdName.ContainsKey(lv[i].resId))
                {
                    dicPropIdName.Add(lv[i].resId, item);
                }

                GameTools.EventClick("MarketDaoJuItem_Btn_Buy", item, wndObject, "OnPropBuyBtnClick");
				GameTools.EventClick("MarketDaoJuItem_Sprite_HighFrame", item, wndObject, "OnDaoJuHighFrame");

                GameObject Btn_Item = GameTools.GetGameObject("MarketDaoJuItem_Btn_Buy", item);
                Btn_Item.GetComponent<UIButtonMessage>().limitPressTime = false;

                SetPropsInformation(item); //设置道具信息
            }
            else
            {

            }
        }
        // An empty drag item (593, 120) is added after the rows, then Reposition lays out all
        // children.
        GameTools.AddEmptyDragItem(propsTable, 593, 120);
        propsTable.Reposition();
    }

    public void SetPropsInformation(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        // These widget fields are overwritten on every call, so after a build they point at the
        // last row filled.
        daoFrame = GameTools.GetComponent<UISprite>("MarketDaoJuItem_Sprite_DaoJuFrame", obj);
		daoHighFrame = GameTools.GetComponent<UIImageButton>("MarketDaoJuItem_Sprite_HighFrame", obj);
        daoJuImg = GameTools.GetComponent<UISprite>("MarketDaoJuItem_Sprite_DaoJuImG", obj);
        nameLabel = GameTools.GetComponent<UILabel>("MarketDaoJuItem_Label_DaoJuName", obj);
        inforLabel = GameTools.GetComponent<UILabel>("MarketDaoJuItem_Label_DaoJuTips", obj);
		daoJUNum = GameTools.GetComponent<UILabel>("MarketDaoJuItem_Label_CurrentNum", obj);

		UILabel price = GameTools.GetComponent<UILabel>("MarketDaoJuItem_Label_price", obj);
		UILabel special_price = GameTools.GetComponent<UILabel>("MarketDaoJuItem_Label_Special_price", obj);

		UISprite corner = GameTools.GetComponent<UISprite>("MarketDaoJuItem_Sprite_Tejia_Corner", obj);

        UISprite NumIcon = GameTools.GetComponent<UISprite>("MarketDaoJuItem_Sprite_NumIcon", obj);

        GameObject SpecialPrice = GameTools.GetGameObject("MarketDaoJuItem_obj_SpecialPrice", obj);

        UIData uidata = obj.GetComponent<UIData>();
        PackageVo item = uidata.Data as PackageVo;

        // Quality comes from the prop data and the name, description, price and value from the
        // shop data, both keyed by resId. int.Parse throws if those entries are not integer text.
        IDictionary propdata = BaseData.GetInst().GetPropData(item.resId);
        int quality = int.Parse(propdata["quality"].ToString());
        IDictionary shopdata = BaseData.GetInst().GetShopData(item.resId);

        nameLabel.text = GameTools.GetColorByQuality(quality) + shopdata["name"].ToString();
        inforLabel.text = shopdata["des"].ToString();

        price.text = shopdata["price"].ToString();
        special_price.text = shopdata["value"].ToString();

        // A value of 0 or less means there is no discount price, so the special-price block and
        // corner sprite are hidden. A positive value leaves them as the prefab has them.
        if (int.Parse(shopdata["value"].ToString()) <= 0)
        {
			NGUITools.SetActive(SpecialPrice, false);
			NGUITools.SetActive(corner.gameObject, false);
        }

        GameTools.SetPropExlSMSprite(daoJuImg, item.resId, 1);
        GameTools.SetQualitySprite(daoFrame, quality, 1);
		GameTools.SetQualityBtnSprite(daoHighFrame, quality);

        List<PackageVo> packlist = Manager<PackageMgr>.GetIns().GetList();
        if (packlist.Count == 0)
        {


            NGUITools.SetActive(daoJUNum.gameObject, false);
            NGUITools.SetActive(NumIcon.gameObject, false);
        }

        // Scans the package list for the row's resId. A match shows its count and returns at once,
        // skipping the material lookup. Each non-match hides the count, so without a match it ends
        // hidden. For example, resId 1001 held 3 times in the package shows "3" even if
        // MaterialMgr also has it.
        for (int i = 0; i < packlist.Count; i++)
        {
            if (item.resId == packlist[i].resId)
            {
                daoJUNum.text = packlist[i].count.ToString();
                NGUITools.SetActive(daoJUNum.gameObject, true);
                NGUITools.SetActive(NumIcon.gameObject, true);
                return;
            }
            else
            {
                NGUITools.SetActive(daoJUNum.gameObject, false);
                NGUITools.SetActive(NumIcon.gameObject, false);
            }
        }

        // Reached only when the package has no entry for resId. The material count shows when
        // MaterialMgr returns one; otherwise the count stays hidden.
        MaterialVo materialvo = Manager<MaterialMgr>.GetIns().GetMaterial(item.resId);
        if (materialvo != null)
        {
            daoJUNum.text = materialvo.count.ToString();
            NGUITools.SetActive(daoJUNum.gameObject, true); 
            NGUITools.SetActive(NumIcon.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(daoJUNum.gameObject, false);
            NGUITools.SetActive(NumIcon.gameObject, false);
        }

    }
	
    public void ShowGiftBagPanel()
    {
        // Switches the panel before the guard, the same way as the props tab.
        SetPanelActive(OptType.Gift);//礼包按键选中的

        if (isGiftUpdate)
        {
            return;
        }

        isGiftUpdate = true;

        // SetGiftInformation reads haveBuyList, so gift rows can only be filled after this
        // assignment.
        this.haveBuyList = Manager<MallMgr>.GetIns().GetMalllist();

        for (int i = 0; i < haveBuyList.Count; i++)
        {
            // Type 2 entries are gift bags.
            if (haveBuyList[i].type == 2)
            {
                giftItem = NGUITools.AddChild(giftTable.gameObject, PrefabMgr.Instance().GetPrefab("MarketLiBaoItem"));
                // giftItem ends up holding the last row built.
                giftItem.name = string.Empty + i + giftItem.name;
                giftItem.AddComponent<UIData>().Data = haveBuyList[i];
                GameTools.EventClick("MarketLiBaoItem_Btn_Buy", giftItem, wndObject, "OnGiftBuyBtnClick");
				GameTools.EventClick("MarketLiBaoItem_LiBaoHighFrame", giftItem, wndObject, "OnLiBaoHighFrame");

                SetGiftInformation(giftItem);
            }
            else
            {

            }
        }

        // Appends the empty drag item (593, 80) before the layout pass.
        GameTools.AddEmptyDragItem(giftTable, 593, 80);

        giftTable.Reposition();
    }
    public void SetGiftInformation(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }

        UIData uidata = obj.GetComponent<UIData>();
        PackageVo item = uidata.Data as PackageVo;

        // If any mall entry's resid list contains this gift's resId, the table row carrying this
        // same PackageVo is found with Equals and destroyed. The label filling below still runs on
        // obj afterwards.
        for (int i = 0; i < haveBuyList.Count; i++)
        {
            for (int j = 0; j < haveBuyList[i].resid.Count; j++)
            {
                if (item.resId == haveBuyList[i].resid[j])
                {
                    RemoveGiftByData(item);
                }
            }
        }
      



        liBaoFrame = GameTools.GetComponent<UISprite>("MarketLiBaoItem_Sprite_LiBaoFrame", obj);
        liBaoImg = GameTools.GetComponent<UISprite>("MarketLiBaoItem_Sprite_LiBaoImG", obj);
        nameLabel2 = GameTools.GetComponent<UILabel>("MarketLiBaoItem_Label_LiBaoName", obj);
        inforLabel2 = GameTools.GetComponent<UILabel>("MarketLiBaoItem_Label_LiBaoTips", obj);
        priceLabel2 = GameTools.GetComponent<UILabel>("MarketLiBaoItem_Label_price", obj);
        bargainPriceLabel2 = GameTools.GetComponent<UILabel>("MarketLiBaoItem_Label_price2", obj);

        GameObject flashSale = GameTools.GetGameObject("MarketLiBaoItem_obj_SpecialPrice", obj);
        UISprite corner = GameTools.GetComponent<UISprite>("MarketLiBaoItem_Sprite_Tejia_Corner", obj);

		UIImageButton liBaoHighFrame = GameTools.GetComponent<UIImageButton>("MarketLiBaoItem_LiBaoHighFrame", obj);

        IDictionary propdata = BaseData.GetInst().GetPropData(item.resId);
        int quality = int.Parse(propdata["quality"].ToString());

        IDictionary shopdata = BaseData.GetInst().GetShopData(item.resId);
        nameLabel2.text = GameTools.GetColorByQuality(quality) + shopdata["name"].ToString();
        inforLabel2.text = shopdata["des"].ToString();

        // Gift prices go through int.Parse and FormatDigitText, while prop rows show the raw table
        // text.
        priceLabel2.text = GameTools.FormatDigitText(int.Parse(shopdata["price"].ToString()));
        bargainPriceLabel2.text = GameTools.FormatDigitText(int.Parse(shopdata["value"].ToString()));


        GameTools.SetPropExlSMSprite(liBaoImg, item.resId, 1);

        // Same rule as for props: a value of 0 or less hides the flash-sale block and its corner.
        if (int.Parse(shopdata["value"].ToString()) <= 0)
        {
            NGUITools.SetActive(flashSale, false);
            NGUITools.SetActive(corner.gameObject, false);
        }
		
		GameTools.SetQualitySprite(liBaoFrame, quality, 1);
		GameTools.SetQualityBtnSprite(liBaoHighFrame, quality);
    }

    public void ReadShopXlsx()
    {
        // Builds one PackageVo per shop-table entry, with only resId and type set, and passes each
        // to AddMall. Its type is what ShowPropsPanel (1) and ShowGiftBagPanel (2) filter on.
        // Nothing is cleared first; Close is what empties the mall list.
        Dictionary<int, IDictionary> shopList = BaseData.GetInst().GetShopList();

        foreach (KeyValuePair<int, IDictionary> kvp in shopList)
        {
            
            IDictionary data = kvp.Value;
            
            PackageVo item = new PackageVo();
            item.resId = int.Parse(data["id"].ToString());
            item.type = int.Parse(data["type"].ToString());
           
            Manager<MallMgr>.GetIns().AddMall(item); 
        }
    }

    public void RemoveProp(GameObject obj)
    {
        NGUITools.Destroy(obj);
        propsTable.Reposition();
    }
	
	public void RemovePropByData(object data)
	{
		// Puts the search result in the shared index field. -1, meaning no row carries data,
		// leaves the table unchanged. Otherwise the index is used directly as a child position.
		index = GetPropIndexByData(data);
		if (index < 0)
		{
			return;
		}
		RemoveProp(this.propsTable.transform.GetChild(index).gameObject);
	}
    
    public void RemoveGift(GameObject obj)
    {
        NGUITools.Destroy(obj);
        giftTable.Reposition();
    }
    
    public void RemoveGiftByData(object data)
    {
        // Same as RemovePropByData but over giftTable. Any child found by Equals is destroyed,
        // then the table is repositioned.
        index = GetGiftIndexByData(data);
        if (index < 0)
        {
            return;
        }
		
        RemoveGift(this.giftTable.transform.GetChild(index).gameObject);
        
    }
	
	public void RemoveRecharge(GameObject obj)
    {
    }
    
    public void RemoveRechargeByData(object data)
    {
    }
    
	private int GetPropIndexByData(object data)
	{
		// Linear search over the table's children in transform order. It returns the first child
		// whose UIData.Data equals data, or -1.
		for (int i = 0; i < propsTable.transform.childCount; i++)
		{
			if (propsTable.transform.GetChild(i).GetComponent<UIData>().Data.Equals(data))
			{
				return i;
			}
		}
		
		return -1;
	}
	
    public int GetGiftIndexByData(object data)
    {
        // Same search over giftTable, used by RemoveGiftByData.
        for (int i = 0; i < giftTable.transform.childCount; i++)
        {
            if (giftTable.transform.GetChild(i).GetComponent<UIData>().Data.Equals(data))
            {
                return i;
            }
        }
        return -1;
    }

    public void ClearPropsList()
    {
        // Activates the props panel even when another tab is current, hides the tips label and
        // destroys every row, including the empty drag item. It then clears dicPropIdName and
        // resets the build flag so the next ShowPropsPanel rebuilds.
        if (!NGUITools.GetActive(propsPanel))
        {
            NGUITools.SetActive(propsPanel, true);
        }
        
        NGUITools.SetActive(daoJuTips.gameObject, false);
        
        GameTools.DestroyChildren(propsTable.transform);
        dicPropIdName.Clear();
        
        isPropsUpdate = false;
    }


    public void ClearGiftList()
    {
        // Same sequence for gift bags. There is no dictionary to clear, and isGiftUpdate is reset.
        if (!NGUITools.GetActive(giftBagPanel))
        {
            NGUITools.SetActive(giftBagPanel, true);
        }
        
        NGUITools.SetActive(liBaoTips.gameObject, false);
        
        GameTools.DestroyChildren(giftTable.transform);
        
        isGiftUpdate = false;
    }
    private void ClearReChargeList()
    {
    }

    private void ResetRecruitItem(GameObject obj)
    {
        // Reads the slot number from UIData into the shared index field, and points inforLabel at
        // a child named inforLabel.
        UIData uidata = obj.GetComponent<UIData>();
        index = (int)uidata.Data;
        inforLabel = obj.transform.Find("inforLabel").GetComponent<UILabel>();
    }
	
	public void ResetRecruitItemInforLabel(int index, string tx)
	{
		// index is a zero-based child position in recruitTable. Out-of-range values return
		// silently.
		if (index < 0 || index >= recruitTable.transform.childCount)
		{
			return;
		}
		
		GameObject obj = this.recruitTable.transform.GetChild(index).gameObject;
        if (obj.transform.Find("Market_lbl_RecruitLabel").GetComponent<UILabel>() != null)
        {
            UILabel recruit = obj.transform.Find("Market_lbl_RecruitLabel").GetComponent<UILabel>();

            UILabel recruit_time = obj.transform.Find("Market_lbl_RecruitLabel_time").GetComponent<UILabel>();
         
            // This layout puts the text at x -275 and hides the time label.
            // ResetRecruitItemInforLabel2 switches to x -164 with the time label shown.
            recruit.text = tx;
            recruit.transform.localPosition = new Vector3(-275F, -50F, -1);
            recruit_time.gameObject.SetActive(false);
        }

	}
    /// <param name="tx">文字描述</param>
    /// <param name="time">多久恢复</param>
    public void ResetRecruitItemInforLabel2(int index, string tx,string time)
    {
        // Same bounds rule as ResetRecruitItemInforLabel.
        if (index < 0 || index >= recruitTable.transform.childCount)
        {
            return;
        }

        GameObject obj = this.recruitTable.transform.GetChild(index).gameObject;
        if (obj.transform.Find("Market_lbl_RecruitLabel").GetComponent<UILabel>() != null)
        {
            UILabel recruit = obj.transform.Find("Market_lbl_RecruitLabel").GetComponent<UILabel>();

            UILabel recruit_time = obj.transform.Find("Market_lbl_RecruitLabel_time").GetComponent<UILabel>();

            // Shows the recovery time next to the text and moves the text right to x -164 to make
            // room.
            recruit_time.text = time;
            recruit.text = tx;
            recruit_time.gameObject.SetActive(true);
            recruit.transform.localPosition = new Vector3(-164F, -50F, -1);

        }

    }

    public void ResetRecruitInforLabelShow(int index)
    {
        if (index < 0 || index >= recruitTable.transform.childCount)
        {
            return;
        }

        // Only re-activates the slot's label; its text and position stay as the last setter left
        // them.
        GameObject obj = this.recruitTable.transform.GetChild(index).gameObject;
        if (obj.transform.Find("Market_lbl_RecruitLabel").GetComponent<UILabel>() != null)
        {
            UILabel recruit = obj.transform.Find("Market_lbl_RecruitLabel").GetComponent<UILabel>();

           NGUITools.SetActive(recruit.gameObject, true);

        }

       

    }

    public void SetRecruitLabelPos()
    {
        // Moves the window-level recruitLabel, not a label inside a recruit row.
        recruitLabel.transform.localPosition = new Vector3(-153F, -86F, -1);
    }

    public double GetTimeStamp(int index)
    {
        // Out-of-range indexes return 0 instead of throwing. With the three-slot array, the valid
        // indexes are 0 to 2.
        if (index < 0 || index >= timeStamp.Length)
        {
            return 0d;
        }
        return timeStamp[index];
    }

    public void SetTimeStamp(int index, double t)
    {
        // Out-of-range indexes are ignored, so nothing is written.
        if (index < 0 || index >= timeStamp.Length)
        {
            return;
        }
        timeStamp[index] = t;
    }

    public GameObject GetPanelByType(OptType type)
    {
        // None, and any value outside the three tabs, returns null.
        switch (type)
        {
            case OptType.Recruit:
                return recruitPanel;
                
            case OptType.Prop:
                return propsPanel;
                
            case OptType.Gift:
                return giftBagPanel;
			
            default:
                break;
        }
        
        return null;
    }

    public OptType GetCurrType()
    {
        return currType;
    }
	
	/// <summary>
	/// Scratch field shared by RemovePropByData, RemoveGiftByData and ResetRecruitItem. It holds
	/// whatever the last of them wrote.
	/// </summary>
	private int index;

	public void GetRemainAgainPur()
	{
		// A positive count uses tip 201518 with the count passed as its argument. Zero or a
		// negative count uses tip 201519 with no argument.
		if (Manager<MallMgr>.GetIns().remainPurpleCount > 0)
		{
			AgainRecruitTimes.text = BaseData.GetInst().GetTips(201518,Manager<MallMgr>.GetIns().remainPurpleCount.ToString()) ;
		}
		else
		{
			AgainRecruitTimes.text = BaseData.GetInst().GetTips(201519);
		}
	}
    
    public List<int> havebuyid = new List<int>();
    /// <summary>
    /// Snapshot of the mall list taken by ShowGiftBagPanel. It is null until then, so
    /// SetGiftInformation called earlier would throw NullReferenceException on Count.
    /// </summary>
    List<PackageVo> haveBuyList;

    /// <summary>
    /// Maps each resId to its first prop row. It is filled by ShowPropsPanel and emptied by
    /// ClearPropsList.
    /// </summary>
    public Dictionary<int, GameObject> dicPropIdName;

    /// <summary>
    /// Found in InitEvent and written by GetRemainAgainPur.
    /// </summary>
    public UILabel AgainRecruitTimes;
}
