/*
 * Fills a window with a list of entries and a row of top-bar labels. InitEvent registers the back
 * and confirm buttons, then caches the table that the list is built under. Show then adds five
 * prefab entries to that table, each with name and level labels and an invite button, and sets the
 * top-left and top-right labels.
 */
using UnityEngine;

public class AssociationWnd : BaseWnd {
    /// <summary>
    /// Cached by Init and read by ShowItem, so InitEvent must run before Show.
    /// </summary>
    private UITable associationTable;

    public AssociationWnd() { }

    public override void InitEvent() {
        GameTools.EventClick(wndObject, "Anchor/Panel/TopLeft/BackBtn", "OnBackBtnClick");
        GameTools.EventClick(wndObject, "Anchor/Panel/TopLeft/ConfirmBtn", "OnConfirmBtnClick");

        Init();
    }

    private void Init() {
        this.associationTable = wndObject.transform.FindChild("Anchor/Panel/Center/AssociationPanel/AssociationList/AssociationTable").GetComponent<UITable>();
    }

    public override void Show() {
        base.Show();

        ShowItem();
        ShowTopInformation();
    }

    private void ShowItem() {
        for (int i = 0; i < 5; i++) {
            // Each pass instantiates the AssociationItem prefab as a child of the table, so every
            // Show call appends five more entries.
            GameObject entryItem = NGUITools.AddChild(associationTable.gameObject, PrefabMgr.Instance().GetPrefab("GUI/Main/Grudge/Item/AssociationItem"));
            UILabel lbl_FriendName = entryItem.transform.FindChild("friendName").GetComponent<UILabel>();
            lbl_FriendName.text = "111";
            UILabel lbl_LvNum = entryItem.transform.FindChild("lvNum").GetComponent<UILabel>();
            lbl_LvNum.text = "111";

            // All five InviteBtn clicks are bound to the same handler name on wndObject.
            GameTools.EventClick(entryItem, "InviteBtn", wndObject, "OnInviteBtnClick");
        }
    }

    private void ShowTopInformation() {
        UILabel Label = wndObject.transform.FindChild("Anchor/Panel/TopLeft/GameObject/Label")
                            .GetComponent<UILabel>();
        Label.text = "111";

        UILabel gasNum = wndObject.transform.FindChild("Anchor/Panel/TopRight/gasNum")
                            .GetComponent<UILabel>();
        gasNum.text = "111";

        UILabel goldNum = wndObject.transform.FindChild("Anchor/Panel/TopRight/goldNum")
                            .GetComponent<UILabel>();
        goldNum.text = "111";

        UILabel silverNum = wndObject.transform.FindChild("Anchor/Panel/TopRight/silverNum")
                            .GetComponent<UILabel>();
        silverNum.text = "111";

        UILabel strengthNum = wndObject.transform.FindChild("Anchor/Panel/TopRight/strengthNum")
                            .GetComponent<UILabel>();
        strengthNum.text = "111";
    }
}
