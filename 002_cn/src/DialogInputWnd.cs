/*
 * Runs a quantity picker popup whose count sits in a text input and is changed by single and
 * multi-step add and reduce buttons. InitEvent must run first, because it binds click handlers by
 * method name and caches the widgets that SetDialogType and SetNum write to. SetDialogType sets
 * the mode and price, and derives the cap max_Add from the player's balance. SetNum then shows the
 * count and toggles each button against max_Add and the reduce limits. The OK receiver and method
 * name are only stored here and handed back through Target and CallBack.
 */
using UnityEngine;
public class DialogInputWnd : SmallPopWndBase
{
	private GameObject objAddBtn;
	private GameObject objReduceBtn;
    private GameObject objMultiAddBtn;
    private GameObject objMultiReduceBtn;
    /// <summary>
    /// Holds the current count as text; GetInputText and GetTotalPrice read it back.
    /// </summary>
    private UIInput input;
	
	private UILabel lblTitle;
	private UILabel lblDes;
    private UILabel lblPrice;
	private UILabel lblPriceDes;
	private UISprite sprtPrice;
	private GameObject objPricePanel;
	
	//最大数量
	private int maxNum;
    //价格
    private int price;
	
	/// <summary>
	/// Receiver object and method name stored by SetOkBtnClickDelegate; nothing in this class
	/// invokes them, they are only returned by Target and CallBack.
	/// </summary>
	private GameObject target;
	private string callBack;
    //货币类型
    private PropType propType;

    /// <summary>
    /// Starting count; also the fallback lower limit for the single reduce button when SetLimit
    /// gave no limit.
    /// </summary>
    int defaltNum = 1;
    /// <summary>
    /// Upper cap checked by SetNum; SetDialogType derives it from the balance when a known currency
    /// is given, otherwise it takes the _max argument.
    /// </summary>
    int max_Add;
    /// <summary>
    /// Zero means unset: Min_SingleReduce then falls back to defaltNum, and Min_MultiReduce falls
    /// back to delta_multiAdd.
    /// </summary>
    int min_SingleReduce;
    int min_MultiReduce;
    /// <summary>
    /// True in exchange mode, where the price label shows count times unit price and the cap is
    /// balance divided by price.
    /// </summary>
    bool isChange;
	
	//差值，加一次数量
    int delta_singleAdd = 1;
    int delta_singleReduce = 1;
    int delta_multiAdd = 10;
    int delta_multiReduce = 10;

    int longDelta_singleAdd = 3;
    int longDelta_singleReduce = 3;
    int longDelta_multiAdd = 30;
    int longDelta_multiReduce = 30;

    public int DefaultNum
    {
        set { defaltNum = value; }
        get { return defaltNum; }
    }
    public int Max_Add 
    {
        set { max_Add = value; }
        get { return max_Add; }
    }
    public int Min_SingleReduce
    {
        // With defaults (defaltNum 1, no SetLimit call), the single reduce button hides once the
        // count is 1 or less.
        get { return min_SingleReduce == 0 ? defaltNum : min_SingleReduce; }
    }
    public int Min_MultiReduce
    {
        // Falls back to the multi-add step, not the multi-reduce step; with defaults the multi
        // reduce button hides at a count of 10 or less.
        get { return min_MultiReduce == 0 ? delta_multiAdd : min_MultiReduce; }
    }
    public int Delta_SingleAdd
    {
        set { delta_singleAdd = value; }
        get { return delta_singleAdd; }
    }
    public int Delta_SingleReduce
    {
        set { delta_singleReduce = value; }
        get { return delta_singleReduce; }
    }
    public int Delta_MultiAdd
    {
        set { delta_multiAdd = value; }
        get { return delta_multiAdd; }
    }
    public int Delta_MultiReduce
    {
        set { delta_multiReduce = value; }
        get { return delta_multiReduce; }
    }
    public int LongDelta_SingleAdd
    {
        set { longDelta_singleAdd = value; }
        get { return longDelta_singleAdd; }
    }
    public int LongDelta_SingleReduce
    {
        set { longDelta_singleReduce = value; }
        get { return longDelta_singleReduce; }
    }
    public int LongDelta_MultiAdd
    {
        set { longDelta_multiAdd = value; }
        get { return longDelta_multiAdd; }
    }
    public int LongDelta_MultiReduce
    {
        set { longDelta_multiReduce = value; }
        get { return longDelta_multiReduce; }
    }
	
	/// <summary>
	/// Passed as the first argument of SetDialogType (the starting quantity): the text-and-input
	/// dialog starts at 1, as the other buy dialogs do.
	/// </summary>
	public static class DialogType
	{
		public const int TextandInput = 1;
	}

