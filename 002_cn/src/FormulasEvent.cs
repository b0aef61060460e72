/*
 * Drives the skill-upgrade window: it listens for follower data, skill-up replies, errors and
 * skill-id updates, and turns the player's selected followers and souls into a chain of upgrade
 * requests. OnOkBtnClick counts the selection and sends the first batch of at most 30 entries.
 * Each TruntkSkillUp reply calls SkillUp, which sends the next batch until isLast is set and then
 * closes the window. canPress is cleared while the chain runs, so clicks, quitting and a new OK do
 * nothing; it is set again on the last reply or on a shownMessage error.
 */
using UnityEngine;
using System.Collections.Generic;

public class FormulasEvent : BaseEvent
{
	private FormulasWnd wnd;
	private GameObject selectFollObj;
	private UIPanel soulList;
	private UIPanel discipleList;
	/// <summary>
	/// Soul id mapped to how many times it was selected; rebuilt on each OK press and read batch by
	/// batch by SendUpGradeMessage.
	/// </summary>
	private Dictionary<uint, int> dicSoul = new Dictionary<uint, int>();
	/// <summary>
	/// Set by each send; true when the request just sent is the final one of the chain.
	/// </summary>
	private bool isLast;
	/// <summary>
	/// Entries not yet sent: follNum counts selected followers, soulNum counts distinct soul ids in
	/// dicSoul.
	/// </summary>
	private int follNum;
	private int soulNum;

	private bool canPress = true;
	
	public FormulasEvent()
	{
	}

	void Start()
	{
		wnd = (FormulasWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FORMULAS);
		Messenger.AddListener(EventID.NetFollowerData, LoadFoll);
		Messenger.AddListener(EventID.TruntkSkillUp, SkillUp);
		Messenger.AddListener<int>(EventID.shownMessage, OnError);
        Messenger.AddListener<int>(EventID.ID_SKILLENTRY, OnUpdateUniqueDelegate);

		// Follower data is requested only when the follower manager has none loaded; the reply
		// arrives as NetFollowerData and reloads the window's list.
		if(!Manager<FollowerMgr>.GetIns().Loaded)
		{
			SessionMgr.Instance().SendObtainFollowerInfo();
		}
	}

	public override void Show()
	{
		base.Show();
		// The panel clips are reset 0.4 s later, after the two panel fields below have been
		// assigned.
		Invoke("SetPanelClip", 0.4f);

		soulList = GameTools.GetComponent<UIPanel>("soulList", gameObject);
		discipleList = GameTools.GetComponent<UIPanel>("discipleList", gameObject);

        canPress = true;
	}
	
	private void SetPanelClip()
	{
		GameTools.ResetPanelClip(soulList);
		GameTools.ResetPanelClip(discipleList);
	}

	public override void Close()
	{
		Messenger.RemoveListener(EventID.NetFollowerData, LoadFoll);
		Messenger.RemoveListener(EventID.TruntkSkillUp, SkillUp);
		Messenger.RemoveListener<int>(EventID.shownMessage, OnError);
        Messenger.RemoveListener<int>(EventID.ID_SKILLENTRY, OnUpdateUniqueDelegate);
        
        base.Close();
	}


    public void OnUpdateUniqueDelegate(int resID)
    {
        wnd.SetSkillResID(resID);
    }

    private void OnError(int error)
    {
        canPress = true;
    }

	private void LoadFoll()
	{
		wnd.LoadFoll();
	}

	private void SkillUp()
	{
		if(isLast)			//如果是最后一次请求
		{
            // canPress must be restored before OnQuitBtnClick, which does nothing while it is
            // false.
            canPress = true;
			OnQuitBtnClick();
		}
		else
		{
			SendUpGradeMessage();
		}
	}

	private void OnRecoverFollBtnClick()
	{
        if (!canPress)
        {
            return;
        }

		wnd.RecoverFoll(UICamera.currentTouch.current.transform.parent.gameObject);
	}

	private void OnRecoverSoulBtnClick()
	{
        if (!canPress)
        {
            return;
        }

		wnd.RecoverSoul(UICamera.currentTouch.current.transform.parent.gameObject);
	}

