using UnityEngine;

/// <summary>
/// 全区界面. Its prefab carries everything it shows; FontDialogEvent adds no handler.
/// </summary>
public class FontDialogWnd : BaseWnd
{
    public FontDialogWnd() { }
}
