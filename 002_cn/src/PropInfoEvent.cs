/*
 * Handles the prop info window's buttons. Close returns to the window recorded by GetPreUI, if
 * any. Buy either opens the recharge dialog, when gold is below 9, or opens a quantity dialog
 * whose OK sends a shop purchase. A MarketBuyingRS broadcast closes that dialog and shows a
 * success tip. The product button opens equipment info for the prop's goal item when that item is
 * equipment.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PropInfoEvent : BaseEvent
{
    private PropInfoWnd wnd;
    private ChattingWnd chatWnd;
    /// <summary>
    /// The quantity last confirmed in the input dialog, also written to PlayerPrefs under
    /// "propCount".
    /// </summary>
    private int count;

    void Start()
    {
        chatWnd = (ChattingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_CHATTING);
        wnd = (PropInfoWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_PROPINFO);
        Messenger.AddListener(EventID.MarketBuyingRS, getPropBuyInfo);
    }

    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener(EventID.MarketBuyingRS, getPropBuyInfo);
    }

    public void OnCloseBtClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_PROPINFO);
        // -1 from GetPreUI means there is no earlier window to return to.
        if (wnd.GetPreUI() != -1)
        {
            WndMgr.Instance().ShowWnd(wnd.GetPreUI());
        }
    }

    public void OnPropBuyBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_PROPINFO);
        // The info window is closed in both branches before the gold check.
        if (PlayerInfo.GetIns().gold < 9)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
        }
        else {
            setBuyLaBa();
        }
    }
    public void setBuyLaBa()
    {
       DialogInputWnd wnd = (DialogInputWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG_INPUT);
        if (wnd == null)
        {
            return;
        }
        // Sets a price of 8 gold per unit, and the OK button is routed by method name to
        // OnInputDialogOkBtnClick on this object.
        wnd.SetDialogType(1, 0, 9, PropType.Gold, true);
        wnd.SetTitle("购买道具");
        wnd.SetDes("您购买喇叭的数量");
        wnd.SetPrice(8, PropType.Gold);
        wnd.HideMaxBtn();
        wnd.SetOkBtnClickDelegate(this.gameObject, "OnInputDialogOkBtnClick");
    }

    public void OnInputDialogOkBtnClick()
    {
        DialogInputWnd inputWnd = (DialogInputWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_DIALOG_INPUT);
        // int.Parse throws on empty or non-numeric text, in which case nothing is stored or sent.
        count = int.Parse(inputWnd.GetInputText());
        PlayerPrefs.SetInt("propCount",count);
        SessionMgr.Instance().SendShopBuy(71901, 1,count);
    }
    private void getPropBuyInfo()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG_INPUT);
		GameTools.ShowTips("购买道具成功,已发放至包裹中,请查收！");
    }

    public void OnProductSMClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_PROPINFO);
        // The window's resource id is looked up in mix data, and its Prop_GoalId names the prop
        // whose data decides what opens. Only the four equipment types open a window; other types
        // just close.
        int resId = int.Parse(BaseData.GetInst().GetMixData(wnd.GetResID())[GameDataKey.Prop_GoalId].ToString());
        IDictionary data = BaseData.GetInst().GetPropData(resId);
        if (data == null)
        {
            return;
        }
        int type = int.Parse(data["cType"].ToString());
        PropType propType = (PropType)type;
        if (propType == PropType.Belt || propType == PropType.Clothes || propType == PropType.Decoration || propType == PropType.Weapon)
        {
            EquipInfoWnd equipInfoWnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
            if (equipInfoWnd == null)
            {
                return;
            }
            equipInfoWnd.ShowInfo(resId, -1, EquipInfoWnd.BtnShowType.CloseOnly);
        }
    }
}
