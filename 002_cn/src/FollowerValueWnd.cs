using UnityEngine;
using System.Collections;

/// <summary>
/// The hero strength window: one expandable item per way of raising a hero's value (hero, equip,
/// upgrade, inlay, skill, breakout, vip, value), each with a button that shows a tip while it is
/// held down.
/// </summary>
public class FollowerValueWnd : PopWndBase
{
    public FollowerValueWnd() { }

    // Item names in the prefab; the hold handlers of FollowerValueEvent are On<name>BtnPress and
    // On<name>BtnRelease.
    private static readonly string[] valueItems = { "Foll", "Equip", "UpGrade", "Inlay", "Skill", "BreakOut", "Vip", "DValue" };

    private GameObject objTips;
    private UILabel lblTips;
    private UILabel lblName;
    private UILabel lblValue;
    private FollowerVo follVo;

    public override void InitEvent()
    {
        GameTools.EventClick("FollowerValue_Btn_Close", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("FollowerValue_Btn_Info", wndObject, "OnInfoBtnClick");

        for (int i = 0; i < valueItems.Length; i++)
        {
            GameObject objItem = GameTools.GetGameObject("FollowerValue_Item_" + valueItems[i], wndObject);
            if (objItem == null)
            {
                continue;
            }
            GameTools.EventClick("ValueItem_Btn_Show", objItem, wndObject, "OnDetailInfoShow");
            GameObject objTipsBtn = GameTools.GetGameObject("ValueItem_Btn_Tips", objItem);
            if (objTipsBtn != null)
            {
                AddPressMessage(objTipsBtn, UIButtonMessage.Trigger.OnPress, "On" + valueItems[i] + "BtnPress");
                AddPressMessage(objTipsBtn, UIButtonMessage.Trigger.OnRelease, "On" + valueItems[i] + "BtnRelease");
            }
            ShowValuePanel(objItem, false);
        }

        objTips = GameTools.GetGameObject("FollowerValue_Obj_Tips", wndObject);
        lblTips = GameTools.GetComponent<UILabel>("FollowerValue_Lbl_Tips", wndObject);
        lblName = GameTools.GetComponent<UILabel>("FollowerValue_Lbl_Name", wndObject);
        lblValue = GameTools.GetComponent<UILabel>("FollowerValue_Lbl_Value", wndObject);
        HideTips();
    }

    public override void Show()
    {
        Show(GameTools.GetGameObject("followervalue_panel", wndObject),
             GameTools.GetGameObject("followervalue_mask", wndObject));
    }

    public override void Close()
    {
        delayClose();
    }

    /// <summary>
    /// The hero whose value is explained: its name and current value head the window.
    /// </summary>
    public void SetFoll(FollowerVo vo)
    {
        follVo = vo;
        if (follVo == null)
        {
            return;
        }
        IDictionary data = BaseData.GetInst().GetMixData(follVo.resId);
        if (data != null)
        {
            lblName.text = GameTools.GetColorByQuality(int.Parse(data["CEDuality"].ToString())) + data["name"].ToString();
        }
        lblValue.text = follVo.price.ToString();
    }

    /// <summary>
    /// Shows the tip text tipsId at pos (local to the window), over the items.
    /// </summary>
    public void ShowTips(int tipsId, Vector3 pos)
    {
        lblTips.text = BaseData.GetInst().GetTips(tipsId);
        objTips.transform.localPosition = pos;
        NGUITools.SetActive(objTips, true);
    }

    public void HideTips()
    {
        NGUITools.SetActive(objTips, false);
    }

    /// <summary>
    /// Opens or folds one item: its detail part is shown or hidden and its label tells what the
    /// next tap does. A null item (none open yet) is ignored.
    /// </summary>
    public void ShowValuePanel(GameObject objItem, bool isShow)
    {
        if (objItem == null)
        {
            return;
        }
        GameObject objDetail = GameTools.GetGameObject("ValueItem_Obj_DetailInfo", objItem);
        if (objDetail != null)
        {
            NGUITools.SetActive(objDetail, isShow);
        }
        UILabel lblShow = GameTools.GetComponent<UILabel>("ValueItem_Lbl_Show", objItem);
        if (lblShow != null)
        {
            lblShow.text = isShow ? "点击关闭" : "点击展开";
        }
    }

    private void AddPressMessage(GameObject obj, UIButtonMessage.Trigger trigger, string callEvent)
    {
        UIButtonMessage btnMsg = obj.AddComponent<UIButtonMessage>();
        btnMsg.target = wndObject;
        btnMsg.functionName = callEvent;
        btnMsg.trigger = trigger;
    }
}
