/*
 * Builds the forging panel for one pattern. InitEvent caches the widgets and binds click handlers
 * by name, so it must run before SetDrawing. SetDrawing then fills the result item, up to four
 * cost slots (the pattern itself, other materials or equipment, and an optional currency cost) and
 * the forge button. While filling each slot it compares the held amount with the needed amount.
 * The flags and IDs it leaves behind are read through the getters, CanForge, HaveGen, GetNeedNum
 * and GetResId, by handlers outside this class.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ForgeWnd : PopWndBase
{
	/// <summary>
	/// Starts true on every SetDrawing call and is cleared by any cost slot whose held amount is
	/// below its need.
	/// </summary>
	bool bCanForge = true;
	
	UISprite sprtEquipFrame;
	UISprite sprtEquipImg;
	UIImageButton sprtEquipBtn;
	UILabel lblUseLv;
	UILabel lblEquipName;
	GameObject objPro1;
	GameObject objPro2;
	UISprite sprtPro1;
	UISprite sprtPro2;
	UILabel lblPro1;
	UILabel lblPro2;
	
	/// <summary>
	/// Four cost slots, Forge_obj_Material1 to Forge_obj_Material4. Index 0 always shows the
	/// pattern, the next indices show the other materials, and the index right after the material
	/// list shows the currency cost.
	/// </summary>
	GameObject[] arrMaterial;
	
	PatternVo patternVo;
	
	/// <summary>
	/// Material list for the current pattern from PatternMgr.Forge. Entry 0 describes the pattern
	/// itself, and the later entries fill slots 2 and up.
	/// </summary>
	List<MaterialVo> list;
	
	/// <summary>
	/// Instance ID of an owned equipment piece used as a material. It is 0 when no pattern is set
	/// or no suitable piece was found.
	/// </summary>
	int equipInsID;
	
	/// <summary>
	/// Resource ID of the last equipment-type material seen in SetDrawing. It is not reset there,
	/// so it keeps the previous pattern's value when the new pattern has no equipment material.
	/// </summary>
	int equipResID;
	
	/// <summary>
	/// Number of cost slots shown: the list count, plus one when the pattern also costs currency.
	/// </summary>
	int needNum = 0;
	
	/// <summary>
	/// True when the chosen equipment material has any non-zero gem hole entry.
	/// </summary>
	bool isHaveGen = false;
	
	GameObject equipFrameEffect;
	
	/// <summary>
	/// Widgets are found by name under wndObject. The click handlers are bound by method name, so
	/// renaming a handler method silently breaks that binding.
	/// </summary>
	public override void InitEvent()
	{
		GameTools.EventClick("Forge_btn_forgeBtn", wndObject, "OnForgeBtnClick");
		GameTools.EventClick("Forge_btn_quitBtn", wndObject, "OnQuitBtnClick");
		sprtEquipFrame = GameTools.GetComponent<UISprite>("Forge_Sprt_EquipFrame",wndObject);
		sprtEquipImg = GameTools.GetComponent<UISprite>("Forge_Sprt_EquipImg",wndObject);
		sprtEquipBtn = GameTools.GetComponent<UIImageButton>("Forge_Btn_EquipHight",wndObject);
		lblUseLv = GameTools.GetComponent<UILabel>("Forge_Lbl_UseLv",wndObject);
		lblEquipName = GameTools.GetComponent<UILabel>("Forge_Lbl_EquipName",wndObject);
		objPro1 = GameTools.GetGameObject("Forge_Obj_EquipPro1",wndObject);
		objPro2 = GameTools.GetGameObject("Forge_Obj_EquipPro2",wndObject);
		lblPro1 = GameTools.GetComponent<UILabel>("Forge_Lbl_EquipPro1",wndObject);
		lblPro2 = GameTools.GetComponent<UILabel>("Forge_Lbl_EquipPro2",wndObject);
		sprtPro1 = GameTools.GetComponent<UISprite>("Forge_Sprt_EquipPro1",wndObject);
		sprtPro2 = GameTools.GetComponent<UISprite>("Forge_Sprt_EquipPro2",wndObject);
		
		equipFrameEffect = GameTools.GetGameObject("Forge_Sprt_EquipFrame_Effect",wndObject);
		
		// The slot count is fixed at 4. SetDrawing indexes this array by list index and by
		// list.Count.
		arrMaterial = new GameObject[4];
		for( int i= 0; i < 4; i++ )
		{
			arrMaterial[i] = GameTools.GetGameObject("Forge_obj_Material"+(i+1),wndObject);
		}
		
		GameTools.EventClick("Forge_Btn_EquipHight", wndObject, "OnProduceBtnClick");
	}
	
	public override void Show ()
	{
		Show(wndObject);

	}
	
	public override void Close ()
	{
		base.delayClose();
	}
	
	public int GetEquipInsID()
	{
		return equipInsID;
	}

	public int GetEquipResID()
	{
		return equipResID;
	}
	
	public void SetEquipInsID( int insID )
	{
		equipInsID = insID;
	}
	
	public PatternVo GetDrawing()
	{
		return patternVo;
	}
	
	/// <summary>
	/// Resets all per-pattern state first. A null pattern returns after the reset and leaves the
	/// widgets showing whatever was drawn before.
	/// </summary>
	public void SetDrawing( PatternVo pattern )
	{
		needNum = 0;
		bCanForge = true;
		isHaveGen = false;
		
		patternVo = pattern;
		equipInsID = 0;
		if( patternVo == null )
		{
			return;
		}
		
		// The result item's resource ID is derived from the pattern. The pattern's own resId is
		// used further down for slot 1.
		int equipresid = Manager<PatternMgr>.GetIns().GetEquipResID(patternVo.resId);

		list = Manager<PatternMgr>.GetIns().Forge( patternVo.resId );
		
		IDictionary dataEquip = BaseData.GetInst().GetPropData(equipresid);
		
		int quality = int.Parse( dataEquip["quality"].ToString());
		
		GameTools.SetQualitySprite( sprtEquipFrame, quality,1);
		
		GameTools.SetEquipSMSprite( sprtEquipImg, equipresid,1);
		
		GameTools.SetQualityBtnSprite(sprtEquipBtn, quality);
		
		lblEquipName.text = GameTools.GetColorByQuality(quality) + dataEquip["name"].ToString(); 
		
		lblUseLv.text = dataEquip["uLevel"].ToString();
		
		int pro1 = int.Parse( dataEquip["Property1"].ToString() );
		int pro2 = int.Parse( dataEquip["Property2"].ToString() );
		
		// A property ID of 0 hides that property row. Any other ID shows its icon and its value
		// from the prop data.
		if( pro1 != 0 ) 
		{
			NGUITools.SetActive(objPro1,true);
			GameTools.SetEquipProSprite( sprtPro1, pro1);
			lblPro1.text = dataEquip["Property1value"].ToString();
		}
		else NGUITools.SetActive(objPro1,false);
		
		if( pro2 != 0 ) 
		{
			NGUITools.SetActive(objPro2,true);
			GameTools.SetEquipProSprite( sprtPro2, pro2);
			lblPro2.text = dataEquip["Property2value"].ToString();
		}
		else NGUITools.SetActive(objPro2,false);
		
		int holeNum = Manager<EquipMgr>.GetIns().GetHoleNum((int)equipresid);
			
		// Shows gem sockets 1 to holeNum, capped at 3. The next loop hides the rest; for holeNum
		// 2, Gem1 and Gem2 are shown and Gem3 is hidden.
		for( int i = 0; i < holeNum && i < 3; i ++ )
		{
			GameObject obj = GameTools.GetGameObject("Forge_Obj_Gem"+(i+1), wndObject);
			NGUITools.SetActive(obj,true);
		}
		
		for( int i = holeNum; i < 3; i ++ )
		{
			GameObject obj = GameTools.GetGameObject("Forge_Obj_Gem"+(i+1), wndObject);
			NGUITools.SetActive(obj,false);
		}
		
		
		UISprite sprtFrame;
		UISprite sprtImg;
		UIImageButton btn;
		UILabel lblName;
		UILabel lblNum;		
		
		GameObject frameObj = null;
		int haveNum = 0;
		int needCount = 0;
		
		//设置装备需要的材料
		frameObj = arrMaterial[0];
		// Slot 1 always describes the pattern: need comes from list[0].count and the held amount
		// from patternVo.count. Unlike the other slots it has no arrow effect, and this code does
		// not activate it.
		sprtFrame = GameTools.GetComponent<UISprite>("Forge_Image_MaterialFrame1",wndObject);
		sprtImg = GameTools.GetComponent<UISprite>("Forge_Image_MaterialImg1",wndObject);
		btn = GameTools.GetComponent<UIImageButton>("Forge_Btn_lHightMaterial1",wndObject);
		lblName = GameTools.GetComponent<UILabel>("Forge_Label_Materialname1",wndObject);
		lblNum = GameTools.GetComponent<UILabel>("Forge_Lable_MaterialNum1",wndObject);
		IDictionary dataEquit = BaseData.GetInst().GetPropData(patternVo.resId);
		
		quality = int.Parse( dataEquit["quality"].ToString());
	
		GameTools.SetQualitySprite( sprtFrame, quality,1);
		
		GameTools.SetEquipSMSprite( sprtImg, patternVo.resId,1);
		
		GameTools.SetQualityBtnSprite(btn, quality);
		
		// AddComponent runs on every SetDrawing call for this slot object. The UIData carries the
		// resource ID for the click handler.
		UIData data = frameObj.AddComponent<UIData>();
		data.Data = patternVo.resId;
		
		lblName.text = GameTools.GetColorByQuality(quality) + dataEquit["name"].ToString();
		needCount = list[0].count;
		haveNum = patternVo.count;
		
		// For example, holding 3 with a need of 5 gives red "3/5" and blocks forging, while
		// holding 5 gives green "5/5".
		if( needCount <= haveNum )
		{
			lblNum.text = GameTools.EncodeColor(Color.green) + GameTools.FormatDigitText(haveNum) + "/" + GameTools.FormatDigitText(needCount);
		}
		else
		{
			lblNum.text = GameTools.EncodeColor(Color.red) + GameTools.FormatDigitText(haveNum) + "/" + GameTools.FormatDigitText(needCount);
			bCanForge = false;
		}
		GameTools.EventClick("Forge_Btn_lHightMaterial1", wndObject, "OnProduceBtnClickOther");
		
		
		//设置其他类型材料
		for( int i = 1; i < list.Count; i++ )
		{
			// Slot i+1 shows list entry i; with three list entries, slots 2 and 3 are filled here.
			MaterialVo vo = list[i];
			frameObj = arrMaterial[i];
			NGUITools.SetActive(frameObj,true);
			
			sprtFrame = GameTools.GetComponent<UISprite>("Forge_Image_MaterialFrame"+(i+1),wndObject);
			sprtImg = GameTools.GetComponent<UISprite>("Forge_Image_MaterialImg"+(i+1),wndObject);
			btn = GameTools.GetComponent<UIImageButton>("Forge_Btn_lHightMaterial"+(i+1),wndObject);
			lblName = GameTools.GetComponent<UILabel>("Forge_Label_Materialname"+(i+1),wndObject);
			lblNum = GameTools.GetComponent<UILabel>("Forge_Lable_MaterialNum"+(i+1),wndObject);
			GameTools.EventClick("Forge_Btn_lHightMaterial"+(i+1), wndObject, "OnProduceBtnClickOther");
			
			IDictionary dataMat = BaseData.GetInst().GetPropData(vo.resId);
			UIData d = frameObj.AddComponent<UIData>();
			
			int ctype = int.Parse( dataMat["cType"].ToString());
			quality = int.Parse( dataMat["quality"].ToString());
	
			GameTools.SetQualitySprite( sprtFrame, quality,1);
			
			GameTools.SetQualityBtnSprite(btn, quality);
			
			lblName.text = GameTools.GetColorByQuality(quality) + dataMat["name"].ToString();
			needCount = vo.count;
			
			// Equipment-type materials are counted as owned pieces from EquipMgr. Any other type
			// is counted as a stacked quantity from MaterialMgr.
			if( ctype == (int)PropType.Weapon || ctype == (int)PropType.Decoration|| ctype == (int)PropType.Belt|| ctype == (int)PropType.Clothes )
			{
				GameTools.SetEquipSMSprite( sprtImg, vo.resId,1);
				equipResID = vo.resId;
				EquipVo equipVo = Manager<EquipMgr>.GetIns().GetForgingequip(vo.resId);
				List<EquipVo> equipList  = Manager<EquipMgr>.GetIns().Forgingequiolist( vo.resId ,false,false);
				
				// If no specific piece is available, forging is blocked even when equipList.Count
				// meets the need. The slot data then falls back to the resource ID.
				if( equipVo == null ) 
				{
					equipInsID = 0;
					haveNum = equipList.Count;
					bCanForge = false;
					d.Data = vo.resId;
				}
				else
				{
					// The slot carries the EquipVo itself so a handler can reach the instance. Any
					// non-zero hole marks the piece as holding gems.
					equipInsID = equipVo.instId;
					haveNum = equipList.Count;
					d.Data = equipVo;
					for( int j = 0; j < equipVo.hole.Length; j++ )
					{
						if( equipVo.hole[j] != 0 ) 
						{
							isHaveGen = true;
							break;
						}
					}
				}
				
			}
			else
			{
				GameTools.SetMaterialSMSprite( sprtImg, vo.resId,1);
				MaterialVo m = Manager<MaterialMgr>.GetIns().GetMaterial( vo.resId );
				// A material the player has never held counts as 0.
				haveNum = ( m==null ) ? 0 : m.count;
				d.Data = vo.resId;
			}

			GameObject arrowObj = GameTools.GetGameObject("Forge_obj_Material"+(i+1).ToString()+"_Frame_Effect",wndObject);
			
			// The arrow effect is shown only on slots that are satisfied.
			if( needCount <= haveNum )
			{
				arrowObj.SetActive(true);
				lblNum.text = GameTools.EncodeColor(Color.green) + GameTools.FormatDigitText(haveNum) + "/" + GameTools.FormatDigitText(needCount);
			}
			else
			{
				arrowObj.SetActive(false);
				lblNum.text = GameTools.EncodeColor(Color.red) + GameTools.FormatDigitText(haveNum) + "/" + GameTools.FormatDigitText(needCount);
				bCanForge = false;
			}
				
		}

		// needNum is counted before the currency slot, which adds one more if present.
		needNum = list.Count;
		
		//设置制作金额
		int money = Manager<PatternMgr>.GetIns().GetPatternMoney( patternVo.resId );
		// The currency slot sits at index list.Count. A cost of 0 hides that slot.
		if( money == 0 ) 
		{
			frameObj = arrMaterial[list.Count];
			NGUITools.SetActive(frameObj,false);
		}
		else
		{
			needNum++;
			frameObj = arrMaterial[list.Count];
			NGUITools.SetActive(frameObj,true);
			
			sprtFrame = GameTools.GetComponent<UISprite>("Forge_Image_MaterialFrame"+(list.Count+1),wndObject);
			sprtImg = GameTools.GetComponent<UISprite>("Forge_Image_MaterialImg"+(list.Count+1),wndObject);
			btn = GameTools.GetComponent<UIImageButton>("Forge_Btn_lHightMaterial"+(list.Count+1),wndObject);
			lblName = GameTools.GetComponent<UILabel>("Forge_Label_Materialname"+(list.Count+1),wndObject);
			lblNum = GameTools.GetComponent<UILabel>("Forge_Lable_MaterialNum"+(list.Count+1),wndObject);
			GameTools.EventClick("Forge_Btn_lHightMaterial"+(list.Count+1), wndObject, "OnProduceBtnClickOther");
			
			int materialResId = 71906;
			
			IDictionary equitData = BaseData.GetInst().GetPropData(materialResId);
			
			quality = int.Parse( equitData["quality"].ToString());
			
			GameTools.SetQualitySprite( sprtFrame, quality,1);
			
			GameTools.SetQualityBtnSprite(btn, quality);
			
			// This slot's name is a fixed text rather than coming from the prop data.
			lblName.text = "星钻";
			needCount = money;
			
			UIData d = frameObj.AddComponent<UIData>();
			d.Data = materialResId;
			
			GameTools.SetIconSprite(sprtImg, materialResId, 1);
			
			// Held amount is the player's silver. The label shows only the cost, green when
			// affordable and red when not.
			haveNum = PlayerInfo.GetIns().silver;
			
			GameObject arrowObj = GameTools.GetGameObject("Forge_obj_Material"+(list.Count+1).ToString()+"_Frame_Effect",wndObject);
			if( needCount <= haveNum )
			{
				arrowObj.SetActive(true);
				lblNum.text = GameTools.EncodeColor(Color.green) + GameTools.FormatDigitText(needCount);
			}
			else
			{
				arrowObj.SetActive(false);
				lblNum.text = GameTools.EncodeColor(Color.red) + GameTools.FormatDigitText(needCount);
				bCanForge = false;
			}
		}
		
		// Hides every slot after the currency position. With list.Count 2, slot index 2 holds
		// currency and index 3 is hidden.
		for( int i = (list.Count+1); i < 4; i++ )
		{
			frameObj = arrMaterial[i];
			NGUITools.SetActive(frameObj,false);
		}
		
		UIImageButton forgeBtn = GameTools.GetComponent<UIImageButton>("Forge_btn_forgeBtn", wndObject);
		// Only the button sprite and the frame effect change. The button stays active in both
		// states.
		if(bCanForge==true)
		{
			GameTools.SetImgBtn( forgeBtn, "BXJG_AtlasFollowerFormation",
				"Follower88","Follower88","Follower88","Follower88",true);
			equipFrameEffect.SetActive(true);
		}	
		else
		{
			GameTools.SetImgBtn( forgeBtn, "BXJG_AtlasFollowerFormation",
				"Follower98","Follower98","Follower98","Follower98",true);
			equipFrameEffect.SetActive(false);
		}
			
	}
	
	public bool CanForge()
	{

		// Needs a loaded, non-empty list and enough silver for list[0].Money, on top of every slot
		// check in SetDrawing.
		if( list != null && list.Count > 0 && list[0].Money <= PlayerInfo.GetIns().silver )
			return bCanForge;
		return false;
	}
	
	public bool HaveGen()
	{
		return isHaveGen;
	}
	
	public int GetNeedNum()
	{
		return needNum;
	}
	
	public int GetResId( int _wz )
	{
		// Position 1 and 2 map to list entries 1 and 2. Any other value returns the pattern's own
		// resource ID.
		int res = _wz==1?list[1].resId:_wz == 2? list[2].resId:patternVo.resId;
		return res;
	}
}
