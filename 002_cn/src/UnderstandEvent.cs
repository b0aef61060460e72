/*
 * Runs the skill awakening screen on top of UnderstandWnd. The player picks material skills in the
 * shared filter window, and an awaken request is then sent for either a standalone skill or a
 * follower's own skill. Results arrive as message 10170 or 10171; SkillAwaken handles both, plays
 * a success or failure effect and moves the window to its result panel. UPDATESKILL and
 * UPDATEFOLLOWER messages refresh the skill shown. Paging uses the shared page index and pageMgr,
 * which ResetFilterOrder or ShowUnUsedSkill builds.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class UnderstandEvent : BaseEvent
{
	void Start ()
	{
		understandWnd = (UnderstandWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_UNDERSTAND);
		succeed_particle_prefab = PrefabMgr.Instance().GetPrefab("qiang_hua_ji_neng_3");
		Fail_particle_prefab = PrefabMgr.Instance().GetPrefab("qiang_hua_shi_bai_text");
		
		Messenger.AddListener<int>(10170,SkillAwaken);
		Messenger.AddListener<int>(10171,SkillAwaken);
		Messenger.AddListener<int>(EventID.UPDATESKILL,UpDateSkill);
		Messenger.AddListener<int>(EventID.UPDATEFOLLOWER ,UpDateFoll);
		
		if(!Manager<SkillMgr>.GetIns().Loaded)
		{
			SessionMgr.Instance().SendGetSkillInfo();
		}
	}


	public override void Show ()
	{
		base.Show ();	
		
	}

	public override void Close ()
	{
		// The success effect is destroyed before the listeners that could create a new one are
		// removed.
		ClearParticle();
		Messenger.RemoveListener<int>(10170,SkillAwaken);
		Messenger.RemoveListener<int>(10171,SkillAwaken);
		Messenger.RemoveListener<int>(EventID.UPDATESKILL,UpDateSkill);
		Messenger.RemoveListener<int>(EventID.UPDATEFOLLOWER ,UpDateFoll);
		base.Close ();
	}
	public void Error_CallBack(int error)
	{
		GameTools.ShowTips(error);
	}
	public void SkillAwaken(int type)
	{
		// Only type 1 counts as success; any other value takes the failure branch.
		bool ret = ( type == 1 ? true : false );
		if(ret)
		{
			// The earlier success effect is destroyed first, so repeated successes do not pile up
			// effects under the root.
			ClearParticle();
			GameObject root = Utility.GetRoot();
			succeed_particle_prefab = PrefabMgr.Instance().GetPrefab("qiang_hua_ji_neng_3");
			succeed_particle = GameTools.AddPrimaryChild(root, succeed_particle_prefab);
			if(succeed_particle != null && succeed_particle.GetComponent<ParticleSystem>() != null){
				// Play is delayed 0.1 s through PlayEffect, and only when the spawned object has a
				// ParticleSystem.
				StartCoroutine(PlayEffect(succeed_particle.GetComponent<ParticleSystem>()));
			}
		}
		else
		{
			GameObject root = Utility.GetRoot();
			Fail_particle_prefab = PrefabMgr.Instance().GetPrefab("qiang_hua_shi_bai_text");		
			Fail_particle = GameTools.AddPrimaryChild(root, Fail_particle_prefab);	
			// On failure the window's pre-selected skill data is reset, and the tip panel
			// coroutine runs on this object.
			understandWnd.ResetPreSkillVo();
			StartCoroutine ( understandWnd.ShowTipsPanel(ret));
		}
		
		// Runs for both success and failure.
		understandWnd.ShowAfterPanel();
	}
	IEnumerator PlayEffect(ParticleSystem ps){
		yield return new WaitForSeconds(0.1f);
		ps.Play();
	}
	public void UpDateFoll(int insID)
	{
		// Ignored unless the window is showing a follower. The new SkillVo carries only that
		// follower's own skill resource id and worth.
		if(understandWnd.GetFoll() == null)
		{
			return;
		}
		FollowerVo vo = Manager<FollowerMgr>.GetIns().GetFollower(insID, false);
		if(vo != null){
			SkillVo skvo = new SkillVo();
			skvo.resId = vo.selfSkillResid;
			skvo.price = vo.selfSkillWorth;
			understandWnd.UpdateSkill(skvo);
			understandWnd.SetFoll(vo);
		}
	}
	public void UpDateSkill(int id)
	{
		SkillVo vo = Manager<SkillMgr>.GetIns().GetSkill(id);
		understandWnd.UpdateSkill(vo);
	}
	/// <summary>
	/// 当ExitBtn的Click时
	/// </summary>
	public void OnExitBtnClick()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_UNDERSTAND);
		// IsQianHua becomes true once any awaken request is sent, and nothing in this class sets
		// it back, so the broadcast also fires on every later exit.
		if(IsQianHua){
			Messenger.Broadcast(EventID.SKILL_UNDERSTAND_BTN_CLICK);
		}
		TrainingWnd wnd = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
		if(wnd != null ){
			wnd.ShowFollImgTop();
		}
	}
	
	void OnPrePageClick()
	{
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
		if(filterWnd != null)
		{
			// page changes first; then the filter window moves its own page, and the list is
			// redrawn from pageMgr.
			page--;
			filterWnd.PrePage();
			AddSkillItem();
		}
	}

	void OnNextPageClick()
	{
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
		if(filterWnd != null)
		{
			page++;
			filterWnd.NextPage();
			AddSkillItem();
		}
	}

	/// <summary>
	/// 当ContinueBtn的Click时
	/// </summary>
	public void OnContinueBtnClick()
	{
		UnderstandWnd.SkillState state = understandWnd.GetSkillState();
		//如果等级已满
		if(state == UnderstandWnd.SkillState.MaxLever)
		{
			GameTools.ShowTips(201141);
			return ;
		}
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER);
		if(filterWnd == null){
			return;
		}
		filterWnd.SetTitle(FilterWnd.TitleType.ChooseUnderstandSkill);
		filterWnd.SetOKBtnClickDelegate( this.gameObject,"OnFilterOkBtnClick" );
		filterWnd.SetDes(BaseData.GetInst().GetMixData(201078)["des"].ToString());
		// All skills are loaded, sorted ascending from page 0, and filtered by ResetFilterOrder.
		lstSkill = Manager<SkillMgr>.GetIns().GetList(false);
		isAscending = true;
		page = 0;
		ResetFilterOrder(lstSkill);
	}

	public void OnAddBtnClick()
	{
		GameObject objClick = UICamera.currentTouch.current;
		if(objClick == null)
		{
			Debug.Log("objclick is null");
			return ;
		}
		string clickName = objClick.name;
		if(clickName == null)
		{
			Debug.Log("clickName is null");
			return ;
		}
		// The slot index is the last character of the clicked object's name minus one, so a name
		// ending in "3" gives index 2. A name that does not end in a digit makes int.Parse throw.
		int idnex = int.Parse(clickName.Substring(clickName.Length -1))-1;
		understandWnd.SetSelectSkillIndex(idnex);
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER);
		if(filterWnd == null){
			return;
		}
		filterWnd.SetTitle(FilterWnd.TitleType.ChooseUnderstandSkill);
		filterWnd.SetOKBtnClickDelegate( this.gameObject,"OnFilterOkBtnClick" );
		filterWnd.SetDes(BaseData.GetInst().GetMixData(201078)["des"].ToString());
		isAscending = true;
		page = 0;
		// This path lists unused skills without sorting and without the self/equipped filter in
		// ResetFilterOrder.
		ShowUnUsedSkill();
	}

	public void OnUnderstandBtnClick()
	{
		// The checks run in order: max level, then an empty selection, then SilverLack. The
		// request is sent only after all three pass.
		int[] skillArray = understandWnd.GetSelectSkill();
		UnderstandWnd.SkillState state = understandWnd.GetSkillState();
		//如果等级已满
		if(state == UnderstandWnd.SkillState.MaxLever)
		{
			GameTools.ShowTips(201141);
			return ;
		}
		else if(skillArray == null || skillArray.Length <= 0)
		{
			GameTools.ShowTips(201096);
			return ;
		}
		else if(state == UnderstandWnd.SkillState.SilverLack)
		{
			GameTools.ShowTips(201512);
			return ;
		}
		IsQianHua = true;
		FollowerVo follVO = understandWnd.GetFoll();
		// With no follower, the window's skill is awakened by the skill's instance id; with a
		// follower, that follower's own skill is awakened by the follower's instance id.
		if(follVO == null)
		{
			SessionMgr.Instance().SendSkillAwaken(skillArray,(uint)understandWnd.GetSkill().instId);
		}
		else
		{
			SessionMgr.Instance().SendSelfSkillAwaken(skillArray,(uint)follVO.instId);
		}
		
		
		
	}
	
	public void OnFilterOkBtnClick()
	{
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
		List<Transform> lstGO = filterWnd.GetSelectItemList();
		// The whole selection, possibly empty, goes to the window's preview.
		understandWnd.ShowPrePanel(lstGO);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_FILTER);
	}
	void OnFilterOrderBtnClick()
	{
		isAscending = !isAscending;
		// Reordering always returns to the first page.
		page = 0;
		ResetFilterOrder(lstSkill);
	}
	/// <summary>
	/// 重设filter的排序
	/// </summary>
	void ResetFilterOrder(List<SkillVo> lst)
	{
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
		filterWnd.SetOrder(isAscending);
		List<SkillVo> tmpList = new List<SkillVo>();
		if(isAscending)
		{
			filterWnd.ClearFilterList();
			tmpList = Manager<SkillMgr>.GetIns().UpList(lst);
		}
		else
		{
			filterWnd.ClearFilterList();
			tmpList = Manager<SkillMgr>.GetIns().DownList(lst);
		}
		List<SkillVo> filterTmpList = new List<SkillVo>();
		//技能本身 不显示
		for(int i = 0; i < tmpList.Count; i++)
		{
			// Drops the skill being awakened and any skill whose followerId resolves to an
			// existing follower, so skills already held by a follower are not offered.
			if(tmpList[i].instId == understandWnd.GetSkill().instId)
			{
				continue;
			}
			SkillVo skill = tmpList[i];
			FollowerVo foll = Manager<FollowerMgr>.GetIns().GetFollower(skill.followerId, false);
			if(foll != null){
				continue;
			}
			filterTmpList.Add(tmpList[i]);
		}
		pageMgr = new BaseVoPageMgr<SkillVo>(filterTmpList);
		AddSkillItem();
	}
	public void ShowUnUsedSkill()
	{
		List<SkillVo> lstTrain = Manager<SkillMgr>.GetIns().GetUnUsedSkill(false);
		pageMgr = new BaseVoPageMgr<SkillVo>(lstTrain);
		AddSkillItem();
	}
	public void AddSkillItem()
	{
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
		if(filterWnd != null)
		{
			UITable uiTable = filterWnd.FilterTable();

			if(pageMgr == null)
			{
				return ;
			}
			
			List<SkillVo> lstItem = pageMgr.GetPage(page);
			if(lstItem == null){
				return ;
			}
			// With 3 pages, page 0 shows only the next button, page 1 shows both, and page 2 shows
			// only the previous button.
			if(page > 0)
			{
				GameObject objItem = NGUITools.AddChild(uiTable.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));	
				objItem.name = "00";
				UILabel uiLbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name",objItem);
				uiLbl.text = "上一页";
				GameTools.EventClick(objItem, null, this.gameObject,"OnPrePageClick");
			}
					
			for(int i=0; i<lstItem.Count; i++)
			{	
				//技能本身 不显示
				if(lstItem[i].instId == understandWnd.GetSkill().instId)
				{
					continue;
				}
				SkillVo skill = lstItem[i];
				GameObject objItem = NGUITools.AddChild(uiTable.gameObject, PrefabMgr.Instance().GetPrefab("SkillItemChoose"));				
				// Each item's name gets its loop index put in front of the prefab name.
				objItem.name = i+objItem.name;
				UIData uiData = objItem.AddComponent<UIData>();
				uiData.Data = skill;
				GameTools.SetSkillFilterItem(objItem.gameObject, skill,null);

				UICheckbox checkBox = GameTools.GetComponent<UICheckbox>("SkillItemChoose_Ckb_Select",objItem);
				checkBox.isChecked = understandWnd.IsSelect(skill.instId);
				// Any checkbox change can close the window; see OnCheckBoxChange.
				checkBox.onStateChange  = OnCheckBoxChange;
	
			}
			if(page < pageMgr.GetPageCount()-1)
			{
				GameObject objItem = NGUITools.AddChild(uiTable.gameObject, PrefabMgr.Instance().GetPrefab("SubLeverBtn"));	
				objItem.name = lstItem.Count.ToString();
				UILabel uiLbl = GameTools.GetComponent<UILabel>("SubLeverBtn_Lbl_Name",objItem);
				uiLbl.text = "下一页";
				GameTools.EventClick(objItem, null, this.gameObject,"OnNextPageClick");
			}

			uiTable.Reposition();
		}
	}
	void OnCheckBoxChange(bool isActive)
	{
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
		if(filterWnd != null){
			// Reaching exactly five selections confirms automatically, just like pressing OK.
			if(filterWnd.GetSelectItemList().Count == 5)
			{
				List<Transform> lstGO = filterWnd.GetSelectItemList();
				understandWnd.ShowPrePanel(lstGO);
				WndMgr.Instance().CloseWnd(WndID.WND_ID_FILTER);
			}
		}
	}
	/// <summary>
	/// 删除Asset的异步方法
	/// </summary>
	IEnumerator DeleteAssetAsy(List<SkillVo> list)
	{
		// Waits 0.2 s, then frees the icon atlases of the given skills.
		yield return new WaitForSeconds(0.2f);
		DeleteAsset(list);	
	}
	/// <summary>
	/// 删除Asset
	/// </summary>
	void DeleteAsset(List<SkillVo> list)
	{
		if(list == null)
			return;
		for(int i = 0; i < list.Count; i++)
		{
			IDictionary mixdic = BaseData.GetInst().GetMixData(list[i].resId);
			// Icon chain: the mix data gives an item id, the item's prop data gives SmallIconId,
			// that gives an atlas name, and the atlas name gives an asset name. Skills with no
			// asset name are skipped, and nothing is freed while IsNoConfig() is true.
			int mixItemId = int.Parse(mixdic["itemid"].ToString());
			IDictionary propDic = BaseData.GetInst().GetPropData(mixItemId);
			string multiheadID = propDic["SmallIconId"].ToString();
			string atlasName = IconBaseData.GetInst().GetAtlasName(multiheadID);
			if(!LoadConfigData.GetInst().IsNoConfig())
			{
				string asary = LoadConfigData.GetInst().GetAssetName(atlasName);
				if(asary == null)
					continue;
				PrefabMgr.Instance().DelAsset(asary, false);
			}
		}
	}
	void ClearParticle()
	{
		if(succeed_particle!=null){
			UnityEngine.Object.Destroy(succeed_particle);
		}
		// Only the prefab reference is cleared; SkillAwaken fetches the prefab again before each
		// use.
		succeed_particle_prefab = null;
	}
	private UnderstandWnd understandWnd;
	private List<SkillVo> lstSkill;
	bool isAscending = true;
	BaseVoPageMgr<SkillVo> pageMgr;
	private GameObject succeed_particle_prefab;
	private GameObject succeed_particle;
	private GameObject Fail_particle_prefab;
	private GameObject Fail_particle;
	/// <summary>
	/// Zero-based page index shared by the paging handlers and AddSkillItem; callers reset it to 0
	/// before building a new list.
	/// </summary>
	private int page=0;
	private bool IsQianHua = false;
}
