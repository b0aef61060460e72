/*
 * Shows the home-screen player header: energy (taken from curforce), gold, glory, level, VIP,
 * silver, name and experience, plus a grid of reward buttons. Initialize caches the widgets, hides
 * the system button, wires the clicks and runs ActivityControl. ActivityControl shows, hides and
 * wires the reward buttons and their hint markers from LandingAwardMgr and PlayerInfo flags, then
 * lays out the grid again. Show fades homepage_top in and slides the info panel into place before
 * filling it from PlayerInfo; Close fades homepage_top out and moves the panel away. The
 * single-value setters update one label between full refreshes.
 */
using UnityEngine;

public class PlayerInfoWnd : BaseWnd
{
	private UILabel lblEnergy;

	private UILabel lblGold;

	private UILabel lblGlory;

	private UILabel lblLv;

	private UILabel lblSilver;

	private UILabel lblUserName;

	private UISlider sldExp;

	private UILabel lblExp_Lbl_Curr_Max;

	private UILabel lblVip;

	private GameObject infoPanel;

	private GameObject homepage_top;

	private UIButton systemButtonImg;

	private bool IsShowSystemButton;

	public bool IsShowGongGao = true;

	public override void Initialize(string wndName, string pathName)
	{
		base.Initialize(wndName, pathName);
		this.lblEnergy = GameTools.GetComponent<UILabel>("PlayerInfo_Lbl_Energy", this.wndObject);
		this.lblGold = GameTools.GetComponent<UILabel>("PlayerInfo_Lbl_Gold", this.wndObject);
		this.lblGlory = GameTools.GetComponent<UILabel>("PlayerInfo_Lbl_Glory", this.wndObject);
		this.lblLv = GameTools.GetComponent<UILabel>("PlayerInfo_Lbl_Lv", this.wndObject);
		this.lblSilver = GameTools.GetComponent<UILabel>("PlayerInfo_Lbl_Silver", this.wndObject);
		this.lblUserName = GameTools.GetComponent<UILabel>("PlayerInfo_Lbl_UserName", this.wndObject);
		this.lblExp_Lbl_Curr_Max = GameTools.GetComponent<UILabel>("PlayerInfo_Exp_Percent", this.wndObject);
		this.sldExp = GameTools.GetComponent<UISlider>("PlayerInfo_Slider_Exp", this.wndObject);
		this.infoPanel = GameTools.GetGameObject("home_player_info", this.wndObject);
		this.homepage_top = GameTools.GetGameObject("homepage_top", this.wndObject);
		this.lblVip = GameTools.GetComponent<UILabel>("playerInfo_vipLevel", this.wndObject);
		this.systemButtonImg = GameTools.GetComponent<UIButton>("systemButton", this.wndObject);
		// Starts hidden; only GetSystemButtonIsShow turns it on.
		this.systemButtonImg.gameObject.SetActive(false);
		GameTools.EventClick("PlayerInfo_Btn_GoToInfor", this.wndObject, "OnBtnClick");
		GameTools.EventClick("PlayerInfo_ImageButton_Level", this.wndObject, "OnBtnClick");
		GameTools.EventClick("PlayerInfo_ImageButton_Silver", this.wndObject, "OnBtnClick");
		GameTools.EventClick("PlayerInfo_Btn_Vip", this.wndObject, "OnVipBtnClick");
		GameTools.EventClick("playerinfo_btn_landingAward", this.wndObject, "OnLandingAwardClick");
		GameTools.EventClick("playerInfo_btn_money", this.wndObject, "OnMoneyClick");
		GameTools.EventClick("homepage_top_panel", this.wndObject, "OnGoToNotice");
		// Runs here at setup. It is public and can be run again to apply changed flags.
		this.ActivityControl();
	}

