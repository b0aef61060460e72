/*
 * Connects the bag window to game messages and button clicks. Start caches the PackageWnd and
 * subscribes to prop add, modify and delete, bag data, use-prop and series-open messages, and
 * Close removes those same six listeners before the base close. Show sets the busy flag, then 0.6
 * s later fills the bag from loaded data or requests it from the server, slides the panel in, and
 * clears the flag 0.5 s after that. Item clicks are throttled by readyOpen and routed by the
 * button's label text to a server use request, a tip or another window, while batch opening checks
 * counts before asking the server.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// ================================================
/// 功能描述：功能区
/// ================================================
public class PackageEvent : BaseEvent
{
    /// <summary>
    /// Set in Start, where the message listeners are also added, so every message-driven refresh
    /// below runs with it already assigned.
    /// </summary>
    private PackageWnd packwnd;

    /// <summary>
    /// Found by name under this object in Show; BeginMove activates it and tweens it into place.
    /// </summary>
    private GameObject package_panel;

    private UIData uiData;
	 
	private UILabel bagItem_Lb_Label;
	
	/// <summary>
	/// Object under the current touch when clicked; its parent is the slot carrying the UIData that
	/// holds the PackageVo.
	/// </summary>
	private GameObject curClick;
    /// <summary>
    /// Static flag set to true just before the training window is shown from a bag item.
    /// </summary>
    public static bool packageBtnDown;

    /// <summary>
    /// Click gate for OnBagItemBtnClick: cleared by an accepted click and restored by
    /// ResetReadyOpen 0.5 s later.
    /// </summary>
    private bool readyOpen=true;

    /// <summary>
    /// Static value set to 1, 2 or 3 by OnSeriesOpenClick right before the shortage dialog opens;
    /// the 71855 branch leaves it as it was.
    /// </summary>
    static public int packageIndx = 0;
	private void Start()
    {
		// Modify, delete and add messages each trigger a full clear-and-redraw of the current bag
		// page.
		Messenger.AddListener(EventID.MODPROP, UpdataGetShowBaglist);
		Messenger.AddListener(EventID.DELPROP, DelGetShowBaglist);
		Messenger.AddListener(EventID.ADDPROP, ADDGetShowBaglist);
		
        packwnd = WndMgr.Instance().GetWnd(WndID.WND_ID_PACKAGE) as PackageWnd;
        // A use-prop reply goes to Open, which picks what to show from PackageMgr.type.
        Messenger.AddListener(EventID.SESSION_USEPROP, Open);
        StartCoroutine(Delay());
        // Bag data arriving after the request sent in WaitOtherWnd is drawn by ShowList.
        Messenger.AddListener(EventID.NetBagData, ShowList);
        Messenger.AddListener(EventID.SESSION_SERIES_OPEN_BOX, seriesOpenBox);
    }
	
	public override void Close()
	{
        Messenger.RemoveListener(EventID.MODPROP, UpdataGetShowBaglist);
		Messenger.RemoveListener(EventID.DELPROP, DelGetShowBaglist);
        Messenger.RemoveListener(EventID.ADDPROP, ADDGetShowBaglist);
        Messenger.RemoveListener(EventID.NetBagData, ShowList);
        Messenger.RemoveListener(EventID.SESSION_USEPROP, Open);
        Messenger.RemoveListener(EventID.SESSION_SERIES_OPEN_BOX, seriesOpenBox);
		base.Close();
	}
	
	IEnumerator Delay()
	{
		yield return new WaitForSeconds (1f);
		// Runs one second after Start, so it touches packwnd only after the lookup above has been
		// made.
		GameTools.ResetPanelClip(packwnd.pnlBag,true);
	}
	
    /// <summary>
    /// Same InitPage-then-ShowBaglist order as the loaded branch of WaitOtherWnd, used when the
    /// data came from the server.
    /// </summary>
    private void ShowList()
    {
     
        packwnd.InitPage();
        packwnd.ShowBaglist();
    }
    /// <summary>
    /// The busy flag set here is cleared by MoveEnd about 1.1 s later: 0.6 s until WaitOtherWnd,
    /// then the 0.5 s tween started by BeginMove.
    /// </summary>
    public override void Show()
	{
		base.Show();
		WndMgr.Instance().SetShowing(true);
        package_panel = GameTools.GetGameObject("package_panel", this.gameObject);
		Invoke("WaitOtherWnd",0.6f);
	}

    /// <summary>
    /// Type 1 opens WND_ID_Drop6, type 2 the drop-result window, and type 3 only shows tip 201250;
    /// any other type does nothing.
    /// </summary>
    private void Open()
    {
        if (Manager<PackageMgr>.GetIns().type == 1)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_Drop6);
        }
        else if (Manager<PackageMgr>.GetIns().type == 2)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_PackageDropRWnd);
        }
        else if (Manager<PackageMgr>.GetIns().type == 3)
        {
            GameTools.ShowTips(201250);
        }
      

    }
    
	private void WaitOtherWnd()
	{
		// With bag data already in PackageMgr the list is drawn at once; otherwise a bag request
		// is sent and ShowList draws it when NetBagData arrives. The slide-in starts in both
		// cases.
		if (Manager<PackageMgr>.GetIns().Loaded)
		{
			packwnd.InitPage();
			packwnd.ShowBaglist();
		}
		else 
		{
			SessionMgr.Instance().SendGetBagInfoRQ();
		}

		// Invoke with a zero delay defers BeginMove instead of calling it inline.
		Invoke("BeginMove", 0f);
	}

	private void BeginMove()
	{
		package_panel.SetActive(true);
		
		// MoveFrom starts the panel at y = -2 and eases it back to its placed position over 0.5 s,
		// the same time MoveEnd is scheduled for.
		iTween.MoveFrom(package_panel,iTween.Hash("y",-2f,"time",0.5f,"easetype","easeOutCubic"));
		Invoke("MoveEnd",0.5f);
        Music.getInit().PlaySound("FaerieShow");       
	}
	
	private void MoveEnd()
	{
		WndMgr.Instance().SetShowing(false);
		packwnd.ShowCompleted();
	}
	
	/// <summary>
	/// 背包物品按钮单击
	/// </summary>
	private void OnBagItemBtnClick(){
        // Accepts one click per 0.5 s: an accepted click closes the gate and schedules
        // ResetReadyOpen, and any click before then returns at once.
        if (readyOpen)
        {
            readyOpen = false;
            Invoke("ResetReadyOpen", 0.5f);
        }
        else
        {
            return;
        }
		// The touched object is the button; its parent must carry a UIData and be named
		// bagItem(Clone), or nothing happens.
		curClick = UICamera.currentTouch.current;
		uiData = curClick.transform.parent.GetComponent<UIData>();
		if (uiData != null && uiData.gameObject.name == "bagItem(Clone)") {
			bagItem_Lb_Label = GameTools.GetComponent<UILabel>("bagItem_Lb_Label", uiData.gameObject);
			if (bagItem_Lb_Label != null) {
				// The action depends on the exact label text, and a label that matches none of
				// these strings does nothing.
				if (bagItem_Lb_Label.text == "通讯")
                {
                    WndMgr.Instance().HideAllWnd();
                    WndMgr.Instance().SetShowing(false);
                    WndMgr.Instance().ShowWnd(WndID.WND_ID_CHATTING);
					
				}
                else if (bagItem_Lb_Label.text == "开启")
                {
                    PackageVo vo = (PackageVo)uiData.Data;
                    // Ids 71851 to 71854 are paired with 71801 to 71804, and the use request is
                    // sent only when the matching PackageMgr getter returns the paired id; every
                    // other id is sent straight away.
                    if (vo.resId == 71851 || vo.resId == 71852 || vo.resId == 71853 || vo.resId == 71854)
                    {
                        if ((Manager<PackageMgr>.GetIns().GetGoldBox() == 71801 && vo.resId == 71851) || (Manager<PackageMgr>.GetIns().GetSilverBox() == 71802 && vo.resId == 71852) || (Manager<PackageMgr>.GetIns().GetCopperBox() == 71803 && vo.resId == 71853) || (Manager<PackageMgr>.GetIns().GetWoodenboxes() == 71804 && vo.resId == 71854))
                        {
                            SessionMgr.Instance().SendUseProp((uint)vo.resId);
                        }
                        else if ((Manager<PackageMgr>.GetIns().GetGoldBox() != 71801 && vo.resId == 71851) || (Manager<PackageMgr>.GetIns().GetSilverBox() != 71802 && vo.resId == 71852) || (Manager<PackageMgr>.GetIns().GetCopperBox() != 71803 && vo.resId == 71853) || (Manager<PackageMgr>.GetIns().GetWoodenboxes() != 71804 && vo.resId == 71854))
                        {
                            // Reached whenever the paired check above fails, since this condition
                            // is its exact complement. Example: resId 71852 with GetSilverBox()
                            // not 71802 shows tip 201093 with the name of GetBox(71852).
                            int box = Manager<PackageMgr>.GetIns().GetBox(vo.resId);
                            string strBoxName = BaseData.GetInst().GetPropData(box)["name"].ToString();
                            GameTools.ShowTips(201093, strBoxName);
                            box = 0;
                        }
                    }
                    else
                    {
                        SessionMgr.Instance().SendUseProp((uint)vo.resId);
                    }
                }
                else if(bagItem_Lb_Label.text == "打开")
                {
                    PackageVo vo = (PackageVo)uiData.Data;
                    // Mirrors the branch above: ids 71801 to 71804 need the getter for the paired
                    // 71851 to 71854 id, and on a miss tip 201111 names the prop returned by
                    // GetKey.
                    if (vo.resId == 71801 || vo.resId == 71802 || vo.resId == 71803 || vo.resId == 71804)
                    {
                        if ((Manager<PackageMgr>.GetIns().GetGoldenKey() == 71851 && vo.resId == 71801 )||(Manager<PackageMgr>.GetIns().GetSilverKey() == 71852 && vo.resId == 71802)
                            || (Manager<PackageMgr>.GetIns().GetBrasskeys() == 71853 && vo.resId == 71803) ||(Manager<PackageMgr>.GetIns().GetWoodenkey()==71854 && vo.resId == 71804))
                        {
                            SessionMgr.Instance().SendUseProp((uint)vo.resId);
                        }
                        else if ((Manager<PackageMgr>.GetIns().GetGoldenKey() != 71851 && vo.resId == 71801) || (Manager<PackageMgr>.GetIns().GetSilverKey() != 71852 && vo.resId == 71802) || (Manager<PackageMgr>.GetIns().GetBrasskeys() != 71853 && vo.resId == 71803) || (Manager<PackageMgr>.GetIns().GetWoodenkey() != 71854 && vo.resId == 71804))
                        {
                            int tmp = Manager<PackageMgr>.GetIns().GetKey(vo.resId);
                            string strKeyName = BaseData.GetInst().GetPropData(tmp)["name"].ToString();
                            GameTools.ShowTips(201111, strKeyName);
                            tmp = 0;
                        }
                    }
                    else
                    {
                        SessionMgr.Instance().SendUseProp((uint)vo.resId);
                    }
                }
                else if (bagItem_Lb_Label.text == "培养")
                {
                    // Other windows are hidden and the busy flag cleared before the disciple
                    // window opens on its Follower panel; ids 71903, 71919 and 71904 below repeat
                    // this sequence.
                    WndMgr.Instance().HideAllWnd();
                    WndMgr.Instance().SetShowing(false);
                    DiscipleWnd discipleWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_DISCILE) as DiscipleWnd;
                    if (discipleWnd != null)
                    {
                        discipleWnd.ShowCertainPanel(DiscipleWnd.ShowType.Follower);
                    }
                }
                else if (bagItem_Lb_Label.text == "使用")
                {
                    PackageVo vo = (PackageVo)uiData.Data;
                    // An id not listed in this branch does nothing.
                    if (vo != null)
                    {
                        if (vo.resId == 71920)
                        {
                            // 71920 is the only id here that goes to the server; the others open
                            // client windows.
                            SessionMgr.Instance().SendUseProp((uint)vo.resId);
                        }
                        else if(vo.resId == 71903)
                        {
                            WndMgr.Instance().HideAllWnd();
                            WndMgr.Instance().SetShowing(false);
                            DiscipleWnd discipleWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_DISCILE) as DiscipleWnd;
                            if (discipleWnd != null)
                            {
                                discipleWnd.ShowCertainPanel(DiscipleWnd.ShowType.Follower);
                            }
                        }
                        else if (vo.resId == 71919)
                        {
                            WndMgr.Instance().HideAllWnd();
                            WndMgr.Instance().SetShowing(false);
                            DiscipleWnd discipleWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_DISCILE) as DiscipleWnd;
                            if (discipleWnd != null)
                            {
                                discipleWnd.ShowCertainPanel(DiscipleWnd.ShowType.Follower);
                            }

                        }
                        else if (vo.resId == 71918)
                        {
                            WndMgr.Instance().HideAllWnd();
                            WndMgr.Instance().SetShowing(false);
                            AdventureWnd advWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_Adventure) as AdventureWnd;
                            if (advWnd != null)
                            {
                                // The starting item type is set only when the shown window casts
                                // to AdventureWnd.
                                advWnd.firstItemType = AdventureWnd.ItemType.TurnSoul;
                            }

                        }
                        else if (vo.resId == 71905)//水火瓶
                        {
                            WndMgr.Instance().HideAllWnd();
                            WndMgr.Instance().SetShowing(false);
                            AdventureWnd advWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_ReNameDialog) as AdventureWnd;
                        }
                        else if (vo.resId == 71924)//金柔剑印
                        {
                            WndMgr.Instance().HideAllWnd();
                            WndMgr.Instance().SetShowing(false);
                            // Raised before ShowWnd, so the flag is already true while the
                            // training window is being shown.
                            packageBtnDown = true;
                            TrainingWnd trainingWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_TRAINING) as TrainingWnd;
                            if (trainingWnd == null) return;
                            trainingWnd.firstItemType = TrainingWnd.ItemType.Sword;
                        }
                        else if (vo.resId == 71904)//培养资格
                        {
                            WndMgr.Instance().HideAllWnd();
                            WndMgr.Instance().SetShowing(false);
                            DiscipleWnd discipleWnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_DISCILE) as DiscipleWnd;
                            if (discipleWnd != null)
                            {
                                discipleWnd.ShowCertainPanel(DiscipleWnd.ShowType.Follower);
                            }
                        }
                    }
                }
				
			}
		}
	}
	
    /// <summary>
    /// Invoked 0.5 s after an accepted bag click to reopen the gate.
    /// </summary>
    private void ResetReadyOpen()
    {
        readyOpen = true;
    }

	void ErrorPrompt(int ErrNwes)
	{
		// Shows the tip whose id is passed in, with no extra arguments.
		GameTools.ShowTips(ErrNwes);
	}	
	public void OnSeriesOpenClick()
    {
        // Batch-open click. The clicked item's own count is tested first, and the later branches
        // test the count of the paired item returned by a PackageMgr getter.
        curClick = UICamera.currentTouch.current;
        uiData = curClick.transform.parent.GetComponent<UIData>();
        if (uiData != null)
        {
            PackageVo vo = (PackageVo)uiData.Data;
          
            // Below 10, ids 71801, 71851 and 71857 set packageIndx to 1, 2 or 3 and 71855 leaves
            // it unchanged, each then offering the shop dialog; any other id shows tip 201426 with
            // its own name.
            if ( vo.count < 10)
            {
                if (vo.resId == 71801)
                {

                    packageIndx = 1;
                    showDialogWnd();
                   
                    
                }
                else if (vo.resId == 71851)
                {
                    
                    packageIndx = 2;
                    showDialogWnd();
              
                }else if(vo.resId == 71857)
                {
                        packageIndx = 3;
                        showDialogWnd();
                }
                else if (vo.resId == 71855)
                {
                    showDialogWnd();
                }
                else {
                   
                    string strname = BaseData.GetInst().GetPropData(vo.resId)["name"].ToString();
                    GameTools.ShowTips(201426, strname);
                }
               
               
            }
            else if ((Manager<PackageMgr>.GetIns().GetGoldenKeyCount()<10 && vo.resId == 71801))
            {
                packageIndx = 2;
                showDialogWnd();
             
            }
            else if ((Manager<PackageMgr>.GetIns().GetGoldBoxCount()<10 && vo.resId == 71851))
            {
                packageIndx = 1;
                showDialogWnd();
           
               
                
            }
            else if ((Manager<PackageMgr>.GetIns().GetSilverKeyCount() < 10 && vo.resId == 71802))
            {
                int tmp = Manager<PackageMgr>.GetIns().GetKey(vo.resId);
                string strKeyName = BaseData.GetInst().GetPropData(tmp)["name"].ToString();
                GameTools.ShowTips(201426, strKeyName);
               
            }
            else if ((Manager<PackageMgr>.GetIns().GetSilverBoxCount() < 10 && vo.resId == 71852))
            {
                int tmp = Manager<PackageMgr>.GetIns().GetBox(vo.resId);
                string strBoxName = BaseData.GetInst().GetPropData(tmp)["name"].ToString();
                GameTools.ShowTips(201426, strBoxName);
               
            
            }
            else if ((Manager<PackageMgr>.GetIns().GetBrasskeysCount() < 10 && vo.resId == 71803))
            {
                int tmp = Manager<PackageMgr>.GetIns().GetKey(vo.resId);
                string strKeyName = BaseData.GetInst().GetPropData(tmp)["name"].ToString();
                GameTools.ShowTips(201426, strKeyName);
                
               
            }
            else if ((Manager<PackageMgr>.GetIns().GetCopperBoxCount() < 10 && vo.resId == 71853))
            {
                int tmp = Manager<PackageMgr>.GetIns().GetBox(vo.resId);
                string strBoxName = BaseData.GetInst().GetPropData(tmp)["name"].ToString();
                GameTools.ShowTips(201426, strBoxName);
                 
                
            }
            else if ((Manager<PackageMgr>.GetIns().GetWoodenkeyCount() < 10 && vo.resId == 71804))
            {
                int tmp = Manager<PackageMgr>.GetIns().GetKey(vo.resId);
                string strKeyName = BaseData.GetInst().GetPropData(tmp)["name"].ToString();
                GameTools.ShowTips(201426, strKeyName);
               
            }
            else if ((Manager<PackageMgr>.GetIns().GetWoodenboxesCount() < 10 && vo.resId == 71854))
            {
                int tmp = Manager<PackageMgr>.GetIns().GetBox(vo.resId);
                string strBoxName = BaseData.GetInst().GetPropData(tmp)["name"].ToString();
                GameTools.ShowTips(201426, strBoxName);
              
               
            }
           
          
          
            else
            {

                // Sends the batch request only when the paired count is at least 10 or the id is
                // one of 71855 to 71858; any other id with a count of 10 or more does nothing.
                if ((Manager<PackageMgr>.GetIns().GetGoldenKeyCount() >= 10  && vo.resId == 71801) || (Manager<PackageMgr>.GetIns().GetSilverKeyCount() >= 10 && vo.resId == 71802) || (Manager<PackageMgr>.GetIns().GetBrasskeysCount() >= 10 && vo.resId == 71803) ||
                    (Manager<PackageMgr>.GetIns().GetWoodenkeyCount() >= 10 && vo.resId == 71804) || (Manager<PackageMgr>.GetIns().GetGoldBoxCount() >= 10  && vo.resId == 71851) || (Manager<PackageMgr>.GetIns().GetSilverBoxCount() >= 10 && vo.resId == 71852) ||
                    (Manager<PackageMgr>.GetIns().GetCopperBoxCount() >= 10 && vo.resId == 71853) || (Manager<PackageMgr>.GetIns().GetWoodenboxesCount()>= 10 && vo.resId == 71854) 
                    ||(vo.resId == 71855 || vo.resId == 71856 || vo.resId == 71857 || vo.resId == 71858))
                {


                    SessionMgr.Instance().SeriesOpenBox((uint)vo.resId);
                    
                }

            }
            
        }
    }

   private void showDialogWnd()
    {
        // Reuses the shared dialog as a shortage prompt with the shop button shown and the OK
        // button hidden; it returns silently if the shown window is not a DialogWnd.
        DialogWnd wnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG) as DialogWnd;
        if (wnd == null) return;

        NGUITools.SetActive(wnd.lblTitle.gameObject, false);
        NGUITools.SetActive(wnd.marketBtn.gameObject, true);
        NGUITools.SetActive(wnd.okBtn.gameObject, false);
        wnd.SetTitle("提醒");
        wnd.lblTitle.gameObject.SetActive(true);
        wnd.SetTxt("连开所需道具不足,是否前往商城购买？");
        
    }
   private void seriesOpenBox()
   {
       GDebug.Log5("seriesOpenBox");
       // Opens the same drop-result window that OnShowInfo opens for gift props.
       WndMgr.Instance().ShowWnd(WndID.WND_ID_PackageDropRWnd);
   }
    //删除有道具的格子
	public void DelGetShowBaglist()
    {
		// Redraws the current page with UpShowBaglist(false); the add and modify handlers below
		// run the same three steps.
		packwnd.InitPage();
        packwnd.ClearBagList();
		packwnd.UpShowBaglist(false);
    }
	
	IEnumerator DelayShowBaglist()
	{
		yield return new WaitForSeconds(0.1f);
		packwnd.UpShowBaglist(true);
	}
	
	//添加道具的格子
	public void ADDGetShowBaglist()
    {
		packwnd.InitPage();
        packwnd.ClearBagList();
        packwnd.UpShowBaglist(false);
		
    }
	
	IEnumerator ADDayShowBaglist()
	{
		yield return new WaitForSeconds(0.7f);
		packwnd.UpShowBaglist(true);
	}
	
	//更新有道具的格子
	public void UpdataGetShowBaglist()
    {
		packwnd.InitPage();
        packwnd.ClearBagList();
        packwnd.UpShowBaglist(false); 
    }
	
	IEnumerator UpdataayShowBaglist()
	{
		yield return new WaitForSeconds(1.1f);
		packwnd.UpShowBaglist(true);
	}
	
    /// <summary>
    /// 向前翻页
    /// </summary>
    private void OnPrePackagePageClick()
    {
        // Paging itself is handled by PackageWnd; this only forwards the button click.
        packwnd.OnPrePackagePage();
    }

    /// <summary>
    /// 向后翻页
    /// </summary>
    private void OnNextPackagePageClick()
    {
        packwnd.OnNextPackagePage();
    }
	
	/// <summary>
	/// 删除资源
	/// </summary>
	private void DeletePropAsset(int resID)
    {
		// Maps the prop id to its SmallIconId, then to an atlas name, then to an asset path, and
		// asks PrefabMgr to remove that asset.
		IDictionary idc = BaseData.GetInst().GetPropData(resID);
		string picId = idc["SmallIconId"].ToString();
		string atlasName = IconBaseData.GetInst().GetAtlasName(picId);
		
		if (!LoadConfigData.GetInst().IsNoConfig())
		{
			string path = LoadConfigData.GetInst().GetAssetName(atlasName); 
			// Nothing is removed when IsNoConfig reports true or no asset path is found.
			if (path == null) { return; }
			PrefabMgr.Instance().DelAsset(path,false);
		}
	}
	
	private void DeleteBagAsset(List<PackageVo> list)
    {
		// A null list is ignored, and a resId that appears twice is passed to DeletePropAsset
		// twice.
		if(list == null) return;
		for (int i = 0; i < list.Count; i++)
        {
			DeletePropAsset(list[i].resId);
		}
	}

    private void OnShowInfo()
    {
        GameObject obj = UICamera.currentTouch.current;
        // Here the UIData sits on the grandparent of the touched object, one level higher than for
        // the item button.
        UIData uiData = obj.transform.parent.parent.GetComponent<UIData>();
        if (uiData == null) return;
        PackageVo vo = (PackageVo)uiData.Data;
        // Props whose cType is not 5 open the info window with the id and -1; cType 5 goes to the
        // drop-result window instead.
        if (int.Parse(BaseData.GetInst().GetPropData(vo.resId)["cType"].ToString())!=5)
        {
            PropInfoWnd wnd = WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO) as PropInfoWnd;
            if (wnd == null) return;
            wnd.SetProp(vo.resId, -1);
        }
        else
        {
            
            MarketEvent.isLiBaoHighFrameDown = true;
            IDictionary idc = BaseData.GetInst().GetPropData(vo.resId);
            string gateWayStr = idc["gateWay"].ToString();//根据道具ID取出开启礼盒ID
            // Drops the first and last character of gateWay, so "[123]" becomes "123", and the
            // result is passed on through the PlayerPrefs key libaoBoxId.
            string libaoBoxId  = gateWayStr.Substring(1, gateWayStr.Length - 2);
            PlayerPrefs.SetString("libaoBoxId", libaoBoxId);
            WndMgr.Instance().ShowWnd(WndID.WND_ID_PackageDropRWnd);
      
        }
    }
	
}
