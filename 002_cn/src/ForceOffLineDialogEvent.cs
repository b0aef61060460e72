/*
 * Handles the forced-offline dialog: a 0.5 s intro during which the showing flag is set, a close
 * button that exits the SDK when Main.isEixtPlat is set and then quits the application, and a
 * relogin button that returns to the login dialog.
 */
using UnityEngine;

public class ForceOffLineDialogEvent : BaseEvent
{
    private ForceOffLineDialogWnd wnd;

    void Start()
    {
        wnd = (ForceOffLineDialogWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_ForceOffLineDialog);
    }

    public override void Show()
    {
        base.Show();
        WndMgr.Instance().SetShowing(true);
        // ScaleEnd clears the showing flag and calls ShowCompleted after 0.5 s.
        Invoke("ScaleEnd", 0.5f);
    }

    private void ScaleEnd()
    {
        WndMgr.Instance().SetShowing(false);
        wnd.ShowCompleted();
    }

    public void OnCloseBtnClick()
    {
         if (Main.isEixtPlat)
        {
            OutMgr.ExitSDK();
        }
         
        // Runs whether or not the SDK exit ran.
        Application.Quit();
    }

    public void OnReLoginBtnClick()
    {
        // 主界面关掉quad， 不能点击
        GameTools.GetMain().GetComponent<Main>().SetQuitCameraActive(false);
        GameTools.GetMain().GetComponent<Main>().BackLoginDialogBack();
    }
}
