/// <summary>
/// Closes the town dialog on its close button.
/// </summary>
public class LunJiangLookDialogEvent : BaseEvent
{

    LunJiangLookDialogWnd lunJianWnd;

    // Use this for initialization
    void Start()
    {
        lunJianWnd = (LunJiangLookDialogWnd)WndMgr.Instance().GetWnd(WindowID.WindowID_TownLunjiangLook);
    }

    public override void Close()
    {
        base.Close();
    }

    void OnCloseClick()
    {
        WndMgr.Instance().CloseWnd(WindowID.WindowID_TownLunjiangLook);
    }
}
