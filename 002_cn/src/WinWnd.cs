/*
 * Fills the battle win window. InitEvent hooks the close and replay buttons. Show rebuilds the
 * disciple table, then fills the top panel. Every Show destroys the old table rows and adds five
 * DiscipleWinItem rows, each with the same frame and portrait sprite. The evaluation sprites,
 * experience, gold, round count and victory sprite are all set to fixed literal values.
 */
using UnityEngine;

public class WinWnd : BaseWnd
{
    public WinWnd()
    {
    }

    public override void InitEvent()
    {
        GameTools.EventClick(wndObject, "Anchor/Panel/Bottom/CloseBtn", "OnCloseBtnClick");
        GameTools.EventClick(wndObject, "Anchor/Panel/Bottom/ReplayBtn", "OnReplayBtnClick");
    }

    /// <summary>
    /// Fills the content on every Show, replacing the item rows in the table.
    /// </summary>
    public override void Show()
    {
        base.Show();
        DisplayDiscipleWinItem();
        ShowInformation();
    }

    void DisplayDiscipleWinItem()
    {
        GameObject grid = wndObject.transform.FindChild("Anchor/Panel/Center/DiscipleTable").gameObject;
        // Goes backwards from the last child so that every existing row is destroyed before the
        // new ones are added.
        for(int c = grid.transform.childCount - 1; c >= 0; c--)
        {
            GameObject.Destroy(grid.transform.GetChild(c).gameObject);
        }
        for(int i = 0; i < 5; i++)
        {
            GameObject disWinItem = NGUITools.AddChild(grid, PrefabMgr.Instance().GetPrefab("GUI/Main/Battle/Item/DiscipleWinItem"));
            UISprite discipleSMFrameSprite = disWinItem.transform.FindChild("discipleSM/frame").GetComponent<UISprite>();
            discipleSMFrameSprite.atlas = PrefabMgr.Instance().GetAtlas("TempAtlas/LineUpUIFrame");
            discipleSMFrameSprite.spriteName = "3";

            UISprite discipleSMImgSprite = disWinItem.transform.FindChild("discipleSM/img").GetComponent<UISprite>();
            discipleSMImgSprite.atlas = PrefabMgr.Instance().GetAtlas("TempAtlas/DiscipleSM");
            discipleSMImgSprite.spriteName = "73069a"; 
        }
    }

    void ShowInformation()
    {
        // Sets evaluateSprite1 to evaluateSprite3 to the same sprite.
        for(int i = 0; i < 3; i++)
        {
            UISprite evaluateSprite = wndObject.transform.FindChild("Anchor/Panel/Top/evaluateSprite" + (i + 1)).GetComponent<UISprite>();
            evaluateSprite.atlas = PrefabMgr.Instance().GetAtlas("TempAtlas/StornSM");
            evaluateSprite.spriteName = "70501a";
        }

        UILabel expNumLabel = wndObject.transform.FindChild("Anchor/Panel/Top/expNumLabel").GetComponent<UILabel>();
        expNumLabel.text = "+111";

        UILabel goldNumLabel = wndObject.transform.FindChild("Anchor/Panel/Top/goldNumLabel").GetComponent<UILabel>();
        goldNumLabel.text = "+111";

        UILabel roundNumLabel = wndObject.transform.FindChild("Anchor/Panel/Top/RoundNumLabel").GetComponent<UILabel>();
        roundNumLabel.text = "111";

        UISprite victorySprite = wndObject.transform.FindChild("Anchor/Panel/Top/Victory").GetComponent<UISprite>();
        victorySprite.atlas = PrefabMgr.Instance().GetAtlas("TempAtlas/DiscipleSM");
        victorySprite.spriteName = "73069a"; 
    }
}
