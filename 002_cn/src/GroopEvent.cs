/*
 * Handles the follower cultivation window: it sends cultivate and accept requests and, on the
 * server's replies, updates the window and plays floating stat gains. OnCultiveDelegate stores the
 * difference between the new result and the follower's previous trained values in deltaFollVo.
 * OnAcceptDelegate later uses that stored difference for the fly-up effects. Start also restarts
 * the background particle system every 5 s when it has stopped.
 */
using UnityEngine;

public class GroopEvent : BaseEvent
{
	private GroopWnd wnd;

	private GameObject groop_particle_bg;

	private GameObject flyParent;
	/// <summary>
	/// Stat differences from the latest cultivate reply; zeroed when either follower is null.
	/// </summary>
	private FollowerVo deltaFollVo = new FollowerVo();

	public GroopEvent()
	{
	}

	void Start()
	{
		wnd = (GroopWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_GROOP);
		flyParent = GameTools.GetTransform("groop_panel", gameObject).FindChild ("Stretch_Bottom").gameObject;

		Messenger.AddListener<FollowerVo>(EventID.FollowerCultivate, OnCultiveDelegate);
		Messenger.AddListener(EventID.CultivateAccept, OnAcceptDelegate);
		groop_particle_bg = GameTools.GetGameObject("groop_particle_bg", gameObject);
		InvokeRepeating("RepeatParticleBg", 0, 5);
	}

	private void RepeatParticleBg()
	{
		ParticleSystem ps = groop_particle_bg.GetComponent<ParticleSystem>();
		if (!ps.isPlaying)
		{
			ps.Play();
		}
	}

	public override void Show()
	{
		base.Show();
		WndMgr.Instance().SetShowing(true);
		// Window transitions are marked as showing for 0.5 s, then cleared before ShowCompleted.
		Invoke("MoveEnd", 0.5f);
	}

	private void MoveEnd()
	{
		WndMgr.Instance().SetShowing(false);
		wnd.ShowCompleted();
	}

	public override void Close()
	{
        Messenger.RemoveListener<FollowerVo>(EventID.FollowerCultivate, OnCultiveDelegate);
		Messenger.RemoveListener(EventID.CultivateAccept, OnAcceptDelegate);
		base.Close();
	}

	public void OnCultivateBtnClick()
	{
		// States other than the three handled here do nothing; a gold shortage opens the recharge
		// dialog instead of a tip.
		GroopWnd.FollState result = wnd.CanGrooop();
		if(result == GroopWnd.FollState.CanGroop)
		{
			SessionMgr.Instance().SendFollowerCultivate((uint)wnd.GetGroopType(), (uint)wnd.GetFoll().instId);
		}
		else if(result == GroopWnd.FollState.DanLack)
		{
            GameTools.ShowTips(201092);
		}
		else if(result == GroopWnd.FollState.GoldLack)
		{
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGEDIALOG);
		}
	}

	public void OnExitLv1BtnClick()
	{
		WndMgr.Instance().CloseWnd(WndID.WND_ID_GROOP);
	}

	public void OnAcceptBtnClick()
	{
		SessionMgr.Instance().SendFollowerCultivateAccept((uint)wnd.GetFoll().instId);
	}

	public void OnExitLv2BtnClick()
	{
		wnd.ShowGroopPanel();
	}

    private void OnCultiveDelegate(FollowerVo f)
	{
        // The current follower is read before Cultivate is applied, so the difference compares the
        // reply with the prior trained stats: for example, hpValue 150 against trainHp 120 gives
        // +30.
        FollowerVo old = wnd.GetFoll();
		wnd.Cultivate(f);
        if (old == null || f == null)
		{
			deltaFollVo.hpValue = 0;
			deltaFollVo.attValue = 0;
			deltaFollVo.defValue = 0;
			deltaFollVo.dexValue = 0;
		}
		else
		{
            deltaFollVo.hpValue = f.hpValue - old.trainHp;
            deltaFollVo.attValue = f.attValue - old.trainAttack;
            deltaFollVo.defValue = f.defValue - old.trainDefense;
            deltaFollVo.dexValue = f.dexValue - old.trainIntellect;
		}

	}

	private void OnAcceptDelegate()
	{
		wnd.AcceptCultivate();

		// Each non-zero stat gets its own fly-up, started 0.3 s after the previous one shown: with
		// only hp and defence changed, they start at 0 s and 0.3 s.
		float delayTime = 0f;
		if(deltaFollVo.hpValue != 0)
		{
			GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(3), deltaFollVo.hpValue, flyParent, new Vector3(0, 300, 0), 300, delayTime);
			delayTime += 0.3f;
		}
		
		if(deltaFollVo.attValue != 0)
		{
			GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(1), deltaFollVo.attValue, flyParent, new Vector3(0, 300, 0), 300, delayTime);
			delayTime += 0.3f;
		}
		
		if(deltaFollVo.defValue != 0)
		{
			GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(4), deltaFollVo.defValue, flyParent, new Vector3(0, 300, 0), 300, delayTime);
			delayTime += 0.3f;
		}
		
		if(deltaFollVo.dexValue != 0)
		{
			GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(2), deltaFollVo.dexValue, flyParent, new Vector3(0, 300, 0), 300, delayTime);
			delayTime += 0.3f;
		}
	}
}
