/*
 * Builds a small recharge prompt. InitEvent binds the close and recharge clicks and shows the
 * amount still needed for the next VIP level. It then finds the award title, table and
 * first-recharge sprite and has RechargeTool lay them out at 0.8 scale. The max-level layout is
 * chosen only when the player's level equals 12. AddAwardItem later fills the award grid and marks
 * it for repositioning.
 */
using System.Collections.Generic;

using UnityEngine;

public class RechargeDialogWnd : SmallPopWndBase {

    /// <summary>
    /// Compared for equality with the player's level, so any other value, including a higher one,
    /// gets the ordinary award layout.
    /// </summary>
    private int maxVipLv = 12;
    private UILabel lblContent;
    private GameObject rechargeDialogMaxAwardObj;
    private GameObject recharge_dialog_firstrecharge_sprite;
    private GameObject rechargeDialogAwardTitle;
    private UILabel rechargeDialogAwardTitleLabel;
    private GameObject rechargeDialogAwardUITable;
    public Dictionary<int, int> skillDic;

    public RechargeDialogWnd() {

    }

    public override void InitEvent() {
        GameTools.EventClick("RechargeDialog_Btn_Close", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("RechargeDialog_Btn_Recruit", wndObject, "OnRechargeBtnClick");
        lblContent = GameTools.GetComponent<UILabel>("RechargeDialog_Lbl_Content", wndObject);
        lblContent.text = RechargeTool.GetRechargeMoneyToUpgradVip();
        rechargeDialogAwardTitle = GameTools.GetGameObject("RechargeDialog_AwardTitle", wndObject);
        rechargeDialogAwardTitleLabel = GameTools.GetComponent<UILabel>("RechargeDialogAwardTitleLabel", wndObject);
        rechargeDialogMaxAwardObj = GameTools.GetGameObject("RechargeDialogMaxAwardLabel", wndObject);
        recharge_dialog_firstrecharge_sprite = GameTools.GetGameObject("recharge_dialog_firstrecharge_sprite", wndObject);
        rechargeDialogAwardUITable = GameTools.GetGameObject("RechargeDialogAwardUITable", wndObject);

        if (PlayerInfo.GetIns().viplv == maxVipLv) {
            RechargeTool.SetMaxVipLvAward(rechargeDialogAwardTitle, rechargeDialogAwardTitleLabel, 0.8f, rechargeDialogMaxAwardObj, 0.8f, rechargeDialogAwardUITable, recharge_dialog_firstrecharge_sprite);
        } else {
            RechargeTool.SetAwardTitleSprite(rechargeDialogAwardTitle, rechargeDialogAwardTitleLabel, 0.8f, rechargeDialogMaxAwardObj, rechargeDialogAwardUITable, recharge_dialog_firstrecharge_sprite);
        }
        // Created last in InitEvent, so it stays null until the window is initialized.
        skillDic = new Dictionary<int, int>();
    }

    public void AddAwardItem() {
        // Passes null for the id list, object list and skill dictionary, whereas RechargeWnd
        // passes its own lists here.
        RechargeTool.AddAwardItem(rechargeDialogAwardUITable, wndObject, null, null, 0.8f, null);
        rechargeDialogAwardUITable.GetComponent<UIGrid>().repositionNow = true;
    }

    public override void Show() {
        Show(GameTools.GetGameObject("recharge_dialog_panel", wndObject), GameTools.GetGameObject("recharge_dialog_mask", wndObject));
    }

    public override void Close() {
        delayClose();
    }
}