	public void ActivityControl()
	{
		// Type 1 shows the 03 button and wires its inner chongzhi button to OnGoToGoldAward. Type
		// 2 shows the 04 button and wires its xiaofei button to the same handler. Any other type
		// hides both.
		if (Manager<LandingAwardMgr>.GetIns().type == 1)
		{
			NGUITools.SetActive(GameTools.GetGameObject("03PlayerInfo_Btn", this.wndObject), true);
			NGUITools.SetActive(GameTools.GetGameObject("04PlayerInfo_Btn", this.wndObject), false);
			GameTools.EventClick("playerinfo_btn_chongzhi", this.wndObject, "OnGoToGoldAward");
			// chargeType 1 shows the hint marker on whichever of the two buttons is visible.
			if (Manager<LandingAwardMgr>.GetIns().chargeType == 1)
			{
				NGUITools.SetActive(GameTools.GetGameObject("jiang_li_ti_shi3", this.wndObject), true);
			}
			else
			{
				NGUITools.SetActive(GameTools.GetGameObject("jiang_li_ti_shi3", this.wndObject), false);
			}
		}
		else if (Manager<LandingAwardMgr>.GetIns().type == 2)
		{
			NGUITools.SetActive(GameTools.GetGameObject("04PlayerInfo_Btn", this.wndObject), true);
			NGUITools.SetActive(GameTools.GetGameObject("03PlayerInfo_Btn", this.wndObject), false);
			GameTools.EventClick("playerinfo_btn_xiaofei", this.wndObject, "OnGoToGoldAward");
			if (Manager<LandingAwardMgr>.GetIns().chargeType == 1)
			{
				NGUITools.SetActive(GameTools.GetGameObject("jiang_li_ti_shi4", this.wndObject), true);
			}
			else
			{
				NGUITools.SetActive(GameTools.GetGameObject("jiang_li_ti_shi4", this.wndObject), false);
			}
		}
		else
		{
			NGUITools.SetActive(GameTools.GetGameObject("04PlayerInfo_Btn", this.wndObject), false);
			NGUITools.SetActive(GameTools.GetGameObject("03PlayerInfo_Btn", this.wndObject), false);
		}
		// A value of 1 shows the 05 open-award button, and openServerRewardType 1 adds its hint
		// marker. Any other value hides the button.
		if (PlayerInfo.GetIns().openServerRewardIsShow == 1)
		{
			this.ShowOpenAward();
			if (Manager<LandingAwardMgr>.GetIns().openServerRewardType == 1)
			{
				NGUITools.SetActive(GameTools.GetGameObject("jiang_li_ti_shi5", this.wndObject), true);
			}
			else
			{
				NGUITools.SetActive(GameTools.GetGameObject("jiang_li_ti_shi5", this.wndObject), false);
			}
		}
		else
		{
			NGUITools.SetActive(GameTools.GetGameObject("05PlayerInfo_Btn", this.wndObject), false);
		}
		// The jiang_li_ti_shi2 marker follows DaySignRewardType alone, whatever the branches above
		// chose.
		if (Manager<LandingAwardMgr>.GetIns().DaySignRewardType == 1)
		{
			NGUITools.SetActive(GameTools.GetGameObject("jiang_li_ti_shi2", this.wndObject), true);
		}
		else
		{
			NGUITools.SetActive(GameTools.GetGameObject("jiang_li_ti_shi2", this.wndObject), false);
		}
		// Lays out the grid again once all the visibility changes are done.
		GameTools.GetComponent<UIGrid>("PlayerInfo_Btn_grid", this.wndObject).Reposition();
	}

	public override void Show()
	{
		base.Show();
		// Fades homepage_top to opaque white over 0.5 s; Close fades it back to alpha 0.
		TweenColor.Begin(this.homepage_top, 0.5f, new Color(1f, 1f, 1f, 1f));
		this.ShowHomePlayerInfo(true);
		// Adds a tween that starts the panel from y 1.5 and runs for 0.5 s.
		iTween.MoveFrom(this.infoPanel, iTween.Hash(new object[]
		{
			"y",
			1.5f,
			"time",
			0.5f,
			"easetype",
			"easeOutCubic"
		}));
		this.UpdatePlayerInfor();
	}

