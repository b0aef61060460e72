/*
 * Loss screen: InitEvent binds click handlers, by path under Anchor/Panel, for three bottom
 * buttons (check, close, replay) and four entries under Center/Ways (develop, strengthen,
 * understand, recruit). Each Show calls base.Show and then ShowInformatn, which finds child
 * objects by the same kind of path and writes fixed atlases, sprite names and label texts into
 * them. The paths must match the prefab hierarchy exactly; a missing child makes FindChild return
 * null and the following GetComponent call throw.
 */
using UnityEngine;

/// <summary>
/// 失败界面
/// </summary>
public class LoseWnd : BaseWnd
{
    public LoseWnd():base()
    {

    }
    public override void InitEvent()
    {
        // Handlers are named by string and looked up by GameTools.EventClick, so renaming a
        // handler method breaks these bindings.
        GameTools.EventClick(this.wndObject, "Anchor/Panel/Bottom/CheckBtn", "OnCheckBtnClick");
        GameTools.EventClick(this.wndObject, "Anchor/Panel/Bottom/CloseBtn", "OnCloseBtnClick");
        GameTools.EventClick(this.wndObject, "Anchor/Panel/Bottom/ReplayBtn", "OnReplayBtnClick");
        GameTools.EventClick(this.wndObject, "Anchor/Panel/Center/Ways/Develop", "OnDevelopClick");
        GameTools.EventClick(this.wndObject, "Anchor/Panel/Center/Ways/Strengthen", "OnStrengthenClick");
        GameTools.EventClick(this.wndObject, "Anchor/Panel/Center/Ways/Understand", "OnUnderstandClick");
        GameTools.EventClick(this.wndObject, "Anchor/Panel/Center/Ways/Recruit", "OnRecruitClick");
    }
    public override void Show()
    {
        base.Show();
        // Runs on every Show, so the values below are reapplied each time the window opens.
        this.ShowInformatn();
    }
    private void ShowInformatn()
    {
        // All four Ways entries get the same atlas, sprite name and label text; only the child
        // path differs.
        UISprite developFrameSprite = (this.wndObject).transform.FindChild("Anchor/Panel/Center/Ways/Develop/frame").GetComponent<UISprite>();
        developFrameSprite.atlas = PrefabMgr.Instance().GetAtlas("TempAtlas/LineUpUIFrame");
        developFrameSprite.spriteName = "4HighLight";
        UILabel developLabel = (this.wndObject).transform.FindChild("Anchor/Panel/Center/Ways/Develop/Label").GetComponent<UILabel>();
        developLabel.text = " 111";

        UISprite strengthenFrameSprite = (this.wndObject).transform.FindChild("Anchor/Panel/Center/Ways/Strengthen/frame").GetComponent<UISprite>();
        strengthenFrameSprite.atlas = PrefabMgr.Instance().GetAtlas("TempAtlas/LineUpUIFrame");
        strengthenFrameSprite.spriteName = "4HighLight";
        UILabel strengthenLabel = (this.wndObject).transform.FindChild("Anchor/Panel/Center/Ways/Strengthen/Label").GetComponent<UILabel>();
        strengthenLabel.text = " 111";

        UISprite understandFrameSprite = (this.wndObject).transform.FindChild("Anchor/Panel/Center/Ways/Understand/frame").GetComponent<UISprite>();
        understandFrameSprite.atlas = PrefabMgr.Instance().GetAtlas("TempAtlas/LineUpUIFrame");
        understandFrameSprite.spriteName = "4HighLight";
        UILabel understandLabel = (this.wndObject).transform.FindChild("Anchor/Panel/Center/Ways/Understand/Label").GetComponent<UILabel>();
        understandLabel.text = " 111";


        UISprite recruitFrameSprite = (this.wndObject).transform.FindChild("Anchor/Panel/Center/Ways/Recruit/frame").GetComponent<UISprite>();
        recruitFrameSprite.atlas = PrefabMgr.Instance().GetAtlas("TempAtlas/LineUpUIFrame");
        recruitFrameSprite.spriteName = "4HighLight";
        UILabel recruitLabel = (this.wndObject).transform.FindChild("Anchor/Panel/Center/Ways/Recruit/Label").GetComponent<UILabel>();
        recruitLabel.text = " 111";

        // Exp and gold gains are fixed text, not read from any battle result.
        UILabel expNumLabel = (this.wndObject).transform.FindChild("Anchor/Panel/Top/expNumLabel").GetComponent<UILabel>();
        expNumLabel.text = " +111";

        UILabel goldNumLabel = (this.wndObject).transform.FindChild("Anchor/Panel/Top/goldNumLabel").GetComponent<UILabel>();
        goldNumLabel.text = " +111";

        UISprite loseSprite = (this.wndObject).transform.FindChild("Anchor/Panel/Top/Lose").GetComponent<UISprite>();
        // The lose sprite uses a different atlas from the Ways frames.
        loseSprite.atlas = PrefabMgr.Instance().GetAtlas("TempAtlas/DiscipleSM");
        loseSprite.spriteName = "73069a";
    }

}