	private void OnFollBtnClick()
	{
        if (!canPress)
        {
            return;
        }

		// Selection is allowed only when UpToLeaderMaxLv returns true; otherwise a configured tip
		// is shown.
		if(wnd.UpToLeaderMaxLv())
		{
			selectFollObj = UICamera.currentTouch.current.transform.parent.gameObject;
			UIData uiData = selectFollObj.GetComponent<UIData>();
			FollowerVo foll = (FollowerVo)uiData.Data;
			// A follower above level 1 needs confirmation: the dialog's OK calls
			// OnDialogOkBtnClick by name, which selects the follower kept in selectFollObj.
			if(foll.lv > 1)
			{
                DialogWnd wnd2 = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);

                if (wnd2 == null)
                {
                    return;
                }

                wnd2.SetTitle("英雄经验超出");
                wnd2.SetTxt(BaseData.GetInst().GetTips(201275));
                wnd2.SetOKBtnClickDelegate(gameObject, "OnDialogOkBtnClick");
			}
			else
			{
				wnd.SetFollSelect(selectFollObj);
			}

		}
		else
		{
			GameTools.ShowTips(BaseData.GetInst().GetMixData(201090)["des"].ToString());
		}
	}

	private void OnDialogOkBtnClick()
	{
		wnd.SetFollSelect(selectFollObj);
	}

	private void OnSoulBtnClick()
	{
        if (!canPress)
        {
            return;
        }

		if(wnd.UpToLeaderMaxLv())
		{
			wnd.SetSoulSelect(UICamera.currentTouch.current.transform.parent.gameObject);
		}
		else
		{
			GameTools.ShowTips(BaseData.GetInst().GetMixData(201090)["des"].ToString());
		}
	}

	/// <summary>
	/// Sends one batch and updates the counters. Followers go first, each batch starting at the
	/// first unsent index: with 65 selected, batches take indices 0-29, 30-59, then 60-64, as
	/// follNum drops 65, 35, 5, 0. Souls follow in the same way over the dicSoul keys, each sent
	/// with its selection count.
	/// </summary>
	private void SendUpGradeMessage()
	{
		List<uint> dicFoll = wnd.GetSelectFoll();
		List<uint> dicSou = wnd.GetSelectSoul();
		if(follNum >= 30)
		{
			List<uint> foll = new List<uint>();
			for(int i = 0; i < 30; i++)
			{
				foll.Add(dicFoll[i + dicFoll.Count - follNum]);
			}
			follNum -= 30;
			SessionMgr.Instance().SendUniqueSkillUp(wnd.GetSkillResID(), foll, null);
			// When the followers end on a full batch and no souls remain, this is the last
			// request; for example, exactly 30 followers and no souls.
			isLast = follNum == 0 && soulNum == 0;
			return;
		}

		if(follNum > 0)
		{
			List<uint> foll = new List<uint>();
			for(int i = 0; i < 30 && i < follNum; i++)
			{
				foll.Add(dicFoll[i + dicFoll.Count - follNum]);
			}
			SessionMgr.Instance().SendUniqueSkillUp(wnd.GetSkillResID(), foll, null);
			follNum = 0;
			// After the final follower batch the chain ends only when no souls were selected;
			// otherwise the next reply starts on souls.
			if(dicSou == null || dicSou.Count <= 0)
			{
				isLast = true;
				return;
			}

			if(dicSoul == null)
			{
				isLast = true;
				return;
			}

			isLast = false;
			return;
		}

		// The key list is rebuilt on each call from dicSoul, which nothing here changes while the
		// chain runs.
		List<uint> souls = new List<uint>(dicSoul.Keys);
		if(soulNum >= 30)
		{
			Dictionary<uint, int> soul = new Dictionary<uint, int>();
			for(int i = 0; i < 30; i++)
			{
				uint index = souls[i + souls.Count - soulNum];
				soul.Add(index, dicSoul[index]);
			}
			soulNum -= 30;
			SessionMgr.Instance().SendUniqueSkillUp(wnd.GetSkillResID(), null, soul);
			isLast = soulNum == 0;
			return;
		}
		
		if(soulNum > 0)
		{
			Dictionary<uint, int> soul = new Dictionary<uint, int>();
			for(int i = 0; i < 30 && i < soulNum; i++)
			{
				uint index = souls[i + souls.Count - soulNum];
                soul.Add(index, dicSoul[index]);
			}
			SessionMgr.Instance().SendUniqueSkillUp(wnd.GetSkillResID(), null, soul);
			isLast = true;
			soulNum = 0;
			return;
		}
	}

	public void OnOkBtnClick()
	{
		List<uint> dicFoll = wnd.GetSelectFoll();
        List<uint> dicSou = wnd.GetSelectSoul();

		// With nothing selected, OK acts as quit, which still depends on canPress.
		if(dicFoll == null || dicFoll.Count <= 0)
		{
			if(dicSou == null || dicSou.Count <= 0)
			{
				OnQuitBtnClick();
				return;
			}
		}

        if (!canPress)
        {
            return;
        }

        canPress = false;

		dicSoul = new Dictionary<uint, int>();
		follNum = 0;
		soulNum = 0;
		if(dicFoll != null && dicFoll.Count > 0)
		{
			follNum = dicFoll.Count;
		}

		if(dicSou != null && dicSou.Count > 0)
		{
			// Duplicate soul ids are merged: selecting one id three times gives one entry with
			// count 3 and adds 1 to soulNum.
			for(int i = 0; i < dicSou.Count; i++)
			{
				if(dicSoul.ContainsKey(dicSou[i]))
				{
					int count = dicSoul[dicSou[i]];
					dicSoul[dicSou[i]] = count + 1;
				}
				else
				{
					dicSoul.Add(dicSou[i], 1);
				}
			}
			List<uint> str = new List<uint>(dicSoul.Keys);
			soulNum = str.Count;
		}
		
		SendUpGradeMessage();
	}
	

	public void OnQuitBtnClick()
	{
        if (!canPress)
        {
            return;
        }

        WndMgr.Instance().CloseWnd(WndID.WND_ID_FORMULAS);
	}
}
