/*
 * Defines a window type whose InitEvent registers no controls or handlers.
 */
using System.Xml.Serialization;

public class DownLoadWnd : BaseWnd
{
    public override void InitEvent()
    {
    }
}