	public override void Close()
	{
		// The deferred close is requested first, then the fade and the slide-out start.
		base.delayClose();
		TweenColor.Begin(this.homepage_top, 0.5f, new Color(1f, 1f, 1f, 0f));
		this.ShowHomePlayerInfo(false);
	}

	public void ShowHomePlayerInfo(bool showAndHide = true)
	{
		if (showAndHide)
		{
			iTween.MoveTo(this.infoPanel, iTween.Hash(new object[]
			{
				"y",
				0f,
				"time",
				0.5f,
				"easetype",
				"easeOutCubic"
			}));
		}
		else
		{
			// Moves the panel to y 1000 without deactivating it.
			iTween.MoveTo(this.infoPanel, iTween.Hash(new object[]
			{
				"y",
				1000,
				"time",
				0.5f,
				"easetype",
				"easeInCubic"
			}));
		}
	}

	public void UpdatePlayerInfor()
	{
		// The energy label shows curforce.
		this.lblEnergy.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().curforce);
		this.lblGold.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().gold);
		this.lblGlory.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().glory);
		this.lblLv.text = PlayerInfo.GetIns().lv.ToString();
		this.lblVip.text = PlayerInfo.GetIns().viplv.ToString();
		this.lblSilver.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().silver);
		this.lblUserName.text = PlayerInfo.GetIns().name;
		// Same truncated percent as in the brief bar. For example, curexp 150 of 400 gives 37.5,
		// shown as 37%.
		int num = (int)((float)PlayerInfo.GetIns().curexp * 1f / (float)PlayerInfo.GetIns().maxexp * 100f);
		// The step argument here is 100, against 20 in PlayerInfoBriefWnd.
		this.sldExp.sliderValue = GameTools.GetSliderValueByStep((float)PlayerInfo.GetIns().curexp * 1f, PlayerInfo.GetIns().maxexp, 100);
		this.lblExp_Lbl_Curr_Max.text = num + "%";
	}

	public void UpdatePlayerPower()
	{
		// Writes the same value as the energy line in UpdatePlayerInfor, without touching the
		// other fields.
		this.lblEnergy.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().curforce);
	}

	public void UpdatePlayerEnergy(int energy)
	{
		this.lblEnergy.text = GameTools.FormatDigitText2(energy);
	}

	public void UpdatePlayerGold(int gold)
	{
		this.lblGold.text = GameTools.FormatDigitText2(gold);
	}

	public void UpdatePlayerHonour(int glory)
	{
		this.lblGlory.text = GameTools.FormatDigitText2(glory);
	}

	public void UpdatePlayerLv(int lv)
	{
		this.lblLv.text = lv.ToString();
	}

	public void UpdatePlayerSilver(int silver)
	{
		this.lblSilver.text = GameTools.FormatDigitText2(silver);
	}

	public void GetSystemButtonIsShow()
	{
		Debug.Log("PPPPPPPPPPPPPPPPPPPPPPPP");
		// The flag is set and cleared in the same call, so each call shows the button and leaves
		// the flag false.
		this.IsShowSystemButton = true;
		if (this.IsShowSystemButton)
		{
			this.IsShowSystemButton = false;
			this.systemButtonImg.gameObject.SetActive(true);
		}
	}

	public void ShowHidePlayerInfo_Btn_grid(bool bshow = true)
	{
		// Hides or shows the whole reward grid at once, without changing the state of the
		// individual buttons.
		GameTools.GetGameObject("PlayerInfo_Btn_grid", this.wndObject).SetActive(bshow);
	}

	public void ShowOpenAward()
	{
		NGUITools.SetActive(GameTools.GetGameObject("05PlayerInfo_Btn", this.wndObject), true);
		// Wires the inner open-award button to OnOpenAwardClick each time this method runs.
		GameTools.EventClick("playerInfo_btn_OpenAward", this.wndObject, "OnOpenAwardClick");
	}

	public void HideOpenAward()
	{
		NGUITools.SetActive(GameTools.GetGameObject("05PlayerInfo_Btn", this.wndObject), false);
	}
}
