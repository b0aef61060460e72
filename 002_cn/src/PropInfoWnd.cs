/*
 * Two pop-up windows describe one item from the prop table. PropInfoWnd caches its widgets once in
 * InitEvent. A caller then passes an item id to SetProp, which fills the name, icon, description,
 * quality colour and level letter, and switches three optional sections: a first property, the
 * equipment a drawing produces, and a gem price. PropInfodropWnd instead takes the item id from
 * DropMgr and fills itself inside InitEvent; from InitEvent until Close it listens for
 * SESSION_USEPROP and answers by opening the Drop6 window. Both windows show a panel with its mask
 * and close through delayClose.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Widget fields stay null until InitEvent runs, so SetProp and showBuyBtn must only be called
/// after it.
/// </summary>
public class PropInfoWnd: PopWndBase 
{
	UILabel lblName;
	UITexture sprtImg;
	UILabel lblDes;
	UILabel labelType;
	GameObject	objProp;
	GameObject	objProductEquip;
	GameObject 	propinfo_buyBtn;
	GameObject	propinfo_closeBtn;
	GameObject	objPrice;
	UILabel		lblPrice;

	/// <summary>
	/// Item id from the last SetProp call; GetResID returns it.
	/// </summary>
	int			iResID;
	int		    preUI;		//1:从装备界面打开该界面，其他从默认界面打开该界面 
	UISprite    LvLetter_sprite;	//级别字母
	UISprite sprtQualityFrame;
	public PropInfoWnd(){}
	public override void InitEvent () 
	{
		// Click handlers are bound by method name through GameTools.EventClick, not by delegate.
		GameTools.EventClick("PropInfo_obj_closeBt",this.wndObject,"OnCloseBtClick");
		GameTools.EventClick ("PropInfo_obj_buyBt", this.wndObject, "OnPropBuyBtnClick");
		lblName			=GameTools.GetComponent<UILabel>("PropInfo_text_Name",this.wndObject);
		sprtImg			=GameTools.GetComponent<UITexture> ("PropInfo_Img_Gem", this.wndObject);
		labelType 		= GameTools.GetComponent <UILabel> ("PropInfo_EquipType_Background_Label", this.wndObject);	//装备装备背景板的类型
		lblDes			=GameTools.GetComponent<UILabel> ("PropInfo_text_Des",this.wndObject);
		objProp			=GameTools.GetGameObject("PropInfo_Obj_Pro",this.wndObject);
		objProductEquip	=GameTools.GetGameObject("PropInfo_Obj_Equip",this.wndObject);
		propinfo_buyBtn =GameTools.GetGameObject("PropInfo_obj_buyBt",this.wndObject);
		propinfo_closeBtn =GameTools.GetGameObject("PropInfo_obj_closeBt",this.wndObject);
		objPrice		=GameTools.GetGameObject("PropInfo_Obj_Price",this.wndObject);
		lblPrice		=GameTools.GetComponent<UILabel>("PropInfo_Lbl_Price",this.wndObject);
		LvLetter_sprite =GameTools.GetComponent <UISprite>("PropInfoLvLetter_sprite", this.wndObject);
		sprtQualityFrame = GameTools.GetComponent <UISprite>("PropInfo_QualityFrame", this.wndObject);
	}
	public override void Show ()
	{

        Show(GameTools.GetGameObject("propinfo_panel", this.wndObject), GameTools.GetGameObject("propinfo_mask", this.wndObject));
	}

	public override void Close ()
	{
        this.delayClose();
	}

	
	/// <summary>
	/// preUI is stored unchanged by SetProp and is only read back here.
	/// </summary>
	public int GetPreUI()
	{
		return preUI;
	}
    
	/// <summary>
	/// Every field comes from the prop row for resID; int.Parse throws FormatException if quality,
	/// Property1 or cType is not an integer string. The name text is prefixed with the colour
	/// string for its quality.
	/// </summary>
	public void SetProp(int resID, int _preUI)
	{
		iResID	=resID;
		preUI	=_preUI;
		
		IDictionary dict= BaseData.GetInst().GetPropData(iResID);
		
		int quality		=int.Parse(dict["quality"].ToString());
		
		int proResId	=int.Parse(dict["Property1"].ToString());
		
		lblName.text			=GameTools.GetColorByQuality (quality)+dict["name"].ToString();
		lblDes.text				=dict["des"].ToString();
		GameTools.SetMaterialLGSprite (sprtImg, resID, 1f);
		sprtImg.color = Color.white;
		GameTools.SetEquipmentTypeLabel (labelType, iResID);	//设置装备装备背景板的类型
		if(sprtQualityFrame != null)
		{
			sprtQualityFrame.color = GameTools.GetColor (quality);
		} 
		GameTools.SetImage (LvLetter_sprite,"BXJG_AtlasStep", GameTools.GetLetterImgName(quality) ,1f);	//设置级别
		//属性
		if(int.Parse (dict["Property1"].ToString())!=0)	//如果有属性  一级属性
		{
			NGUITools.SetActive(this.objProp,true);		 
			UISprite sProSprite 	=GameTools.GetComponent<UISprite>("PropInfo_Sprt_Pro",this.wndObject);
			UILabel lblProLabel 	=GameTools.GetComponent<UILabel>("PropInfo_Lbl_Pro",this.wndObject);
			UILabel lblType 		=GameTools.GetComponent<UILabel>("PropInfo_lbl_Type",this.wndObject);
			
			int proType				=int.Parse (dict["Property1"].ToString());	
			
			GameTools.SetEquipProSprite(sProSprite,proType);	//属性值代表什么
			lblProLabel.text		="+"+dict["Property1value"].ToString();
			lblType.text			=GameTools.GetEquipProName(proType);
		}
		else
		{
			NGUITools.SetActive(this.objProp,false);
		}
		
		//合成
		PropType type=(PropType)(uint)(int.Parse(dict["cType"].ToString()));
		if(type == PropType.BeltDrawing || 
			type ==PropType.ClothesDrawing ||
			type ==	PropType.DecorationDrawing ||
			type ==	PropType.WeaponDrawing )	//如果为装备制作图纸，显示装备
		{
			NGUITools.SetActive(this.objProductEquip,true);
			UISprite sprtEquipImg			=GameTools.GetComponent<UISprite>("PropInfo_Sprt_EquipImg",this.wndObject);
			UIImageButton btnSprt			=GameTools.GetComponent<UIImageButton>("PropInfo_Btn_EquipHight",this.wndObject);
			UISprite sprtFrame				=GameTools.GetComponent<UISprite>("PropInfo_Sprt_EquipFrame",this.wndObject);//品质边儿
			UILabel lblTxt					=GameTools.GetComponent<UILabel>("PropInfo_Lbl_EquipName",this.wndObject);	//装备名字

			
			// For a drawing, the mix row for resID supplies goalId, the produced equipment; that
			// equipment's own prop row then supplies its quality, icon and name.
			IDictionary mixData				=BaseData.GetInst().GetMixData(resID);		//根据制作图纸获得装备的ID
			int equipId						=int.Parse(mixData["goalId"].ToString());	//获得装备的ID
			IDictionary equipData			=BaseData.GetInst().GetPropData(equipId);	//根据装备的ID，获得装备
			int equipQuality				=int.Parse(equipData["quality"].ToString());	//获得装备的品质
			
			GameTools.SetQualitySprite(sprtFrame,equipQuality,1f);		//品质边框
			GameTools.SetEquipSMSprite(sprtEquipImg,equipId,1f);		//装备ICON
			GameTools.SetQualityBtnSprite(btnSprt,equipQuality);		//装备品质背景
			lblTxt.text						=equipData["name"].ToString();
			
			// The produced-equipment button is only bound when a drawing is shown.
			GameTools.EventClick("PropInfo_Btn_EquipHight", this.wndObject, "OnProductSMClick");
		}
		else
		{
			NGUITools.SetActive(this.objProductEquip,false);
		}
		
		//是否显示购买宝石
		if(type == PropType.AttackGem ||
			type == PropType.BloodGem ||
			type == PropType.CRIGem ||
			type == PropType.DefenseGem ||
			type == PropType.EvadeGem ||
			type == PropType.HitGem )
		{			
			NGUITools.SetActive(this.objPrice,true);		//价格
			// The price comes from GameTools.GetGemPrice for resID, not from the prop row.
			this.lblPrice.text	=GameTools.GetGemPrice(resID).ToString();

		}else{
			NGUITools.SetActive(this.objPrice,false);
		}
	}

	public int GetResID()
	{
		return iResID;
	}

	/// <summary>
	/// Activates the buy button and places it and the close button side by side at x = 130 and x =
	/// -130, both at y = -400; SetProp does not hide it again.
	/// </summary>
	public void showBuyBtn()
	{
		NGUITools.SetActive(propinfo_buyBtn, true);
		propinfo_buyBtn.transform.localPosition = new Vector3 (130f, -400f, 0f);
		propinfo_closeBtn.transform.localPosition = new Vector3 (-130f, -400f, 0f);
	}
}

public class PropInfodropWnd: PopWndBase 
{
	public PropInfodropWnd(){}
	/// <summary>
	/// Everything is filled here from DropMgr's resid at InitEvent time, so the window shows
	/// whichever item was current when it was initialised. The listener added here is removed in
	/// Close, so each InitEvent pairs with a Close.
	/// </summary>
	public override void InitEvent () 
	{
		Messenger.AddListener(EventID.SESSION_USEPROP,this.OpenBox);
		GameTools.EventClick("PropInfodrop_obj_closeBt",this.wndObject,"closes");
		GameTools.EventClick("PropInfodrop_obj_Open",this.wndObject,"open");

		int type		=int.Parse(BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["cType"].ToString());

		// Only a cType of 8 shows the close and open buttons; every other type hides both.
		if(type == 8)	//宝箱
		{
			GameObject closeBtn=GameTools.GetGameObject("PropInfodrop_obj_closeBt",this.wndObject);
			closeBtn.gameObject.SetActive(true);
			
			GameObject objBox=GameTools.GetGameObject("PropInfodrop_obj_Open",this.wndObject);
			objBox.gameObject.SetActive(true);
		}
		else
		{
			GameObject closeBtn1=GameTools.GetGameObject("PropInfodrop_obj_closeBt",this.wndObject);
			closeBtn1.gameObject.SetActive(false);
			
			GameObject objBox1=GameTools.GetGameObject("PropInfodrop_obj_Open",this.wndObject);
			objBox1.gameObject.SetActive(false);
		}

		UITexture sprtImg			=GameTools.GetComponent<UITexture> ("PropInfodrop_Img_Gem",this.wndObject);
		
		GameTools.SetEquipLGSprite (sprtImg, Manager<DropMgr>.GetIns().resid, 1f);

		UILabel name			=GameTools.GetComponent<UILabel>("PropInfodrop_text_Name",this.wndObject);
		
		name.text				=BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["name"].ToString();
		
		UILabel lblDes			=GameTools.GetComponent<UILabel> ("PropInfodrop_text_Des",this.wndObject);
		lblDes.text				=BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["des"].ToString();

		int quality	=int.Parse(BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["quality"].ToString());

		UISprite sprtQualityFrame = GameTools.GetComponent <UISprite>("PropInfodrop_bg2", this.wndObject);
		if(sprtQualityFrame != null)
		{
			sprtQualityFrame.color = GameTools.GetColor (quality);
		}
		
		GameObject starPanel=GameTools.GetGameObject("PropInfodrop_starPanel",this.wndObject);
		// Star j stays visible while quality > j. For example, quality 3 with five star children
		// shows stars 0 to 2 and hides 3 and 4.
		for(int j=0;j<starPanel.transform.childCount;j++)
		{
			starPanel.transform.GetChild(j).gameObject.SetActive(quality > j);
		}
	}
	public override void Show ()
	{
        Show(GameTools.GetGameObject("PropInfodrop_panel", this.wndObject), GameTools.GetGameObject("PropInfodrop_mask", this.wndObject));
	}
	
	public override void Close ()
	{
        this.delayClose();
		// This removal pairs with the AddListener in InitEvent; after it, SESSION_USEPROP no
		// longer opens Drop6 through this instance.
		Messenger.RemoveListener(EventID.SESSION_USEPROP,OpenBox);

	}

	void OpenBox()
	{
		WndMgr.Instance().ShowWnd(WndID.WND_ID_Drop6);
	}
}