	/// <summary>
	/// Must be called after InitEvent. For currencies other than the four handled, the price panel
	/// is hidden and the cap stays _max, which defaults to 0.
	/// </summary>
	public void SetDialogType(int _defaultNum, int _max=0, int _price=0, PropType _propType= PropType.None, bool _isChange=false, bool _isHonor = false,int _showtype=0)
	{
        isChange = _isChange;
		propType = _propType;
        defaltNum = _defaultNum;
        price = _price;
        max_Add = _max;

        // For each handled currency, maxPrice takes the player's current balance of it and the
        // price icon is switched to match.
        bool isShowMoneyType = false;
        int maxPrice = 0;
        if (propType == PropType.Silver)
        {
            isShowMoneyType = true;
            maxPrice = PlayerInfo.GetIns().silver;
            GameTools.SetImage(sprtPrice, "BXJG_AtlasFighting", "BasicInformation31");
        }
        else if (propType == PropType.Gold)
        {
            isShowMoneyType = true;
            maxPrice = PlayerInfo.GetIns().gold;
            GameTools.SetImage(sprtPrice, "BXJG_AtlasFighting", "BasicInformation32");
        }
        else if (propType == PropType.Glory)
        {
            isShowMoneyType = true;
            maxPrice = PlayerInfo.GetIns().glory;
            GameTools.SetImage(sprtPrice, "BXJG_AtlasFighting", "BasicInformation28");
        }
        else if (propType == PropType.YuanSoul)
        {
            isShowMoneyType = true;
            maxPrice = PlayerInfo.GetIns().soulValue;
            GameTools.SetImage(sprtPrice, "BXJG_AtlasAdventure", "Adventure141");
        }
        else
        {
            isShowMoneyType = false;
        }

        if (isShowMoneyType)
        {
		    NGUITools.SetActive(objPricePanel, true);
            if (isChange)
            {
                lblPriceDes.text = "需消耗：";
                // A zero price becomes 1, so the division cannot fail and the cap then equals the
                // balance. Example: 250 gold at price 30 gives max_Add = 250 / 30 = 8.
                price = (price==0)?1:price;
                max_Add = maxPrice/price;
            }
            else
            {
                lblPriceDes.text = "现有：";
                // Outside exchange mode the cap is the whole balance, and SetNum shows the unit
                // price.
                max_Add = maxPrice;
            }

            if (_isHonor)
            {
                // Rounds the cap down to a multiple of ten, for example 257 becomes 250.
                max_Add = (max_Add / 10) * 10;
            }
                
            switch (_showtype)
            {
                case 1://奥特曼商店可以兑换多少
                    lblPriceDes.text = "可获得：";
                    // Show type 1 replaces the balance-based cap with the caller's _max, which
                    // also discards the rounding above.
                    max_Add = _max;
                    break;
                                    
            }

		}
        else
        {
		    NGUITools.SetActive(objPricePanel, false);
        }
		
        // Sets the placeholder as well as the value, so an emptied field still shows the starting
        // count.
        input.defaultText = defaltNum.ToString();
        SetNum(defaltNum);
	}
	
	public void SetDelta(int _delta_singleAdd, int _delta_singleReduce, int _delta_multiAdd, int _delta_multiReduce,
                            int _longDelta_singleAdd, int _longDelta_singleReduce, int _longDelta_multiAdd, int _longDelta_multiReduce)
	{
		delta_singleAdd = _delta_singleAdd;
		delta_singleReduce = _delta_singleReduce;
		delta_multiAdd = _delta_multiAdd;
		delta_multiReduce = _delta_multiReduce;

        longDelta_singleAdd = _longDelta_singleAdd;
        longDelta_singleReduce = _longDelta_singleReduce;
        longDelta_multiAdd = _longDelta_multiAdd;
        longDelta_multiReduce = _longDelta_multiReduce;
	}
	
	/// <summary>
	/// Passing zero for either argument restores the fallback used by Min_SingleReduce or
	/// Min_MultiReduce.
	/// </summary>
	public void SetLimit(int _min_SingleReduce, int _min_MultiReduce)
	{
		min_SingleReduce = _min_SingleReduce;
		min_MultiReduce = _min_MultiReduce;
	}
	
