/*
 * Drives the boss-fight screen. Start caches the window, subscribes to boss session events, fills
 * the attack record and ranking from CombatBossMgr, and polls GetDataCircle every 0.1 s for the
 * revive and event countdowns. Boss broadcasts redraw the health bar, record, ranking and attack
 * animation. Time-over, top-ten and error events tear the screen down through a shared sequence:
 * clear the battle list, tell the server, refresh the training boss panel, close the boss
 * connection. PlayerPrefs carries state across these handlers: the revive timestamp, the health
 * fraction, the box-open flags and the boss id.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class BossFightingEvent : BaseEvent
{
    private BossFightingWnd wnd;
    int reviveTime = 60;
    int timeLength;
    float totalTime;

   
    bool isTenPlayerUpdate;
    List<CombatBossVo> FightBossPlayerList;
    List<CombatBossVo> top10PlayerList;
    List<CombatBossVo> top10PlayerDownList;
    int bossid;
    float bossBloodPercent;
    /// <summary>
    /// Collects the follower id of each attacker picked by PlayHuntBossAnimation; entries are only
    /// appended, never removed here.
    /// </summary>
    List<int> follId = new List<int>();
	private double reviveTime2;
    /// <summary>
    /// Damage of the attacker last picked in PlayHuntBossAnimation; CardDeadAnimation reads it to
    /// choose how many digits to draw.
    /// </summary>
    private int huntBossHPValue;
    void Start()
    {
        wnd = (BossFightingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BOSS_FIGHTING);

        // Every listener added here has a matching RemoveListener in Close; adding one without the
        // other leaves the handler attached after the window closes.
        Messenger.AddListener(EventID.BOSS_ITEM_UPDATE, GetBossRush);
        Messenger.AddListener(EventID.SESSION_STRONGREBIRTH, GetStrongRebirth);
		Messenger.AddListener(EventID.SESSION_BOSSREBIRTH, GetREBIRTH);


        Messenger.AddListener(EventID.SESSION_BATTLE_FIELD, getBossBattleGameServer);
		Messenger.AddListener(EventID.SESSION_ENTERBOSSGAME, getEnterBossGameInfo);
        Messenger.AddListener(EventID.ID_BOSSBRODCAST, getBeatBossBrodcast);
        Messenger.AddListener<int>(EventID.shownMessage, BossDeadError);
        Messenger.AddListener(EventID.ID_ENTERBOSSTIME, getBossTimeOverInfo);
        Messenger.AddListener(EventID.BattleBossTen, getBattleBossTenInfo);

        // Start fills the record and ranking from data the manager already holds, so the screen is
        // not blank until the first broadcast arrives.
        FightBossPlayerList = Manager<CombatBossMgr>.GetIns().GetFightingBossStatuslist();
        if (FightBossPlayerList != null && FightBossPlayerList.Count > 0)
        {
            PlayBossFightRecord();
        }


        top10PlayerList = Manager<CombatBossMgr>.GetIns().Gettop10Statuslist();
        if (top10PlayerList != null && top10PlayerList.Count > 0)
        {
            GetHuntBossTenPlayer();                   
        }

        // Zero initial delay, so the countdowns are drawn on the first frame and then refreshed
        // every 0.1 s.
        InvokeRepeating("GetDataCircle", 0, 0.1f);

		// Hides the training window's player object while the boss screen is up.
		TrainingWnd trainingWnd = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
		if (trainingWnd != null)
		{
			trainingWnd.setPlayerObject(false);

		}
    }

    void  GetDataCircle()
    {
        // With no stored reviveTime2, the default is the current timestamp, which gives a delta
        // near zero and hides the revive panel. Only the Seconds component of the span is used: a
        // span of 42.7 s shows "42".
        TimeSpan  dt1 = GameTools.GetTimeDelta(double.Parse(PlayerPrefs.GetString("reviveTime2", GameTools.GetTimeStamp(DateTime.Now).ToString())));

        if (dt1.Seconds <= 0)
        {
            wnd.IsTimeOut = false;
            wnd.HideObj();
        }
        else
        {
            wnd.IsTimeOut = true;
            wnd.ShowObj();
            wnd.SetReviveNum(dt1.Seconds.ToString());
        }

        // Estimates the current server time as the server's enter timestamp plus the local time
        // elapsed since entering. For example, an enter time of 12:00:00 with 90 s elapsed locally
        // gives 12:01:30; with EndBossTime at 12:30:00 the remaining time is 28:30.
        TimeSpan durantion =  DateTime.Now.Subtract(Manager<CombatBossMgr>.GetIns().EnterBossLocalTime);

        DateTime time = GameTools.GetDateTimeByTimeStamp(Manager<CombatBossMgr>.GetIns().enterTime);
        
        DateTime enterTime = time.Add(durantion);
        TimeSpan guangquanTime = Manager<CombatBossMgr>.GetIns().EndBossTime.Subtract(enterTime);

        if (guangquanTime.TotalSeconds <= 0)
        {
            NGUITools.SetActive(wnd.daojishiPanel, false);
        }
        else
        {
            NGUITools.SetActive(wnd.daojishiPanel, true);
            // Rebuilding the span from Hours, Minutes and Seconds drops days and fractions, so
            // ToString prints hh:mm:ss, e.g. "00:28:30".
            wnd.SetDaoJiShiNum(new TimeSpan(guangquanTime.Hours, guangquanTime.Minutes, guangquanTime.Seconds).ToString());
        }
    }

    public override void Show()
    {
        base.Show();
        // Close fades back to the training music, so the two tracks switch with the window.
        Music.getInit().FadeInBGMusic("BossBM", 2.5f, 2.5f, true);
    }

    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener(EventID.BOSS_ITEM_UPDATE,  GetBossRush);
        Messenger.RemoveListener(EventID.SESSION_STRONGREBIRTH,  GetStrongRebirth);
		Messenger.RemoveListener(EventID.SESSION_BOSSREBIRTH, GetREBIRTH);
        Messenger.RemoveListener(EventID.SESSION_BATTLE_FIELD, getBossBattleGameServer);
        Messenger.RemoveListener(EventID.SESSION_ENTERBOSSGAME, getEnterBossGameInfo);
        Messenger.RemoveListener(EventID.ID_BOSSBRODCAST, getBeatBossBrodcast);
        Messenger.RemoveListener(EventID.ID_ENTERBOSSTIME, getBossTimeOverInfo);
        Messenger.RemoveListener(EventID.BattleBossTen, getBattleBossTenInfo);
        Messenger.RemoveListener<int>(EventID.shownMessage, BossDeadError);
        Music.getInit().FadeInBGMusic("TrainingBM", 2.5f, 2.5f, true);

        // Restores to z 0 the four prefabs that the revive buttons pushed to z -1 when they opened
        // the recharge window.
        TrainingEvent.throughtBtnDown = false;
	    PrefabMgr.Instance().GetPrefab("Recharge").transform.localPosition = new Vector3(0, 0, 0);
	    PrefabMgr.Instance().GetPrefab("VipPrivilege").transform.localPosition = new Vector3(0, 0, 0);
        PrefabMgr.Instance().GetPrefab("PropInfo").transform.localPosition = new Vector3(0, 0, 0);
        PrefabMgr.Instance().GetPrefab("EquipmentInfo").transform.localPosition = new Vector3(0, 0, 0);
    }

    public void BossDeadError(int ErrNwes)
    {
        // Codes 201212 and 201274 reset the box state and run the full teardown. Code 201505 only
        // closes the loading window. Any other code is ignored.
        switch (ErrNwes)
        {
            case 201212:
                setBoxInfo();
                CloseBossFight();
                break;
            case 201274:
                setBoxInfo();
                CloseBossFight();
                break;

            case 201505:
                WndMgr.Instance().CloseWnd(WndID.WND_ID_BATTLE_LOAD);
                break;
        }
    }

    void CloseBossFight()
    {
        // Closes the loading and fight windows and clears the showing flag before the battle list
        // is emptied and the server is told. The boss server connection closes last, after the
        // training boss panel is refreshed.
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BATTLE_LOAD);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BOSS_FIGHTING);
        WndMgr.Instance().SetShowing(false);
        Manager<CombatBossMgr>.GetIns().getbattleList().Clear();
        //发送协议 告知服务端
        SessionMgr.Instance().SendBossBattle();
        TrainingWnd trainingWnd1 = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
        trainingWnd1.GetWndGameObject().GetComponent<TrainingEvent>().trainingshowBossPanle();
        Utility.GetRoot().GetComponent<ClientServer>().CloseBossServer();
    }

    #region 打Boss功能
    public void GetBossRush()
    {
        GDebug.Log5("GetBossRush,,单次奖励......");
        // The coroutine starts the one-minute revive timer and then waits for the window manager
        // to stop showing before ending the fight view.
        StartCoroutine(ListenerFightCallBack());
    }

    public void setBoxInfo()
    {
        // Resets the stored health to full and closes both box flags, so a later fight starts with
        // fresh box visuals. It then stores a timestamp 30 minutes ahead under fightBossDaoJiShi.
        PlayerPrefs.SetFloat("bossBloodPercent", 1);
        PlayerPrefs.SetInt("YinBoxOpen", 0);
        PlayerPrefs.SetInt("MunBoxOpen", 0);
        wnd.HideObj();
        double bossDaojishiNum = GameTools.GetTimeStamp(DateTime.Now.AddMinutes(30));
        PlayerPrefs.SetString("fightBossDaoJiShi", bossDaojishiNum.ToString());
    }

	public void getBossTimeOverInfo()
	{
		// The boss is marked dead even when no teardown follows. A player still in battle (flag
		// false) finishes later through BossFightRewardEvent.OnCloseClick, which reads IsBossDie.
		Manager<CombatBossMgr>.GetIns().IsBossDie = true;
        if (wnd.IsInBossFihtGUI == true)
        {
            Debug.LogWarning("!!!!!!!!!!!");
			GameTools.ShowTips(201274);
            WndMgr.Instance().CloseWnd(WndID.WND_ID_BOSS_FIGHTING);
            Manager<CombatBossMgr>.GetIns().getbattleList().Clear();
            SessionMgr.Instance().SendBossBattle();
            TrainingWnd trainingWnd1 = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
            trainingWnd1.GetWndGameObject().GetComponent<TrainingEvent>().trainingshowBossPanle();
            
            Utility.GetRoot().GetComponent<ClientServer>().CloseBossServer();
        }


        
        
	}
    public void getBattleBossTenInfo()
	{
        // Only acts when the player is on the fight GUI. It opens the top-ten window before
        // CloseBossFight, and CloseBossFight does not close that window.
        if (wnd.IsInBossFihtGUI == true)
        {
            Debug.LogWarning("!!!!!!!!!!!");
            WndMgr.Instance().ShowWnd(WndID.WND_ID_BossFightRewardTen);
            CloseBossFight();
        }

		
	}
    public void getBeatBossBrodcast()
    {
        // Each broadcast refreshes the health bar first, then the attack record, the ranking and
        // the attack animation.
        DrawBossBlood();
        PlayBossFightRecord();
        GetHuntBossTenPlayer();
        PlayHuntBossAnimation();

    }

    public void DrawBossBlood()
    {
        int totalBossBlood = Manager<CombatBossMgr>.GetIns().totalBossBlood;
        int curBossBlood = Manager<CombatBossMgr>.GetIns().bossBlood;
        // This is the fraction of health remaining: total 1000 with 400 left gives
        // 0.4. A total of 0 makes the division undefined.
        bossBloodPercent = (float)curBossBlood / (float)totalBossBlood;


        GDebug.Log5("bossBloodPercent:" + bossBloodPercent);
        // The fraction is written to PlayerPrefs and read back, so the slider uses the stored
        // value that setBoxInfo later resets to 1.
        PlayerPrefs.SetFloat("bossBloodPercent", bossBloodPercent);
        bossBloodPercent = PlayerPrefs.GetFloat("bossBloodPercent");
        wnd.HuntBossBlood.sliderValue = bossBloodPercent;
        // The two thresholds are checked on their own: at 0.25 both boxes open, at 0.5 only the
        // first does. The open flags stay stored until setBoxInfo clears them.
        if (bossBloodPercent <= 0.6)
        {
            PlayerPrefs.SetInt("MunBoxOpen", 1);
                NGUITools.SetActive(wnd.MunBoxOpen.gameObject, true);
                NGUITools.SetActive(wnd.MunBox.gameObject, false);
            
        }
        if (bossBloodPercent <= 0.3)
        {
            PlayerPrefs.SetInt("YinBoxOpen", 1);
                NGUITools.SetActive(wnd.YinBoxOpen.gameObject, true);
                NGUITools.SetActive(wnd.YinBox.gameObject, false);
            
        }
    }

    public void ReduceBossBlood()
    {
        // Lowers only the slider by 0.01; the stored fraction is left unchanged.
        wnd.HuntBossBlood.sliderValue -= 0.01f;
    }
    /// <summary>
    /// 打怪战斗记录
    /// </summary>
    public void PlayBossFightRecord()
    {
        FightBossPlayerList = Manager<CombatBossMgr>.GetIns().GetFightingBossStatuslist();
        // With 1 or 2 entries, those rows are filled and rows past them keep their old text. With
        // 3 or more, the first three are shown, the head is dropped and a rerun comes 10 s later.
        // Trace with 5 entries: the count goes 5, 4 and 3 with a removal each time, and at 2 the
        // two rows are filled and the chain stops.
        if (FightBossPlayerList != null && FightBossPlayerList.Count != 0)
        {
            if (FightBossPlayerList.Count == 1)
            {
                wnd.FightRZhiHuntBloodNum[0].text = "造成伤害" + FightBossPlayerList[0].beatBlood;
                wnd.FightRZhiHitNum[0].text = "第" + FightBossPlayerList[0].count + "次攻击,";
                wnd.FightRZhiPlayerName[0].text = FightBossPlayerList[0].name;
            }
            else if (FightBossPlayerList.Count == 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    wnd.FightRZhiHuntBloodNum[i].text = "造成伤害" + FightBossPlayerList[i].beatBlood;
                    wnd.FightRZhiHitNum[i].text = "第" + FightBossPlayerList[i].count + "次攻击,";
                    wnd.FightRZhiPlayerName[i].text = FightBossPlayerList[i].name;
                }

            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    wnd.FightRZhiHuntBloodNum[i].text = "造成伤害" + FightBossPlayerList[i].beatBlood;
                    wnd.FightRZhiHitNum[i].text = "第" + FightBossPlayerList[i].count + "次攻击,";
                    wnd.FightRZhiPlayerName[i].text = FightBossPlayerList[i].name;
                }
                FightBossPlayerList.RemoveAt(0);
                // StartCoroutine cannot run on an inactive object, so the reschedule is skipped
                // once the behaviour is gone or inactive.
                if (this != null && this.active)
                {
                    StartCoroutine(DelBossFightRecordList(10));
                }
            }
        }
    }
    /// <summary>
    /// 延迟移除玩家
    /// </summary>
    IEnumerator DelBossFightRecordList(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        PlayBossFightRecord();
    }
    /// <summary>
    /// 打怪排名前十
    /// </summary>
    public void GetHuntBossTenPlayer()
    {
        // Only entry 0 of the reordered list reaches the labels. With an empty list the loop body
        // never runs and the labels keep their previous text.
        top10PlayerDownList = Manager<CombatBossMgr>.GetIns().DownLists(top10PlayerList);

        for (int i = 0; i < top10PlayerDownList.Count; i++)
        {
            top10PlayerDownList = Manager<CombatBossMgr>.GetIns().DownLists(top10PlayerList);
            wnd.top1PlayerName.text = "1  " + top10PlayerDownList[0].name;
            wnd.top1PlayerLv.text = top10PlayerDownList[0].level + "级";
            wnd.top1PlayerHuntBloodNum.text = "总伤害  " + top10PlayerDownList[0].totalHp;
        }

        // Reschedules itself every 5 s while the behaviour is active.
        if (this != null && this.active)
        {
            StartCoroutine(GetHuntBossTenPlayer2(5));
        }
    }
    IEnumerator GetHuntBossTenPlayer2(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GetHuntBossTenPlayer();
    }

    int idx;
    /// <summary>
    /// 打怪动画
    /// </summary>
    public void PlayHuntBossAnimation()
    {
        FightBossPlayerList = Manager<CombatBossMgr>.GetIns().GetFightingBossStatuslist();
        // With no entries or one entry, nothing is animated. Otherwise each of two passes picks a
        // random entry. It shows that attacker's follower sprite and a quality frame taken from
        // CEDuality in the mix data. It tweens the follower to local (-5,160) over 0.5 s, after
        // which Hide runs, and shakes the player background, after which CardDeadAnimation runs.
        if (FightBossPlayerList != null && FightBossPlayerList.Count != 0)
        {
            if (FightBossPlayerList.Count == 1)
            {
                return;
            }
            for (int i = 0; i < 2; i++)
            {
                idx = NGUITools.RandomRange(0, FightBossPlayerList.Count - 1);
                // Overwritten on each pass, so CardDeadAnimation uses the damage of whichever
                // attacker was picked last.
                huntBossHPValue = FightBossPlayerList[idx].beatBlood;
                follId.Add(FightBossPlayerList[idx].followerId);
                GameTools.SetFollSMSprite(wnd.followerSprite[i], FightBossPlayerList[idx].followerId, 1);
                IDictionary followerCE = BaseData.GetInst().GetMixData(FightBossPlayerList[idx].followerId);//获取表里面的质感
                if (followerCE != null)
                {
                    int qualityLevel = int.Parse(followerCE["CEDuality"].ToString());
                    GameTools.SetQualitySprite(wnd.followerFrame[i], qualityLevel, 1);
                }

                iTween.MoveTo(wnd.followerObj[i].gameObject, iTween.Hash("x", -5, "y", 160, "islocal", true, "time", 0.5f, "delay", 0.1f, "oncomplete", "Hide", "oncompletetarget", gameObject, "oncompleteparams", wnd.followerObj[i].gameObject, "easetype", iTween.EaseType.linear));
                iTween.ShakePosition(wnd.PlayerSpriteBk.gameObject, iTween.Hash("y", 0.1f, "time", 0.1f, "delay", 0.5f, "oncomplete", "CardDeadAnimation", "oncompletetarget", gameObject, "oncompleteparams", wnd.PlayerSpriteBk.gameObject));

                // Resets both followers to their start slots and reactivates them, because Hide
                // deactivated them at the end of the previous tween.
                wnd.followerObj[0].transform.localPosition = new Vector3(-240, 55, 0);
                wnd.followerObj[1].transform.localPosition = new Vector3(250, 55, 0);
                wnd.DamageValue.transform.localPosition = new Vector3(0, 240, -10);
                wnd.followerObj[0].gameObject.SetActive(true);
                wnd.followerObj[1].gameObject.SetActive(true);
            }
        }
    }
    void CardDeadAnimation(GameObject obj)
    {
        // The effect spawns only when the prefab is available. The zero-length MoveTo with a 0.6 s
        // delay serves as a timer that calls Des to destroy the effect.
        if (PrefabMgr.Instance().GetPrefab("zhan_duo_jie_su") != null)
        {
            GameObject go = NGUITools.AddChild(wnd.BossFighting_Panel, PrefabMgr.Instance().GetPrefab("zhan_duo_jie_su"));
            go.transform.localPosition = new Vector3(0, 293, -6);
            iTween.MoveTo(go, iTween.Hash("x", go.transform.position.x, "time", 0, "delay", 0.6f, "oncomplete", "Des", "oncompletetarget", gameObject, "oncompleteparams", go));

            // Picks the digit-count helper from the damage: 12345 falls in 10000..99999 and uses
            // DisplayFiveDigits. Values of a million or more, and negative values, match no
            // branch, so no number is drawn. After each branch the number rises to y 330, and Des2
            // then clears it.
            if (huntBossHPValue >= 100000 && huntBossHPValue <= 999999)
            {
                BattleTools.GetIns().DisplaySixDigits(this.gameObject, "BossFighting_DamageValue", huntBossHPValue);
                iTween.MoveTo(wnd.DamageValue, iTween.Hash("y", 330, "islocal", true, "time", 0.3f, "delay", 0.6f, "oncomplete", "Des2", "oncompletetarget", gameObject, "oncompleteparams", wnd.DamageValue));
            }


            else if (huntBossHPValue >= 10000 && huntBossHPValue <= 99999)
            {
                BattleTools.GetIns().DisplayFiveDigits(this.gameObject, "BossFighting_DamageValue", huntBossHPValue);
                iTween.MoveTo(wnd.DamageValue, iTween.Hash("y", 330, "islocal", true, "time", 0.3f, "delay", 0.6f, "oncomplete", "Des2", "oncompletetarget", gameObject, "oncompleteparams", wnd.DamageValue));
            }
            else if (huntBossHPValue >= 1000 && huntBossHPValue <= 9999)
            {
                BattleTools.GetIns().DisplayFourDigits(this.gameObject, "BossFighting_DamageValue", huntBossHPValue);
                iTween.MoveTo(wnd.DamageValue, iTween.Hash("y", 330, "islocal", true, "time", 0.3f, "delay", 0.6f, "oncomplete", "Des2", "oncompletetarget", gameObject, "oncompleteparams", wnd.DamageValue));
            }
            else if (huntBossHPValue >= 100 && huntBossHPValue <= 999)
            {
                BattleTools.GetIns().DisplayThreeDigits(this.gameObject, "BossFighting_DamageValue", huntBossHPValue);
                iTween.MoveTo(wnd.DamageValue, iTween.Hash("y", 330, "islocal", true, "time", 0.3f, "delay", 0.6f, "oncomplete", "Des2", "oncompletetarget", gameObject, "oncompleteparams", wnd.DamageValue));
            }
            else if (huntBossHPValue >= 10 && huntBossHPValue <= 99)
            {
                BattleTools.GetIns().DisplayTwoDigits(this.gameObject, "BossFighting_DamageValue", huntBossHPValue);
                iTween.MoveTo(wnd.DamageValue, iTween.Hash("y", 330, "islocal", true, "time", 0.3f, "delay", 0.6f, "oncomplete", "Des2", "oncompletetarget", gameObject, "oncompleteparams", wnd.DamageValue));
            }
            else if (huntBossHPValue >= 0 && huntBossHPValue <= 9)
            {
                BattleTools.GetIns().DisplayOneDigit(this.gameObject, "BossFighting_DamageValue", huntBossHPValue);
                iTween.MoveTo(wnd.DamageValue, iTween.Hash("y", 330, "islocal", true, "time", 0.3f, "delay", 0.6f, "oncomplete", "Des2", "oncompletetarget", gameObject, "oncompleteparams", wnd.DamageValue));
            }
        }
    }
    IEnumerator PlayHuntBossAnimation2(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Reactivates both follower sprites before replaying the attack animation.
        wnd.followerSprite[0].gameObject.SetActive(true);
        wnd.followerSprite[1].gameObject.SetActive(true);
        PlayHuntBossAnimation();
    }

    void Hide(GameObject obj)
    {
        // Completion target of the follower tween; it deactivates the tweened object.
        if (obj.activeSelf)
        {
            obj.SetActive(false);
        }
    }

    void Des(GameObject obj)
    {
        // Destroys the whole object, used for the spawned effect.
        if (obj != null)
        {
            Object.Destroy(obj);
        }
    }
    void Des2(GameObject obj)
    {
        // Keeps the DamageValue object itself and destroys only its children, the digit sprites
        // drawn for the last hit.
        if (obj != null)
        {
            GameTools.DestroyChildren(obj.transform);
        }
    }

    public void getBossBattleGameServer()
    {
        // A battle-field session event triggers the connection to the boss server;
        // getEnterBossGameInfo then records that the connection finished.
        Utility.GetRoot().GetComponent<ClientServer>().ConnectBossServer();
    }

    public void getEnterBossGameInfo()
    {
        Utility.stepStatus = Utility.Status.ConnectBossFinished;
        GDebug.Log5("Enter BossGame success!!!!");
    }

    public void GetStrongRebirth()
    {
        // Shows the loading window, takes the boss id from PlayerPrefs and sends the rush.
        // Clearing IsInBossFihtGUI makes the time-over and top-ten handlers skip teardown while
        // the player is in battle.
        WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
        bossid = PlayerPrefs.GetInt("bossid");
        SessionMgr.Instance().SendBossRush();
        BattleMgr.GetIns().ToggleID = bossid;
        Debug.LogWarning("set 111");
        wnd.IsInBossFihtGUI = false;

    }
    public void GetREBIRTH()
    {
        // Same sequence as GetStrongRebirth, for the normal rebirth event.
        WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
        bossid = PlayerPrefs.GetInt("bossid");
        SessionMgr.Instance().SendBossRush();
        BattleMgr.GetIns().ToggleID = bossid;
        Debug.LogWarning("set 111");
		wnd.IsInBossFihtGUI = false;

    }
    #endregion

    #region 点击事件
    public void OnBoxClick()
    {
        GameTools.ShowTips("Boss血量降到宝箱位置时会自动将宝箱奖励发放至竞拍中");
    }
    /// <summary>
    /// 退出
    /// </summary>
    void OnQuitBtnClick()
    {
        // Closes the boss server connection before closing the window and clearing the showing
        // flag.
        Utility.GetRoot().GetComponent<ClientServer>().CloseBossServer();
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BOSS_FIGHTING);
        WndMgr.Instance().SetShowing(false);
        
    }
    /// <summary>
    /// 清除玩家排名十倒数
    /// </summary>
    void ClearRankList()
    {
        isTenPlayerUpdate = false;
    }

    void OnGoBattleBtnClick()
    {
        // Same as the rebirth handlers, but also sets CanSkip, and sets ToggleID before
        // SendBossRush rather than after.
        WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
        bossid = PlayerPrefs.GetInt("bossid");
        BattleMgr.GetIns().ToggleID = bossid;
        BattleMgr.GetIns().CanSkip = true;
        SessionMgr.Instance().SendBossRush();
        Debug.LogWarning("set 111");
		wnd.IsInBossFihtGUI = false;
    }

    IEnumerator ListenerFightCallBack()
    {
        // This local shadows the field. The stored timestamp one minute ahead is what
        // GetDataCircle counts down from.
        double reviveTime2 = GameTools.GetTimeStamp(DateTime.Now.AddMinutes(1f));//久虚等于1分钟
        PlayerPrefs.SetString("reviveTime2", reviveTime2.ToString());
        wnd.IsTimeOut = true;
        while (true)
        {
            // Polls every 0.1 s; BossFightingGameOver runs once, when showing turns false, and the
            // coroutine then ends.
            if (!WndMgr.Instance().GetShowing())
            {
                wnd.BossFightingGameOver();
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    void OnReBirthBtnClick()
    {
        // Gold is parsed through its string form. Below 10 the recharge window opens, and four
        // prefabs move to z -1 until Close puts them back. Otherwise a one-minute revive timer is
        // stored and a strong rebirth is requested.
        if (int.Parse(PlayerInfo.GetIns().gold.ToString()) < 10)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGE);
            PrefabMgr.Instance().GetPrefab("Recharge").transform.localPosition = new Vector3(0, 0, -1);
            PrefabMgr.Instance().GetPrefab("VipPrivilege").transform.localPosition = new Vector3(0, 0, -1);
            PrefabMgr.Instance().GetPrefab("PropInfo").transform.localPosition = new Vector3(0, 0, -1);
            PrefabMgr.Instance().GetPrefab("EquipmentInfo").transform.localPosition = new Vector3(0, 0, -1);
        }
        else
        {
            double reviveTime2 = GameTools.GetTimeStamp(DateTime.Now.AddMinutes(1f));//久虚等于1分钟
            PlayerPrefs.SetString("reviveTime2", reviveTime2.ToString());
            BattleMgr.GetIns().CanSkip = true;
            SessionMgr.Instance().SendBossStrongRebirth();
        }
    }

    void OnReviveBtnClick()
    {
        // Same flow as OnReBirthBtnClick, with a threshold of 2 gold and a normal rebirth request.
        if (int.Parse(PlayerInfo.GetIns().gold.ToString()) < 2)
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGE);
            PrefabMgr.Instance().GetPrefab("Recharge").transform.localPosition = new Vector3(0, 0, -1);
            PrefabMgr.Instance().GetPrefab("VipPrivilege").transform.localPosition = new Vector3(0, 0, -1);
            PrefabMgr.Instance().GetPrefab("PropInfo").transform.localPosition = new Vector3(0, 0, -1);
            PrefabMgr.Instance().GetPrefab("EquipmentInfo").transform.localPosition = new Vector3(0, 0, -1);
        }
        else
        {
            double reviveTime2 = GameTools.GetTimeStamp(DateTime.Now.AddMinutes(1f));//久虚等于1分钟
            PlayerPrefs.SetString("reviveTime2", reviveTime2.ToString());
            BattleMgr.GetIns().CanSkip = true;
            SessionMgr.Instance().SendBossRebirth();
        }
    }

    /// <summary>
    /// rank
    /// </summary>
    public void OnTopBtnClick()
    {
        // This local wnd shadows the field. ShowWnd can return null, and then nothing more is
        // done.
        BossHuntRankingWnd wnd = (BossHuntRankingWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_BossHuntRanking);
        if (wnd == null)
        {
            return;
        }
        wnd.ShowBossHuntRankPanel();
    }

    /// <summary>
    /// 隐藏角色光效
    /// </summary>
    /// <param name="trf"></param>
    public void HidePlayerEffect(Transform trf)
    {
        StartCoroutine(HidePlayerEffectAsy(trf));
    }
	
	/// <summary>
	/// Waits 0.2 s, then deactivates the object named "Root" under the first child. The transform
	/// must have at least one child, or GetChild(0) throws.
	/// </summary>
	IEnumerator HidePlayerEffectAsy(Transform trf)
    {
        yield return new WaitForSeconds(0.2f);
        if (trf != null)
        {
            Transform petsrf = trf.GetChild(0);
            if (petsrf != null)
            {
                petsrf = petsrf.Find("Root");
                if (petsrf != null)
                {
                    NGUITools.SetActive(petsrf.gameObject, false);
                }
            }
        }
    }
    #endregion
}
