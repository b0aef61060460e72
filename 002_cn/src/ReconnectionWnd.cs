/*
 * Drives the reconnection dialog. InitEvent finds the buttons and tips by path, binds the relink
 * click, and hides the close button in four connection states of Utility.stepStatus. Show sets
 * Utility.reLogin, fades the mask in and slides the panel in from the left. Close clears the flag
 * and reverses both animations. The three tip methods leave at most one message visible.
 */
using UnityEngine;

public class ReconnectionWnd : BaseWnd
{
	GameObject Reconnection_mask;
	GameObject Reconnection_panel;
	GameObject tips;
	GameObject connecting;
	GameObject connectfailed;
    GameObject btn;
    GameObject btnColse;
	public ReconnectionWnd()
	{
	}
	
	public override void InitEvent()
	{
		base.InitEvent() ;

        btn = wndObject.transform.Find("Reconnection_panel/Center/Button/Reconnection_Button_Relink").gameObject;
        btnColse = wndObject.transform.Find("Reconnection_panel/Center/Button/Reconnection_Button_Close").gameObject;
        GameTools.EventClick(btn, wndObject, "OnClickReconnectionButton");
		tips = wndObject.transform.Find("Reconnection_panel/Reconnection_Tips").gameObject;
		connecting = wndObject.transform.Find("Reconnection_panel/Reconnection_Tips/Reconnection_Connecting").gameObject;
		connectfailed = wndObject.transform.Find("Reconnection_panel/Reconnection_Tips/Reconnection_ConnectFailed").gameObject;

		Reconnection_mask = wndObject.transform.Find("Reconnection_mask").gameObject;
		Reconnection_panel = wndObject.transform.Find("Reconnection_panel").gameObject;
        // The close button starts active; the switch below hides it for the four listed states and
        // shows it otherwise.
        if (btnColse) btnColse.SetActive(true);

        UITexture man = wndObject.transform.Find("Reconnection_panel/Center/GameObject/public_dialog/Panel_Reconnection/Reconnection_girl").GetComponent<UITexture>();

        man.material.shader = Shader.Find("Unlit/Transparent Colored");

        switch (Utility.stepStatus)
        {
            case Utility.Status.GateLogining:
            case Utility.Status.ConnectGameFinished:
            case Utility.Status.ConnectChatFinished:
            case Utility.Status.ConnectBossFinished:
                    if (btnColse) btnColse.SetActive(false);
                break;
            default:
                if (btnColse) btnColse.SetActive(true);
                break;
        }
	}

	public override void Show()
	{
        base.Show();

		Utility.reLogin = true;
		// The mask starts fully transparent, so the tween fades its alpha from 0 to 0.75 over half
		// a second.
		Reconnection_mask.GetComponent<UISprite>().color = new Color(0, 0, 0, 0);
		TweenColor.Begin(Reconnection_mask, 0.5f, new Color(0, 0, 0, 0.75f));

		// The panel starts 1200 units to the left and eases to x 0 over the same half second as
		// the fade.
		Reconnection_panel.transform.localPosition = new Vector3(-1200, 0, -460);
		iTween.MoveTo(Reconnection_panel, iTween.Hash("x", 0.0f, "time", 0.5f, "easetype", "easeOutCubic"));

		Main mainScript = Utility.GetRoot().GetComponent<Main>();
		mainScript.StartLogoSceneDestroy(0.5f);
	}

    public void  SetBtnEnabled(bool flag)
    {
        // Switches the relink button's collider, so the button ignores clicks while the flag is
        // false.
        btn.collider.enabled = flag;
    }

	public override void Close()
	{
        delayClose();

		Utility.reLogin = false;
		// Slides the panel to x -2.5 over 0.25 s while the mask fades out over 0.2 s.
		iTween.MoveTo(Reconnection_panel, iTween.Hash("x", -2.5f, "time", 0.25f, "easetype", "easeInCubic"));
		TweenColor.Begin(Reconnection_mask, 0.2f, new Color(0, 0, 0, 0));
	}

	public void ShowConnecting()
	{
		tips.SetActive(true);
		connecting.SetActive(true);
		connectfailed.SetActive(false);
	}

	public void ShowConnectFailed()
	{
		tips.SetActive(true);
		connecting.SetActive(false);
		connectfailed.SetActive(true);
	}

	public void HideTips()
	{
		tips.SetActive(false);
	}
}
