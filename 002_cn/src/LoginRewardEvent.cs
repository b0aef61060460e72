/*
 * Runs the daily sign-in reward window. Show resets the panel and mask, initialises the window,
 * marks WndMgr as busy until InitEnd 0.5 seconds later, and subscribes to SignIn. Clicking a
 * reward button sends a sign-in request. When the SignIn message arrives, PlayerInfo.card gives
 * the slot and the reward, that slot is updated and its button is shaken, faded and hidden. When
 * luckcount is 0, the other collected rewards are filled in 1.5 seconds later and their buttons
 * are disabled and faded. The iTween animations call back into this object by method name and pass
 * the button along.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoginRewardEvent : BaseEvent
{
    private LoginRewardWnd wnd;
    private GameObject login_reward_panel;
    private GameObject login_reward_mask;

    public override void Show()
    {
        base.Show();
        // Stays set until InitEnd clears it 0.5 seconds later.
        WndMgr.Instance().SetShowing(true);
        wnd = (LoginRewardWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LoginReward);
        login_reward_panel = GameTools.GetGameObject("login_reward_panel", gameObject);
        login_reward_mask = GameTools.GetGameObject("login_reward_mask", gameObject);
        // A zero-time move places the panel at y = 2 immediately, and the mask becomes transparent
        // at once.
        iTween.MoveTo(login_reward_panel, iTween.Hash("y", 2f, "time", 0f, "easetype", "easeInCubic"));
        TweenColor.Begin(login_reward_mask, 0f, new Color(0f,0f,0f,0f));
        wnd.Init();
        Invoke("InitEnd", 0.5f);
        // Added on each Show and removed in Close, so Show and Close must be called in pairs.
        Messenger.AddListener(EventID.SignIn, OnSignInDelegate);
    }

    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener(EventID.SignIn, OnSignInDelegate);
    }

    private void InitEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    private void Prompt(int error)
    {
        GameTools.ShowTips(error);
    }

    private void OnSignInDelegate()
    {
        // card holds slot index at [0], resource id at [1] and count at [2]; at least three
        // elements are needed.
        int[] c = PlayerInfo.GetIns().card;
        int index = c[0];
        PackageVo p = new PackageVo();
        p.resId = c[1];
        p.count = c[2];

        wnd.SetDay();
        wnd.SetRewardItem(index, p, true, false);
        // Buttons are numbered from 1 and slots from 0; slot 2 maps to
        // "LoginReward_Btn_DeActive3".
        GameObject sign_btn = GameTools.GetGameObject("LoginReward_Btn_DeActive" + (index + 1), gameObject);
        StartCoroutine(MoveToOpenEnd(sign_btn));
        if (PlayerInfo.GetIns().luckcount == 0)
        {
            Invoke("SetOtherItem", 1.5f);
        }
    }

    private IEnumerator MoveToOpenEnd(GameObject obj)
    {
        yield return new WaitForSeconds(0.5f);
        ShakeObject(obj);
    }

    private void SetOtherItem()
    {
        wnd.SetExitBtn(true);
        // List position i becomes slot i and button i+1.
        List<PackageVo> lostlist = Manager<ContinuousLandingMgr>.GetIns().GetObtainPackagelist();
        for (int i = 0; i < lostlist.Count; i++)
        {
            wnd.SetRewardItem(i, lostlist[i], false, false);
            GameObject sign_btn = GameTools.GetGameObject("LoginReward_Btn_DeActive" + (i + 1), gameObject);
            // The collider is disabled before the fade so the button stops taking clicks
            // immediately.
            sign_btn.collider.enabled = false;
            FadeOut(sign_btn);
        }
    }
    private void FadeOut(GameObject obj)
    {
        GameObject background = obj.transform.FindChild("Background").gameObject;
        TweenColor.Begin(background, 0.5f, new Color(0f, 0f, 0f, 0f));
        // This tween on the window's own object completes after 0.5 seconds and calls FadeOutEnd
        // with obj, which hides the button.
        iTween.MoveTo(gameObject, iTween.Hash("x", 0, "time", 0.5f,
                                              "oncomplete", "FadeOutEnd", "oncompletetarget", gameObject, "oncompleteparams", obj));
    }
    private void FadeOutEnd(GameObject obj)
    {
        obj.SetActive(false);
    }
    private void OnCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_LoginReward);
        // The home page opens 0.5 seconds after this window closes.
        Invoke("ShowHomePage", 0.5f);
    }
    private void ShowHomePage()
    {
        WndMgr.Instance().ShowWnd(WndID.WND_ID_HOMEPAGE);
    }
    private void OnRewardBtnClick()
    {
        GameObject current = UICamera.currentTouch.current;
        string name = current.name;
        // Only the last character is parsed: "…DeActive3" gives index 2. A non-digit ending throws
        // FormatException, and two-digit numbers lose their first digit.
        int index = int.Parse(name.Substring(name.Length - 1, 1)) - 1;
        SessionMgr.Instance().SendSignInRQ((uint)index);
    }
    private void ShakeObject(GameObject obj)
    {
        // When the shake ends, ShakeEnd runs with obj as its parameter.
        iTween.ShakePosition(obj, iTween.Hash("Amount", new Vector3(0.05f, 0.05f, 0f), "time", 0.5f,
                                              "oncomplete", "ShakeEnd", "oncompletetarget", gameObject, "oncompleteparams", obj));
    }
    private void ShakeEnd(GameObject obj)
    {
        GameObject background = obj.transform.FindChild("Background").gameObject;
        TweenColor.Begin(background, 0.5f, new Color(0f, 0f, 0f, 0f));
        // The background is faded by both TweenColor and iTween; ColorEnd hides obj when the
        // iTween fade completes.
        iTween.ColorTo(background, iTween.Hash("a", 0, "time", 0.5f,
                                              "oncomplete", "ColorEnd", "oncompletetarget", gameObject, "oncompleteparams", obj));
    }
    private void ColorEnd(GameObject obj)
    {
        obj.SetActive(false);
    }
}
