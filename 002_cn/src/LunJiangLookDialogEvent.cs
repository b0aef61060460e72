/// <summary>
/// Caches its window from WndMgr in Start and closes that window when OnCloseClick runs; Close only
/// calls the base class.
/// </summary>
public class LunJiangLookDialogEvent : BaseEvent
{

    LunJiangLookDialogWnd lunJianWnd;

    // Use this for initialization
    void Start()
    {
        lunJianWnd = (LunJiangLookDialogWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_LunJiangLookDialogWnd);
    }

    public override void Close()
    {
        base.Close();
    }

    void OnCloseClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_LunJiangLookDialogWnd);
    }
}
