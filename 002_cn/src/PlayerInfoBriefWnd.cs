/*
 * Shows a compact player bar with gold, level, name, VIP level and experience percent. One shared
 * slot shows silver or force, and its value and icon follow inforType. Show resets the slot to
 * silver, slides the panel in from local y 120 and fills every field from PlayerInfo. SetType
 * switches the slot and refreshes the bar. Close also resets the slot to silver before sliding the
 * panel out.
 */
using UnityEngine;

public class PlayerInfoBriefWnd : BaseWnd
{
	/// <summary>
	/// Chooses what lblSilver and sprtSpecial show: silver, or curforce with a different icon.
	/// </summary>
	public enum InforType
	{
		Silver,
		Force
	}

	private UILabel lblGold;

	private UILabel lblLv;

	private UILabel lblSilver;

	private UILabel lblUserName;

	private UISlider sldExp;

	private UILabel lblExp_Lbl_Curr_Max;

	private UISprite sprtVip;

	private UILabel lblVip;

	private UISprite sprtSpecial;

	private GameObject infoPanel;

	private PlayerInfoBriefWnd.InforType inforType;

	public override void Initialize(string wndName, string pathName)
	{
		base.Initialize(wndName, pathName);
		this.lblGold = GameTools.GetComponent<UILabel>("PlayerInfoBrief_Lbl_Gold", this.wndObject);
		this.lblLv = GameTools.GetComponent<UILabel>("PlayerInfoBrief_Lbl_Lv", this.wndObject);
		this.lblSilver = GameTools.GetComponent<UILabel>("PlayerInfoBrief_Lbl_Silver", this.wndObject);
		this.lblUserName = GameTools.GetComponent<UILabel>("PlayerInfoBrief_Lbl_UserName", this.wndObject);
		this.lblExp_Lbl_Curr_Max = GameTools.GetComponent<UILabel>("PlayerInfoBrief_Lbl_Exp", this.wndObject);
		this.sldExp = GameTools.GetComponent<UISlider>("PlayerInfoBrief_Slider_Exp", this.wndObject);
		this.infoPanel = GameTools.GetGameObject("player_brief_info", this.wndObject);
		this.sprtVip = GameTools.GetComponent<UISprite>("PlayerInfoBrief_Sprt_Vip", this.wndObject);
		this.lblVip = GameTools.GetComponent<UILabel>("playerInfoBrief_vipLevel", this.wndObject);
		this.sprtSpecial = GameTools.GetComponent<UISprite>("PlayerInfoBrief_Sprt_SpecialIcon", this.wndObject);
		GameTools.EventClick("PlayerInfoBrief_Btn_GoToInfor", this.wndObject, "OnBtnClick");
		GameTools.EventClick("PlayerInfoBrief_Btn_Vip", this.wndObject, "OnVipBtnClick");
	}

	public override void Show()
	{
		// Because of this reset, a type chosen with SetType lasts only until the window is next
		// shown.
		this.inforType = PlayerInfoBriefWnd.InforType.Silver;
		GameTools.SetImage(this.sprtSpecial, "BXJG_AtlasFighting", "BasicInformation31", 1f);
		base.Show();
		// Set before the tween, so each Show starts from the same point.
		this.infoPanel.transform.localPosition = new Vector3(0f, 120f, 0f);
		iTween.MoveTo(this.infoPanel, iTween.Hash(new object[]
		{
			"y",
			1f,
			"time",
			0.5f,
			"easetype",
			"easeOutCubic"
		}));
		this.UpdatePlayerInfor();
	}

	public override void Close()
	{
		this.inforType = PlayerInfoBriefWnd.InforType.Silver;
		iTween.MoveTo(this.infoPanel, iTween.Hash(new object[]
		{
			"y",
			2,
			"time",
			0.5f,
			"easetype",
			"easeInCubic"
		}));
		base.delayClose();
	}

	public void SetType(PlayerInfoBriefWnd.InforType type)
	{
		this.inforType = type;
		// Keeps the icon in step with the value that UpdatePlayerInfor writes into the shared
		// slot.
		switch (this.inforType)
		{
		case PlayerInfoBriefWnd.InforType.Silver:
			GameTools.SetImage(this.sprtSpecial, "BXJG_AtlasFighting", "BasicInformation31", 1f);
			break;
		case PlayerInfoBriefWnd.InforType.Force:
			GameTools.SetImage(this.sprtSpecial, "BXJG_AtlasFighting", "BasicInformation29", 1f);
			break;
		default:
			GameTools.SetImage(this.sprtSpecial, "BXJG_AtlasFighting", "BasicInformation31", 1f);
			break;
		}
		this.UpdatePlayerInfor();
	}

	public void UpdatePlayerInfor()
	{
		this.lblGold.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().gold);
		this.lblLv.text = PlayerInfo.GetIns().lv.ToString();
		this.lblUserName.text = PlayerInfo.GetIns().name;
		this.lblVip.text = PlayerInfo.GetIns().viplv.ToString();
		// Truncated integer percent. For example, curexp 45 and maxexp 200 give 22.5, shown as
		// 22%.
		int num = (int)((float)PlayerInfo.GetIns().curexp * 1f / (float)PlayerInfo.GetIns().maxexp * 100f);
		// The slider value comes from GameTools.GetSliderValueByStep with a step argument of 20,
		// while the label uses the percent computed above.
		this.sldExp.sliderValue = GameTools.GetSliderValueByStep(PlayerInfo.GetIns().curexp, PlayerInfo.GetIns().maxexp, 20);
		this.lblExp_Lbl_Curr_Max.text = num + "%";
		switch (this.inforType)
		{
		case PlayerInfoBriefWnd.InforType.Silver:
			this.lblSilver.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().silver);
			break;
		case PlayerInfoBriefWnd.InforType.Force:
			this.lblSilver.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().curforce);
			break;
		default:
			this.lblSilver.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().silver);
			break;
		}
	}

	public void UpdatePlayerPower()
	{
		// Only force mode is written, so a silver display is never replaced by the force value.
		switch (this.inforType)
		{
		case PlayerInfoBriefWnd.InforType.Silver:
			break;
		case PlayerInfoBriefWnd.InforType.Force:
			this.lblSilver.text = GameTools.FormatDigitText2(PlayerInfo.GetIns().curforce);
			break;
		default:
			break;
		}
	}

	public void UpdatePlayerGold(int gold)
	{
		// Unlike UpdatePlayerInfor, these setters write the raw number without FormatDigitText2.
		this.lblGold.text = gold.ToString();
	}

	public void UpdatePlayerLv(int lv)
	{
		this.lblLv.text = lv.ToString();
	}

	public void UpdatePlayerSilver(int silver)
	{
		// Writes the shared slot whatever inforType is, so in force mode it replaces the force
		// value.
		this.lblSilver.text = silver.ToString();
	}
}
