/*
 * Window with no behavior of its own; InitEvent registers no handlers.
 */
using UnityEngine;

public class AnnouncementWnd : BaseWnd {

    public AnnouncementWnd(){}

    public override void InitEvent() {
    }
}
