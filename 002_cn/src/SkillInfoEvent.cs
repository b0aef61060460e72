/*
 * Handles the skill info window's buttons. The canPress flag lets only one of close, change or
 * understand go ahead: each clears it before closing the window, and only Start sets it back to
 * true. Closing can reopen the window recorded as the previous UI after 0.3 s. Understanding opens
 * the understand window for a learned skill, or for a follower's initial skill, when nextid is
 * non-zero. Close releases the skill's item asset.
 */
using System;
using System.Collections;
using UnityEngine;

public class SkillInfoEvent : BaseEvent
{
    /// <summary>
    /// Checked and cleared by close, change and understand; the share button ignores it.
    /// </summary>
    private bool canPress = true;
    private SkillInfoWnd wnd;

    private void Start()
    {
        this.wnd = (SkillInfoWnd) WndMgr.Instance().GetWnd(WndID.WND_ID_SKILLINFO);
        this.canPress = true;
    }

    public override void Close()
    {
        base.Close();
        System.Collections.IDictionary mixData = BaseData.GetInst().GetMixData(this.wnd.GetResID());
        // Releases the asset named by the itemid field of the shown resource's mix data.
        PrefabMgr.Instance().DelAsset(mixData["itemid"].ToString(), false);
    }

    public void OnCloseBtnClick()
    {
        if (!this.canPress)
        {
            return;
        }
        this.canPress = false;
        WndMgr.Instance().CloseWnd(WndID.WND_ID_SKILLINFO);
        // A previous UI of -1 means no earlier window is reopened.
        if (this.wnd.GetPreUI() != -1)
        {
            base.StartCoroutine(this.ShowPreUI());
        }
    }

    private void OnChangeBtClick()
    {
        if (this.canPress)
        {
            this.canPress = false;
            WndMgr.Instance().CloseWnd(WndID.WND_ID_SKILLINFO);
            // Expects a LineUp(Clone) object in the scene and asks it to run SelectSkill via
            // SendMessage.
            GameObject obj2 = GameObject.Find("LineUp(Clone)");
            obj2.SendMessage("SelectSkill");
        }
    }

    private void OnGameShareBtnClick()
    {
        // Reads the name from prop data, where the recruit share reads mix data.
        System.Collections.IDictionary propData = BaseData.GetInst().GetPropData(this.wnd.GetResID());
        string text = propData["name"].ToString();
        string content = BaseData.GetInst().GetTips(0x312de, text, GameTools.GetShareUrlText);
        GameTools.GetMain().GetComponent<Main>().CallShare(content, "擎天柱 OnLine", "test description", GameTools.GetShareUrl, Convert.ToString((int) 2), GameTools.GetShareUrl, "擎天柱 OnLine", string.Empty, Main.shareTypes, "ScreenShot.png");
    }

    public void OnUnderstandBtnClick()
    {
        // The first branch handles a learned skill found by instance ID, whose resId decides the
        // next level. The second handles an initial skill with a follower, using the window's
        // resource ID.
        SkillVo skill = Manager<SkillMgr>.GetIns().GetSkill(this.wnd.GetSkillInsID());
        if (skill != null)
        {
            System.Collections.IDictionary mixData = BaseData.GetInst().GetMixData(skill.resId);
            int num = int.Parse(mixData["nextid"].ToString());
            // nextid 0 shows tip 0x311b5 and stops; this check comes before canPress, so the tip
            // can show even after another button was pressed.
            if (num == 0)
            {
                GameTools.ShowTips(0x311b5);
            }
            else
            {
                if (!this.canPress)
                {
                    return;
                }
                this.canPress = false;
                WndMgr.Instance().CloseWnd(WndID.WND_ID_FILTER);
                WndMgr.Instance().CloseWnd(WndID.WND_ID_SKILLINFO);
                WndMgr.Instance().SetShowing(false);
                UnderstandWnd wnd = (UnderstandWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_UNDERSTAND);
                if (wnd != null)
                {
                    // The skill is fetched again from SkillMgr rather than reusing the local
                    // skill.
                    wnd.SetSkill(Manager<SkillMgr>.GetIns().GetSkill(this.wnd.GetSkillInsID()));
                }
                LineUpWnd wnd2 = (LineUpWnd) WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
                TrainingWnd wnd3 = (TrainingWnd) WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
                // The line-up window must also be showing, but the training window only needs to
                // exist; both paths clear the showing flag and hide their top follower image.
                if ((wnd2 != null) && wnd2.IsShow)
                {
                    WndMgr.Instance().SetShowing(false);
                    GameTools.GetPlayerInfoNotGongGao();
                    wnd2.HideFollImgTop();
                }
                if (wnd3 != null)
                {
                    WndMgr.Instance().SetShowing(false);
                    GameTools.GetPlayerInfoNotGongGao();
                    wnd3.HideFollImgTop();
                }
            }
        }
        else if (this.wnd.IsInitSkill() && (this.wnd.GetFoll() != null))
        {
            System.Collections.IDictionary dictionary3 = BaseData.GetInst().GetMixData(this.wnd.GetResID());
            int num2 = int.Parse(dictionary3["nextid"].ToString());
            if (num2 == 0)
            {
                GameTools.ShowTips(0x311b5);
            }
            else
            {
                if (!this.canPress)
                {
                    return;
                }
                this.canPress = false;
                WndMgr.Instance().CloseWnd(WndID.WND_ID_FILTER);
                WndMgr.Instance().CloseWnd(WndID.WND_ID_SKILLINFO);
                WndMgr.Instance().SetShowing(false);
                UnderstandWnd wnd4 = (UnderstandWnd) WndMgr.Instance().ShowWnd(WndID.WND_ID_UNDERSTAND);
                if (wnd4 != null)
                {
                    // The initial-skill path passes the follower from the skill window.
                    wnd4.SetInitSkill(this.wnd.GetFoll());
                }
                LineUpWnd wnd5 = (LineUpWnd) WndMgr.Instance().GetWnd(WndID.WND_ID_LINEUP);
                TrainingWnd wnd6 = (TrainingWnd) WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
                if ((wnd5 != null) && wnd5.IsShow)
                {
                    WndMgr.Instance().SetShowing(false);
                    GameTools.GetPlayerInfoNotGongGao();
                    wnd5.HideFollImgTop();
                }
                if (wnd6 != null)
                {
                    WndMgr.Instance().SetShowing(false);
                    GameTools.GetPlayerInfoNotGongGao();
                    wnd6.HideFollImgTop();
                }
            }
        }
        else
        {
            GDebug.Log5("cant understand");
        }
    }

    private IEnumerator ShowPreUI()
    {
        yield return new WaitForSeconds(0.3f);
        // For previous UI 130 the window must exist in WndMgr before it is reshown; other IDs are
        // shown without that check.
        if (this.wnd.GetPreUI() == 130)
        {
            BaseWnd infoWnd = WndMgr.Instance().GetWnd(this.wnd.GetPreUI());
            if (infoWnd == null)
            {
                yield break;
            }
            WndMgr.Instance().ShowWndNoEffect(this.wnd.GetPreUI());
        }
        else
        {
            WndMgr.Instance().ShowWndNoEffect(this.wnd.GetPreUI());
        }
    }
}
