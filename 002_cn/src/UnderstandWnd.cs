/*
 * Drives a popup that raises one target skill by choosing up to five other skills to spend on it.
 * The "pre" view shows the target skill and the five chosen slots, with a success rate and a
 * silver cost. The "after" view compares the skill's level and values before and after. InitEvent
 * caches the widgets that every later call uses, so it must run first. SetSkill or SetInitSkill
 * loads the target from the mix and prop tables, ShowPrePanel fills the slots from a list of
 * transforms, and UpdateSkill swaps in a new result while keeping the previous one for comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class UnderstandWnd : PopWndBase
{
	public UnderstandWnd()
	{
	}

	/// <summary>
	/// Closes with a delay. When the lineup window is showing or the training window exists, it
	/// also closes the player info window and, if the lineup window exists, calls its
	/// ShowFollImgTop. Because &amp;&amp; binds tighter than ||, an existing training window is
	/// enough on its own, while a hidden lineup window with no training window does nothing
	/// further.
	/// </summary>
	public override void Close()
	{
		this.delayClose();
		LineUpWnd wnd = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
		TrainingWnd trainingWnd = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
		if (wnd != null && wnd.IsShow || trainingWnd != null)
		{
			WndMgr.Instance().CloseWnd(WndID.WND_ID_PLAYERINFO);
			if (wnd != null)
			{
				wnd.ShowFollImgTop();
			}
		}
	}

	public FollowerVo GetFoll()
	{
		return this.follVo;
	}

	public int[] GetSelectSkill()
	{
		return this.arrSkillSelect;
	}

	public SkillVo GetSkill()
	{
		return this.skillVo;
	}

	/// <summary>
	/// Checks in a fixed order. No skill gives None, and a mix row whose nextid is 0 gives MaxLever
	/// before silver is looked at. Otherwise the player's silver is compared with the
	/// SkillMgr.GetConst cost for this resId: silver 900 against a cost of 1000 gives SilverLack,
	/// and 1000 against 1000 gives CanUnderstand.
	/// </summary>
	public UnderstandWnd.SkillState GetSkillState()
	{
		if (this.skillVo == null)
		{
			return UnderstandWnd.SkillState.None;
		}
		IDictionary mixData = BaseData.GetInst().GetMixData(this.skillVo.resId);
		int num = int.Parse(mixData["nextid"].ToString());
		if (num == 0)
		{
			return UnderstandWnd.SkillState.MaxLever;
		}
		if (PlayerInfo.GetIns().silver < Manager<SkillMgr>.GetIns().GetConst(this.skillVo.resId))
		{
			return UnderstandWnd.SkillState.SilverLack;
		}
		return UnderstandWnd.SkillState.CanUnderstand;
	}

	/// <summary>
	/// Reports whether skill instance insID already sits in one of the five slots, reading the
	/// SkillVo that ShowPrePanelInfo stored in each slot's UIData. The slot at seletSkillIndex
	/// (0-based) is skipped, so picking again for the same slot is not counted. With the default -1
	/// every slot counts, and empty slots have null Data and are passed over.
	/// </summary>
	public bool IsSelect(int insID)
	{
		for (int i = 0; i < 5; i++)
		{
			GameObject gameObject = GameTools.GetGameObject(string.Format("Understand_Obj_Skill{0}", i + 1), this.wndObject);
			UIData component = gameObject.GetComponent<UIData>();
			if (component != null && component.Data != null && ((SkillVo)component.Data).instId == insID && i != this.seletSkillIndex)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Looks up the panels, labels, sprites, buttons and five star objects by name under wndObject
	/// and caches them. SetSkill, ShowAfterPanelInfo and the panel switches dereference these
	/// fields, so this must run before them. Clicks are bound by handler name string.
	/// </summary>
	public override void InitEvent()
	{
		this.objPrePanel = GameTools.GetGameObject("Understand_Obj_PrePanel", this.wndObject);
		this.objAfterPanel = GameTools.GetGameObject("Understand_Obj_AfterPanel", this.wndObject);
		this.sprtSkillImg = GameTools.GetComponent<UISprite>("Understand_Img_skillImg", this.wndObject);
		this.sprtSkillFrame = GameTools.GetComponent<UISprite>("Understand_Img_skillFrame", this.wndObject);
		this.sprtSkillBtn = GameTools.GetComponent<UIImageButton>("Understand_Btn_skillHight", this.wndObject);
		this.lblName = GameTools.GetComponent<UILabel>("Understand_text_nameLb", this.wndObject);
		this.lblLv = GameTools.GetComponent<UILabel>("Understand_text_lvNumLb", this.wndObject);
		this.sprtSkillPro = GameTools.GetComponent<UISprite>("Understand_Img_Pro", this.wndObject);
		this.lblPro = GameTools.GetComponent<UILabel>("Understand_text_Pro", this.wndObject);
		this.lblType2 = GameTools.GetComponent<UILabel>("Understand_text_Type2", this.wndObject);
		this.btnUnderstand = GameTools.GetComponent<UIImageButton>("Understand_btn_understandBtn", this.wndObject);
		this.btnContinue = GameTools.GetComponent<UIImageButton>("Understand_btn_continue", this.wndObject);
		this.trfStarPanel = GameTools.GetTransform("Understand_Obj_StarPanel", this.wndObject);
		for (int i = 0; i < 5; i++)
		{
			this.arrStar[i] = GameTools.GetGameObject(string.Format("Understand_Img_star{0}", i + 1), this.wndObject);
		}
		GameTools.EventClick("Understand_btn_exitBtn", this.wndObject, "OnExitBtnClick");
		GameTools.EventClick("Understand_btn_continue", this.wndObject, "OnContinueBtnClick");
		GameTools.EventClick("Understand_btn_understandBtn", this.wndObject, "OnUnderstandBtnClick");
	}

	public void HideAfterPanel()
	{
		if (!this.objPrePanel.activeInHierarchy)
		{
			this.objPrePanel.SetActive(true);
		}
		if (this.objAfterPanel.activeInHierarchy)
		{
			this.objAfterPanel.SetActive(false);
		}
	}

	public void HideTipsPanel()
	{
	}

	/// <summary>
	/// Takes a field-by-field copy of curSkillVo into a fresh object, so later changes to
	/// curSkillVo or skillVo do not reach it. curSkillVo must already be set. UpdateSkill calls
	/// this before refreshing curSkillVo, so that preSkillVo keeps the previous skill for the after
	/// view.
	/// </summary>
	public void ResetPreSkillVo()
	{
		this.preSkillVo = new SkillVo();
		this.preSkillVo.instId = this.curSkillVo.instId;
		this.preSkillVo.resId = this.curSkillVo.resId;
		this.preSkillVo.followerId = this.curSkillVo.followerId;
		this.preSkillVo.pos = this.curSkillVo.pos;
		this.preSkillVo.attValue = this.curSkillVo.attValue;
		this.preSkillVo.price = this.curSkillVo.price;
		this.preSkillVo.lv = this.curSkillVo.lv;
		this.preSkillVo.exchangeid = this.curSkillVo.exchangeid;
		GDebug.Log5("ResetPreSkillVo : " + this.preSkillVo.resId);
	}

	/// <summary>
	/// Copies skillVo into a new curSkillVo in the same way; skillVo must not be null here.
	/// </summary>
	private void ResetCurSkillVo()
	{
		this.curSkillVo = new SkillVo();
		this.curSkillVo.instId = this.skillVo.instId;
		this.curSkillVo.resId = this.skillVo.resId;
		this.curSkillVo.followerId = this.skillVo.followerId;
		this.curSkillVo.pos = this.skillVo.pos;
		this.curSkillVo.attValue = this.skillVo.attValue;
		this.curSkillVo.price = this.skillVo.price;
		this.curSkillVo.lv = this.skillVo.lv;
		this.curSkillVo.exchangeid = this.skillVo.exchangeid;
		GDebug.Log5("ResetCurSkillVo : " + this.skillVo.resId);
	}

	/// <summary>
	/// Stores the follower and builds a target skill that holds only the resId and price of the
	/// follower's own skill, without touching any widget. On null the follower is cleared but the
	/// previous skillVo stays.
	/// </summary>
	public void SetFoll(FollowerVo fv)
	{
		this.follVo = fv;
		if (this.follVo == null)
		{
			return;
		}
		this.skillVo = new SkillVo();
		this.skillVo.resId = this.follVo.selfSkillResid;
		this.skillVo.price = this.follVo.selfSkillWorth;
	}

	/// <summary>
	/// Works like SetFoll, but also sets the initial-skill flag and renders the new skill through
	/// SetSkill.
	/// </summary>
	public void SetInitSkill(FollowerVo fv)
	{
		this.follVo = fv;
		this.isInitSkill = true;
		if (this.follVo == null)
		{
			return;
		}
		this.skillVo = new SkillVo();
		this.skillVo.resId = this.follVo.selfSkillResid;
		this.skillVo.price = this.follVo.selfSkillWorth;
		this.SetSkill(this.skillVo);
	}

	/// <summary>
	/// Zero-based index of the slot being replaced; IsSelect skips this slot.
	/// </summary>
	public void SetSelectSkillIndex(int index)
	{
		this.seletSkillIndex = index;
	}

	/// <summary>
	/// Loads the mix row for the skill and, through its itemid, the prop row. The prop row's
	/// quality drives the frame, the button sprite, the name color and the star count. The skill is
	/// then copied into curSkillVo and preSkillVo, which are equal at this point, and the
	/// understand button is set. On null it only clears skillVo.
	/// </summary>
	public void SetSkill(SkillVo s)
	{
		this.skillVo = s;
		if (this.skillVo == null)
		{
			return;
		}
		this.jsdSkill = BaseData.GetInst().GetMixData(this.skillVo.resId);
		int num = int.Parse(this.jsdSkill["itemid"].ToString());
		this.jsdProp = BaseData.GetInst().GetPropData(num);
		int num2 = int.Parse(this.jsdProp["quality"].ToString());
		GameObject gameObject = GameTools.GetGameObject("Understand_Obj_Type2", this.wndObject);
		int num3 = int.Parse(this.jsdSkill["skillType2"].ToString());
		// A skillType2 of 0 hides the secondary value row.
		if (num3 == 0)
		{
			NGUITools.SetActive(gameObject, false);
		}
		else
		{
			NGUITools.SetActive(gameObject, true);
			UISprite component = GameTools.GetComponent<UISprite>("Understand_Sprt_Sub2", this.wndObject);
			UISprite component2 = GameTools.GetComponent<UISprite>("Understand_Img_Type2", this.wndObject);
			GameTools.SetSkillTypeSprite(component2, num3);
			this.lblType2.text = "- " + this.jsdSkill["m_atk2"].ToString();
			// Codes 12, 13, 19, 20 and 21 get the Skill21 sprite instead of EquipEnhance21.
			// ShowAfterPanelInfo gives these same codes a minus sign.
			if (num3 == 12 || num3 == 13 || num3 == 19 || num3 == 20 || num3 == 21)
			{
				GameTools.SetImage(component, "AtlasContent", "Skill21", 1f);
			}
			else
			{
				GameTools.SetImage(component, "AtlasContent", "EquipEnhance21", 1f);
			}
		}
		GameTools.SetQualitySprite(this.sprtSkillFrame, num2, 1f);
		GameTools.SetSkillSMSprite(this.sprtSkillImg, num, 1f);
		GameTools.SetQualityBtnSprite(this.sprtSkillBtn, num2);
		GameTools.SetSkillTypeSprite(this.sprtSkillPro, int.Parse(this.jsdSkill["skillType"].ToString()));
		this.lblName.text = GameTools.GetColorByQuality(num2) + this.jsdProp["name"].ToString();
		this.lblLv.text = this.jsdSkill["LV"].ToString() + "级";
		this.lblPro.text = "+ " + this.jsdSkill["m_atk1"].ToString();
		this.trfStarPanel.localPosition = new Vector3(-150f, 35f, -4f);
		// Stars show the quality capped at five. Quality 3 turns stars 1 to 3 on and stars 4 and 5
		// off. At quality 5 or more the second loop does not run.
		for (int i = 0; i < num2 && i < 5; i++)
		{
			NGUITools.SetActive(this.arrStar[i], true);
		}
		for (int j = num2; j < 5; j++)
		{
			NGUITools.SetActive(this.arrStar[j], false);
		}
		this.ResetCurSkillVo();
		this.ResetPreSkillVo();
		// The button gets the active sprite only when the skill is below max level, at least one
		// slot is filled and silver covers the cost. Every other case gets the inactive sprite.
		UnderstandWnd.SkillState skillState = this.GetSkillState();
		if (skillState == UnderstandWnd.SkillState.MaxLever)
		{
			this.SetUnderstandBtnState(this.btnUnderstand, false);
		}
		else if (this.arrSkillSelect == null || this.arrSkillSelect.Length <= 0)
		{
			this.SetUnderstandBtnState(this.btnUnderstand, false);
		}
		else if (skillState == UnderstandWnd.SkillState.SilverLack)
		{
			this.SetUnderstandBtnState(this.btnUnderstand, false);
		}
		else
		{
			this.SetUnderstandBtnState(this.btnUnderstand, true);
		}
		// Binds the five slot buttons to OnAddBtnClick by name.
		for (int k = 0; k < 5; k++)
		{
			GameTools.EventClick(string.Format("Understand__Btn_SkillHight{0}", k + 1), this.wndObject, "OnAddBtnClick");
		}
	}

	public bool ShowAfterCallBack(int id)
	{
		return true;
	}

	/// <summary>
	/// Fills the before/after comparison. The left column reads the mix row of preSkillVo and the
	/// right column reads the cached jsdSkill of the current skill. Both must already be set by
	/// SetSkill or UpdateSkill.
	/// </summary>
	private void ShowAfterPanelInfo()
	{
		UILabel component = GameTools.GetComponent<UILabel>("Understand_text_Lv1", this.wndObject);
		UISprite component2 = GameTools.GetComponent<UISprite>("Understand_Img_Pro1", this.wndObject);
		UILabel component3 = GameTools.GetComponent<UILabel>("Understand_text_Pro1", this.wndObject);
		UILabel component4 = GameTools.GetComponent<UILabel>("Understand_text_Lv2", this.wndObject);
		UISprite component5 = GameTools.GetComponent<UISprite>("Understand_Img_Pro2", this.wndObject);
		UILabel component6 = GameTools.GetComponent<UILabel>("Understand_text_Pro2", this.wndObject);
		IDictionary mixData = BaseData.GetInst().GetMixData(this.preSkillVo.resId);
		GameTools.SetSkillTypeSprite(component2, int.Parse(mixData["skillType"].ToString()));
		component.text = mixData["LV"].ToString() + "级";
		string text = mixData["m_atk1"].ToString();
		// A value with a decimal point is shown as a truncated percentage, so "0.25" becomes 25%,
		// while "30" stays "+ 30". Invariant-culture parsing reads the dot as the decimal
		// separator whatever the device locale.
		if (text.Contains("."))
		{
			text = ((int)(double.Parse(text, CultureInfo.InvariantCulture) * 100.0)).ToString() + "%";
		}
		component3.text = "+ " + text;
		GameObject gameObject = GameTools.GetGameObject("Understand_Obj_BfPro2", this.wndObject);
		int num = int.Parse(mixData["skillType2"].ToString());
		if (num == 0)
		{
			NGUITools.SetActive(gameObject, false);
		}
		else
		{
			NGUITools.SetActive(gameObject, true);
			UISprite component7 = GameTools.GetComponent<UISprite>("Understand_Img_Pro12", this.wndObject);
			UILabel component8 = GameTools.GetComponent<UILabel>("Understand_text_Pro12", this.wndObject);
			GameTools.SetSkillTypeSprite(component7, num);
			component8.text = "+ " + mixData["m_atk2"].ToString();
			// The same code set as in SetSkill gets a minus sign; other codes get a plus.
			if (num == 12 || num == 13 || num == 19 || num == 20 || num == 21)
			{
				component8.text = "- " + mixData["m_atk2"].ToString();
			}
			else
			{
				component8.text = "+ " + mixData["m_atk2"].ToString();
			}
		}
		GameTools.SetSkillTypeSprite(component5, int.Parse(this.jsdSkill["skillType"].ToString()));
		component4.text = this.jsdSkill["LV"].ToString() + "级";
		string text2 = this.jsdSkill["m_atk1"].ToString();
		// Same percentage rule as for the left column.
		if (text2.Contains("."))
		{
			text2 = ((int)(double.Parse(text2, CultureInfo.InvariantCulture) * 100.0)).ToString() + "%";
		}
		component6.text = "+ " + text2;
		GameObject gameObject2 = GameTools.GetGameObject("Understand_Obj_AfPro2", this.wndObject);
		int num2 = int.Parse(this.jsdSkill["skillType2"].ToString());
		if (num2 == 0)
		{
			NGUITools.SetActive(gameObject2, false);
		}
		else
		{
			NGUITools.SetActive(gameObject2, true);
			UISprite component9 = GameTools.GetComponent<UISprite>("Understand_Img_Pro22", this.wndObject);
			UILabel component10 = GameTools.GetComponent<UILabel>("Understand_text_Pro22", this.wndObject);
			GameTools.SetSkillTypeSprite(component9, num2);
			if (num2 == 12 || num2 == 13 || num2 == 19 || num2 == 20 || num2 == 21)
			{
				component10.text = "- " + this.jsdSkill["m_atk2"].ToString();
			}
			else
			{
				component10.text = "+ " + this.jsdSkill["m_atk2"].ToString();
			}
		}
		// Continue gets the inactive sprite once the new skill has no next level.
		if (this.GetSkillState() == UnderstandWnd.SkillState.MaxLever)
		{
			this.SetUnderstandBtnState(this.btnContinue, false);
		}
		else
		{
			this.SetUnderstandBtnState(this.btnContinue, true);
		}
	}

	public void ShowAfterPanel()
	{
		if (this.objPrePanel.activeInHierarchy)
		{
			this.objPrePanel.SetActive(false);
		}
		if (!this.objAfterPanel.activeInHierarchy)
		{
			this.objAfterPanel.SetActive(true);
		}
		this.ShowAfterPanelInfo();
	}

	/// <summary>
	/// Fills the five slots from the list, where each item's UIData must hold a SkillVo. Each
	/// instId goes into arrSkillSelect and each resId into a local array for the rate. Slots past
	/// the list's count, or all five when the list is null or empty, are reset to the add icon with
	/// quality-1 frames and null Data. In the empty case arrSkillSelect becomes null.
	/// </summary>
	private void ShowPrePanelInfo(List<Transform> arrList)
	{
		GameObject gameObject = GameTools.GetGameObject("Understand_Obj_SelectPanel", this.wndObject);
		GameObject gameObject2 = GameTools.GetGameObject("Understand_Obj_AddPanel", this.wndObject);
		if (arrList != null && arrList.Count > 0)
		{
			this.arrSkillSelect = new int[arrList.Count];
			int[] array = new int[arrList.Count];
			NGUITools.SetActive(gameObject, true);
			NGUITools.SetActive(gameObject2, false);
			for (int i = 0; i < arrList.Count; i++)
			{
				UIData component = arrList[i].GetComponent<UIData>();
				SkillVo skillVo = (SkillVo)component.Data;
				this.arrSkillSelect[i] = skillVo.instId;
				array[i] = skillVo.resId;
				IDictionary mixData = BaseData.GetInst().GetMixData(skillVo.resId);
				int num = int.Parse(mixData["itemid"].ToString());
				IDictionary propData = BaseData.GetInst().GetPropData(num);
				int num2 = int.Parse(propData["quality"].ToString());
				GameObject gameObject3 = GameTools.GetGameObject(string.Format("Understand_Sprt_SkillImg{0}", i + 1), this.wndObject);
				GameObject gameObject4 = GameTools.GetGameObject(string.Format("Understand_Obj_Add{0}", i + 1), this.wndObject);
				GameObject gameObject5 = GameTools.GetGameObject(string.Format("Understand_Obj_Add_frame{0}", i + 1), this.wndObject);
				NGUITools.SetActive(gameObject3, true);
				NGUITools.SetActive(gameObject4, false);
				NGUITools.SetActive(gameObject5, true);
				GameObject gameObject6 = GameTools.GetGameObject(string.Format("Understand_Obj_Skill{0}", i + 1), this.wndObject);
				// A UIData is added when missing, so the slot always has somewhere to hold its
				// skill for IsSelect.
				UIData uidata = gameObject6.GetComponent<UIData>();
				if (uidata == null)
				{
					uidata = gameObject6.AddComponent<UIData>();
				}
				uidata.Data = skillVo;
				UISprite component2 = GameTools.GetComponent<UISprite>(string.Format("Understand_Sprt_SkillFrame{0}", i + 1), this.wndObject);
				UISprite component3 = GameTools.GetComponent<UISprite>(string.Format("Understand_Sprt_SkillImg{0}", i + 1), this.wndObject);
				UIImageButton component4 = GameTools.GetComponent<UIImageButton>(string.Format("Understand__Btn_SkillHight{0}", i + 1), this.wndObject);
				GameTools.SetQualitySprite(component2, num2, 1f);
				GameTools.SetSkillSMSprite(component3, num, 1f);
				GameTools.SetQualityBtnSprite(component4, num2);
			}
			for (int j = arrList.Count; j < 5; j++)
			{
				GameObject gameObject7 = GameTools.GetGameObject(string.Format("Understand_Sprt_SkillImg{0}", j + 1), this.wndObject);
				GameObject gameObject8 = GameTools.GetGameObject(string.Format("Understand_Obj_Add{0}", j + 1), this.wndObject);
				GameObject gameObject9 = GameTools.GetGameObject(string.Format("Understand_Obj_Add_frame{0}", j + 1), this.wndObject);
				NGUITools.SetActive(gameObject7, false);
				NGUITools.SetActive(gameObject8, true);
				NGUITools.SetActive(gameObject9, false);
				GameObject gameObject10 = GameTools.GetGameObject(string.Format("Understand_Obj_Skill{0}", j + 1), this.wndObject);
				UIData uidata2 = gameObject10.GetComponent<UIData>();
				if (uidata2 == null)
				{
					uidata2 = gameObject10.AddComponent<UIData>();
				}
				uidata2.Data = null;
				UISprite component5 = GameTools.GetComponent<UISprite>(string.Format("Understand_Sprt_SkillFrame{0}", j + 1), this.wndObject);
				UIImageButton component6 = GameTools.GetComponent<UIImageButton>(string.Format("Understand__Btn_SkillHight{0}", j + 1), this.wndObject);
				int num3 = 1;
				GameTools.SetQualitySprite(component5, num3, 1f);
				GameTools.SetQualityBtnSprite(component6, num3);
			}
			UILabel component7 = GameTools.GetComponent<UILabel>("Understand_Lbl_Succeed", this.wndObject);
			UILabel component8 = GameTools.GetComponent<UILabel>("Understand_Lbl_Silver", this.wndObject);
			// The value from UpSkill, computed from the chosen resIds and the target resId, is
			// multiplied by 100 and shown with two decimals, so 0.375 shows as 37.50%. The silver
			// label shows the same GetConst cost that GetSkillState compares against.
			component7.text = (Manager<SkillMgr>.GetIns().UpSkill(array, this.skillVo.resId) * 100.0).ToString("0.00") + "%";
			component8.text = Manager<SkillMgr>.GetIns().GetConst(this.skillVo.resId).ToString();
		}
		else
		{
			this.arrSkillSelect = null;
			NGUITools.SetActive(gameObject, false);
			NGUITools.SetActive(gameObject2, true);
			for (int k = 0; k < 5; k++)
			{
				GameObject gameObject11 = GameTools.GetGameObject(string.Format("Understand_Sprt_SkillImg{0}", k + 1), this.wndObject);
				GameObject gameObject12 = GameTools.GetGameObject(string.Format("Understand_Obj_Add{0}", k + 1), this.wndObject);
				GameObject gameObject13 = GameTools.GetGameObject(string.Format("Understand_Obj_Add_frame{0}", k + 1), this.wndObject);
				NGUITools.SetActive(gameObject11, false);
				NGUITools.SetActive(gameObject12, true);
				NGUITools.SetActive(gameObject13, false);
				GameObject gameObject14 = GameTools.GetGameObject(string.Format("Understand_Obj_Skill{0}", k + 1), this.wndObject);
				UIData uidata3 = gameObject14.GetComponent<UIData>();
				if (uidata3 == null)
				{
					uidata3 = gameObject14.AddComponent<UIData>();
				}
				uidata3.Data = null;
				UISprite component9 = GameTools.GetComponent<UISprite>(string.Format("Understand_Sprt_SkillFrame{0}", k + 1), this.wndObject);
				UIImageButton component10 = GameTools.GetComponent<UIImageButton>(string.Format("Understand__Btn_SkillHight{0}", k + 1), this.wndObject);
				int num4 = 1;
				GameTools.SetQualitySprite(component9, num4, 1f);
				GameTools.SetQualityBtnSprite(component10, num4);
			}
		}
		// Same button rule as in SetSkill, now applied to the new selection.
		UnderstandWnd.SkillState skillState = this.GetSkillState();
		if (skillState == UnderstandWnd.SkillState.MaxLever)
		{
			this.SetUnderstandBtnState(this.btnUnderstand, false);
		}
		else if (this.arrSkillSelect == null || this.arrSkillSelect.Length <= 0)
		{
			this.SetUnderstandBtnState(this.btnUnderstand, false);
		}
		else if (skillState == UnderstandWnd.SkillState.SilverLack)
		{
			this.SetUnderstandBtnState(this.btnUnderstand, false);
		}
		else
		{
			this.SetUnderstandBtnState(this.btnUnderstand, true);
		}
	}

	/// <summary>
	/// Switches to the selection view and then refreshes its slots.
	/// </summary>
	public void ShowPrePanel(List<Transform> arrList)
	{
		NGUITools.SetActive(this.objAfterPanel, false);
		NGUITools.SetActive(this.objPrePanel, true);
		this.ShowPrePanelInfo(arrList);
	}

	public IEnumerator ShowTipsPanel(bool isSucceed)
	{
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(0.5f);
	}

	/// <summary>
	/// Puts one sprite on all four image states: Follower88 when active, Follower98 when inactive.
	/// </summary>
	private void SetUnderstandBtnState(UIImageButton btn, bool isActive)
	{
		if (isActive)
		{
			GameTools.SetImgBtn(btn, "BXJG_AtlasFollowerFormation", "Follower88", "Follower88", "Follower88", "Follower88", true);
		}
		else
		{
			GameTools.SetImgBtn(btn, "BXJG_AtlasFollowerFormation", "Follower98", "Follower98", "Follower98", "Follower98", true);
		}
	}

	/// <summary>
	/// Each opening starts with an empty selection, because ShowPrePanel(null) clears
	/// arrSkillSelect and all five slots.
	/// </summary>
	public override void Show()
	{
		base.Show(this.wndObject, new object[0]);
		this.HideTipsPanel();
		this.ShowPrePanel(null);
	}

	/// <summary>
	/// Applies a new result skill. preSkillVo is taken from the old curSkillVo first, so the after
	/// view compares old against new. Only the level and value labels are refreshed here, not the
	/// icon, name or stars. On null it returns after storing null.
	/// </summary>
	public void UpdateSkill(SkillVo s)
	{
		this.ResetPreSkillVo();
		this.skillVo = s;
		if (this.skillVo == null)
		{
			return;
		}
		// Copies from the skillVo that was just assigned.
		this.ResetCurSkillVo();
		this.jsdSkill = BaseData.GetInst().GetMixData(this.skillVo.resId);
		int num = int.Parse(this.jsdSkill["itemid"].ToString());
		this.jsdProp = BaseData.GetInst().GetPropData(num);
		this.lblLv.text = this.jsdSkill["LV"].ToString() + "级";
		this.lblPro.text = "+ " + this.jsdSkill["m_atk1"].ToString();
		this.lblType2.text = "- " + this.jsdSkill["m_atk2"].ToString();
		this.ShowAfterPanelInfo();
	}

	private GameObject objPrePanel;

	private GameObject objAfterPanel;

	private UISprite sprtSkillImg;

	private UISprite sprtSkillFrame;

	private UIImageButton sprtSkillBtn;

	private UILabel lblName;

	private UILabel lblLv;

	private UISprite sprtSkillPro;

	private UILabel lblPro;

	private UILabel lblType2;

	private UIImageButton btnUnderstand;

	private UIImageButton btnContinue;

	private Transform trfStarPanel;

	/// <summary>
	/// Five star objects, indexed by star number minus one and filled in InitEvent.
	/// </summary>
	private GameObject[] arrStar = new GameObject[5];

	private SkillVo skillVo;

	/// <summary>
	/// Mix table row of skillVo, cached by SetSkill and UpdateSkill and read by ShowAfterPanelInfo.
	/// </summary>
	private IDictionary jsdSkill;

	private IDictionary jsdProp;

	/// <summary>
	/// Instance ids of the chosen skills in slot order; null when no slot is filled.
	/// </summary>
	private int[] arrSkillSelect;

	/// <summary>
	/// Copy of the skill before the latest update, shown on the left of the after panel.
	/// </summary>
	private SkillVo preSkillVo;

	private SkillVo curSkillVo;

	private FollowerVo follVo;

	private bool isInitSkill;

	/// <summary>
	/// -1 means IsSelect excludes no slot.
	/// </summary>
	private int seletSkillIndex = -1;

	/// <summary>
	/// Result of GetSkillState; None occurs only when no skill is set.
	/// </summary>
	public enum SkillState
	{
		CanUnderstand,
		MaxLever,
		SilverLack,
		None
	}
}
