/*
 * Drives a general message dialog with a title, up to three content lines, an optional gold icon,
 * and OK, close, exit, VIP and several shortcut buttons. InitEvent binds click handlers by method
 * name and caches widget references, replacing any values already assigned to the public fields.
 * Callers store a receiver object and method name for the OK, close and exit buttons, and these
 * pairs are only kept and exposed through properties here. Layout helpers move the gold icon and
 * left-anchor the labels. Close needs Show to have run first, so that the panel and mask it
 * animates are cached.
 */
using UnityEngine;

public class DialogWnd : BaseWnd
{
    public UILabel lblTitle;
    public UILabel lblContent;
    public UILabel lblContent_2;
    public UILabel lblClearGameTimes;
    public GameObject objGold;
    public GameObject Gold;
    private GameObject dialog_panel;
    private GameObject dialog_mask;
    public GameObject exit_Btn;
    public GameObject close_Btn;
    //确定按钮回调
    private GameObject target_ok;
    private string callBack_ok;
    //右上关闭按钮回调
    private GameObject target_close;
    private string callBack_close;
    //左下退出按钮回调
    private GameObject target_exit;
    private string callBack_exit;
    /// <summary>
    /// Only stored and returned through the Price property; nothing in this class reads it.
    /// </summary>
    private int price;
    //跳转Vip等级
    public UIImageButton vipBtn;
    public UIImageButton okBtn;
    public UIImageButton ningLianBtn;
    public UIImageButton formationBtn;
    public UIImageButton marketBtn;
    public UIImageButton saleBtn;
    public UIImageButton skillBtn;

    public UILabel okBtnNameLabel;
    public UILabel UseEnergyLabel;
    UILabel exitlabel;

