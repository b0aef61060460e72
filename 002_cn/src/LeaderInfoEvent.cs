/*
 * Drives the leader info window. Start registers Messenger handlers that refresh player info and
 * energy, show the VIP effect and react to item use, and Close removes the same handlers, so Start
 * must run before Close. While energy is below its maximum, a once-per-second timer shows the wait
 * until the next energy point and until full energy. Button handlers open other windows or set up
 * dialogs for trading silver for honor and for buying energy or using an energy item. Those
 * dialogs call back into this object by method name, and the callbacks send their requests through
 * SessionMgr.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class LeaderInfoEvent : BaseEvent
{
    /// <summary>
    /// Leader info window fetched in Start; ResetCutDown, UpdatePower and the listener
    /// registrations all use it, so none of them work before Start.
    /// </summary>
    private LeaderInfoWnd wnd;

    private UILabel lblNextTime;

    private UILabel lblAllTime;

    int curVipLv;
    GameObject vip_particle_prefab;
    GameObject vip_particle;
    GameObject vipPanel;

    public LeaderInfoEvent() : base()
    {

    }

    void Start()
    {
        wnd = (LeaderInfoWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LEADERINFO);

        Messenger.AddListener(EventID.SESSION_UPDATE_USER_INFO, wnd.ShowInfo);
        Messenger.AddListener(EventID.CLIENT_Power, UpdatePower);

        Messenger.AddListener(EventID.ONeventRequestvipMessage, ShowVipAnimation);
        Messenger.AddListener(EventID.SESSION_USEPROP, Open);

        curVipLv = PlayerInfo.GetIns().viplv;
        vip_particle_prefab = PrefabMgr.Instance().GetPrefab("VIP_fx_2");
        vipPanel = GameTools.GetGameObject("LeaderInfo_Btn_Vip", this.gameObject);
        SessionMgr.Instance().SendIsGotVipPrivilegeAward();


        lblNextTime = GameTools.GetComponent<UILabel>("LeaderInfo_Lbl_NextTime", gameObject);
        lblAllTime = GameTools.GetComponent<UILabel>("LeaderInfo_Lbl_AllTime", gameObject);

        // At or above maximum energy there is nothing to count down, so both labels show zero and
        // no timer starts.
        if (PlayerInfo.GetIns().curforce >= PlayerInfo.GetIns().maxforce)
        {
            lblNextTime.text = "00:00:00";
            lblAllTime.text = "00:00:00";
        }
        else
        {
            // Runs ResetCutDown immediately and then every second until it cancels itself once
            // energy is full.
            InvokeRepeating("ResetCutDown", 0, 1);
        }
    }

    void ResetCutDown()
    {
        // Number of missing energy points; zero or less means full, which stops the timer.
        int count = PlayerInfo.GetIns().maxforce - PlayerInfo.GetIns().curforce;
        if (count <= 0)
        {
            wnd.UpdateEnergy();
            lblNextTime.text = "00:00:00";
            lblAllTime.text = "00:00:00";
            CancelInvoke("ResetCutDown"); 
        }
        else
        {
            // Each missing point after the next one adds 5 minutes, so 3 missing points with
            // 00:03:20 to the next point give 10 extra minutes and a total of 00:13:20.
            int oneMin = (count - 1) * 5;

            System.TimeSpan tsNext = PlayerInfo.GetIns().deltaRecoverTime;
            System.TimeSpan tsAll = tsNext.Add(new System.TimeSpan(0, oneMin, 0));
            lblNextTime.text = tsNext.ToString();
            lblAllTime.text = tsAll.ToString();
            wnd.UpdateEnergy();
        }
    }

	public void OnCloseBtnClick()
	{
        WndMgr.Instance().CloseWnd(WndID.WND_ID_LEADERINFO);
	}

    public void OnRechargeBtnClick()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGE);
    }

    public void OnReNameBtnClick()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_ReNameDialog);
    }

	public void OnExchangeBtnClick()
	{
        // The exchange dialog opens only with at least 20000 silver; below that a tip is shown
        // instead.
        if (PlayerInfo.GetIns().silver < 20000)
        {
            GameTools.ShowTips(201511);
        }
        else
        {
            AuctionsExchangeHonor();
        }
	}

    public override void Show()
    {
        base.Show();
    }

    public override void Close()
    {
        base.Close();
        // Removes exactly the handlers Start added; wnd.ShowInfo must come from the same window
        // instance for the removal to match.
        Messenger.RemoveListener(EventID.SESSION_UPDATE_USER_INFO, wnd.ShowInfo);
        Messenger.RemoveListener(EventID.CLIENT_Power, UpdatePower);

        Messenger.RemoveListener(EventID.ONeventRequestvipMessage, ShowVipAnimation);
        Messenger.RemoveListener(EventID.SESSION_USEPROP, Open);
    }

    private void ShowVipAnimation()
    {
        int newVipLv = PlayerInfo.GetIns().viplv;
        List<int> listIsGot = Manager<VipPriviligeMgr>.GetIns().listIsGotVipAward;
        // Checks VIP levels below the current one and shows one effect for the first whose award
        // flag is 0; every pass clears the previous instance first, so if no flag is 0 and the
        // level is above zero, any existing effect is removed.
        for (int i = 0; i < newVipLv; i++)
        {
            ClearVipParticle();
            if (listIsGot[i] == 0)
            {
                // ClearVipParticle sets the prefab reference to null, so it is fetched again here
                // before each instantiation.
                if (vip_particle_prefab == null)
                {
                    vip_particle_prefab = PrefabMgr.Instance().GetPrefab("VIP_fx_2");
                }
                vip_particle = GameTools.AddPrimaryChild(vipPanel, vip_particle_prefab);
                vip_particle.transform.localPosition = new Vector3(0f, 0f, -2f);
                vip_particle.transform.localScale = new Vector3(1f, 1f, 1f);
                break;
            }
        }
        curVipLv = newVipLv;
    }

    private void ClearVipParticle()
    {
        if (vip_particle != null)
        {
            UnityEngine.Object.Destroy(vip_particle);
        }
        vip_particle_prefab = null;
    }

    private void AuctionsExchangeHonor()
    {
        int onceMax = 10;

        DialogInputWnd wnd = (DialogInputWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG_INPUT);
        if (wnd == null)
        {
            return;
        }
        wnd.SetTitle("荣誉换取");
        wnd.SetDes("您换取的荣誉值数量");
        // The dialog's OK button calls HonorExchange on this object by name, and that method reads
        // the entered amount.
        wnd.SetOkBtnClickDelegate(gameObject, "HonorExchange");
        wnd.SetDelta(10, 10, 30, 30,
            100, 100, 300, 300);
        wnd.SetDialogType(onceMax, 0, 2000, PropType.Silver, true, true, 0);
    }

    private void HonorExchange()
    {
        DialogInputWnd wnd = (DialogInputWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);
        // int.Parse throws if the input text is not a whole number; the dialog closes only after
        // the request is sent.
        SessionMgr.Instance().SendGloryExchange(int.Parse(wnd.GetInputText()));
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG_INPUT);
    }

    private void onLoadBag()
    {
        // Unsubscribes itself first so later bag updates do not reopen the purchase dialog, then
        // retries now that the bag is loaded.
        Messenger.RemoveListener(EventID.NetBagData, onLoadBag);
        OnBuyPhysicBtnClick();
    }


    private void OnBuyPhysicBtnClick()
    {
        // The dialog shows item counts, so when the bag is not loaded this requests it and the
        // flow resumes in onLoadBag.
        if (!Manager<PackageMgr>.GetIns().Loaded)
        {
            Messenger.AddListener(EventID.NetBagData, onLoadBag);
            SessionMgr.Instance().SendGetBagInfoRQ();
            return;
        }

        int timesVit = PlayerInfo.GetIns().timesBuyEnergy;

        // Purchases are offered only while fewer than 10 have been made; at 10 or more the else
        // branch shows a tip.
        if(timesVit < 10)
        {
            //能量已满状态下拒绝使用
            if (PlayerInfo.GetIns().curforce >= 999)
            {
                GameTools.ShowTips(201298);
                return;
            }

            // The price comes from the mix-data row for the next purchase, so with 2 purchases
            // made, row 3's SpendIngot is used.
            int costIngot = int.Parse(BaseData.GetInst().GetMixData(timesVit + 1)["SpendIngot"].ToString());
            string strTips = BaseData.GetInst().GetTips(201238, (timesVit + 1).ToString(), "    " + costIngot.ToString());
            float topX = 0f;
            topX = -275f;
            DialogWnd wnd = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (wnd == null)
            {
                return;
            }
            wnd.SetTitle("能量购买");
            wnd.SetTxt(strTips);
            wnd.SetUseEnergyBtnName("使用");
            wnd.SetExitBtnName("购买");
            // Finds the dialog instance by its Unity clone name to reach child widgets that
            // DialogWnd does not set itself.
            GameObject dialogBoxObj = GameObject.Find("Dialog(Clone)");
            GameObject bt1 = GameTools.GetGameObject("Dialog_Btn_Exit", dialogBoxObj);
            GameObject bt2 = GameTools.GetGameObject("Dialog_Btn_Ok", dialogBoxObj);

            GameObject goldNode = GameTools.GetGameObject("Dialog_Obj_Gold_2", dialogBoxObj);
            GameObject goldObj = GameTools.GetGameObject("Gold_lbl_2", dialogBoxObj);
            GameObject energyObj = GameTools.GetGameObject("Energy_lbl_2", dialogBoxObj);

            UILabel goldLbl = GameTools.GetComponent<UILabel>("Gold_lbl_2", dialogBoxObj);
            goldLbl.text = costIngot.ToString();
            // The gold cost turns red when the player cannot afford it, and the item count turns
            // red when none are held.
            if (PlayerInfo.GetIns().gold >= costIngot)
            {
                goldLbl.color = Color.yellow;
            }
            else
            {
				goldLbl.color = Color.red;
            }

            UILabel _energyLbl = GameTools.GetComponent<UILabel>("Energy_lbl_2", dialogBoxObj);
            _energyLbl.text = Manager<PackageMgr>.GetIns().GetPropCount(71920) + "个";
            Debug.Log("!!!!!!!!!!!!!!!!!! = " + Manager<PackageMgr>.GetIns().GetPropCount(71920));
            if (Manager<PackageMgr>.GetIns().GetPropCount(71920) != 0)
            {
                Debug.Log("bai");
                _energyLbl.color = Color.white;
            }else
            {
                Debug.Log("hong");
				_energyLbl.color = Color.red;
            }

            NGUITools.SetActive(goldNode, true);
        
            // Moves both buttons up 35 units from their current position each time this dialog is
            // set up.
            bt2.transform.localPosition += new Vector3(0f, 35f, 0f);
            bt1.transform.localPosition += new Vector3(0f, 35f, 0f);

            // OK uses an energy item and Exit makes the purchase, matching the button names set
            // above.
            wnd.SetOKBtnClickDelegate(gameObject, "OnUseEnergyTools");
            wnd.SetExitBtnClickDelegate(gameObject, "OnBuyPhysicOkBtnClick");
        }
        else
        {
            GameTools.ShowTips(201291);
        }
    }

    private void OnMakeSureBuyBtnClick()
    {
        int timesVit = PlayerInfo.GetIns().timesBuyEnergy;
        int costIngot = int.Parse(BaseData.GetInst().GetMixData(timesVit + 1)["SpendIngot"].ToString());
        string strTips = BaseData.GetInst().GetTips(201238, (timesVit + 1).ToString(), costIngot.ToString());
        DialogWnd wnd = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
        if (wnd == null)
        {
            return;
        }
        wnd.SetTitle("能量购买");
        wnd.SetTxt(strTips);
        wnd.SetGoldSprite(new Vector3(-220f, 30f, -2f),
            new Vector3(-275f, 14f, 0f));

        wnd.SetOKBtnClickDelegate(gameObject, "OnBuyPhysicOkBtnClick");
    }

    private void OnBuyPhysicOkBtnClick()
    {
        int timesVit = PlayerInfo.GetIns().timesBuyEnergy;
        int costIngot = int.Parse(BaseData.GetInst().GetMixData(timesVit + 1)["SpendIngot"].ToString());
        // Reads the price again at click time; without enough gold the recharge prompt opens
        // instead of sending the buy request.
        if (costIngot > PlayerInfo.GetIns().gold)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
        }
        else
        {
            SessionMgr.Instance().SendEnerygBuy();
        }
    }

    private void OnUseEnergyTools()
    {
        // With none of the item held only a tip is shown; otherwise a use request is sent for it.
        int propCount = Manager<PackageMgr>.GetIns().GetPropCount(71920);
        if (propCount == 0)
        {
            GameTools.ShowTips(201427);
        }
        else
        {
            SessionMgr.Instance().SendUseProp(71920u);
        }
    }

    private void OnVipBtnClick()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_VIP_PRIVILEGE);
    }

    private void Open()
    {
        // Runs on SESSION_USEPROP and branches on PackageMgr.type; values other than 1, 2 or 3 do
        // nothing.
        if (Manager<PackageMgr>.GetIns().type == 1)
            WndMgr.Instance().ShowWnd (456);
        else if (Manager<PackageMgr>.GetIns().type == 2)
            WndMgr.Instance().ShowWnd (523);
        else if (Manager<PackageMgr>.GetIns().type == 3)
            GameTools.ShowTips(201250);
    }

    private void UpdatePower()
    {
        wnd.UpdateEnergy();
    }

}
