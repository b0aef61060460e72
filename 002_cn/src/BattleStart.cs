/*
 * Starts the battle once the ShowIconList event arrives. Each step schedules the next: a timed
 * Invoke, then a Loader coroutine for the battle background, another for effect prefabs, and
 * finally BattleLoadEnd. BattleLoadEnd fades, closes the battle-load window and starts the battle.
 * In debug builds the asset loading is skipped.
 */
using UnityEngine;

public class BattleStart : MonoBehaviour
{
    private Loader loader;

    private bool isBeginnerGui = true;
    public bool IsBeginnerGUi
    {
        get
        {
            return isBeginnerGui;
        }
        set
        {
            isBeginnerGui = value;
        }
    }

    public void AddBattleStartListener()
    {
        Messenger.AddListener(EventID.ShowIconList, OnGoToBattle);
    }

    public void BattleCloseListener()
    {
        Messenger.RemoveListener(EventID.ShowIconList, OnGoToBattle);
    }

    private void OnGoToBattle()
    {
        // On a first login, the first event with the beginner flag still set is swallowed. The
        // flag is cleared on every path, so later events go on.
        if (PlayerInfo.GetIns().isFirstLogin == 0 && isBeginnerGui)
        {
            isBeginnerGui = false;
            return;
        }
        isBeginnerGui = false;
        if (!Main.isBattleGo)
        {
            return;
        }
        // Main.isBattleGo is cleared here, so one request starts at most one load sequence.
        Main.isBattleGo = false;
        if (Utility.IsDebug)
        {
            Invoke("BattleLoadEnd", 0.2f);
            return;
        }
        Invoke("LoadBattleAtlas_CallBack", 0.2f);
    }

    public void LoadBattleAtlas_CallBack()
    {
        loader = GameTools.GetMain().GetComponent<Loader>();
        if (loader == null)
        {
            GDebug.Log5("LoadBattleAtlas_CallBack  Battle load failure!!!!!!!!!!!!!!!!!!!!!!!");
            return;
        }
        // The string names LoadBattleBG_CallBack in this class, which carries the chain on to the
        // effect prefabs.
        StartCoroutine(loader.LoadBattleBG(base.gameObject, "LoadBattleBG_CallBack"));
    }

    private void LoadBattleBG_CallBack()
    {
        StartCoroutine(loader.LoadFXPrefab(base.gameObject, "LoadFXPrefab_CallBack"));
    }

    private void LoadFXPrefab_CallBack()
    {
        // The fade-out runs now, and BattleLoadEnd follows 0.5 s later to fade back in.
        Invoke("BattleLoadEnd", 0.5f);
        Utility.GetRoot().SendMessage("fadeOut");
    }

    public void BattleLoadEnd()
    {
        Utility.GetRoot().SendMessage("fadeIn");
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BATTLE_LOAD);
        BattleMgr.GetIns().StartBattle();
    }
}
