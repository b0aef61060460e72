/*
 * Drives a stage (toggle) window. Before sending a fight request it checks energy, attempt count
 * and bag space, and it offers dialogs to buy energy, reset counts and clear a cooldown. Start
 * caches wnd and three count labels, subscribes Messenger events that Close removes, and polls
 * every 0.1 s to show a cooldown countdown. Purchase results arrive as separate events, so boolean
 * flags collect them and the window redraws only after every needed reply has come in. hardState,
 * taken from the clicked fight button, is kept across the dialogs until EnterFight uses it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class SocietyChildEvent : BaseEvent 
{
    public enum BattleLevel
    {
        EASY,
        NORMAL,
        HARD
    }

	private SocietyChildWnd	    wnd;
    /// <summary>
    /// Static, so the chosen difficulty stays set after this window closes and can be read without
    /// an instance.
    /// </summary>
    public static BattleLevel   selectedBattleLevel = BattleLevel.EASY;
	private bool				isCd;


	UILabel						fightCount1;
	UILabel						fightCount2;
	UILabel						fightCount3;

	/// <summary>
	/// Set from the fight button's UIData. Element 0 is sent with both kinds of request; element 1
	/// equal to -1 selects a single rush, and any other value is sent as the third argument of a
	/// repeated rush.
	/// </summary>
	private int[]				hardState;

    ToggleVo tv;

    /// <summary>
    /// Energy purchase completes once isBuyEnemySucc and isUpdateInfo are both set. Count reset
    /// completes once isBuyTimeSucc, isRefreshToggle and isUpdateInfo are all set. Each completion
    /// clears its own flags.
    /// </summary>
    bool isBuyEnemySucc;
    bool isBuyTimeSucc;
    bool isUpdateInfo;
    bool isRefreshToggle;
	#region life cycle
	
	void Start()
	{
		wnd = (SocietyChildWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_SocietyChild);
		fightCount1 = GameTools.GetComponent<UILabel> ("soc_fight1_count", wnd.GetWndGameObject ());
		fightCount2 = GameTools.GetComponent<UILabel> ("soc_fight2_count", wnd.GetWndGameObject ());
		fightCount3 = GameTools.GetComponent<UILabel> ("soc_fight3_count", wnd.GetWndGameObject ());

		// 10034 carries the chapter id; InitToggle drops it and redraws wnd, so wnd must still be set
		// when a reply arrives.
		Messenger.AddListener<int>(EventID.NetToggleData, InitToggle);

		Messenger.AddListener(EventID.SESSION_UPDATE_USER_INFO, UpdateInfoSucc);
		Messenger.AddListener(EventID.SESSION_ENERGY_BUY, EnemyBuySucc);
        Messenger.AddListener(EventID.REFRESH_TOGGLE_TIME_SUCC, RefreshToggleTimeSucc);

        Messenger.AddListener<int>(EventID.EventToggleUpdate, UpdateToggleInfo);

		Messenger.AddListener (EventID.SESSION_USEPROP, Open);

		// This showing flag is cleared by LoadSucc, which also fires the beginner guide broadcast.
		WndMgr.Instance().SetShowing(true);
		// Polls from the first frame every 0.1 s; GetDataCircle does work only while ToggleMgr's
		// remainTime is nonzero.
		InvokeRepeating ("GetDataCircle", 0, 0.1f);
		
	}

	void InitToggle(int chapterID) { wnd.InitToggle(); }

	void LoadSucc()
	{
		
		WndMgr.Instance().SetShowing (false);
        BeginnerGuideBroadcast();
        
	}
  
	
	public override void Close ()
	{
		base.Close ();
		
		Messenger.RemoveListener<int>(EventID.NetToggleData, InitToggle);

		Messenger.RemoveListener(EventID.SESSION_UPDATE_USER_INFO, UpdateInfoSucc);
		Messenger.RemoveListener(EventID.SESSION_ENERGY_BUY, EnemyBuySucc);
		Messenger.RemoveListener(EventID.REFRESH_TOGGLE_TIME_SUCC, RefreshToggleTimeSucc);

        Messenger.RemoveListener<int>(EventID.EventToggleUpdate, UpdateToggleInfo);

		Messenger.RemoveListener (EventID.SESSION_USEPROP, Open);
		
	}

	#endregion

	private void Open()
	{
		// After a prop is used, PackageMgr.type picks the follow-up: 1 opens the package window, 2
		// the drop window, and 3 shows a tip and redraws. Any other value does nothing.
		if (Manager<PackageMgr>.GetIns ().type == 1) 
		{
			WndMgr.Instance ().ShowWnd (WndID.WND_ID_PACKAGE);		
		} 
		else if (Manager<PackageMgr>.GetIns ().type == 2)
		{
			WndMgr.Instance ().ShowWnd (WndID.WND_ID_PackageDropRWnd);		
		}
		else if(Manager<PackageMgr>.GetIns ().type == 3)
		{
			GameTools.ShowTips(201250);
			wnd.InitToggle();
		}
	}

	void GetDataCircle()
	{
		if (Manager<ToggleMgr>.GetIns ().remainTime != 0) {
			EndTimer ();		
		}
	}

    void EnemyBuySucc()
    {
        isBuyEnemySucc = true;

        // Replies may arrive in either order; whichever of the two events comes second triggers
        // the completion.
        if ( isBuyEnemySucc && isUpdateInfo)
        {
            EnemyBuySucc_Back();
        }
    }
    void UpdateInfoSucc()
    {
        isUpdateInfo = true;

        if (isBuyEnemySucc && isUpdateInfo)
        {
            EnemyBuySucc_Back();
        }

        // The same user-info event also completes the count-reset sequence, which additionally
        // needs the refresh and toggle-update events.
        if (isBuyTimeSucc && isUpdateInfo && isRefreshToggle)
        {
            RefreshToggleTime_Back();
        }
    }

    void EnemyBuySucc_Back() 
    {
        // Flags are cleared so the next purchase waits again for both replies.
        isUpdateInfo = false;
        isBuyEnemySucc = false;
        GameTools.ShowTips(201250);
        wnd.InitToggle();
    }



    void RefreshToggleTimeSucc()
    {
        isBuyTimeSucc = true;

        if (isBuyTimeSucc && isRefreshToggle && isUpdateInfo)
        {
            RefreshToggleTime_Back();
        }
    }
    
    void UpdateToggleInfo(int id)
    {
        isRefreshToggle = true;
        if (isBuyTimeSucc && isRefreshToggle && isUpdateInfo)
        {
            RefreshToggleTime_Back();
        }
    }

    void RefreshToggleTime_Back() 
    {
        isUpdateInfo = false;
        isBuyTimeSucc = false;
        isRefreshToggle = false;

        GameTools.ShowTips(201251);
        wnd.InitToggle();
    }

	#region 按键响应
	public void OnCloseBtnClick()
	{
		
		WndMgr.Instance().CloseWnd( WndID.WND_ID_SocietyChild);
	}
	
	public void OnFightBtnClick()
    {
		GameObject  btn  = UICamera.currentTouch.current;
		UIData btnData =btn.GetComponent<UIData> ();
		if( btnData == null )
		{
			return;
		}
		if (btnData.Data == null) {
			return;		
		}
		// The cast throws if Data is not an int[].
		hardState = (int[])btnData.Data;

		string bName = btn.name;
        // Checks run in order, so a name containing "1" picks EASY even if it also contains "2" or
        // "3". A name with none of the three digits leaves the previous selection.
        if (bName.Contains("1"))
        {
            selectedBattleLevel = BattleLevel.EASY;
        }
        else if (bName.Contains("2"))
        {
            selectedBattleLevel = BattleLevel.NORMAL;
        }
        else if (bName.Contains("3"))
        {
            selectedBattleLevel = BattleLevel.HARD;
        }

		GDebug.Log5 ("-----------Toggle Battle Button click--------------");
		GDebug.Log5 ("toggleID : " + wnd.GetToggleID());
		GDebug.Log5 ("hardState : " + hardState);

		// Chain: CurforceEnough, then TimesEnough, then EquipCount, then EnterFight. Each step may
		// open a purchase or warning dialog instead of continuing.
		CurforceEnough ();
		
	}

	void CurforceEnough()
	{
		IDictionary dic2 = BaseData.GetInst ().GetMixData(wnd.GetToggleID ());
		int needCurforce = int.Parse (dic2 ["physicaldemands"].ToString ());

		// Energy equal to physicaldemands is enough; only a larger demand opens the purchase
		// dialog.
		if (needCurforce > PlayerInfo.GetIns ().curforce) 
		{
            BuyPhysic();
		} 
		else 
		{
			TimesEnough();		
		}
	}

	void TimesEnough()
	{
		IDictionary dic2 = BaseData.GetInst ().GetMixData(wnd.GetToggleID ());
		int freq = int.Parse (dic2 ["frequency"].ToString ());

		int remainCount = 0;
		ToggleVo tv = Manager<ToggleMgr>.GetIns ().GetToggle (wnd.GetToggleID());
		if (tv != null) 
		{
			remainCount = tv.count;		
		}

		// A missing ToggleVo counts as 0. With frequency 3, a count of 3 opens the reset dialog
		// and a count of 2 continues to the bag check.
		if (remainCount >= freq) 
		{
			BuyToggleCount();		
		}
		else 
		{
			EquipCount();		
		}


	}

	void EquipCount()
	{
		// At 300 or more equipment the dialog offers to continue (EnterFight) or to sell
		// (TurnToSell).
		if (Manager<EquipMgr>.GetIns ().count >= 300) 
		{
			DialogWnd wnd = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
			if( wnd == null )
				return;
			
			wnd.SetTitle( "空间不足");
			string s0 = BaseData.GetInst().GetTips(201020);
			wnd.SetTxt( s0 );
			wnd.SetOKBtnName("继续");
			wnd.SetExitBtnName("出售");
			wnd.SetExitBtnClickDelegate(this.gameObject,"TurnToSell");
			wnd.SetOKBtnClickDelegate( this.gameObject, "EnterFight");

		} 
		else 
		{
			EnterFight();		
		}
	}

	public void TurnToSell()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_SocietyChild);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_PackageDropRWnd);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);


		// After closing the three windows, stops if a window is still mid-show; otherwise hides
		// everything and opens the equipment window on its sell panel.
		if (WndMgr.Instance().GetShowing ())
			return;
        
        WndMgr.Instance().HideAllWnd();
		WndMgr.Instance().SetShowing(false);
		
		EquipWnd equipWnd = (EquipWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIP);
	
		if (equipWnd != null) {
			equipWnd.ShowCertainPanel(EquipWnd.OptType.Sell);		
		}

	}


	public void EnterFight()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_SocietyChild);
        
		if (hardState [1] == -1) 
		{
			WndMgr.Instance ().ShowWnd (WndID.WND_ID_BATTLE_LOAD);
            // CanSkip is set before the request goes out, so the battle sees the value for this
            // toggle.
            BattleMgr.GetIns().CanSkip = Manager<ToggleMgr>.GetIns().CanSkip(wnd.GetToggleID());
			SessionMgr.Instance ().SendToggleRush ((uint)wnd.GetToggleID(), (uint)hardState [0]);

		} 
		else 
		{
			SessionMgr.Instance ().SendRepeatedToggleRush ((uint)wnd.GetToggleID (),(uint)hardState[0], (uint)hardState[1]);	
		}
		
		GDebug.Log5 ("-----------End--------------");
	}

    void onLoadBag()
    {
        Messenger.RemoveListener(EventID.NetBagData, onLoadBag);
        BuyPhysic();
    }

    void BuyPhysic()
    {
        // If the bag is not loaded, requests it; onLoadBag removes itself and calls BuyPhysic
        // again once the data arrives.
        if (!Manager<PackageMgr>.GetIns().Loaded)
        {
            Messenger.AddListener(EventID.NetBagData, onLoadBag);
            SessionMgr.Instance().SendGetBagInfoRQ();
            return;
        }

        int BuyPhysicTime = PlayerInfo.GetIns().timesBuyEnergy;

        // Below 999 energy the purchase dialog opens; at 999 or more only tip 201298 is shown.
        if (PlayerInfo.GetIns().curforce < 999)
        {
            // Text and price use the next purchase number. After 2 purchases, for example, mix row
            // 3 supplies SpendIngot.
            string str1 = BaseData.GetInst().GetTips(201079, (BuyPhysicTime + 1).ToString());

            DialogWnd wnd = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (wnd == null)
                return;

            wnd.SetTitle("能量购买");
            wnd.SetTxt(str1);
            wnd.SetUseEnergyBtnName("使用");
            wnd.SetExitBtnName("购买");

            // The dialog's children are reached by finding the clone by name, so this depends on
            // that object existing.
            GameObject dialog = GameObject.Find("Dialog(Clone)");
            GameObject Dialog_Btn_Exit = GameTools.GetGameObject("Dialog_Btn_Exit", dialog);
            GameObject Dialog_Btn_Ok = GameTools.GetGameObject("Dialog_Btn_Ok", dialog);
            GameObject Dialog_Obj_Gold = GameTools.GetGameObject("Dialog_Obj_Gold_2", dialog);
            GameObject Gold_lbl = GameTools.GetGameObject("Gold_lbl_2", dialog);
            GameObject Energy_lbl = GameTools.GetGameObject("Energy_lbl_2", dialog);

            UILabel lbl = GameTools.GetComponent<UILabel>("Gold_lbl_2", dialog);
            IDictionary idc = BaseData.GetInst().GetMixData(BuyPhysicTime + 1);
            int needGold = int.Parse(idc["SpendIngot"].ToString());
            lbl.text = needGold.ToString();
            // The gold price shows yellow if affordable and red if not; the item count below shows
            // white when nonzero and red at zero.
            if (PlayerInfo.GetIns().gold >= needGold)
            {
                lbl.color = Color.yellow;
            }
            else
            {
                lbl.color = Color.red;
            }

            UILabel lbl1 = GameTools.GetComponent<UILabel>("Energy_lbl_2", dialog);
            lbl1.text = Manager<PackageMgr>.GetIns().GetPropCount(71920).ToString() + "个";

            if (Manager<PackageMgr>.GetIns().GetPropCount(71920) != 0)
            {
                lbl1.color = Color.white;
            }
            else
            {
                lbl1.color = Color.red;
            }

            NGUITools.SetActive(Dialog_Obj_Gold, true);

            // Both buttons move up 35 local units together.
            Dialog_Btn_Ok.transform.localPosition += new Vector3(0f, 35f, 0f);
            Dialog_Btn_Exit.transform.localPosition += new Vector3(0f, 35f, 0f);

            // The OK button, labelled through SetUseEnergyBtnName, uses the energy item; the Exit
            // button, labelled for buying, spends gold.
            wnd.SetOKBtnClickDelegate(this.gameObject, "OnUseEnergyTools");
            wnd.SetExitBtnClickDelegate(this.gameObject, "OnBuyPhysicOkBtnClick");
        }
        else
        {
            GameTools.ShowTips(201298);
        }
    }

	void OnUseEnergyTools()
    {
        int num = Manager<PackageMgr>.GetIns().GetPropCount(71920);
        if (num == 0)
        {
            GameTools.ShowTips(201427);
            return;
        }

        SessionMgr.Instance().SendUseProp(71920u);
    }

	void BuyToggleCount()
	{
		ToggleVo tv = Manager<ToggleMgr>.GetIns ().GetToggle (wnd.GetToggleID ());
		if (tv != null) 
		{
			// Resets are offered while times is below 151. The price comes from mix row times + 1,
			// so times 0 reads row 1.
			if (tv.times < 151) 
			{
				int index = tv.times;

				string s0 = BaseData.GetInst().GetMixData(index + 1)["SpendIngot"].ToString();
				
                string s1;
                if (int.Parse(s0) > PlayerInfo.GetIns().gold)
                {
                    // The ideographic spaces pad the text, and the bracketed hex codes are NGUI
                    // colour tags closed by [-]: red when gold is short, yellow otherwise.
                    s1 = "\u3000\u3000[de050f]" + s0 + "[-]";
                }
                else
                {
                    s1 = "\u3000\u3000[fecf11]" + s0 + "[-]";
                }

                string tipStr = BaseData.GetInst().GetTips(201239, s1, "[de050f]" + (index + 1).ToString() + "[-]");
				
				DialogWnd dialogWnd = (DialogWnd)WndMgr.Instance().ShowWnd (WndID.WND_ID_DIALOG);
				if (dialogWnd == null) {
					return;		
				}
                dialogWnd.SetTitle("重置次数");

                dialogWnd.SetTxt(tipStr);
                dialogWnd.SetGoldSprite(new Vector3(-220f, 43f, -2f), new Vector3(-150f, 56f, -2f));

				dialogWnd.SetOKBtnClickDelegate (this.gameObject,"OnBuyToggleCountOkBtnClick");

			} 
			else 
			{
				GameTools.ShowTips( 201151 );
			}
		}
	}

	void OnBuyToggleCountOkBtnClick()
	{
		ToggleVo tv = Manager<ToggleMgr>.GetIns ().GetToggle (wnd.GetToggleID ());
		if (tv != null) {
			int index = tv.times;
	     // The cost is read again at click time, so it matches the current times and gold.
	     int rCost = int.Parse(BaseData.GetInst().GetMixData(index + 1)["SpendIngot"].ToString());

			if (rCost > PlayerInfo.GetIns().gold) 
			{
				WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);		
			} 
			else 
			{
				SessionMgr.Instance ().SendRefreshToggleTime (wnd.GetToggleID ());	
			}
		}

	}

    void OnBuyPhysicOkBtnClick()
    {
        int BuyPhysicTime = PlayerInfo.GetIns().timesBuyEnergy;
       
		int rCost =     int.Parse(BaseData.GetInst().GetMixData(BuyPhysicTime +1)["SpendIngot"].ToString());
        if (rCost > PlayerInfo.GetIns().gold)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
        }
        else
        {
            SessionMgr.Instance().SendEnerygBuy();
        }
    }

	void OnClearCDBtnClick()
	{
		long remainT = Manager<ToggleMgr>.GetIns ().remainTime;
		System.DateTime t2 = GameTools.GetDateTimeByTimeStamp (remainT);
		System.DateTime now = System.DateTime.Now.Subtract (GlobalData.deltaSysTime);
		System.TimeSpan interval = t2.Subtract (now);

		// Only interval.Minutes and interval.Seconds are used. The minutes are divided by 3, plus
		// one for leftover minutes or, if none, for leftover seconds: 7m0s costs 3, 6m0s costs 2,
		// and 6m10s costs 3.
		int spend = interval.Minutes / 3;		
		if (interval.Minutes % 3 != 0) 
		{
			spend++;
		}
		else if(interval.Seconds != 0)
		{
			spend++;
		}


	string des = BaseData.GetInst().GetTips (201086,GameTools.GetColorTextByGold(spend, true));

		DialogWnd wnd = (DialogWnd)WndMgr.Instance ().ShowWnd (WndID.WND_ID_DIALOG);
		if (wnd == null) {
			return;		
		}
        wnd.SetTitle("冷却清除");
		wnd.SetTxt(des);
        wnd.SetGoldSprite(new Vector3(-220f, 30f, -2f), new Vector3(-153f, 45f, 0f));
		
		wnd.SetOKBtnClickDelegate (this.gameObject, "OnBuyCDOkBtnClick");
	}

	void OnBuyCDOkBtnClick()
	{
		long remainT = Manager<ToggleMgr>.GetIns ().remainTime;
		System.DateTime t2 = GameTools.GetDateTimeByTimeStamp (remainT);
		System.DateTime now = System.DateTime.Now.Subtract (GlobalData.deltaSysTime);
		System.TimeSpan interval = t2.Subtract (now);
		// Rounds up on minutes alone: 7m costs 3, and 6m10s costs 2.
		int rCost = interval.Minutes / 3;		
		if (interval.Minutes % 3 != 0) 
		{
			rCost++;			
		}

		if (rCost > PlayerInfo.GetIns().gold) 
		{
			WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);		
		}
		else 
		{
            SessionMgr.Instance().SendClearToggleTime();
        }
	}
	
	void EndTimer()
	{

		long remainT = Manager<ToggleMgr>.GetIns ().remainTime;		
		System.DateTime t2 = GameTools.GetDateTimeByTimeStamp (remainT);
		System.DateTime now = System.DateTime.Now.Subtract (GlobalData.deltaSysTime);
		System.TimeSpan interval = t2.Subtract (now);
		// At expiry remainTime is set to 0, which stops GetDataCircle from calling this again, and
		// the window is redrawn.
		if (interval.TotalSeconds <= 0) 
		{
			Manager<ToggleMgr>.GetIns ().remainTime = 0;
			wnd.InitToggle();
			return;
		}


		StringBuilder sb = new StringBuilder ();
		// Builds zero-padded mm:ss text, for example 5m7s becomes "05:07", and writes it to all
		// three count labels.
		if (interval.Minutes < 10) 
		{
			sb.Append ("0" + interval.Minutes);		
		} 
		else 
		{
			sb.Append (interval.Minutes);		
		}

		sb.Append (":");
		
		if (interval.Seconds < 10) 
		{
			sb.Append ("0" + interval.Seconds);		
		} 
		else 
		{		
			sb.Append (interval.Seconds);
		}
		
		fightCount1.text = sb.ToString();
		fightCount2.text = sb.ToString();
		fightCount3.text = sb.ToString();
	}

    //游戏信息提示
    void GoodsInformation()
    {
        GameObject btn = UICamera.currentTouch.current;
        UIData btnData = btn.transform.GetComponent<UIData>();
        if (btnData == null)
        {
            return;
        }
        // An unboxing cast; Data must hold a boxed int.
        int itemRes = (int)btnData.Data;


        IDictionary dic = BaseData.GetInst ().GetPropData(itemRes);
		int classifyType = int.Parse( dic["cType"].ToString() );
        switch (classifyType)
        {
            case 4://装备
		    case 11:
		    case 12:
		    case 13:
                EquipInfoWnd equipInfoWnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
                if (equipInfoWnd == null)
                {
                    return;
                }

                equipInfoWnd.ShowInfo(itemRes, -1,EquipInfoWnd.BtnShowType.CloseOnly);
                break;
            case 1://随从
                FollowerInfoWnd followerInfoWnd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
                if (followerInfoWnd == null)
                {
                    return;
                }
				
                followerInfoWnd.ShowInfo(itemRes,false,-1,FollowerInfoWnd.BtnShowType.CloseOnly);
                break;
            default://道具
                PropInfoWnd PropInfoWnd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
                if (PropInfoWnd == null)
                {
                    return;
                }
                
                PropInfoWnd.SetProp(itemRes,-1);
                break;
        }
    }
    
    private void OnFightBtnClick_No()
    {
        GameTools.ShowTips(201100);
    }

    #endregion

    void BeginnerGuideBroadcast()
    {
        if (PlayerInfo.GetIns().lv < 4)
        {
            // 小于4级 ---> 开启新手引导
            BeginnersGuideMessenger.Broadcast<bool>(2,true);
        }
    }

    void OnLevelLower()
    {
        GameTools.ShowTips(201139);
    }
	
}
