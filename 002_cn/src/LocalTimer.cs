/*
 * Counts down and refills the player's force on the client between server updates. Three Messenger
 * events start or restart the cycle. StartForceRecoveTimer then schedules two repeating Unity
 * invokes on this component: ResetCutDown ticks PlayerInfo.deltaRecoverTime down once a second,
 * and ResetForce adds one point. Both stop once curforce reaches maxforce. The isRecovering flag
 * keeps the invokes from being scheduled twice.
 */
using UnityEngine;
using System;

public class LocalTimer : MonoBehaviour {
    #region data_Field

    /// <summary>
    /// 是否正在走回复体力的计时器
    /// </summary>
    private bool isRecovering = false;

    #endregion
    #region private_Method
    void Start()
    {
        Messenger.AddListener((int)EventID.OnJoinGameSucceedEvent, GetPlayerInfoDelegate);
        Messenger.AddListener((int)EventID.SESSION_UPDATE_USER_INFO, UpdatePlayerInfoDelegate);
        Messenger.AddListener((int)EventID.CLIENT_Power, UpdatePower);
    }
    /// <summary>
    /// Runs when joining a game succeeds. Unlike the other two handlers it neither cancels running
    /// timers nor replaces a zero deltaRecoverTime, so a zero value makes ResetForce's first call
    /// come at once.
    /// </summary>
    void GetPlayerInfoDelegate()
    {
        if (PlayerInfo.GetIns().curforce < PlayerInfo.GetIns().maxforce && !this.isRecovering)
        {
                this.StartForceRecoveTimer();
        }
    }

    void UpdatePlayerInfoDelegate()
    {
        // When the server flags a restart, the running invokes are cancelled so the next block can
        // schedule them again with the fresh deltaRecoverTime; otherwise isRecovering would stay
        // true and the new value would be ignored.
        if (PlayerInfo.GetIns().isRestartRecover)
        {
            if (isRecovering)
            {
                base.CancelInvoke("ResetCutDown");
                base.CancelInvoke("ResetForce");
                this.isRecovering = false;
            }
        }

        if (PlayerInfo.GetIns().curforce < PlayerInfo.GetIns().maxforce && !this.isRecovering)
        {
            // A zero remaining time falls back to five minutes, so ResetForce is not scheduled to
            // fire immediately.
            if (PlayerInfo.GetIns().deltaRecoverTime.TotalSeconds == 0)
            {
                PlayerInfo.GetIns().deltaRecoverTime = new TimeSpan(0, 5, 0);
            }
            this.StartForceRecoveTimer();
        }
    }

    /// <summary>
    /// This handler also receives the CLIENT_Power broadcast that ResetForce sends; at that point
    /// isRestartRecover is false and isRecovering is still true, so it changes nothing.
    /// </summary>
    void UpdatePower()
    {
        if (PlayerInfo.GetIns().isRestartRecover)
        {
            if (isRecovering)
            {
                base.CancelInvoke("ResetCutDown");
                base.CancelInvoke("ResetForce");
                this.isRecovering = false;
            }
        }

        if (PlayerInfo.GetIns().curforce < PlayerInfo.GetIns().maxforce && !this.isRecovering)
        {
            if (PlayerInfo.GetIns().deltaRecoverTime.TotalSeconds == 0)
            {
                PlayerInfo.GetIns().deltaRecoverTime = new TimeSpan(0, 5, 0);
            }
            this.StartForceRecoveTimer();
        }
    }

    /// <summary>
    /// Example: with a deltaRecoverTime of 90 seconds, ResetForce first runs after 90 seconds and
    /// then every 300; ResetCutDown starts at once and ticks every second.
    /// </summary>
    public void StartForceRecoveTimer()
    {
        if (PlayerInfo.GetIns().curforce >= PlayerInfo.GetIns().maxforce)
            return;

        this.isRecovering = true;
        base.InvokeRepeating("ResetCutDown", 0.0f, 1.0f);
        base.InvokeRepeating("ResetForce", (float)PlayerInfo.GetIns().deltaRecoverTime.TotalSeconds, 5 * 60);
    }

    void ResetForce()
    {
        // isRestartRecover is cleared before the broadcast so that UpdatePower, reached through
        // it, does not cancel the timers that are still running.
        PlayerInfo.GetIns().curforce++;
        PlayerInfo.GetIns().isRestartRecover = false;
        Messenger.Broadcast((int)EventID.CLIENT_Power);

        if (PlayerInfo.GetIns().curforce >= PlayerInfo.GetIns().maxforce)
        {
            base.CancelInvoke("ResetForce");
            base.CancelInvoke("ResetCutDown");

            this.isRecovering = false;
        }
    }

    void ResetCutDown()
    {
        // When force is already full, the countdown is zeroed and both invokes stop, which is the
        // same end state ResetForce reaches.
        int cutForce = PlayerInfo.GetIns().maxforce - PlayerInfo.GetIns().curforce;
        if (cutForce <= 0)
        {
            PlayerInfo.GetIns().deltaRecoverTime = new TimeSpan(0, 0, 0);

            base.CancelInvoke("ResetForce");
            base.CancelInvoke("ResetCutDown");
            this.isRecovering = false;
            return ;
        }
        TimeSpan deltaTime = PlayerInfo.GetIns().deltaRecoverTime;
        // At zero the countdown wraps back to five minutes to match ResetForce's 300-second
        // repeat; e.g. 00:00:01 becomes 00:00:00, and the next tick sets 00:05:00.
        if ((int)deltaTime.TotalSeconds <= 0)
        {
            PlayerInfo.GetIns().deltaRecoverTime = new TimeSpan(0, 5, 0);
        }
        else
        {
            PlayerInfo.GetIns().deltaRecoverTime = deltaTime.Subtract(new TimeSpan(0, 0, 1));
        }
       
    }


    private void SendGetPowerInfo()
    {
        SessionMgr.Instance().SendGetPowerInfoRQ();
    }

    #endregion

    #region public_Method

    /// <summary>
    /// 取消计时器
    /// </summary>
    public void CancelTimer()
    {
    }

    public void RestartTimer()
    {
        // Asks SessionMgr for power info after a one-second delay, using Unity's Invoke by method
        // name.
        base.Invoke("SendGetPowerInfo", 1.0f);
    }
    #endregion
} 
