/*
 * Runs the skill-refining panel. Unassigned follower cards and soul stacks are listed in two
 * grids, and clicking them feeds experience into a working copy of a skill. Each selection records
 * IDs in two lists and raises the copy's experience, moving its resId forward along the nextid
 * chain of mix data until the level's need is no longer met. The player-level cap also stops it
 * there. Deselecting rebuilds the level from the chain start, and ResetData redraws level,
 * properties and the progress bar after every change. SetUniqueSkill must run before any
 * selection, because the selection methods read skillVo and jsdSkillData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FormulasWnd : ListPopWndBase
{
	UIGrid tblFoll;							//炼魂卡片框
	UIGrid tblSoul;							//炼魂灵魂
	
	UILabel lblLv;							//等级
	UILabel lblPro1;						//属性1
	UILabel lblPro2;						//属性2
	UILabel lblPreViewLv;					//预览等级
	UILabel lblExp;							//经验
	UISprite formulasForeground;			//进度条
	
	GameObject objNextPro;					//面板属性
										
	/// <summary>
	/// Holds one follower instance ID per selected card.
	/// </summary>
	List<uint> arrFollSelect = new List<uint>();			//炼魂卡片
	/// <summary>
	/// Holds one entry per selected soul copy, stored by resource ID, so the same ID repeats once
	/// per click.
	/// </summary>
	List<uint> arrSoulSelect = new List<uint>();			//炼魂灵魂
	/// <summary>
	/// Working copy of the skill being refined. Selections change this copy, never the object
	/// passed to SetUniqueSkill.
	/// </summary>
	UniqueSkillVo skillVo;									//技能
	uint skillResID;										//技能ID		
	/// <summary>
	/// Mix data for skillVo's current level. Several methods reassign it as the level changes.
	/// </summary>
	IDictionary jsdSkillData;								//技能数据
	GameObject formulas_panel;
	
	
	public override void InitEvent()
	{
		GameTools.EventClick("Formulas_Btn_Ok",wndObject,"OnOkBtnClick");
		GameTools.EventClick("Formulas_Btn_Quit",wndObject,"OnQuitBtnClick");
		tblFoll = GameTools.GetComponent<UIGrid>("Formulas_Tbl_Foll",wndObject);
		tblSoul = GameTools.GetComponent<UIGrid>("Formulas_Tbl_Soul",wndObject);
		lblLv = GameTools.GetComponent<UILabel>("Formulas_Lbl_Lv",wndObject);
		lblPro1 = GameTools.GetComponent<UILabel>("Formulas_Lbl_Pro1",wndObject);
		lblPro2 = GameTools.GetComponent<UILabel>("Formulas_Lbl_Pro2",wndObject);
		objNextPro = GameTools.GetGameObject("Formulas_Obj_NextPro",wndObject);
		
		lblPreViewLv = GameTools.GetComponent<UILabel>("Formulas_Lbl_PreViewLv",wndObject);
		lblExp = GameTools.GetComponent<UILabel>("Formulas_Lbl_Exp",wndObject);
		formulasForeground = GameTools.GetComponent<UISprite>("FormulasForeground",wndObject);
	}
	
	public override void Show ()
	{
		base.Show (wndObject);
		// The lists are replaced rather than cleared, so lists fetched earlier through the getters
		// keep their old contents.
		arrFollSelect = new List<uint>();
		arrSoulSelect = new List<uint>();
		// Nothing is loaded here until FollowerMgr reports loaded.
		if( Manager<FollowerMgr>.GetIns().Loaded )
			LoadFoll();
		
	}
	
	public override void Close ()
	{
		base.delayClose();
	}
	
	public List<uint> GetSelectFoll()
	{
		return arrFollSelect;
	}
	
	public List<uint> GetSelectSoul()
	{
		return arrSoulSelect;
	}
	
	public uint GetSkillResID()
	{
		return skillResID;
	}
	
	public void SetSkillResID( int resID )
	{
		skillResID = (uint)resID;
	}
	
	public void LoadFoll()
	{
		ShowFoll();
		ShowSoul();
	}
	
	public void ShowFoll()
	{
		List<FollowerVo> arrFoll = Manager<FollowerMgr>.GetIns().GetFormulasList();
		if( arrFoll == null ) return;
		for( int i = 0; i < arrFoll.Count; i++ )
		{
			// Followers with lineUp set are skipped and get no card.
			if( arrFoll[i].lineUp == true ) continue;
			
			GameObject folObj = NGUITools.AddChild( tblFoll.gameObject, PrefabMgr.Instance().GetPrefab("FollSMItem") );
			// The i+100 prefix makes names such as 100FollSMItem and 101FollSMItem, in list order
			// and with equal digit counts while i stays below 900.
			folObj.name = (i+100).ToString()+folObj.name;	
			UIData data = (UIData)folObj.AddComponent("UIData");
			data.Data = arrFoll[i];
			
			GameTools.SetFollSMItem( folObj, arrFoll[i].resId, true,wndObject, "OnFollBtnClick" );
			UIButtonMessage bMsg = GameTools.GetComponent<UIButtonMessage>("FollSMItem_Btn_FollHight", folObj);
			bMsg.limitPressTime = false;
		}
		tblFoll.Reposition();
	}
	
	public void ShowSoul()
	{
		List<FollowerVo> arrSoul = Manager<SoulMgr>.GetIns().GetList(false);
		if( arrSoul == null ) return;
		for( int i = 0; i < arrSoul.Count; i++ )
		{
			GameObject soulObj = NGUITools.AddChild( tblSoul.gameObject, PrefabMgr.Instance().GetPrefab("FollNumSMItem") );
			soulObj.name = (i+100).ToString()+soulObj.name;
			UIData data = (UIData)soulObj.AddComponent("UIData");
			data.Data = arrSoul[i];
			
			GameTools.SetFollNumSMItem( soulObj, arrSoul[i], true,wndObject,"OnSoulBtnClick" );
			
			GameObject objSoulNum = GameTools.GetGameObject("FollNumSMItem_Obj_Num", soulObj);
			// The count badge is shown only when more than one copy of the soul is held.
			if( arrSoul[i].soulCount > 1 )
				NGUITools.SetActive( objSoulNum,true );
			else
				NGUITools.SetActive( objSoulNum,false );
			UIButtonMessage bMsg = GameTools.GetComponent<UIButtonMessage>("FollNumSMItem_Btn_FollHight", soulObj);
			bMsg.limitPressTime = false;
		}
		tblSoul.Reposition();
	}
	
	//设置技能信息及属性
	public void SetUniqueSkill( UniqueSkillVo k)
	{
		// A null skill leaves the previous skill state unchanged.
		if( k == null ) return;
		
		skillResID = (uint)k.resId;
		// Copies resId, currExp and exchangeid into a new object, so later leveling changes only
		// this window's copy.
		skillVo = new UniqueSkillVo();
		SkillCopy( skillVo, k);
		
		UISprite sprtIcon = GameTools.GetComponent<UISprite>("Formulas_Sprt_Img",wndObject);
		UIImageButton BtnIcon = GameTools.GetComponent<UIImageButton>("Formulas_Btn_Hight",wndObject);
		UISprite sprtPro1 = GameTools.GetComponent<UISprite>("Formulas_Sprt_Pro1",wndObject);
		UISprite sprtPro2 = GameTools.GetComponent<UISprite>("Formulas_Sprt_Pro2",wndObject);
		UILabel lableName = GameTools.GetComponent<UILabel>("Formulas_Lbl_Name",wndObject);
		
		
		jsdSkillData = BaseData.GetInst().GetMixData( skillVo.resId );
		int quality = 1;
		
		GameTools.SetUniqueSkillSMSprite( sprtIcon, skillVo.resId );
		GameTools.SetEquipProSprite( sprtPro1, int.Parse( jsdSkillData["Property1"].ToString()));
		GameTools.SetEquipProSprite( sprtPro2, int.Parse( jsdSkillData["Property1"].ToString()));
		lableName.text = GameTools.GetColorByPro(int.Parse( jsdSkillData["Property1"].ToString())) + jsdSkillData["name"].ToString();
		ResetData();
	}
	
	void ClearFoll()
	{
		GameTools.DestroyChildren(tblFoll.transform);
	}
	
	void CleatSoul()
	{
		GameTools.DestroyChildren(tblSoul.transform);
	}
	
	public void ResetData()
	{
		// At max level (nextid 0) the next-level panel is hidden. Otherwise it shows only while
		// UpToLeaderMaxLv holds.
		jsdSkillData = BaseData.GetInst().GetMixData( skillVo.resId );
		IDictionary nextSkillData = null;
		
		int nextSkillId = int.Parse( jsdSkillData["nextid"].ToString());
		if( nextSkillId == 0 ) 
		{
			nextSkillData = jsdSkillData;
			lblPreViewLv.text = skillVo.currExp.ToString();
			lblExp.text = jsdSkillData["exp"].ToString();
			NGUITools.SetActive(objNextPro,false);
		}
		else
		{
			nextSkillData = BaseData.GetInst().GetMixData( nextSkillId );
			lblPreViewLv.text = skillVo.currExp.ToString();
			if( !UpToLeaderMaxLv() )
			{
				NGUITools.SetActive(objNextPro,false);
				lblExp.text = jsdSkillData["exp"].ToString();
			}
			else
			{
				NGUITools.SetActive(objNextPro,true);
				lblPro2.text = "+ " + nextSkillData["Property1value"].ToString();
				lblExp.text = jsdSkillData["exp"].ToString();
			}
		}
		
		lblLv.text = jsdSkillData["lv"].ToString() + "级";
		lblPro1.text = "+ " + jsdSkillData["Property1value"].ToString();
		// Fill is experience over the current level's need; for example, 30 of 120 gives 0.25.
		formulasForeground.fillAmount = (float)( (skillVo.currExp ) * 1.0 / int.Parse(jsdSkillData["exp"].ToString()));
	}
	
	//技能等级是否低于主角等级上限
	public bool UpToLeaderMaxLv()
	{
		jsdSkillData = BaseData.GetInst().GetMixData( skillVo.resId );
		int currLv = int.Parse( jsdSkillData["lv"].ToString() );
		// For a player at level 20, skill level 29 returns true and level 30 returns false.
		if( currLv < ( PlayerInfo.GetIns().lv + 10 ) ) return true;
		else return false;
	}
	
	//当经验达到最大等级的技能时
	public bool UpToSkillMaxLv()
	{
		jsdSkillData = BaseData.GetInst().GetMixData( skillVo.resId );
		int nextid = int.Parse( jsdSkillData["nextid"].ToString() );
		// A nextid of 0 marks the last level of the chain.
		if( nextid == 0 ) return true;
		else return false;
	}
	
	//恢复卡片
	public void RecoverFoll( GameObject obj)
	{
		UIData setData = obj.GetComponent<UIData>();
		UISprite sprtHight = GameTools.GetComponent<UISprite>("FollItem_Sprt_FollImg", obj);
		sprtHight.color = new Color32(255,255,255,255);
		// Removes one occurrence of this card's instance ID, then subtracts the card's points
		// through RecoverUniqueSkill.
		arrFollSelect.Remove( (uint)((FollowerVo)setData.Data).instId );
		int point = Manager<UniqueSkillMgr>.GetIns().GetPiontFoll( (FollowerVo)setData.Data );
		RecoverUniqueSkill( point );
		// Rebinds the card so its next click selects it again.
		GameTools.EventClick( "FollSMItem_Btn_FollHight", obj, wndObject,"OnFollBtnClick");
	}
	
	//恢复灵魂
	public void RecoverSoul( GameObject obj)
	{
		UILabel lblSoulNum = GameTools.GetComponent<UILabel>("FollNumSMItem_Lbl_Num",obj);
		GameObject objSoulNum = GameTools.GetGameObject("FollNumSMItem_Obj_Num",obj);
		
		UIData setData = obj.GetComponent<UIData>();
		
		
		uint resID = (uint)((FollowerVo)setData.Data).resId;
		
		int changeNum = 0;
		// Counts how many copies of this soul were selected, then removes them all at once.
		for( int i = 0; i < arrSoulSelect.Count; i++ ) if( arrSoulSelect[i] == resID ) changeNum++;
		arrSoulSelect.RemoveAll( (uint id)=>{return id == resID; });
		
		UISprite sprtHight = GameTools.GetComponent<UISprite>("FollNumSMItem_Sprt_FollImg", obj);
		sprtHight.color = new Color32(255,255,255,255);
		
		if( changeNum > 1 ) 
		{
			NGUITools.SetActive(objSoulNum,true);
			lblSoulNum.text = changeNum.ToString();
		}
		else
		{
			NGUITools.SetActive(objSoulNum,false);
			lblSoulNum.text = changeNum.ToString();
		}
		
		// Points removed scale with copies; with three selected copies, three times the
		// single-soul points are subtracted.
		int point = Manager<UniqueSkillMgr>.GetIns().GetPiontSoul( (FollowerVo)setData.Data ) * changeNum;
		RecoverUniqueSkill( point );
		GameTools.EventClick( "FollNumSMItem_Btn_FollHight", obj, wndObject, "OnSoulBtnClick");
	}
	
	/// <summary>
	/// Converts the current level and experience to a total, subtracts reducePoint and levels up
	/// again from the first level. This relies on the chain's resource IDs being consecutive, one
	/// per level.
	/// </summary>
	void RecoverUniqueSkill( int reducePoint )
	{
		int currLv = int.Parse(jsdSkillData["lv"].ToString());
		// For resId 1005 at level 5, fromId is 1001 and toId is 1004; the experience needs of 1001
		// to 1004 are added to currExp.
		int fromId = skillVo.resId - currLv + 1;
		int toId = skillVo.resId - 1;
		int resultPoint = skillVo.currExp;
		
		//加总数
		IDictionary temp = null;
		for( int i = fromId; i <= toId; i++ )
		{
			temp = BaseData.GetInst().GetMixData(i);
			if( temp != null )	
				resultPoint += int.Parse( temp["exp"].ToString());
		}

		skillVo.currExp = resultPoint - reducePoint;

		// The skill is first reset to the chain's first level, then advanced by the loop below.
		skillVo.resId = fromId;
		
		temp =  BaseData.GetInst().GetMixData(fromId);
		int currSkillPoint = int.Parse( temp["exp"].ToString());
		// Each pass pays one level's need and follows nextid. At the chain end, experience is
		// clamped to that level's need and the loop stops.
		while( fromId != 0 && skillVo.currExp >= currSkillPoint )
		{
			skillVo.currExp -=  currSkillPoint;
			fromId = int.Parse( temp["nextid"].ToString());
			//修改0.5层级的的情况
			if( fromId == 0 ) { skillVo.currExp = currSkillPoint; }
			else skillVo.resId = fromId;
			
			temp =  BaseData.GetInst().GetMixData(fromId);
			if( temp == null ) break;
			currSkillPoint = int.Parse( temp["exp"].ToString() );
		}
		
		ResetData();
	}
	
	//设置卡片
	public void SetFollSelect( GameObject obj)
	{
		// Greys the card, records its instance ID and asks UniqueSkillMgr for the new experience
		// total.
		UIData setData = obj.GetComponent<UIData>();
		UISprite sprtHight = GameTools.GetComponent<UISprite>("FollItem_Sprt_FollImg", obj);
		sprtHight.color = new Color32(168,168,168,255);
		
		arrFollSelect.Add( (uint)((FollowerVo)setData.Data).instId  );
		
		int currSkillPoint = int.Parse( jsdSkillData["exp"].ToString());
		int currSkillLv = int.Parse( jsdSkillData["lv"].ToString());

		int point = Manager<UniqueSkillMgr>.GetIns().ShowProgressFoll( (FollowerVo)setData.Data, skillVo.currExp);
		skillVo.currExp = point;
		
		// Levels up while experience covers the need. At level (player level + 9) experience is
		// reset to 0 and resId moves one step, so leftover points are dropped and the skill stops
		// at player level + 10.
		while( skillVo.currExp >= currSkillPoint )
		{
			jsdSkillData = BaseData.GetInst().GetMixData( skillVo.resId );
			currSkillPoint = int.Parse( jsdSkillData["exp"].ToString());
			if( skillVo.currExp < currSkillPoint ) break;
			currSkillLv = int.Parse( jsdSkillData["lv"].ToString());
			if( currSkillLv == ( PlayerInfo.GetIns().lv + 10 - 1) )
			{
				//大于主角经验
				skillVo.currExp = 0;
				skillVo.resId = int.Parse( jsdSkillData["nextid"].ToString());
				break;
			}
			else
			{
				skillVo.currExp -=  currSkillPoint;
				int nextId = int.Parse( jsdSkillData["nextid"].ToString());
				// At the last level, experience is clamped to the level's need instead of
				// advancing.
				if( nextId == 0 ) { skillVo.currExp = currSkillPoint; break; }
				skillVo.resId = nextId;
			}
		}
		
		ResetData();
		
		// Rebinds the card so its next click undoes the selection.
		GameTools.EventClick( "FollSMItem_Btn_FollHight", obj, wndObject,"OnRecoverFollBtnClick");
	}
	
	//设置灵魂
	public void SetSoulSelect( GameObject obj)
	{
		UILabel lblSoulNum = GameTools.GetComponent<UILabel>("FollNumSMItem_Lbl_Num",obj);
		GameObject objSoulNum = GameTools.GetGameObject("FollNumSMItem_Obj_Num",obj);
		
		UIData setData = obj.GetComponent<UIData>();

		// The badge label text doubles as the remaining-copy counter, so it must hold a plain
		// integer.
		int resultSoulCount = int.Parse(lblSoulNum.text);
		
		// With no copies left, the item is only greyed and rebound to recovery, and no experience
		// is added.
		if( resultSoulCount == 0 )
		{
			NGUITools.SetActive(objSoulNum,false);
			UISprite sprtHight = GameTools.GetComponent<UISprite>("FollNumSMItem_Sprt_FollImg", obj);
			sprtHight.color = new Color32(168,168,168,255);
			
			GameTools.EventClick("FollNumSMItem_Btn_FollHight", obj, wndObject, "OnRecoverSoulBtnClick");
			return;
		}
		else
		{
			// Each click consumes one copy and records one resource ID entry.
			arrSoulSelect.Add( (uint)((FollowerVo)setData.Data).resId  );
			
			lblSoulNum.text = ( resultSoulCount - 1 ).ToString();
			
			int currSkillPoint = int.Parse( jsdSkillData["exp"].ToString());
			int currSkillLv = int.Parse( jsdSkillData["lv"].ToString());

			int point = Manager<UniqueSkillMgr>.GetIns().ShowProgressSoul( (FollowerVo)setData.Data, skillVo.currExp);
			skillVo.currExp = point;
			
			// Same level-up rules as SetFollSelect, including the player-level cap and the
			// chain-end clamp.
			while( skillVo.currExp >= currSkillPoint )
			{
				jsdSkillData = BaseData.GetInst().GetMixData( skillVo.resId );
				currSkillPoint = int.Parse( jsdSkillData["exp"].ToString());
				if( skillVo.currExp < currSkillPoint ) break;
				currSkillLv = int.Parse( jsdSkillData["lv"].ToString());
				if( currSkillLv == ( PlayerInfo.GetIns().lv + 10 - 1) )
				{
					//大于主角经验
					skillVo.currExp = 0;
					skillVo.resId = int.Parse( jsdSkillData["nextid"].ToString());
					break;
				}
				else
				{
					skillVo.currExp -=  currSkillPoint;
					int nextId = int.Parse( jsdSkillData["nextid"].ToString());
					if( nextId == 0 ) { skillVo.currExp = currSkillPoint; break; }
					skillVo.resId = nextId;
				}
			}
			
			ResetData();
			
			// At 0 remaining the item is greyed and rebound to recovery. At 1 the badge hides,
			// matching ShowSoul's rule of showing it only for counts above 1.
			if( resultSoulCount - 1 == 0 )
			{
				NGUITools.SetActive(objSoulNum,false);
				UISprite sprtHight = GameTools.GetComponent<UISprite>("FollNumSMItem_Sprt_FollImg", obj);
				sprtHight.color = new Color32(168,168,168,255);
				
				GameTools.EventClick("FollNumSMItem_Btn_FollHight", obj, wndObject,"OnRecoverSoulBtnClick");
			}
			else if( resultSoulCount - 1 == 1 )	
			{
				NGUITools.SetActive(objSoulNum,false);
			}
			else 
				NGUITools.SetActive(objSoulNum,true);
		}
		
	}
	
	/// <summary>
	/// Appends without touching the UI or the skill experience.
	/// </summary>
	public void AddSelectFoll( uint id )
	{
		arrFollSelect.Add(id);
	}
	
	public void AddSelectSoul( uint id )
	{
		arrSoulSelect.Add(id);
	}
	
	/// <summary>
	/// Returns the working copy, whose resId and currExp reflect every selection so far.
	/// </summary>
	public UniqueSkillVo GetSkilVo()
	{
		return skillVo;
	}
	
	void SkillCopy( UniqueSkillVo s1, UniqueSkillVo s2 )
	{
		// A null on either side leaves the target unchanged.
		if( s1 == null || s2 == null ) return;
		s1.resId = s2.resId;
		s1.currExp = s2.currExp;
		s1.exchangeid = s2.exchangeid;
	}
	
	public void ReLoad()
	{
		ClearFoll();
		CleatSoul();
		// Children are destroyed before LoadFoll rebuilds the grids, so items from the previous
		// load never remain alongside the new ones.
		arrSoulSelect = new List<uint>();
		arrFollSelect = new List<uint>();
		LoadFoll();
	}
}
