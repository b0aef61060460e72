/*
 * Handles the buttons of the equipment info window. Start caches the window object. Show schedules
 * a reset of an inner panel's position. Close frees the large icon of the item that was shown. The
 * upgrade button checks the equip state first: at max level or with too little silver it shows a
 * tip and the window stays open. Otherwise it swaps this window for the upgrade window, passes the
 * same equip to it, and adjusts the line-up window if that window is showing.
 */
using System.Collections;
using UnityEngine;

public class EquipInfoEvent : BaseEvent
{
    EquipInfoWnd wnd;
    GameObject equipment_info_panel;
    void Start()
    {
        wnd = (EquipInfoWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_EQUIPMENTINFO);
    }
    public override void Show()
    {
        base.Show();
        // Reposition is called by name 0.5 s later, so renaming that method silently breaks this
        // call.
        Invoke("Reposition", 0.5f);
    }

    void Reposition()
    {
        Transform trans = GameTools.GetTransform("equipment_info_panel", this.gameObject);
        if (trans != null)
        {
            // The lookup has two steps: the named panel anywhere under this object, then a fixed
            // child path below it. If either is missing, the position reset is skipped.
            trans = trans.FindChild("Panel/GameObject");
            if (trans != null)
            {
                trans.localPosition = new Vector3(0, 0, 0);
            }
        }
    }

    public override void Close()
    {
        base.Close();
        if (wnd == null) {
            return;
        }
        int id = wnd.GetResID();
        // A resource id of 0 means no item is shown, so no icon asset is released.
        if (id != 0)
        {
            IDictionary idc = BaseData.GetInst().GetPropData(id);
            // The asset key is the item's largeIconsId field in its prop data.
            PrefabMgr.Instance().DelAsset(idc["largeIconsId"].ToString(), false);
        }
    }

    public void OnChangeBtClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_EQUIPMENTINFO);
        // The line-up window is found by its instantiated object name, and SelectEquip is called
        // on it by message.
        GameObject upgradeWnd = GameObject.Find("LineUp(Clone)");
        upgradeWnd.SendMessage("SelectEquip");
    }

    public void OnUpgradeBtClick()
    {
        EquipMgr.EquipState state = wnd.GetEquipState();
        if (state == EquipMgr.EquipState.MaxLever)
        {
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201025)["des"].ToString());
            return;
        }
        if (state == EquipMgr.EquipState.SilverLack)
        {
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201026)["des"].ToString());
            return;
        }
        WndMgr.Instance().CloseWnd(WndID.WND_ID_EQUIPMENTINFO);
        UpgradeWnd upgradeWnd = (UpgradeWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_UPGRADE);
        if (upgradeWnd == null)
            return;
        // The equip is read from the cached window after that window has been closed, so the
        // reference must still answer GetEquip at this point.
        upgradeWnd.SetEquip(wnd.GetEquip());
        LineUpWnd linup = (LineUpWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
        GameObject upgradeWnd_GO = upgradeWnd.GetWndGameObject();
        if (linup != null && linup.IsShow)
        {
            GameTools.GetPlayerInfoNotGongGao();
            linup.HideFollImgTop();
        }
    }

    public void OnCloseBtClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_EQUIPMENTINFO);
    }
}
