/*
 * Shows a follower's combo-rate breakdown. SetFoll adds one row for each non-zero achievement in
 * the follower's mix data. Rows whose ID is in the follower's Fate list are coloured, and their
 * rates are summed. A VIP-level bonus is then added and the total is written. ShowCompleted resets
 * the scroll panel's clip to its origin.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class FollowerAchieveWnd : PopWndBase
{
    #region Data
    UILabel lblName;
    UILabel lblDoubleHitRate;
    UILabel lblAchieveRate;
    UILabel lblVipRate;
    UILabel lblVip;
    UIDraggablePanel pnlAchieve;
    UITable tblAchieve;
    #endregion

    #region
    public FollowerAchieveWnd()
    {
    }

    public override void InitEvent()
    {
        base.InitEvent();
        lblName = GameTools.GetComponent<UILabel>("FollowerAchieve_Lbl_Name", wndObject);
        lblDoubleHitRate = GameTools.GetComponent<UILabel>("FollowerAchieve_Lbl_DoubleHitRate", wndObject);
        lblAchieveRate = GameTools.GetComponent<UILabel>("FollowerAchieve_Lbl_AchieveRate", wndObject);
        lblVipRate = GameTools.GetComponent<UILabel>("FollowerAchieve_Lbl_VipRate", wndObject);
        lblVip = GameTools.GetComponent<UILabel>("FollowerAchieve_Lbl_Vip", wndObject);
        tblAchieve = GameTools.GetComponent<UITable>("FollowerAchieve_Tbl_Achieve", wndObject);
        pnlAchieve = GameTools.GetComponent<UIDraggablePanel>("FollowerAchieve_Pnl_Achieve", wndObject);
        GameTools.EventClick("FollowerAchieve_Btn_Close", wndObject, "OnCloseBtnClick");
    }
    public override void Show()
    {
        Show(GameTools.GetGameObject("follower_achieve_panel", wndObject), GameTools.GetGameObject("follower_achieve_mask", wndObject));
    }
    public override void ShowCompleted()
    {
        base.ShowCompleted();
        GameTools.ResetPanelClip_Origin(pnlAchieve.GetComponent<UIPanel>(), true);
    }
    public override void Close()
    {
        delayClose();
    }
    #endregion

    public void SetFoll(FollowerVo fv)
    {
        // A null follower leaves every label and the table unchanged.
        if (fv == null)
        {
            return;
        }

        System.Collections.IDictionary dataDict = BaseData.GetInst().GetMixData(fv.resId);
        lblName.text = dataDict["name"].ToString();
        // The VIP label shows the player's VIP level, not a rate.
        lblVip.text = PlayerInfo.GetIns().viplv.ToString();

        double accAchieveRate = 0;
        // Achievement slots are read from keys achievement1 to achievement8, and an ID of 0 marks
        // an empty slot.
        for (int i = 0; i < 8; i++)
        {
            int achieveId = int.Parse(dataDict["achievement" + (i + 1)].ToString());
            if (achieveId != 0)
            {
                GameObject item = NGUITools.AddChild(tblAchieve.gameObject, PrefabMgr.Instance().GetPrefab("AchieveItem"));
                UILabel lblAchieve = GameTools.GetComponent<UILabel>("AchieveItem_Lbl_Achieve", item);
                UILabel lblAchieveName = GameTools.GetComponent<UILabel>("AchieveItem_Lbl_AchieveFirstName", item);
                System.Collections.IDictionary achieveData = BaseData.GetInst().GetMixData(achieveId);

                string description = achieveData["description"].ToString();
                string name = achieveData["name"].ToString();
                string nameColor = string.Empty;
                // doubleId is a fraction turned into a percentage; for example 0.05 becomes 5.
                double achieveRate = double.Parse(achieveData["doubleId"].ToString()) * 100;
                // The name's first character goes to lblAchieveName, so it is dropped here, and
                // the description loses its last character. Both strings must be non-empty or
                // Substring throws.
                string descriptionAndRate = name.Substring(1) + ":" + description.Substring(0, description.Length - 1) + ",连击几率+" + (int)achieveRate + "%";

                // Only achievements in fv.Fate add to the total, and only they keep their
                // bracketed segments.
                if (fv.Fate.Contains(achieveId))
                {
                    nameColor = GameTools.EncodeColor(new Color32(94, 237, 245, 255));
                    accAchieveRate += achieveRate;
                }
                else
                {
                    nameColor = GameTools.EncodeColor(new Color32(128, 128, 128, 255));
                    // Removes bracketed segments, such as color codes, up to six passes. The loop
                    // stops when no "[" is found or when "[" is at index 0. The first pass
                    // runs only when a "[" exists.
                    int leftIndex = descriptionAndRate.IndexOf("[", 0);
                    int rightIndex = leftIndex >= 0 ? descriptionAndRate.IndexOf("]", leftIndex) : -1;
                    int i2 = 0;
                    while (leftIndex >= 0)
                    {
                        descriptionAndRate = descriptionAndRate.Replace(descriptionAndRate.Substring(leftIndex, rightIndex - leftIndex + 1), string.Empty);
                        leftIndex = descriptionAndRate.IndexOf("[", 0);
                        if (leftIndex > 0)
                        {
                            rightIndex = descriptionAndRate.IndexOf("]", leftIndex);
                        }
                        i2++;
                        if (leftIndex <= 0 || i2 > 5)
                        {
                            break;
                        }
                    }
                }

                // Both labels get the same colour prefix: light cyan for active achievements and
                // grey for the rest.
                lblAchieveName.text = nameColor + name.Substring(0, 1);
                lblAchieve.text = nameColor + descriptionAndRate;
            }
        }

        // The VIP bonus is the combo1 field of the mix entry at 400001 plus the player's VIP
        // level, turned into a percentage.
        double vipRate = double.Parse(BaseData.GetInst().GetMixData(400001 + PlayerInfo.GetIns().viplv)["combo1"].ToString()) * 100;

        // The total is truncated once after the rates are added, but the parts are truncated
        // separately. Example: 2.5 plus 2.5 shows a 5% total but +2% and +2%.
        lblDoubleHitRate.text = (int)(vipRate + accAchieveRate) + "%";
        lblAchieveRate.text = "+" + (int)accAchieveRate + "%";
        lblVipRate.text = "+" + (int)vipRate + "%";

        // Lays out the rows added above in the table.
        tblAchieve.Reposition();
    }
}
