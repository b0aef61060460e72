/*
 * Popup listing up to nine login reward slots plus three day markers. InitEvent must run first: it
 * caches the panel, mask and close button and wires the close and slot buttons. ShowCompleted
 * makes the panel visible, slides it to y 0 and darkens the mask; Close reverses both tweens. Init
 * hides the close button, fills slots from ContinuousLandingMgr's package list, then sets the day
 * sprites from PlayerInfo.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LoginRewardWnd : PopWndBase
{
    private GameObject	objCloseBtn;
	private GameObject	login_reward_panel;
	private GameObject	login_reward_mask;
	
	private string _atlasToggleName = "BXJG_AtlasToggle";
	private string _yifanguoImgName = "Landed29";
	private string _weifanguoImgName = "Landed34";
	
	public LoginRewardWnd()
		: base()
	{
	}
	
	public override void InitEvent()
	{
		base.InitEvent();
		
		login_reward_panel = GameTools.GetGameObject("login_reward_panel", wndObject);
		// Kept inactive until ShowCompleted, so the panel is not seen before its slide-in tween
		// starts.
		login_reward_panel.SetActive(false);
		login_reward_mask = GameTools.GetGameObject("login_reward_mask", wndObject);

        GameTools.EventClick("LoginReward_DialogCloseBtn", wndObject, "OnCloseBtnClick");
		
		// Suffixes 1 to 9 match SetRewardItem's index + 1 for indexes 0 to 8.
		for (int i = 1; i <= 9; ++i)
		{
			GameTools.EventClick("LoginReward_Btn_DeActive" + i, wndObject, "OnRewardBtnClick");
		}
		
		objCloseBtn = GameTools.GetGameObject("LoginReward_DialogCloseBtn", wndObject);
	}
	
	public override void Show()
	{
		Show(GameTools.GetGameObject("login_reward_panel", wndObject), GameTools.GetGameObject("login_reward_mask", wndObject));
	}
	
	public override void ShowCompleted()
	{
		base.ShowCompleted();
		login_reward_panel.SetActive(true);
		iTween.MoveTo(login_reward_panel, iTween.Hash("y", 0f, "time", 0.5f, "easetype", "easeOutCubic"));
		// Fades the mask to black at alpha 0.75 over the same 0.5 s as the panel move.
		TweenColor.Begin(login_reward_mask, 0.5f, new Color(0f, 0f, 0f, 0.75f));
	}
	
	public override void Close()
	{
		base.delayClose();
		// Panel slides back to y -2 while the mask fades to fully transparent.
		iTween.MoveTo(login_reward_panel, iTween.Hash("y", -2f, "time", 0.5f, "easetype", "easeInCubic"));

        TweenColor.Begin(login_reward_mask, 0.5f, new Color(0f, 0f, 0f, 0f));
	}
	
	public void Init()
	{
		SetExitBtn(false);
		
		// Each entry is passed with isActive true, so every filled slot hides its deactive frame;
		// entries past index 8 are ignored by SetRewardItem.
		List<PackageVo> pvArr = Manager<ContinuousLandingMgr>.GetIns().GetObtainPackagelist();
        for (int i = 0; i < pvArr.Count; i++)
		{
			SetRewardItem(i, pvArr[i], true);
		}
		
		SetDay();
	}
	
	public void SetExitBtn(bool isActive)
	{
		objCloseBtn.SetActive(isActive);
	}
	
	/// <summary>
	/// Marks days 1 to 3 from continueDay (nDay) and luckcount (count); the first nDay - count days
	/// get _yifanguoImgName. Example: nDay 3, count 1 gives days 1 and 2 _yifanguoImgName and day 3
	/// _weifanguoImgName.
	/// </summary>
	public void SetDay()
	{
		int nDay = PlayerInfo.GetIns().continueDay;
        int count = PlayerInfo.GetIns().luckcount;
		for (int i = 0; i < nDay && i < 3; ++i)
		{
			NGUITools.SetActive(GameTools.GetGameObject("LoginReward_Obj_Day" + (i + 1),wndObject), true);
			UISprite sprt = GameTools.GetComponent<UISprite>("LoginReward_Sprt_Day" + (i + 1),wndObject);
            if (i < nDay - count)
			{
				GameTools.SetImage(sprt, _atlasToggleName, _yifanguoImgName);
			}
			else
			{
				GameTools.SetImage(sprt, _atlasToggleName, _weifanguoImgName);
			}
		}
		
		// Days after nDay up to day 3 also get _yifanguoImgName; with nDay 3 or more this loop
		// does nothing.
		for (int i = nDay; i < 3; ++i)
		{
			NGUITools.SetActive(GameTools.GetGameObject("LoginReward_Obj_Day" + (i + 1),wndObject), true);
			UISprite sprt = GameTools.GetComponent<UISprite>("LoginReward_Sprt_Day" + (i + 1),wndObject);
			GameTools.SetImage(sprt, _atlasToggleName, _yifanguoImgName);
		}
	}
	
	/// <summary>
	/// Fills slot index (0 to 8; others return at once); itemId 0 means an empty slot.
	/// </summary>
	public void SetRewardItem(int index, PackageVo pv, bool isActive = false, bool isFixDeactive = true)
	{
		if (index < 0 || index >= 9)
		{
			return;
		}
		
		GameObject objPanel = GameTools.GetGameObject("LoginReward_Obj_Item" + (index+1),wndObject);
		GameObject objDeActive = GameTools.GetGameObject("LoginReward_Btn_DeActive" + (index+1),wndObject);
		GameObject objActive = GameTools.GetGameObject("LoginReward_Obj_Active" + (index+1),wndObject);

        int itemId = pv.resId;

		// When isActive comes in false it is derived: on first use from the new itemId, afterwards
		// from the id stored in UIData by the previous call.
		UIData uiData = objPanel.GetComponent<UIData>();
		if (uiData == null)
		{
			uiData = objPanel.AddComponent<UIData>();
			
			if (!isActive)
			{
				isActive = itemId == 0 ? false : true;
			}
		}
		else
		{
			if (!isActive)
			{
				isActive = (int)uiData.Data == 0 ? false : true;
			}
		}
		
		// Stored as a boxed int, which the (int) unboxing above depends on.
		uiData.Data = itemId;
		
		if (itemId == 0)
		{
			if (isFixDeactive)
			{
				NGUITools.SetActive(objDeActive, true);
			}
			NGUITools.SetActive(objActive, false);
		}
		else 
		{
			if (isFixDeactive)
			{
				NGUITools.SetActive(objDeActive, false);
			}
			NGUITools.SetActive(objActive, true);
			
			GameObject objActiveDeframe = GameTools.GetGameObject("LoginReward_Obj_FrameDeactive" + (index+1),wndObject);
			GameObject objActiveFrame = GameTools.GetGameObject("LoginReward_Obj_FrameActive" + (index+1),wndObject);
			GameObject objSign = GameTools.GetGameObject("LoginReward_Sprt_Sign" + (index+1),wndObject);
            UISprite spritImage = GameTools.GetComponent<UISprite>("LoginReward_Sprt_Img" + (index+1),wndObject);
			UISprite spritFrame = GameTools.GetComponent<UISprite>("LoginReward_Sprt_Quality" + (index+1),wndObject);
			UILabel lblName = GameTools.GetComponent<UILabel>("LoginReward_Lbl_OtherNum" + (index+1),wndObject);
			UILabel lblCount = GameTools.GetComponent<UILabel>("LoginReward_Lbl_Count" + (index+1),wndObject);
			UISprite sprtCountBg = GameTools.GetComponent<UISprite>("LoginReward_Sprt_CountBg" + (index+1),wndObject);
			
			lblName.gameObject.SetActive(true);
			lblCount.gameObject.SetActive(false);
			sprtCountBg.gameObject.SetActive(false);

            // Skill ids are swapped for their mix-data "itemid", so icon, quality and follower
            // sign use that id while the name lookup below still uses pv.resId.
            if (BaseData.GetInst().GetPropType(itemId) == PropType.Skill)
            {
                itemId = int.Parse(BaseData.GetInst().GetMixData(itemId)["itemid"].ToString());
            }

            GameTools.SetIconSprite(spritImage, itemId, 0.9f);
            IDictionary mixData = BaseData.GetInst().GetPropData(itemId);
            if (mixData != null)
			{
				int intBgId = int.Parse(mixData["quality"].ToString());
				GameTools.SetQualitySprite(spritFrame, intBgId);
			}
			
			// For these three ids the label shows the count instead of a name and no count badge
			// appears.
			if (itemId == 71906 || 
				itemId == 71907 || 
				itemId == 71910)
			{
				lblName.text = pv.count.ToString();
				lblCount.gameObject.SetActive(false);
			}
			else 
			{
				// A prop type of 0 takes the name from prop data; any other type takes it from mix
				// data.
				if (BaseData.GetInst().GetPropType(pv.resId) == 0)
				{
					lblName.text = BaseData.GetInst().GetPropData(pv.resId)["name"].ToString();
				}
				else
				{
                    lblName.text = BaseData.GetInst().GetMixData(pv.resId)["name"].ToString();
				}
				
				// Count badge appears only for counts above 1.
				if (pv.count > 1)
				{
					lblCount.gameObject.SetActive(true);
					lblCount.text = pv.count.ToString();
					sprtCountBg.gameObject.SetActive(true);
				}
			}
			
			
			if (BaseData.GetInst().GetPropType(itemId) == PropType.Follower)
			{
				NGUITools.SetActive(objSign, true);
			}
			else
			{
				NGUITools.SetActive(objSign, false);
			}
			
			// The deactive frame overlay is shown only when the slot is not active.
			if (isActive)
			{
				objActiveDeframe.SetActive(false);
			}
			else 
			{
				objActiveDeframe.SetActive(true);
			}
		}
	}
}
