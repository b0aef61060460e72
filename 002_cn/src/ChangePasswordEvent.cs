/*
 * Runs the change-password form. OK checks the old, new and confirm fields in a fixed order, shows
 * a tip at the first failure, and sends a request only when every check passes. On the ModifyPW
 * reply the new password is saved in PlayerPrefs and GlobalData, the window closes, and the
 * first-login window is reactivated or shown. A poll every 0.1 s, started in Start, watches input
 * focus: it slides the form up while any field is selected and lowers it again once none is.
 */
using UnityEngine;

public class ChangePasswordEvent : BaseEvent
{

	private UIInput oldPW;
	private UIInput newPW;
	private UIInput cp;

    private UILabel lblOldPW;
    private UILabel lblNewPW;
    private UILabel lblCp;
    /// <summary>
    /// Whether the form is currently raised; it lets MoveThis run only when the focus state
    /// changes, not on every poll.
    /// </summary>
    private bool IsInputOn = false;

    private FirstLoginWnd wnd_Login;
	// Use this for initialization
	void Start ()
	{
		oldPW = GameTools.GetComponent<UIInput>("ChangePassword_input_OldPW" ,this.gameObject);
		newPW = GameTools.GetComponent<UIInput>("ChangePassword_input_NewPW" ,this.gameObject);
		cp = GameTools.GetComponent<UIInput>("ChangePassword_input_CP" ,this.gameObject);

        lblOldPW = GameTools.GetComponent<UILabel>("ChangePassword_lbi_OldPW", this.gameObject);
        lblNewPW = GameTools.GetComponent<UILabel>("ChangePassword_lbi_NewPW", this.gameObject);
        lblCp = GameTools.GetComponent<UILabel>("ChangePassword_lbi_CP", this.gameObject);

        // The label texts become the inputs' default text, which OnOKBtnClick treats the same as
        // an empty field.
        oldPW.defaultText = lblOldPW.text;
        newPW.defaultText = lblNewPW.text;
        cp.defaultText = lblCp.text;
        InvokeRepeating("GetDataCircle",0.0f, 0.1f);

	}
	
	public override void Show()
	{
		base.Show();
		Messenger.AddListener(EventID.ModifyPW ,OnModifyPWDelegate);
	}
	
	public override void Close()
	{
		base.Close();
		Messenger.RemoveListener(EventID.ModifyPW ,OnModifyPWDelegate);
	}
	
	private void OnModifyPWDelegate( )
	{
		PlayerPrefs.SetString(LocalData.Instance().Password, newPW.text);
		GlobalData.password = newPW.text;
		GlobalData.isIgnoreLogined = true;
        GameTools.ShowTips(201246);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_CHANGEPASSWORD);
        FirstLoginWnd wnd = (FirstLoginWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FIRSTLOGIN);
        if (wnd != null)
        {
            wnd.SetFirstLoginActive(true);
        }
        else
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_FIRSTLOGIN);
        }
	}
	
	private void OnError(int ErrNwes)
	{
		GameTools.ShowTips(ErrNwes);
	}
	
	/// <summary>
	/// 返回按钮点击
	/// </summary>
	private void OnReturnBtnClick()
	{
		
		WndMgr.Instance().CloseWnd(WndID.WND_ID_CHANGEPASSWORD);
		WndMgr.Instance().ShowWnd(WndID.WND_ID_UserLoginWnd);

	}
	
	/// <summary>
	/// 确定按钮点击
	/// </summary>
	private void OnOKBtnClick()
	{
		// Checks stop at the first failure in this order: old present; new present and 6 to 16
		// characters; confirm present and 6 to 16 characters; new equals confirm; new differs from
		// old. For example, a 5-character new password shows the length tip even when the confirm
		// field is empty.
		if(oldPW.text == null || oldPW.text == string.Empty || oldPW.text == oldPW.defaultText)
		{
            lblOldPW.password = false;
            GameTools.ShowTips(201128);
		}
		else if(newPW.text == null || newPW.text == string.Empty || newPW.text == newPW.defaultText)
		{
            lblNewPW.password = false;
            GameTools.ShowTips(201305);
		}
        else if (newPW.text.Length < 6 || newPW.text.Length > 16)
        {
            GameTools.ShowTips(201363);
        }
		else if(cp.text == null || cp.text == string.Empty  || cp.text == cp.defaultText)
		{
            lblCp.password = false;
            GameTools.ShowTips(201355);

		}
        else if (cp.text.Length < 6 || cp.text.Length > 16)
        {
            GameTools.ShowTips(201359);
        }
		else if(newPW.text != cp.text)
		{	
			GameTools.ShowTips(201361);
		}
		else if(newPW.text == oldPW.text)
		{
			GameTools.ShowTips(201354);
		}
		else
		{
			// The account comes from PlayerPrefs, with an empty string when none is stored;
			// confirm is sent along with the new password.
			SessionMgr.Instance().SendModifyPw(PlayerPrefs.GetString(LocalData.Instance().Account, string.Empty), oldPW.text, newPW.text, cp.text);
		}
	}

    private void GetDataCircle()
    {
        if (oldPW.selected || newPW.selected || cp.selected)
        {
            if (!IsInputOn)
            {
                IsInputOn = true;
                MoveThis(IsInputOn);
            }

        }
        else
        {
            if (IsInputOn) { 
                IsInputOn = false;
                MoveThis(IsInputOn);
            }
        }
    }

    private void MoveThis(bool IsOpen)
    {
            // The first-login window is looked up lazily and cached, and it may still be absent,
            // so each use below checks for null.
            if (wnd_Login == null)
            {
                wnd_Login = (FirstLoginWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FIRSTLOGIN);
            }
        
        if (IsOpen)
        {
            if(wnd_Login != null)
            {
                wnd_Login.showLoginTitle(!IsOpen);
            }
            iTween.MoveTo(this.gameObject, new Vector3(-0.03f, 0.0f, 0.0f), 0.3f);
	    }
        else
        {
            // Lowering waits 0.2 s; ReclaimWnd checks IsInputOn again, so moving focus straight to
            // another field within that time leaves the form raised.
            Invoke("ReclaimWnd", 0.2f);
        }

    }

    private void ReclaimWnd()
    {
        if (IsInputOn)
        {
            return;
        }
        if (wnd_Login != null)
        {
            wnd_Login.showLoginTitle(true);
        }
        iTween.MoveTo(this.gameObject, new Vector3(-0.03f, -0.5f, 0.0f), 0.3f);
    }
}
