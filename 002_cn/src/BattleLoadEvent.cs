/*
 * Loading screen script. Show adds the 1.wait prefab as a child animation, which is removed when
 * AddListDisap fires. The battle-load window is closed through WndMgr 30 s after Show in any case.
 */
using UnityEngine;


public class BattleLoadEvent : BaseEvent {

    Loader loader;
    private bool isLoading = false;

    private BattleLoadWnd wnd;
    GameObject bodyAnimation;
    

    public override void Show()
    {

        base.Show();
        WndMgr.Instance().SetShowing(true);

        wnd = (BattleLoadWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BATTLE_LOAD);
        loader = GameTools.GetMain().GetComponent<Loader>();
        Messenger.AddListener(EventID.AddListDisap, Destory1Wait);
        
        GameObject bodyprefab = PrefabMgr.Instance().GetPrefab("1.wait");
        bodyAnimation = NGUITools.AddChild(gameObject, bodyprefab);
        bodyprefab = null;

        // Close removes the AddListDisap listener added above.
        Invoke("CloseMe", 30f);
    }

    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener(EventID.AddListDisap, Destory1Wait);
    }
    void Destory1Wait()
    {
        NGUITools.Destroy(bodyAnimation);
    }
    void CloseMe()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_BATTLE_LOAD);
    }

}