    /// <summary>
    /// Each string passed to EventClick must match a handler method name exactly.
    /// </summary>
    public override void InitEvent()
    {
        GameTools.EventClick("Dialog_Btn_Close", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("Dialog_Btn_Exit", wndObject, "OnExitBtnClick");
        //OK按钮事件
        GameTools.EventClick("Dialog_Btn_Ok", wndObject, "OnOkBtnClick");
        GameTools.EventClick("Dialog_Btn_VIP", wndObject, "OnVIPBtnClick");
        GameTools.EventClick("Dialog_Btn_NingLian", wndObject, "OnClickNingLianBtn");
        GameTools.EventClick("Dialog_Btn_Market", wndObject, "OnClickMarketBtn");
        GameTools.EventClick("Dialog_Btn_Sale", wndObject, "OnClickSaleBtn");
        GameTools.EventClick("Dialog_Btn_Skill", wndObject, "OnSkillBtnClick");
        GameTools.EventClick("Dialog_Btn_Formation", wndObject, "OnClickFormationBtn");

        lblTitle = GameTools.GetComponent<UILabel>("Dialog_Lbl_Title", wndObject);
        lblContent = GameTools.GetComponent<UILabel>("Dialog_Lbl_Content", wndObject);
        lblContent_2 = GameTools.GetComponent<UILabel>("lbl_ConsumeGoldNum", wndObject);
        lblClearGameTimes = GameTools.GetComponent<UILabel>("lbl_ClearGameTimes", wndObject);
        objGold = GameTools.GetGameObject("Dialog_Obj_Gold", wndObject);
        Gold = GameTools.GetGameObject("GoldIcon", wndObject);
        //VIP等级跳转按钮
        vipBtn = GameTools.GetComponent <UIImageButton>("Dialog_Btn_VIP", wndObject);
        
        ningLianBtn = GameTools.GetComponent <UIImageButton>("Dialog_Btn_NingLian", wndObject);
        formationBtn = GameTools.GetComponent <UIImageButton>("Dialog_Btn_Formation", wndObject);
        marketBtn = GameTools.GetComponent <UIImageButton>("Dialog_Btn_Market", wndObject);
        saleBtn = GameTools.GetComponent<UIImageButton>("Dialog_Btn_Sale", wndObject);
        skillBtn = GameTools.GetComponent<UIImageButton>("Dialog_Btn_Skill", wndObject);
        okBtn = GameTools.GetComponent<UIImageButton>("Dialog_Btn_Ok", wndObject);
        exit_Btn = GameTools.GetGameObject("Dialog_Btn_Exit", wndObject);
        close_Btn = GameTools.GetGameObject("Dialog_Btn_Close", wndObject);
		UseEnergyLabel = GameTools.GetComponent<UILabel>("Dialog_BtnNameLabel", wndObject);
        okBtnNameLabel = GameTools.GetComponent<UILabel>("BtnNameLabel", wndObject);
        exitlabel = GameTools.GetComponent<UILabel>("Dialog_Exit_Label", wndObject);
    }

    public override void Show()
    {
        base.Show();
        // Close animates these two objects, so Show must run before Close.
        dialog_panel = GameTools.GetGameObject("dialog_panel", wndObject);
        dialog_mask = GameTools.GetGameObject("dialog_mask", wndObject);
    }

    public override void Close()
    {
        base.delayClose();
        // Shrinks the panel to 0.001 scale over 0.25 s with a cubic ease-in while the mask fades
        // to transparent black over 0.2 s, alongside the base delayed close.
        iTween.ScaleTo(dialog_panel, iTween.Hash("scale", new Vector3(0.001f, 0.001f, 0.001f), "time", 0.25f, "easetype", "easeInCubic"));
        TweenColor.Begin(dialog_mask, 0.2f, new Color(0, 0, 0, 0));
    }

    //确认按钮
    public void SetOKBtnClickDelegate(GameObject _target, string funcName)
    {
        target_ok = _target;
        callBack_ok = funcName;
    }
    public void SetGoldScale(Vector3 v3Scale)
    {
        // Only this helper checks Gold for null; the gold layout helpers below assign its position
        // directly.
        if (Gold != null)
        {
            Gold.transform.localScale = v3Scale;
        }
    }
    //右上角关闭按钮
    public void SetCloseBtnClickDelegate(GameObject _target, string funcName)
    {
        target_close = _target;
        callBack_close = funcName;
    }
    //左下角退出按钮
    public void SetExitBtnClickDelegate(GameObject _target, string funcName)
    {
        target_exit = _target;
        callBack_exit = funcName;
    }
    //VipBtn
    public void SetVIPBtnClickDelegate(GameObject _target, string funcName)
    {
        // Writes the same fields as SetOKBtnClickDelegate, so whichever of the two is called last
        // decides what the OK slot holds.
        target_ok = _target;
        callBack_ok = funcName;
    }

    public GameObject Target_Ok
    {
        get { return target_ok; }
        set { target_ok = value; }
    }

    public string CallBack_Ok
    {
        get { return callBack_ok; }
        set { callBack_ok = value; }
    }

    public GameObject Target_Close
    {
        get { return target_close; }
        set { target_close = value; }
    }

    public string CallBack_Close
    {
        get { return callBack_close; }
        set { callBack_close = value; }
    }

    public GameObject Target_Exit
    {
        get { return target_exit; }
        set { target_exit = value; }
    }

    public string CallBack_Exit
    {
        get { return callBack_exit; }
        set { callBack_exit = value; }
    }

    public int Price
    {
        get { return price; }
        set { price = value; }
    }

    /// <summary>
    /// Like every text setter here, this writes to a label cached by InitEvent, so InitEvent must
    /// have run first.
    /// </summary>
    public void SetTitle(string str)
    {
        lblTitle.text = str;
    }

    public void SetTxt(string str)
    {
        lblContent.text = str;
    }

    public void SetTxt_2(string str_1, string str_2)
    {
        lblContent.text = str_1;
        lblContent_2.text = str_2;
    }

    public void SetTxt_3(string str_1, string str_2, string str_3)
    {
        lblContent.text = str_1;
        lblContent_2.text = str_2;
        lblClearGameTimes.text = str_3;
    }


    public void SetGoldSprite(Vector3 txtPos, Vector3 goldPos)
    {
        // objGold is already a GameObject, so .gameObject returns the same object.
        objGold.gameObject.SetActive(true);
        objGold.transform.localPosition = goldPos;
        
        // A left pivot makes txtPos the left edge of the text, so the text grows rightward from
        // that point whatever its length.
        lblContent.pivot = UIWidget.Pivot.Left;
        lblContent.transform.localPosition = txtPos;
    }

    /// <summary>
    /// Works like SetGoldSprite, but also places the inner gold icon and a second line, which is
    /// turned red.
    /// </summary>
    public void SetGoldSpriteAndText(Vector3 txtPos, Vector3 txtPos_2, Vector3 goldPos, Vector3 goldIconPos)
    {
        objGold.gameObject.SetActive(true);
        objGold.transform.localPosition = goldPos;
        Gold.transform.localPosition = goldIconPos;

        lblContent.pivot = UIWidget.Pivot.Left;
        lblContent.transform.localPosition = txtPos;
        lblContent_2.pivot = UIWidget.Pivot.Left;
        lblContent_2.transform.localPosition = txtPos_2;
        lblContent_2.color = Color.red;

    }

    /// <summary>
    /// Extends the two-line layout with a third red line from lbl_ClearGameTimes, with all three
    /// lines anchored on the left.
    /// </summary>
    public void SetClearGameTimes(Vector3 txtPos, Vector3 txtPos_2, Vector3 txtPos_3, Vector3 goldPos, Vector3 goldIconPos)
    {
        objGold.gameObject.SetActive(true);
        objGold.transform.localPosition = goldPos;
        Gold.transform.localPosition = goldIconPos;

        lblContent.pivot = UIWidget.Pivot.Left;
        lblContent.transform.localPosition = txtPos;
        lblContent_2.pivot = UIWidget.Pivot.Left;
        lblContent_2.transform.localPosition = txtPos_2;
        lblContent_2.color = Color.red;
        lblClearGameTimes.pivot = UIWidget.Pivot.Left;
        lblClearGameTimes.transform.localPosition = txtPos_3;
        lblClearGameTimes.color = Color.red;

    }

    public void SetOKBtnName(string name)
    {
        okBtnNameLabel.text = name;
    }

    /// <summary>
    /// UseEnergyLabel and okBtnNameLabel are looked up under different names, so this setter and
    /// SetOKBtnName change different captions.
    /// </summary>
    public void SetUseEnergyBtnName(string name)
    {
        UseEnergyLabel.text = name;
    }

    public void SetExitBtnName(string _exitText)
    {
        exitlabel.text = _exitText;
    }
}
