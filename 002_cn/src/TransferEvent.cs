/*
 * Runs the follower transfer screen on top of TransferWnd. The player picks a material follower
 * through the shared filter window and picks or buys a medicine, then the inherit request is sent
 * through SessionMgr. Each buy handler sets buyType before sending the purchase. OnAddProp runs on
 * the ADDPROP message and uses buyType to decide what happens to the medicine choice. Message
 * 10070 starts a timed chain of particle and fade effects; the chain calls wnd.Transfer() and
 * turns the transfer button back on. The two message listeners are added in Show and removed in
 * Close.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class TransferEvent : BaseEvent
{
	/// <summary>
	/// Records which purchase path was started last. OnAddProp selects the special medicine for a
	/// buy started from the transfer button, and only refreshes the medicine state for a buy
	/// started from the medicine list. None, the starting value, makes OnAddProp do nothing.
	/// </summary>
	private enum BuyType{
		SpecialInMain =0,
		SpecialInPop = 1,
		CommonInPop = 2,
		None = 3,
	}

	private TransferWnd wnd;
	private bool isAscending = true;
	/// <summary>
	/// Source list for the material-follower picker; it is replaced each time the picker opens or
	/// is reordered.
	/// </summary>
	List<FollowerVo> lstLooseFoll = new List<FollowerVo>();
	/// <summary>
	/// Pages of filtered followers that AddLooseFollList draws; it is null until OnAddBtnClick
	/// first runs, and AddLooseFollList returns early in that case.
	/// </summary>
	private BaseVoPageMgr<FollowerVo> loosePageMgr;
	private UISprite followerIcon;
	private GameObject transfer_panel;
	private GameObject transfer_particle1;
	private GameObject transfer_particle2;
	private GameObject objTransferBtn;
	/// <summary>
	/// Set by each buy handler and not cleared in OnAddProp, so every later ADDPROP message acts on
	/// the last chosen path.
	/// </summary>
	private BuyType buyType = BuyType.None;
	// Use this for initialization
	void  Start ()
	{
		wnd = (TransferWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRANSFER);
		followerIcon = GameTools.GetComponent<UISprite>("Transfer_Sprt_LooseFollImg",this.gameObject);
		objTransferBtn = GameTools.GetGameObject ("Transfer_Btn_Transfer",this.gameObject);
		transfer_particle1 = GameTools.GetGameObject ("chuan_cheng",this.gameObject);
		transfer_particle2 = GameTools.GetGameObject ("transfer_particle_done_guang",this.gameObject);
		// RepeatParticleBg first runs at once and then every 5 seconds.
		InvokeRepeating("RepeatParticleBg",0,5f);
		Main mainS = GameTools.GetMain().GetComponent<Main>();
		mainS.SetCameraDepth("UICamera_L1+(3D)",-3);

	}
	void RepeatParticleBg()
	{
	}
	
	public override void Show ()
	{
		base.Show ();
		// Marks the window manager as busy while the window opens; MoveEnd clears the flag 0.5 s
		// later and tells the window it has finished showing.
		WndMgr.Instance().SetShowing(true);
		Invoke("MoveEnd",0.5f);
		transfer_panel = GameTools.GetGameObject ("transfer_panel",this.gameObject);
		// Paired with the two removals in Close.
		Messenger.AddListener(EventID.ADDPROP, OnAddProp);
		Messenger.AddListener(10070,TransferAnimation);
	}

	void MoveEnd()
	{
		WndMgr.Instance().SetShowing(false);
		wnd.ShowCompleted();
	}
	public override void Close ()
	{
		base.Close ();
		Messenger.RemoveListener(10070,TransferAnimation);
		Messenger.RemoveListener(EventID.ADDPROP, OnAddProp);
	}
	//购买药材 返回处理
	void OnAddProp()
	{
		// A buy from the transfer button selects the special medicine at once; a buy from the
		// medicine list only resets the medicine state and leaves the choice to the player.
		if(buyType == BuyType.SpecialInMain)
		{
			wnd.SetMedicine(TransferWnd.MedicineType.Special);
		}
		else if(buyType == BuyType.SpecialInPop || buyType == BuyType.CommonInPop)
		{
			wnd.ResetMedicine();
		}
	}
	/// <summary>
	/// 传承BUTTON点击时
	/// </summary>
	public void OnTransferBtnClick()
	{
		// The checks run in a fixed order: DanLack opens a buy dialog, then LooseFollLack and
		// LeverLimit each show a tip. The request is sent only when none of them applies.
		TransferWnd.FollState state = wnd.GetFollState();
		if(state == TransferWnd.FollState.DanLack)
		{
			DialogInputWnd dialogInputWnd = (DialogInputWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG_INPUT);
			if(dialogInputWnd == null){
				return;
			}
			dialogInputWnd.SetTitle("购买道具");
			dialogInputWnd.SetDes( "您购买"+ BaseData.GetInst().GetPropData(71903)["name"].ToString()+"的数量");
			dialogInputWnd.SetDelta(1,1,3,3,10,10,30,30);
			//读取shop信息，显示原价，折扣价
			IDictionary dicOption = BaseData.GetInst().GetShopData(71903);
			// Status 4 takes the price from the "value" field and any other status takes it from
			// "price"; the result goes to the dialog together with PropType.Gold.
			int status = int.Parse(dicOption["status"].ToString());
			int hava = 1;
			if(status == 4)	//原价买为3 折扣为4
			{
				hava = int.Parse(dicOption["value"].ToString());
			}
			else
			{
				hava = int.Parse(dicOption["price"].ToString());
			}
			dialogInputWnd.SetDialogType(DialogInputWnd.DialogType.TextandInput, 0, hava, PropType.Gold, true, false, 0);
			// The OK handler is given as a string, so it has to match the method name exactly.
			dialogInputWnd.SetOkBtnClickDelegate( this.gameObject,"OnBuySpecialMedDirect" );
			return ;
		}

		if(state == TransferWnd.FollState.LooseFollLack)
		{
			GameTools.ShowTips(201243);
			return ;
		}
		if(state == TransferWnd.FollState.LeverLimit)
		{
			GameTools.ShowTips(201242);
			return ;
		}

		//发命令开始传承
		FollowerVo foll = wnd.GetFoll();
		FollowerVo looseFoll = wnd.GetLooseFoll();
		PackageVo objCurMedicine = wnd.GetSelectMedicine();
		// Arguments are the material follower's instance id, then the window's main follower's
		// instance id, then the selected medicine's resource id.
		SessionMgr.Instance().SendFollowerInherit((uint)looseFoll.instId, (uint)foll.instId, (int)objCurMedicine.resId);
		// Turning off the collider blocks repeat requests. Only ShowSecondParticle turns it back
		// on, and that runs after message 10070, so the button stays inert until then.
		objTransferBtn.collider.enabled = false;
	}

	//购买特殊药材，在传承界面
	void OnBuySpecialMedDirect(){
		// Set before the input is checked, so even rejected input changes how the next ADDPROP is
		// handled.
		buyType = BuyType.SpecialInMain;
		DialogInputWnd dialogInputWnd = (DialogInputWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);
		string textNum = dialogInputWnd.GetInputText();
		// Input that GameTools.IsDigit rejects is dropped with no message.
		bool ret = GameTools.IsDigit(textNum);
		if(ret){
			// Buys item 71903 in the typed quantity; the second argument is 1 in every buy call in
			// this class.
			SessionMgr.Instance().SendShopBuy(71903,1,int.Parse(textNum));
		}
	}
	
	//开始动画
	void TransferAnimation()
	{
		// Timeline from message 10070: playAnimation runs at 0.5 s, then ShowSecondParticle and
		// wnd.Transfer() at 2.6 s, then EndTransferEffect at 3.0 s.
		Invoke ("playAnimation",0.5f);

	}
	void playAnimation()
	{
		NGUITools.SetActive(transfer_particle1,true);
		ParticleSystem ps=transfer_particle1.GetComponent<ParticleSystem>();
		// Calling Stop before Play restarts the particle system from the beginning, even if an
		// earlier run is still playing.
		ps.Stop();
		ps.Play();
		LeanTween.delayedCall(gameObject, 2.1f, "ShowSecondParticle");
		// Fades the follower icon to fully transparent over 1.5 s; ShowSecondParticle restores
		// full opacity 0.6 s after the fade ends.
		TweenColor.Begin(followerIcon.gameObject, 1.5f, new Color(1, 1, 1, 0));
	}
	void ShowSecondParticle()
	{
		LeanTween.delayedCall(gameObject, 0.4f, "EndTransferEffect");
		followerIcon.color = (new Color(1,1,1,1))	;
		// The window applies the transfer result only after the icon is visible again, and the
		// button is re-enabled in the same step.
		wnd.Transfer();
		objTransferBtn.collider.enabled = true;
		
	}
	void EndTransferEffect()
	{
		NGUITools.SetActive(transfer_particle1,false);
		NGUITools.SetActive(transfer_particle2,false);
	}

	/// <summary>
	/// 当ExitBtn的Click时
	/// </summary>
	public void OnExitBtnClick()
	{

		WndMgr.Instance().CloseWnd(WndID.WND_ID_TRANSFER);
	}

	/// <summary>
	/// 当AddBtn的Click时
	/// </summary>
	public void OnAddBtnClick()
	{
		// ShowWnd can return null, and then nothing is set up.
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER);
		if(filterWnd == null)
		{
			return;
		}
		filterWnd.SetTitle(FilterWnd.TitleType.ChooseFoll);
		filterWnd.SetOKBtnClickDelegate( this.gameObject,"OnFilterOkBtnClick" );
		filterWnd.SetDes(BaseData.GetInst().GetMixData(201067)["des"].ToString());

		// Starts from the followers that are not in the lineup. Any follower at level 1 or below,
		// the window's own follower, or one flagged lineUp is dropped, so a follower can never be
		// offered as its own material.
		lstLooseFoll = Manager<FollowerMgr>.GetIns().GetNoLineUpList(false);
		List<FollowerVo> lstLooseFollFilter = new List<FollowerVo>();
		for(int i = 0; i < lstLooseFoll.Count;++i)
		{
			
			if(lstLooseFoll[i].lv <= 1 || lstLooseFoll[i].instId == wnd.GetFoll().instId || lstLooseFoll[i].lineUp == true)
			{
				continue;//等级为1不显示
			}
			else{
				lstLooseFollFilter.Add(lstLooseFoll[i]);
			}
		}
		loosePageMgr = new BaseVoPageMgr<FollowerVo>(lstLooseFollFilter);
		// InitPage registers AddLooseFollList by name as the page callback, and the first page is
		// also drawn directly below.
		filterWnd.InitPage( this.gameObject,"AddLooseFollList", null );
		isAscending = true;
		filterWnd.SetOrder(isAscending);
		AddLooseFollList();	
		
	}

	/// <summary>
	/// 当FilterOkBtnClick的Click时
	/// </summary>
	public void OnFilterOkBtnClick()
	{
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
		List<Transform> lstGO = filterWnd.GetSelectItemList();
		if(lstGO.Count > 0)
		{
			// Only the first selected entry is used. With no selection the material follower is
			// set to null, and the preview still refreshes.
			Transform objSelect = lstGO[0];
			UIData uiData = objSelect.GetComponent<UIData>();
			wnd.SetLooseFoll((FollowerVo)uiData.Data);
			wnd.ShowPreViewPanel();
		}
		else
		{
			wnd.SetLooseFoll(null);
			wnd.ShowPreViewPanel();
		}

		WndMgr.Instance().CloseWnd(WndID.WND_ID_FILTER);
	}

	/// <summary>
	/// 当FilterOrderBtnClick的Click时
	/// </summary>
	void OnFilterOrderBtnClick()
	{
		// Reorders the full follower list from FollowerMgr; ResettFilterOrder then applies the
		// same level, self and lineUp filter again.
		isAscending = !isAscending;
		ResettFilterOrder(Manager<FollowerMgr>.GetIns().GetList(false));
	}

	void OnMedicinePanelCloseBtnClick()
	{
		// The panel fades out first and is hidden 0.5 s later; the default medicine is restored
		// right away.
		DelayHideMedicineListPanel();
		wnd.SetDefaultMedecine();
	}
	
	void OnMedicineBtnClick()
	{
		wnd.ShowMedicineListPanel();
	}
	
	void OnCommonMediUseBtnClick()
	{
		// If the common medicine is held it is selected and the list closes. Otherwise a buy
		// dialog for item 71902 opens, priced by the same status rule as above.
		PackageVo objMedicine =  wnd.GetMedicine(TransferWnd.MedicineType.Common);
		if(objMedicine != null)
		{
			DelayHideMedicineListPanel();
			wnd.SetMedicine(TransferWnd.MedicineType.Common);
		}
		else
		{
			DialogInputWnd dialogInputWnd = (DialogInputWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG_INPUT);
			if(dialogInputWnd == null){
				return;
			}
			dialogInputWnd.SetTitle("购买道具");
			dialogInputWnd.SetDes("您购买"+ BaseData.GetInst().GetPropData(71902)["name"].ToString()+"的数量");
			dialogInputWnd.SetDelta(1,1,3,3,10,10,30,30);
			//读取shop信息，显示原价，折扣价
			IDictionary dicOption = BaseData.GetInst().GetShopData(71902);
			int status = int.Parse(dicOption["status"].ToString());
			int hava = 1;
			if(status == 4)	//原价买为3 折扣为4
			{
				hava = int.Parse(dicOption["value"].ToString());
			}
			else
			{
				hava = int.Parse(dicOption["price"].ToString());
			}
			dialogInputWnd.SetDialogType(DialogInputWnd.DialogType.TextandInput, 0, hava, PropType.Gold, true, false, 0);
			dialogInputWnd.SetOkBtnClickDelegate( this.gameObject,"OnBuyCommonMed" );
		}
		
	}
    void OnBuyCommonMed(){
		// CommonInPop makes OnAddProp only reset the medicine state after this purchase.
		buyType = BuyType.CommonInPop;
		DialogInputWnd dialogInputWnd = (DialogInputWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);
		string textNum = dialogInputWnd.GetInputText();
		bool ret = GameTools.IsDigit(textNum);
		if(ret){
			SessionMgr.Instance().SendShopBuy(71902,1,int.Parse(textNum));
		}
		
  	}
	void OnSpecialMediUseBtnClick()
	{
		// Same flow as OnCommonMediUseBtnClick, but for the special medicine: it buys item 71903
		// and uses OnBuySpecialMed as the OK handler.
		PackageVo objMedicine =  wnd.GetMedicine(TransferWnd.MedicineType.Special);
		if(objMedicine != null)
		{
			DelayHideMedicineListPanel();
			wnd.SetMedicine(TransferWnd.MedicineType.Special);
		}
		else
		{
			DialogInputWnd dialogInputWnd = (DialogInputWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG_INPUT);
			if(dialogInputWnd == null){
				return;
			}
			dialogInputWnd.SetTitle("购买道具");
			dialogInputWnd.SetDes("您购买"+ BaseData.GetInst().GetPropData(71903)["name"].ToString()+"的数量");
			dialogInputWnd.SetDelta(1,1,3,3,10,10,30,30);
			//读取shop信息，显示原价，折扣价
			IDictionary dicOption = BaseData.GetInst().GetShopData(71903);
			int status = int.Parse(dicOption["status"].ToString());
			int hava = 1;
			if(status == 4)	//原价买为3 折扣为4
			{
				hava = int.Parse(dicOption["value"].ToString());
			}
			else
			{
				hava = int.Parse(dicOption["price"].ToString());
			}
			dialogInputWnd.SetDialogType(DialogInputWnd.DialogType.TextandInput, 0, hava, PropType.Gold, true, false, 0);
			dialogInputWnd.SetOkBtnClickDelegate( this.gameObject,"OnBuySpecialMed" );
		}
		
	}

	
	
	void OnBuySpecialMed(){
		// Like CommonInPop, SpecialInPop makes OnAddProp reset the medicine state rather than
		// select the special medicine.
		buyType = BuyType.SpecialInPop;
		DialogInputWnd dialogInputWnd = (DialogInputWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);
		string textNum = dialogInputWnd.GetInputText();
		bool ret = GameTools.IsDigit(textNum);
		if(ret){
			SessionMgr.Instance().SendShopBuy(71903,1,int.Parse(textNum));
		}
		
	}




	/// <summary>
	/// 重设filter的排序
	/// </summary>
	void ResettFilterOrder(List<FollowerVo> lst)
	{
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
		filterWnd.SetOrder(isAscending);
		if(isAscending)
		{
			// Page is set to -1 in both branches; the new page manager is then built, and
			// NextPage() at the end steps on from -1.
			filterWnd.Page = -1;
			lstLooseFoll = Manager<FollowerMgr>.GetIns().UpList(lst);
		}
		else
		{
			filterWnd.Page = -1;
			lstLooseFoll = Manager<FollowerMgr>.GetIns().DownList(lst);
		}
		List<FollowerVo> lstLooseFollFilter = new List<FollowerVo>();
		for(int i = 0; i < lstLooseFoll.Count;++i)
		{
		
			if(lstLooseFoll[i].lv <= 1 || lstLooseFoll[i].instId == wnd.GetFoll().instId || lstLooseFoll[i].lineUp == true)
			{
				continue;//等级为1不显示
			}
			else{
				lstLooseFollFilter.Add(lstLooseFoll[i]);
			}
		}
		loosePageMgr = new BaseVoPageMgr<FollowerVo>(lstLooseFollFilter);
		filterWnd.NextPage();
	}
	/// <summary>
	/// 添加原材料武将item
	/// </summary>
	void AddLooseFollList()
	{
		FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
		if(filterWnd != null)
		{
			UITable uiTable = filterWnd.FilterTable();
			if(loosePageMgr == null)
			{
				return ;
			}
			
			// The page index comes from the filter window; a null page ends drawing before any
			// button is added.
			List<FollowerVo> lstLooseFoll = loosePageMgr.GetPage(filterWnd.Page);
			if(lstLooseFoll == null){
				return ;
			}
			//添加上一页按钮
			filterWnd.AddPreBtn();
			for(int i=0; i<lstLooseFoll.Count; i++)
			{	
				//强化武将与原材料武将自己不显示
				if(lstLooseFoll[i].lv <= 1 || lstLooseFoll[i].instId == wnd.GetFoll().instId || lstLooseFoll[i].lineUp == true)
				{
					continue;//等级为1不显示
				}
				
				GameObject objItem = NGUITools.AddChild(uiTable.gameObject, PrefabMgr.Instance().GetPrefab("DiscipleFilterItem"));				
				UIData uiData = (UIData)objItem.AddComponent("UIData");
				uiData.Data = lstLooseFoll[i];
				UICheckbox uiCheckbox = GameTools.GetComponent<UICheckbox>("DiscipleFilterItem_Ckb_Select",objItem);
								//原材料武将为激活的状态
				if(( wnd.GetLooseFoll() != null) && ( wnd.GetLooseFoll().instId == lstLooseFoll[i].instId))
				{
					uiCheckbox.isChecked = true;
				}
				uiCheckbox.optionCanBeNone = true;

				//设置武将头像信息,3D界面不加深度
				GameTools.SetFollFilterItem(objItem.gameObject,lstLooseFoll[i],uiTable.transform,false);
				uiTable.Reposition();
			}
			//添加下一页按钮
			filterWnd.AddNextBtn(loosePageMgr.GetPageCount());
			uiTable.Reposition();
		}
	}

	
	/// <summary>
	/// 删除Asset的异步方法
	/// </summary>
	IEnumerator DeleteAssetAsy(List<FollowerVo> list)
	{
		// Waits 0.2 s, then frees the head-icon atlases of the given followers.
		yield return new WaitForSeconds(0.2f);
		DeleteAsset(list);	
	}
	/// <summary>
	/// 删除Asset
	/// </summary>
	void DeleteAsset(List<FollowerVo> list)
	{
		if(list == null)
			return;
		for(int i = 0; i < list.Count; i++)
		{
			// Each follower's mix data gives a head id, the head id gives an atlas name, and the
			// atlas name gives an asset name. Followers with no asset name are skipped, and
			// nothing is freed while IsNoConfig() is true.
			IDictionary mixdic = BaseData.GetInst().GetMixData(list[i].resId);
			string headName = mixdic["headID"].ToString();
			string atlasName = IconBaseData.GetInst().GetAtlasName(headName);
			if(!LoadConfigData.GetInst().IsNoConfig())
			{
				string asary = LoadConfigData.GetInst().GetAssetName(atlasName);
				if(asary == null)
					continue;
				PrefabMgr.Instance().DelAsset(asary, false);
			}
		}
	}

	void DelayHideMedicineListPanel()
	{
		wnd.FadeOutMedicineListPanel();
		Invoke("HideMedicineListPanel",0.5f);
		
	}
	void HideMedicineListPanel()
	{
		wnd.HideMedicineListPanel();
	}
	
	void OnFollBtnClick()
	{
		FollowerVo foll = wnd.GetFoll();
		// With no main follower the click does nothing; otherwise the info window shows that
		// follower with only a close button.
		if(foll == null)
		{
			return ;
		}
		FollowerInfoWnd followInfoWnd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
		if(followInfoWnd != null){
			followInfoWnd.ShowInfo(foll.resId,true,-1,FollowerInfoWnd.BtnShowType.CloseOnly);
		}
	}
}
