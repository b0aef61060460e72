/*
 * On first show, fills a window holding friend, enemy and attention lists and some top-bar labels.
 * Each list gets four rows built from its own prefab, and each row's buttons are bound to handlers
 * on the window.
 */
using UnityEngine;

public class GrudgeWnd : BaseWnd
{
    public GrudgeWnd()
    {

    }

    public override void InitEvent()
    {
    }

    public override void Show()
    {
        base.Show();
        // An empty friend table is the only check that nothing has been built yet. It guards all
        // four builders at once, so later Shows keep the existing rows instead of adding four more
        // to each list.
        Transform t = wndObject.transform.FindChild("Anchor/Panel/Center/FriendPanel/FriendList/FriendTable");

        if (t.childCount == 0)
        {
            ShowFriendItem();
            ShowEnemyItem();
            ShowAttentionItem();
            ShowTopInformation();
        }
        // The add-friend click is bound on every Show, outside the first-build check.
        GameTools.EventClick(wndObject, "Anchor/Panel/TopLeft/AddFriendBtn", "OnAddFriendClick");
    }

    /// <summary>
    /// Adds four FriendItem rows under the friend table, sets each row's name and level labels and
    /// binds its LeaveMegBtn. It then calls Reposition on the UITable to lay out the new children.
    /// </summary>
    private void ShowFriendItem()
    {
        
        GameObject table = wndObject.transform.FindChild("Anchor/Panel/Center/FriendPanel/FriendList/FriendTable").gameObject;
        for (int i = 0; i < 4; i++)
        { 
            //显示好友列表
            GameObject Item = NGUITools.AddChild(table, PrefabMgr.Instance().GetPrefab("GUI/Main/Grudge/Item/FriendItem"));

            UILabel friendName = Item.transform.FindChild("friendName").GetComponent<UILabel>();
            friendName.text = "111";
            UILabel lvNum = Item.transform.FindChild("lvNum").GetComponent<UILabel>();
            lvNum.text = "111";

            GameTools.EventClick(Item, "LeaveMegBtn", wndObject, "OnLeaveMegBtnClick");
        }
        table.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Builds four enemy rows the same way, adding an info label and binding both the sword button
    /// and the name label to click handlers.
    /// </summary>
    private void ShowEnemyItem()
    {
        GameObject table = wndObject.transform.FindChild("Anchor/Panel/Center/EnemyPanel/EnemyList/EnemyTable").gameObject;
        for (int i = 0; i < 4; i++)
        {
            //显示仇人列表
            GameObject Item = NGUITools.AddChild(table, PrefabMgr.Instance().GetPrefab("GUI/Main/Grudge/Item/EnemyItem"));

            UILabel enemyName = Item.transform.FindChild("enemyName").GetComponent<UILabel>();
            enemyName.text = "111";
            UILabel info = Item.transform.FindChild("info").GetComponent<UILabel>();
            info.text = "111";
            UILabel lvNum = Item.transform.FindChild("lvNum").GetComponent<UILabel>();
            lvNum.text = "111";

            GameTools.EventClick(Item, "SwordBtn", wndObject, "OnSwordBtnClick");
            GameTools.EventClick(Item, "enemyName", wndObject, "OnEnemyNameClick");
        }
    }

    /// <summary>
    /// Builds four attention rows, where clicking the name label is the only binding.
    /// </summary>
    private void ShowAttentionItem()
    {
        GameObject table = wndObject.transform.FindChild("Anchor/Panel/Center/AttentionPanel/AttentionList/AttentionTable").gameObject;
        for (int i = 0; i < 4; i++)
        {
            //显示关注列表
            GameObject Item = NGUITools.AddChild(table, PrefabMgr.Instance().GetPrefab("GUI/Main/Grudge/Item/AttentionItem"));
        
            UILabel attentionName = Item.transform.FindChild("attentionName").GetComponent<UILabel>();
            attentionName.text = "111";
            UILabel lvNum = Item.transform.FindChild("lvNum").GetComponent<UILabel>();
            lvNum.text = "111";

            GameTools.EventClick(Item, "attentionName", wndObject, "OnAttentionNameClick");
        }
    }

    /// <summary>
    /// Writes the name label on the top left and four counter labels on the top right, each found
    /// by a fixed path under the window.
    /// </summary>
    private void ShowTopInformation()
    {
        #region 左侧实现
        //个人信息
        UILabel name = wndObject.transform.FindChild("Anchor/Panel/TopLeft/GameObject/Label").GetComponent<UILabel>();
        name.text = "111";
        #endregion

        #region 右侧实现
        UILabel gasNum = wndObject.transform.FindChild("Anchor/Panel/TopRight/gasNum").GetComponent<UILabel>();
        gasNum.text = "111";
        UILabel goldNum = wndObject.transform.FindChild("Anchor/Panel/TopRight/goldNum").GetComponent<UILabel>();
        goldNum.text = "111";
        UILabel silverNum = wndObject.transform.FindChild("Anchor/Panel/TopRight/silverNum").GetComponent<UILabel>();
        silverNum.text = "111";
        UILabel strengthNum = wndObject.transform.FindChild("Anchor/Panel/TopRight/strengthNum").GetComponent<UILabel>();
        strengthNum.text = "111";
        #endregion
    }
}
