/*
 * Base window for pop-ups. Initialize attaches a DialogPanelCloseEvent to the window object and
 * points it back at this window. LoadDialogPanel takes the title label and close button from a
 * dialog panel and wires the close click to that component. A title or close-button visibility set
 * before loading is stored and applied when the panel loads. Show with a panel and optional mask
 * plays the bottom-in animation. Close routes to delayClose, which plays the bottom-out animation
 * on the same objects.
 */
using UnityEngine;

public class PopWndBase : BaseWnd
{
    private GameObject _panel;
    private GameObject _mask;

    private UILabel _lblTitleText;
    private GameObject _btnClose;

    /// <summary>
    /// Kept so that a title set before LoadDialogPanel is still applied when the label arrives.
    /// </summary>
    private string _titleText = string.Empty;

    private DialogPanelCloseEvent dpce;

    private bool _showCloseBtn = true;

    public override void Initialize(string wndName, string pathName)
    {
        base.Initialize(wndName, pathName);

        addDialogPanelCloseEvent();
    }

    private void addDialogPanelCloseEvent()
    {
        // Must run before LoadDialogPanel, because addCloseEvent uses dpce.gameObject.
        dpce = wndObject.AddComponent<DialogPanelCloseEvent>();
        dpce.PopWndBase = this;
    } 

    public void LoadDialogPanel(DialogPanel_ExecuteInEditMode dp_eie)
    {
        if (dp_eie != null)
        {
            this._lblTitleText = dp_eie.lblTitleText;
            this._btnClose = dp_eie.btnClose;

            if (this._btnClose != null)
            {
                // Prefixes the window name. For example, window Help with button Btn_Close gives
                // Help_Btn_Close.
                this._btnClose.name = string.Format("{0}_{1}", wndObject.name, _btnClose.name);

                setShowCloseBtn(_showCloseBtn);

                addCloseEvent();
            }

            if (!string.IsNullOrEmpty(_titleText))
            {
                setTitleText(_titleText);
            }
        }
    }

    private void addCloseEvent()
    {
        if (_btnClose != null)
        {
            GameTools.EventClick(_btnClose, dpce.gameObject, "onPopWndBaseCloseBtnClick");
        }
    }

    public override void Show()
    {
        base.Show();
    }

    public void Show(GameObject panel, GameObject mask, params object[] args)
    {
        this._panel = panel;
        this._mask = mask;

        // The window is shown even when panel is null; only the animation is skipped.
        base.Show();

        if (_panel == null)
        {
            Debug.Log("_helpPanel is null");
            return;
        }

        wndShowAnimation(_panel, _mask, args);
    }

    public void Show(GameObject panel, params object[] args)
    {
        Show(panel, null, args);
    }

    public override void delayClose()
    {
        base.delayClose();

        if (_panel == null)
        {
            Debug.Log("_panel is null");
            return;
        }

        // Reuses the panel and mask recorded by the last animated Show.
        wndCloseAnimation(_panel, _mask);
    }

    public override void Close()
    {
        delayClose();
    }

    private void wndShowAnimation(GameObject panel, GameObject mask, params object[] args)
    {
        PopWndHelper.WndShowAnimation_BottomIn(panel, mask, args);
    }

    private void wndCloseAnimation(GameObject panel, GameObject mask)
    {
        PopWndHelper.WndCloseAnimation_BottomOut(panel, mask);
    }

    private void onCloseBtnClick()
    {
        WndMgr.Instance().CloseWnd(wndType);
    }

    protected void setTitleText(string title)
    {
        _titleText = title;

        if (this._lblTitleText != null)
        {
            this._lblTitleText.text = title;

            // Reactivates the label, which clearLblTitleText may have hidden.
            this._lblTitleText.gameObject.SetActive(true);
        }
    }

    private void clearLblTitleText()
    {
        if (this._lblTitleText != null)
        {
            // Hides the label but keeps _titleText, so a later LoadDialogPanel shows the title
            // again.
            this._lblTitleText.gameObject.SetActive(false);
        }
    }

    public void setShowCloseBtn(bool isShow)
    {
        _showCloseBtn = isShow;
        if (this._btnClose != null)
        {
            _btnClose.SetActive(_showCloseBtn);
        }
    }
}
