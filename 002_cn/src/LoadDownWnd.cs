/*
 * Window with empty event setup and progress method; Show and Close just call BaseWnd.
 */
using UnityEngine;

public class LoadDownWnd : BaseWnd {

    public LoadDownWnd()
        : base()
    {

    }

    public override void InitEvent()
    {
    }

    public override void Show()
    {
        base.Show();

    }

    public void loadZongProgress()
    {
    }
    public override void Close()
    {
        base.Close();
    }
}
