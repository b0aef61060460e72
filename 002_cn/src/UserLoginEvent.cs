/*
 * Runs the login form. It fills the account and password fields from GlobalData or, when those are
 * empty, from PlayerPrefs, and sends the login on Enter. A result broadcast on
 * EnterSelectPlayerWnd either closes the form for a reconnect or saves the credentials and marks
 * the player logged in. A 0.1-second poll watches field focus, sliding the form up while typing
 * and back down afterwards.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UserLoginEvent : BaseEvent
{
    UIInput inputPassword;
    UIInput inputAccount;

    UILabel lblAccount;
    UILabel lblPassword;
    bool isAccountSelected;
    private bool isPWEmpty = true;
    private bool isFirstSelected = true;
    private bool isReconnect;

    public  bool IsReconnect
    {
        get { return isReconnect; }
        set { isReconnect = value ; }
    }
    private bool IsInputOn = false;
    private FirstLoginWnd wnd_Login;

	void Start()
	{
		inputAccount = GameTools.GetComponent<UIInput>("UserLogin_input_Account", gameObject);
		inputPassword = GameTools.GetComponent<UIInput>("UserLogin_input_Password", gameObject);
		lblAccount = GameTools.GetComponent<UILabel>("UserLogin_lbi_Account", gameObject);
		lblPassword = GameTools.GetComponent<UILabel>("UserLogin_lbi_Password", gameObject);
		// The labels' starting text becomes the prompt text, which login later compares against to
		// tell an untouched field from real input.
		inputAccount.defaultText = lblAccount.text;
		inputPassword.defaultText = lblPassword.text;
		inputAccount.selected = true;
		string strAccount;
		// Only the account read from PlayerPrefs is copied into GlobalData; the password reaches
		// GlobalData only when a login is sent or accepted.
		if (GlobalData.strAccount == string.Empty)
		{
			strAccount = PlayerPrefs.GetString(LocalData.Instance().Account, string.Empty);
			GlobalData.strAccount = strAccount;
		}
		else
		{
			strAccount = GlobalData.strAccount;
		}
		string password;
		if (GlobalData.password == string.Empty)
		{
			password = PlayerPrefs.GetString(LocalData.Instance().Password, string.Empty);
		}
		else
		{
			password = GlobalData.password;
		}
		inputAccount.text = strAccount;
		inputPassword.text = password;
		inputPassword.isPassword = true;
		Messenger.AddListener<bool>(EventID.EnterSelectPlayerWnd, OnLogInDelegate);
		Messenger.AddListener(EventID.ChooseAreaEvent, GAME_SERVER);
		InvokeRepeating("GetDataCircle", 0, 0.1f);
	}

	public override void Close()
	{
		base.Close();
		Messenger.RemoveListener<bool>(EventID.EnterSelectPlayerWnd, OnLogInDelegate);
		Messenger.RemoveListener(EventID.ChooseAreaEvent, GAME_SERVER);
	}

	void Update()
	{
		// Tab swaps focus between the two fields; with neither field focused, it does nothing.
		if (Input.GetKeyDown(KeyCode.Tab))
		{
			if (inputAccount.selected)
			{
				inputPassword.selected = true;
			}
			else
			{
				if (inputPassword.selected)
				{
					inputAccount.selected = true;
				}
			}
		}
		else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			// Nothing happens while a tips window exists. Otherwise both fields lose focus, which
			// lets the focus poll slide the form back, and the login is sent.
			if (WndMgr.Instance().GetWnd(WndID.WND_ID_TIPS) == null)
			{
				inputAccount.selected = false;
				inputPassword.selected = false;
				login();
			}
		}
		else if (Input.GetKeyDown(KeyCode.Backspace))
		{
			// Empties the whole password field rather than a single character.
			if (inputPassword.selected)
			{
				inputPassword.text = string.Empty;
			}
		}
	}

	private void GAME_SERVER()
	{
	}

	private void Prompt(int ErrNwes)
	{
		GameTools.ShowTips(ErrNwes);
	}

	private void OnClearPWBtnClick()
	{
		lblPassword.text = string.Empty;
	}

	private void OnLogInDelegate(bool isLogin) 
	{
        GlobalData.loginGameTime = System.DateTime.Now;

        // A reconnect only closes the form and clears the flag; nothing is saved.
        if (IsReconnect)
        {
            WndMgr.Instance().CloseWnd(WndID.WND_ID_UserLoginWnd);
            isReconnect = false;
        }
        else
        {
            // The first already-logged-in report shows a tip and sets isIgnoreLogined, so the next
            // report with isLogin true goes on to save and close.
            if (isLogin && !GlobalData.isIgnoreLogined)
            {
                GameTools.GetMain().GetComponent<Main>().ShowTips(201360);//账号已在游戏中
                GlobalData.isIgnoreLogined = true;
                return;
            }
            // Account and password are stored from the labels, so the next Start can prefill both
            // fields.
            PlayerPrefs.SetInt(LocalData.Instance().FirstInstall, 0);
            PlayerPrefs.SetString(LocalData.Instance().Account, lblAccount.text);
            PlayerPrefs.SetString(LocalData.Instance().Password, lblPassword.text);
            GlobalData.password = lblPassword.text;
            WndMgr.Instance().CloseWnd(WndID.WND_ID_UserLoginWnd);
            GlobalData.isLogin = true;
        }
	}

	private void EmptyAccount()
	{
		lblAccount.text = string.Empty;
	}

	private void Emptypassword()
	{
		lblPassword.text = string.Empty;
	}

	private void Registration()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_UserLoginWnd);
		WndMgr.Instance().ShowWnd(WndID.WND_ID_UserRegistrationWnd);
	}

	private void OnChangePWBtnClick()
	{
		if (PlayerPrefs.GetString(LocalData.Instance().Account, string.Empty) == string.Empty)
		{
			GameTools.ShowTips(201357);
		}
		else
		{
			WndMgr.Instance().CloseWnd(WndID.WND_ID_UserLoginWnd);
			WndMgr.Instance().ShowWnd(WndID.WND_ID_CHANGEPASSWORD);
		}
	}

	private void login()
	{
		// Account is checked first, then password; a field counts as empty when it is null, blank
		// or still showing its prompt text.
		if (lblAccount.text == null || lblAccount.text == string.Empty || lblAccount.text == inputAccount.defaultText)
		{
			GDebug.Log5(lblAccount.text);
			GDebug.Log5(inputAccount.defaultText);
			GameTools.ShowTips(201301);
		}
		else
		{
			if (lblPassword.text == null || lblPassword.text == string.Empty|| lblPassword.text == inputPassword.defaultText)
			{
				GameTools.ShowTips(201126);
			}
			else
			{
				GlobalData.strAccount = lblAccount.text;
				GlobalData.password = lblPassword.text;
				// GlobalData is filled before sending, so a later Start prefills the same values.
				SessionMgr.Instance().SendLogin(lblAccount.text, lblPassword.text);
				Utility.stepStatus = Utility.Status.GateLogining;
			}
		}
	}

	protected bool checknum(string txt)
	{
		// Matches one or more ASCII letters or digits, so an empty string or any other character
		// fails.
		Regex r = new Regex("^[a-zA-Z0-9]+$");
		System.Text.RegularExpressions.Match m = r.Match(txt);
		return m.Success;
	}

	private bool IsValidEmail(string strIn)
	{
		Regex regex = new Regex("^[a-zA-Z0-9_]+@[a-zA-Z0-9_]+\\.com+$");
		System.Text.RegularExpressions.Match match = regex.Match(strIn.ToLower());
		bool result;
		if (!match.Success)
		{
			Regex regex2 = new Regex("^[a-zA-Z0-9_]+@[a-zA-Z0-9_]+\\.cn+$");
			System.Text.RegularExpressions.Match match2 = regex2.Match(strIn.ToLower());
			if (!match2.Success)
			{
				Regex regex3 = new Regex("^[a-zA-Z0-9_]+@[a-zA-Z0-9_]+\\.net+$");
				System.Text.RegularExpressions.Match match3 = regex3.Match(strIn.ToLower());
				if (!match3.Success)
				{
					result = false;
					return result;
				}
			}
		}
		result = true;
		return result;
	}

    void GetDataCircle()
    {
        // Acts only when focus changes between no field and some field, so MoveThis runs once per
        // change rather than every 0.1 seconds.
        if (inputAccount.selected == true || inputPassword.selected == true)
        {
            if (!IsInputOn)
            {
                IsInputOn = true;
                MoveThis(IsInputOn);
            }
        }
        else
        {
            if (IsInputOn )
            {
                IsInputOn = false;
                MoveThis(IsInputOn);
            }
        }
    }

    void MoveThis(bool IsOpen)
    {
        // Fetched lazily, and retried on later calls while the first-login window is not open.
        if (wnd_Login == null)
        {
            wnd_Login = WndMgr.Instance().GetWnd(WndID.WND_ID_FIRSTLOGIN) as FirstLoginWnd;
        }
        if (IsOpen)
        {
            if (wnd_Login != null)
            {
                wnd_Login.showLoginTitle(!IsOpen);
            }
            iTween.MoveTo(gameObject, new Vector3(-0, 0f, 0f), 0.3f);
        }
        else
        {
            // The move back waits 0.2 seconds; ReclaimWnd then returns early if a field regained
            // focus in that gap, keeping the form up.
            Invoke("ReclaimWnd", 0.2f);
        }

    }
    void ReclaimWnd()
    {
        if (IsInputOn)
        {
            return;
        }
        if (wnd_Login != null)
        {
            wnd_Login.showLoginTitle(true);
        }
        iTween.MoveTo(gameObject, new Vector3(-0, -0.5f, 0f), 0.3f);
    } 
}
