/*
 * Runs the registration form, which has three fields: account, password and confirmation.
 * OnRegistrationClick validates them in a fixed order and, when all checks pass, stores the
 * account and password in GlobalData and requests a game server. When ChooseAreaEvent is
 * broadcast, the credentials are saved to PlayerPrefs and the first-login window is closed and
 * shown again. Focus handling and the slide-up of the form use the same 0.1-second poll as the
 * login form.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class UserRegistrationEvent : BaseEvent
{
    UIInput inputAccount;
    UIInput inputPW;
    UIInput inputCP;

    UILabel Account;
    UILabel Password;
    UILabel CP;
    private bool IsInputOn = false;
    private FirstLoginWnd wnd_Login;


	void Start()
	{
		Account = GameTools.GetComponent<UILabel>("UserRegistration_lbi_Account", gameObject);
		Password = GameTools.GetComponent<UILabel>("UserRegistration_lbi_Password", gameObject);
		CP = GameTools.GetComponent<UILabel>("UserRegistration_lbi_CP", gameObject);
		inputAccount = GameTools.GetComponent<UIInput>("UserRegistration_input_Account", gameObject);
		inputPW = GameTools.GetComponent<UIInput>("UserRegistration_input_Password", gameObject);
		inputCP = GameTools.GetComponent<UIInput>("UserRegistration_input_CP", gameObject);
		// Prompt text taken from the labels lets the checks tell untouched fields from real input.
		inputAccount.defaultText = Account.text;
		inputPW.defaultText = Password.text;
		inputCP.defaultText = CP.text;
		Messenger.AddListener(EventID.ChooseAreaEvent, OnRegisterDelegate);
		InvokeRepeating("GetDataCircle", 0, 0.1f);
	}

	public override void Close()
	{
		base.Close();
		Messenger.RemoveListener(EventID.ChooseAreaEvent, OnRegisterDelegate);
	}

	void Update()
	{
		// Tab cycles from account to password to confirmation and back to account.
		if (Input.GetKeyDown(KeyCode.Tab))
		{
			if (inputAccount.selected)
			{
				inputPW.selected = true;
			}
			else
			{
				if (inputPW.selected)
				{
					inputCP.selected = true;
				}
				else
				{
					if (inputCP.selected)
					{
						inputAccount.selected = true;
					}
				}
			}
		}
		else if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			// Unlike the login form, Enter submits without checking for an open tips window.
			inputPW.selected = false;
			inputCP.selected = false;
			inputAccount.selected = false;
			OnRegistrationClick();
		}
		else if (Input.GetKeyDown(KeyCode.Backspace))
		{
			// Backspace empties the password or confirmation field completely; the account field
			// is not touched.
			if (inputPW.selected)
			{
				inputPW.text = string.Empty;
			}
			else
			{
				if (inputCP.selected)
				{
					inputCP.text = string.Empty;
				}
			}
		}
	}

	private void OnRegisterDelegate()
	{
		GameTools.ShowTips(201300);
		PlayerPrefs.SetInt(LocalData.Instance().FirstInstall, 0);
		// Stored from the labels, so the login form's Start can prefill them.
		PlayerPrefs.SetString(LocalData.Instance().Account, Account.text);
		PlayerPrefs.SetString(LocalData.Instance().Password, Password.text);
		GlobalData.password = Password.text;
		WndMgr.Instance().CloseWnd(WndID.WND_ID_UserRegistrationWnd);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_FIRSTLOGIN);
		WndMgr.Instance().ShowWnd(WndID.WND_ID_FIRSTLOGIN);
	}

	private void Prompt(int ErrNwes)
	{
		GameTools.ShowTips(ErrNwes);
	}

	private void OnReturnClick()
	{
		WndMgr.Instance().ShowWnd(WndID.WND_ID_UserLoginWnd);
		WndMgr.Instance().CloseWnd(WndID.WND_ID_UserRegistrationWnd);
	}

	private void OnRegistrationClick()
	{
		// The first failing check decides the tip, in this order: account, password presence,
		// password length 6 to 16, confirmation presence and length, equality, then format.
		if (Account.text == null || Account.text == string.Empty || Account.text == inputAccount.defaultText)
		{
			GameTools.ShowTips(201303);
		}
		else
		{
			if (Password.text == null || Password.text == string.Empty || Password.text == inputPW.defaultText)
			{
				GameTools.ShowTips(201126);
			}
			else
			{
				if (Password.text.Length < 6 || Password.text.Length > 16)
				{
					GameTools.ShowTips(201358);
				}
				else
				{
					if (CP.text == null || CP.text == string.Empty || CP.text == inputCP.defaultText)
					{
						GameTools.ShowTips(201353);
					}
					else
					{
						if (CP.text.Length < 6 || CP.text.Length > 16)
						{
							GameTools.ShowTips(201359);
						}
						else
						{
							if (Password.text != CP.text)
							{
								GameTools.ShowTips(201302);
							}
							else
							{
								if (!IsValidEmail(Account.text) || !checknum(Password.text))
								{
									GameTools.ShowTips(201304);
								}
								else
								{
									GlobalData.strAccount = Account.text;
									GlobalData.password = Password.text;
									SessionMgr.Instance().SendGetGameServerRQ(Account.text, Password.text, (uint)Main.platformChannel, 1);
								}
							}
						}
					}
				}
			}
		}
	}

	protected bool checknum(string txt)
	{
		// Allows letters and digits only; an empty password never reaches this check because
		// presence is tested first.
		Regex r = new Regex("^[a-zA-Z0-9]+$");
		System.Text.RegularExpressions.Match m = r.Match(txt);
		return m.Success;
	}

	private bool IsValidEmail(string strIn)
	{
		// Tries .com, .cn and .net in turn, each against the lowercased input; any match returns
		// true.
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
        // Acts only when focus changes among the three fields, so MoveThis runs once per change.
        if (inputAccount.selected == true || inputPW.selected == true || inputCP.selected == true)
        {
            if (!IsInputOn)
            {
                IsInputOn = true;
                MoveThis(IsInputOn);
            }
        }
        else
        {
            if (IsInputOn)
            {
                IsInputOn = false;
                MoveThis(IsInputOn);
            }
        }
    }

    void MoveThis(bool IsOpen)
    {
        if (wnd_Login == null)
        {
            // Looked up lazily, and retried while the first-login window is not open.
            wnd_Login = WndMgr.Instance().GetWnd(WndID.WND_ID_FIRSTLOGIN) as FirstLoginWnd;
        }
        if (IsOpen)
        {
            if (wnd_Login != null)
            {
                wnd_Login.showLoginTitle(!IsOpen);
            }
            iTween.MoveTo(gameObject, new Vector3(0, 0f, 0f), 0.3f);
        }
        else
        {
            // The delay lets a refocus within 0.2 seconds cancel the move back, which ReclaimWnd
            // checks.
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
        iTween.MoveTo(gameObject, new Vector3(0, -0.5f, 0f), 0.3f);
    } 
}