    public override void InitEvent()
    {
		// Each string must match a handler method name exactly; the close and exit buttons share
		// OnCloseBtnClick.
		GameTools.EventClick("DialogInput_Btn_Add", wndObject, "OnAddBtnClick");
		GameTools.EventClick("DialogInput_Btn_Reduce", wndObject, "OnReduceBtnClick");
		GameTools.EventClick("DialogInput_Btn_MultiAdd", wndObject, "OnMultiAddBtnClick");
		GameTools.EventClick("DialogInput_Btn_MultiReduce", wndObject, "OnMultiReducBtnClick");
        GameTools.EventClick("DialogInput_Btn_Close", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("DialogInput_Btn_Exit", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("DialogInput_Btn_Ok", wndObject, "OnOkBtnClick");
		
		objAddBtn = GameTools.GetGameObject("DialogInput_Btn_Add", wndObject);
		objReduceBtn = GameTools.GetGameObject("DialogInput_Btn_Reduce", wndObject);
		objMultiAddBtn = GameTools.GetGameObject("DialogInput_Btn_MultiAdd", wndObject);
		objMultiReduceBtn = GameTools.GetGameObject("DialogInput_Btn_MultiReduce", wndObject);
		lblTitle = GameTools.GetComponent<UILabel>("DialogInput_Lbl_Title", wndObject);
		lblDes = GameTools.GetComponent<UILabel>("DialogInput_Des", wndObject);
        lblPrice = GameTools.GetComponent<UILabel>("DialogInput_Lbl_Price", wndObject);
        lblPriceDes = GameTools.GetComponent<UILabel>("DialogInput_Lbl_PriceDes", wndObject);
		sprtPrice = GameTools.GetComponent<UISprite>("DialogInput_Sprt_Price", wndObject);
		objPricePanel = GameTools.GetGameObject("DialogInput_Obj_PricePanel", wndObject);
        input = GameTools.GetComponent<UIInput>("DialogInput_Input_Num", wndObject);
        // With the input's collider off, touches no longer reach the field, so the count changes
        // only through SetNum.
        input.collider.enabled = false;
    }
    public override void Show()
    {
		
        Show(GameTools.GetGameObject("dialog_input_panel", wndObject),
            GameTools.GetGameObject("dialog_input_mask", wndObject));
    }

    public override void ShowCompleted()
    {
        base.ShowCompleted();
    }

    public override void Close()
    {
        base.delayClose();
    }

	public void SetMaxNum(int max)
	{
		maxNum = max;
	}

    /// <summary>
    /// 设置OK按钮的事件
    /// </summary>
    /// <param name="_target"></param>
    /// <param name="_funcName"></param>
    public void SetOkBtnClickDelegate(GameObject _target, string _funcName)
    {
        target = _target;
        callBack = _funcName;
    }
	
	public GameObject Target()
	{
		return target;
	}
	
	public string CallBack()
	{
		return callBack;
	}
	
	public void SetTitle(string title)
	{
		lblTitle.text = title;
	}
	
	public void SetDes(string des)
	{
		lblDes.text = des;
	}
	
	public void HideMaxBtn()
	{
		
	}
	
    /// <summary>
    /// Updates price and its label but not max_Add. The next SetNum rewrites the label, so in
    /// exchange mode it then shows count times this price.
    /// </summary>
    public void SetPrice(int p,PropType ty){
        price = p;
        lblPrice.text = p.ToString();
        propType = ty;
    }

	public PropType GetPropType()
	{
		return propType;
	}

    /// <summary>
    /// 面板刷新时会调用
    /// </summary>
    /// <param name="num"></param>
    public void SetNum(int num)
    {
        input.text = num.ToString();
        if(isChange)
        {
            lblPrice.text = (num * price).ToString();
        }
        else
        {
            lblPrice.text = price.ToString();
        }


        // The add buttons hide on an exact match with the cap, and in exchange mode also when the
        // count is above the cap.
        if (num == max_Add || (isChange && num > max_Add))
        {
            objAddBtn.SetActive(false);
            objMultiAddBtn.SetActive(false);
        }
        else
        {
            objAddBtn.SetActive(true);
            objMultiAddBtn.SetActive(true);
        }

        // Each reduce button hides at or below its own limit. With defaults, a count of 1 hides
        // single reduce, while multi reduce is already hidden up to 10.
        if (num <= Min_SingleReduce)
        {
            objReduceBtn.SetActive(false);
        }
        else
        {
            objReduceBtn.SetActive(true);
        }

        if (num <= Min_MultiReduce)
        {
            objMultiReduceBtn.SetActive(false);
        }
        else
        {
            objMultiReduceBtn.SetActive(true);
        }
    }

    public string GetInputText()
    {
        return input.text;
    }

    /// <summary>
    /// In exchange mode this returns the parsed label, which is count times price as last written
    /// by SetNum; otherwise it returns the count itself. int.Parse throws FormatException if the
    /// text is not a plain integer.
    /// </summary>
    public int GetTotalPrice()
    {
        if (isChange)
        {
            return int.Parse(lblPrice.text);
        }
        return int.Parse(input.text);
    }
}
