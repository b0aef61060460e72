/*
 * Base for small pop-ups that grow a panel in from zero scale on show, shrink it on close, and
 * fade an optional mask. Show(panel, mask, args) stores both objects for delayClose, so subclasses
 * must open through it. With a null panel it logs and returns before base.Show, and delayClose
 * likewise skips closing while _panel is null.
 */
using UnityEngine;
using System.Collections;

public class SmallPopWndBase : BaseWnd
{
    private GameObject _panel = null;
    private GameObject _mask = null;

    public override void Show()
    {
        base.Show();
    }

    public void Show(GameObject panel, GameObject mask, params object[] args)
    {
        _panel = panel;
        _mask = mask;

        if (_panel == null)
        {
            Debug.Log("_helpPanel is null");
            return;
        }

        wndShowAnimation(_panel, _mask, args);
        base.Show();
    }

    public void Show(GameObject panel, params object[] args)
    {
        Show(panel, null, args);
    }

    public override void delayClose()
    {
        if (_panel == null)
        {
            Debug.Log("_panel is null");
            return;
        }

        wndCloseAnimation(_panel, _mask);
        base.delayClose();
    }

    public override void Close()
    {
        delayClose();
    }

    /// <summary>
    /// The panel grows over 0.5 s with easeOutCubic unless args override those keys, while the mask
    /// fades to opaque black over 0.5 s.
    /// </summary>
    private void wndShowAnimation(GameObject panel, GameObject mask, params object[] args)
    {
        Hashtable table = iTween.Hash("scale", new Vector3(0f, 0f, 0f),
                                      "time", 0.5f,
                                      "easetype", "easeOutCubic");

        // args are read as key/value pairs that override or extend the iTween hash. An odd
        // trailing item is ignored, and a repeated key replaces the earlier value.
        for (int i = 0; i < args.Length - 1; i += 2)
        {
            table[args[i]] = args[i + 1];
        }

        iTween.ScaleFrom(panel, table);

        if (mask != null)
        {
            TweenColor tc = TweenColor.Begin(mask, 0.5f, new Color(0, 0, 0, 1));
        }
    }

    /// <summary>
    /// Closing is quicker than opening: a 0.25 s shrink and a 0.2 s fade to transparent black, both
    /// started before base.delayClose.
    /// </summary>
    private void wndCloseAnimation(GameObject panel, GameObject mask)
    {
        if (panel != null)
        {
            iTween.ScaleTo(panel, iTween.Hash("scale", new Vector3(0f, 0f, 0f),
                                              "time", 0.25f,
                                              "easetype", "easeInCubic"));
        }

        if (mask != null)
        {
            TweenColor tc1 = TweenColor.Begin(mask, 0.2f, new Color(0, 0, 0, 0));
        }
    }
}
