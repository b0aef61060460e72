/*
 * Routes skill-window clicks and server update messages to the SkillsWnd that Start fetches from
 * WndMgr. Start subscribes three Messenger events, and Close removes them. Show runs a timed chain
 * of Invoke calls (0.6 s, then 0.5 s, then a 0.5 s slide) and holds WndMgr's showing flag until
 * MoveEnd clears it and tells the window it is ready. Button handlers read the clicked NGUI
 * object's UIData to get a SkillVo or UniqueSkillVo and open the understand, info or formulas
 * window. Going to the previous page also unloads the icon atlas assets of the page being left.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System;

public class SkillsEvent : BaseEvent 
{
	/// <summary>
	/// Looked up once in Start and used by every handler, so Start must run before any message or
	/// click arrives.
	/// </summary>
	SkillsWnd wnd;
	GameObject skills_panel;
	/// <summary>
	/// The SkillVo last passed to the understand window; ResetSkillListShow hands it back when
	/// SKILL_UNDERSTAND_BTN_CLICK fires.
	/// </summary>
	SkillVo skillUnderStand;

	#region 系统函数
	void Start()
	{
		wnd = (SkillsWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_SKILLS);

		// Each listener added here is removed in Close with the same delegate, so any new
		// subscription needs a matching removal there.
		Messenger.AddListener(EventID.SKILL_UNDERSTAND_BTN_CLICK, ResetSkillListShow);
		Messenger.AddListener<int>(EventID.UPDATESKILL, OnUpdateSkillDelegate);
		Messenger.AddListener<int>(EventID.ID_SKILLENTRY, OnUpdateUniqueDelegate);

	}

	public override void Show()
	{
		base.Show ();
		// The flag stays true through the whole chain and is reset only in MoveEnd, 1.6 s later
		// (0.6 + 0.5 + 0.5).
		WndMgr.Instance().SetShowing(true);
		skills_panel = GameTools.GetGameObject("skills_panel",this.gameObject);
		Invoke ("WaitOtherWnd", 0.6f);
		
	}
	
	void WaitOtherWnd()
	{
		Invoke("BeginMove", 0.5f);
	}
	
	void BeginMove()
	{
		skills_panel.SetActive (true);
		// MoveFrom places the panel at y = -2 and eases it back to its current position over 0.5
		// s, which matches the Invoke delay below.
		iTween.MoveFrom (skills_panel,iTween.Hash("y",-2f,"time",0.5f,"easetype",iTween.EaseType.easeOutCubic));
		Invoke ("MoveEnd", 0.5f);
		
		Music.getInit().PlaySound("FaerieShow");
	}
	
	void MoveEnd()
	{
		WndMgr.Instance().SetShowing(false);
		wnd.ShowCompleted ();
		
	}
	
	public override void Close ()
	{
		Messenger.RemoveListener(EventID.SKILL_UNDERSTAND_BTN_CLICK, ResetSkillListShow);
		Messenger.RemoveListener<int>(EventID.UPDATESKILL, OnUpdateSkillDelegate);
		Messenger.RemoveListener<int>(EventID.ID_SKILLENTRY, OnUpdateUniqueDelegate);
		base.Close ();
	}

	#endregion

	#region lob服务器回呼定义的messenger事件分派处理
	public void ResetSkillListShow()
	{
		wnd.ResetSkillListShow(skillUnderStand );
	}

	public void OnSkillInfoDelegate()
	{
		wnd.ShowSkillPanel (true, true,-1);
	}

	public void OnAddSkillDelegate( int insID )
	{
		wnd.OnAddSkillDelegate(insID);
	}

	public void OnDeleteSkillDelegate( int insID )
	{
		wnd.OnDeleteSkillDelegate(insID);
	}

	public void OnUpdateSkillDelegate( int insID )
	{
		wnd.OnUpdateSkillDelegate(insID);
	}

	public void OnUpdateUniqueDelegate( int resID )
	{
		wnd.OnUpdateUniqueDelegate(resID);
	}
	#endregion

	#region  UI事件处理
	private void OnSkillOptBtnClick()
	{

		wnd.ShowSkillPanel (false, true,-1);

	}

	

	private void OnFormulasOptBtnClick()
	{
		wnd.ShowFormulasPanel (false);
	}
	
	public void OnUnderstandBtnClick()
	{
		// Expects the touched button's parent to hold a UIData whose Data is a SkillVo.
		GameObject btn = UICamera.currentTouch.current;
		UIData btnData = btn.transform.parent.GetComponent<UIData> ();


		UnderstandWnd wnd = (UnderstandWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_UNDERSTAND);
		if( wnd != null )
		{
			// Stored only when the understand window actually opened, so ResetSkillListShow always
			// refers to the skill last shown there.
			skillUnderStand = (SkillVo)btnData.Data;
			wnd.SetSkill( skillUnderStand );
		}

	}

	public void OnSkillSMFrameClick()
	{	

		GameObject  btn  = UICamera.currentTouch.current;
		if( btn == null )
		{
			return;
		}
		// The UIData sits on the grandparent of the touched object (button, then parent, then
		// grandparent); each missing step returns quietly.
		Transform skill = btn.transform.parent;
		if( skill == null )
		{
			return;
		}
		skill = skill.parent;
		if( skill == null )
		{
			return;
		}
		UIData skillData = (skill ).GetComponent<UIData> ();
		if( skillData == null )
		{
			return;
		}
		if( skillData.Data == null )
		{
			return;
        }

       
       // GetType().Equals requires the exact type, so an object of a class derived from SkillVo is
       // also ignored.
       if ( !skillData.Data.GetType().Equals(typeof(SkillVo)))
		{
			return;
		}
        
        SkillInfoWnd skillInfoSMWnd = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
		if (skillInfoSMWnd == null) {
						return;
				}
        
        
        SkillVo skillVo = (SkillVo)skillData.Data;
		skillInfoSMWnd.ShowInfo (skillVo.instId,skillVo.resId, -1,SkillInfoWnd.BtnShowType.UnderstandAndClose,false,null);
        
	}



	
	public void OnUpGradeBtnClick()
	{
		GameObject btn = UICamera.currentTouch.current;
		UIData btnData = btn.transform.parent.GetComponent<UIData> ();
		UniqueSkillVo vo = (UniqueSkillVo)btnData.Data;

		IDictionary dic0 = BaseData.GetInst ().GetMixData(vo.resId);
		// A nextid of 0 in the mix table ends the upgrade path; tip 201142 is shown instead.
		int nextId = int.Parse (dic0 ["nextid"].ToString());
		if( nextId == 0 )
		{
			GameTools.ShowTips( 201142 );
			return;
		}

		int lv = int.Parse(dic0["lv"].ToString());
		// Opens the formulas window only when the table level is below player level + 10. For
		// example, at player level 30, lv 39 opens it and lv 40 shows the text from mix entry
		// 201090.
		if( lv < PlayerInfo.GetIns().lv + 10)
		{
			FormulasWnd wnd = (FormulasWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FORMULAS);
			if( wnd == null )
			{
				return;
			}
			wnd.SetUniqueSkill((UniqueSkillVo)btnData.Data);
		}
		else
		{
			IDictionary dic = BaseData.GetInst().GetMixData(201090); // tip;
			GameTools.ShowTips( dic["des"].ToString());
		}
	}
	
	/// <summary>
	/// With no panel1 this only activates panel2. Otherwise panel1 slides to x -1.5 while panel2 is
	/// reset to local x 0 and slides in from x 1.5. The tween on this object carries the oncomplete
	/// that hides panel1 after 0.3 s.
	/// </summary>
	public void ScrollPanel( GameObject panel1, GameObject panel2)
	{
		if( panel1 == null )
		{
			panel2.SetActive( true );
			return;
		}
		
		iTween.MoveTo( panel1, iTween.Hash("x", -1.5f, "time", 0.3f,"easeType",iTween.EaseType.easeOutQuad));
		iTween.MoveTo(this.gameObject, iTween.Hash("x",0f,"time",0.3f,"oncomplete","ScrollEnd","oncompleteparams",panel1));
		panel2.transform.localPosition = new Vector3( 0f, panel2.transform.localPosition.y, panel2.transform.localPosition.z);
		panel2.SetActive( true );
		iTween.MoveFrom( panel2, iTween.Hash("x", 1.5f, "time", 0.3f,"easeType",iTween.EaseType.easeInQuad));
	}
	
	private void ScrollEnd( GameObject panel1 )
	{
		panel1.SetActive( false );
	}
	
	private void OnPreSkillPageClick()
	{
		wnd.ClearSkillList();
		// The page number is read before OnPreSkillPage changes it, so the coroutine unloads the
		// page being left; the deletion itself runs a frame later.
		StartCoroutine(DeleteCurSkillPageAsy(wnd.GetSkillPage()));
		wnd.OnPreSkillPage (true);
	}

	private void OnNextSkillPageClick()
	{

		wnd.ClearSkillList();
		wnd.OnNextSkillPage (true);
	}

	IEnumerator DeleteCurSkillPageAsy(int _page)
	{
		yield return new WaitForSeconds( 0f );
		DeleteCurSkillPage(_page);
	}

	void DeleteCurSkillPage(int _page)
	{
		if( wnd.GetSkillMgr() != null )
		{
			List<SkillVo> list= wnd.GetSkillMgr().GetPage( _page );
			
			DeleteAsset( list );
		}
	}

	/// <summary>
	/// For each skill, follows resId to itemid, then SmallIconId, then atlas name, then asset name,
	/// and deletes that asset through PrefabMgr. Nothing is deleted when LoadConfigData reports no
	/// config, and skills without an asset name are passed over.
	/// </summary>
	void DeleteAsset( List<SkillVo> list )
	{
		if( list == null)
		{
			return;
		}
		for( int i=0; i < list.Count;++ i)
		{
			IDictionary dic = BaseData.GetInst().GetMixData( list[i].resId );
			Int32 itemId = int.Parse( dic["itemid"].ToString() );
			IDictionary dic0 = BaseData.GetInst ().GetPropData(itemId);
			string smallIconID = dic0 ["SmallIconId"].ToString ();
			string atlasName = IconBaseData.GetInst().GetAtlasName(smallIconID);
			if( !LoadConfigData.GetInst ().IsNoConfig ()) 
			{
				string assetName =LoadConfigData.GetInst().GetAssetName(atlasName);
				
				if( assetName == null)
				{
					continue;
				}

				PrefabMgr.Instance().DelAsset(assetName,false);
			}
		}
	}

	private void OnGoToResidueBtnClick()
	{
		WndMgr.Instance().CloseWnd (WndID.WND_ID_SKILLS);
		WndMgr.Instance().CloseWnd (WndID.WND_ID_MISSIONDIALOG);
		TrainingWnd wnd = (TrainingWnd)WndMgr.Instance ().ShowWnd (WndID.WND_ID_TRAINING);
		// Set after ShowWnd so the training window opens on the Residue item type.
		wnd.firstItemType = TrainingWnd.ItemType.Residue;
	}
	#endregion




}
