/*
 * Runs the nickname screen. Start fills the label with a random name built from four parts, and
 * the random button draws another one, locked until its spin ends. Enter checks the name's width
 * and sends a register request. When SESSION_REGISTERNICKNAME arrives, Jump saves the name, fades
 * out and, after 0.75 s, swaps to the follower window.
 */
using System;
using UnityEngine;

public class CreateUserNameEvent : BaseEvent
{
	private UILabel Name;
	private GameObject btnRandom;
	/// <summary>
	/// Cleared by Randoms and set again by the rotate tween's oncomplete callback, so clicks during
	/// the 1 s spin are ignored.
	/// </summary>
	private bool btnRandomEnable = true;

	public CreateUserNameEvent()
	{
	}

	void Start ()
	{
		// Close removes this listener.
		Messenger.AddListener(EventID.SESSION_REGISTERNICKNAME, Jump);

		Name = GameTools.GetComponent<UILabel>("BG_input_lb", gameObject);
		btnRandom = GameTools.GetGameObject("CreateUserName_Btn_Random", gameObject);

		GameTools.EventClick("CreateUserName_Btn_Enter", gameObject, "OnEnterBtnClick");
		GameTools.EventClick("CreateUserName_Btn_Random", gameObject, "Randoms");

		System.Random rand = new System.Random ();
		// The upper bound of Next is exclusive, so each part comes from its own random row between
		// 90001 and 90029.
		int	BeforeId	= rand.Next(90001, 90030);
		string Before	= BaseData.GetInst().GetMixData(BeforeId)["before"].ToString();

		// A part equal to "#" adds nothing to the name.
		if(Before == "#")
		{
			Before = string.Empty;
		}
		
		int MiddleId	= rand.Next(90001, 90030);
		string Middle	= BaseData.GetInst().GetMixData(MiddleId)["middle"].ToString();
		
		if(Middle == "#")
		{
			Middle = string.Empty;
		}
		
		int AfterId		= rand.Next(90001, 90030);
		string After	= BaseData.GetInst().GetMixData(AfterId)["after"].ToString();
		
		if(After == "#")
		{
			After = string.Empty;
		}
		
		int lastId		= rand.Next(90001, 90030);
		string last		= BaseData.GetInst().GetMixData(lastId)["last"].ToString();

		Name.text = Before + Middle + After + last;

		Utility.GetRoot().SendMessage("fadeIn");
		PlayMusic();
	}

 	private void PlayMusic()
	{
		Music.getInit().FadeInBGMusic("TrainingBM",2.5f,2.5f,true);
	}

	public override void Close ()
	{
		base.Close();
		Messenger.RemoveListener(EventID.SESSION_REGISTERNICKNAME, Jump);
	}

	/// <summary>
	/// Does the same four-part draw as Start from the before, middle, after and last columns, with
	/// a new Random created on every call.
	/// </summary>
	public static string GetRandomName()
	{
		System.Random rand = new System.Random ();
		int	BeforeId	= rand.Next(90001, 90030);
		string Before	= BaseData.GetInst().GetMixData(BeforeId)["before"].ToString();

		if(Before == "#")
		{
			Before = string.Empty;
		}

		int MiddleId	= rand.Next(90001, 90030);
		string Middle	= BaseData.GetInst().GetMixData(MiddleId)["middle"].ToString();

		if(Middle == "#")
		{
			Middle = string.Empty;
		}

		int AfterId		= rand.Next(90001, 90030);
		string After	= BaseData.GetInst().GetMixData(AfterId)["after"].ToString();

		if(After == "#")
		{
			After = string.Empty;
		}

		int lastId		= rand.Next(90001, 90030);
		string last		= BaseData.GetInst().GetMixData(lastId)["last"].ToString();

		return Before + Middle + After + last;
	}
	
	private void Randoms()
	{
		if (btnRandomEnable) {
			Name.text = GetRandomName ();
			// Spins the button -360 degrees on z over 1 s; oncompletetarget sends the completion
			// callback to this object.
			iTween.RotateAdd(btnRandom, iTween.Hash("amount", new Vector3(btnRandom.transform.rotation.x, btnRandom.transform.rotation.y, -360), "time", 1f, "easetype","linear","oncomplete","onBtnRandomeRotateAddEnd", "oncompletetarget", gameObject));
			btnRandomEnable = false;
		}
	}

	private void onBtnRandomeRotateAddEnd()
	{
		btnRandomEnable = true;
	}

	private void GetName()
	{
		int count = 0;
		// The width counts each char above 127 as 2 and all others as 1. Example: two ASCII
		// letters plus two CJK chars give 2 + 4 = 6, which passes; eight CJK chars give 16 and are
		// refused.
		for (int i = 0; i < Name.text.Length; i++)
		{
			if (Name.text[i] > 127)
			{
				count += 2;
			}
			else
			{
				count += 1;
			}
		}
		// A name containing a space is refused whatever its width.
		if (count <= 14 && Name.text.IndexOf(" ") == -1)
		{
			SessionMgr.Instance().SendRegisterNickname(Name.text);
		}
		else
		{
			GameTools.ShowTips(BaseData.GetInst().GetMixData(201270)["des"].ToString());
		}
	}

	public void OnEnterBtnClick()
	{
		if(PlayerInfo.GetIns().name != string.Empty || PlayerInfo.GetIns().name != null)
		{
			GetName();
			// The guide update is sent whether or not GetName accepted the name.
			SessionMgr.Instance().SendGuideUpdate(310004, 1, -1, "\"\"");
		}
		else
		{
			GameTools.ShowTips(BaseData.GetInst().GetMixData(201270)["des"].ToString());
		}
	}

	private void Jump()
	{
		UILabel nameLabel = GameTools.GetComponent<UILabel>("BG_input_lb", gameObject);
		PlayerInfo.GetIns().name = nameLabel.text;

		// The 0.75 s delay lets the fadeOut sent just below play before the window swap.
		Invoke("showChooseFollower", 0.75f);

		Utility.GetRoot().SendMessage("fadeOut");
	}

	private void showChooseFollower()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_CreateUserName);
		WndMgr.Instance().ShowWnd(WndID.WND_ID_ChooseFollwer);

		Utility.GetRoot().SendMessage("fadeIn");
	}
    
    private void Prompt(int ErrNwes)
    {
        GameTools.ShowTips(BaseData.GetInst().GetMixData(201269)["des"].ToString());
    }
}
