/*
 * Fills a level-up popup with values from the PlayerInfo singleton and sets up its two buttons.
 * InitEvent looks up the share and exit buttons, hides sharing when Main.isAddShare is false, and
 * registers the click handlers. It then fills the top stats labels and the bottom currency labels.
 * Show opens the panel with a completion callback, and Close hands off to the base class's delayed
 * close. The digit helpers build numbers from single-character sprite prefabs placed at fixed
 * panel coordinates, and keep each created object in the place-value fields.
 */
using UnityEngine;

public class MFUpgradeWnd : SmallPopWndBase
{
    /// <summary>
    /// Every AddDigit call reassigns this, so it refers to the sprite of the most recently created
    /// digit.
    /// </summary>
    UISprite img_lv1;
    private UIAtlas AtlasUpgrade;
    /// <summary>
    /// These hold the digit objects from the latest call to SetDiscipleLv, SetSwordfightMoney,
    /// SetFoll or SetComplex. Bits gets the first character of the string, Ten the second, and so
    /// on. Reassigning them leaves the earlier objects in the panel.
    /// </summary>
    GameObject Bits;
    GameObject Ten;
    GameObject OneHundred;
    GameObject OneThousand;
    GameObject TenThousand;
    GameObject OneHundredThousand;
    GameObject shareBtn;  //分享按钮
    GameObject closeBtn;
    private bool isBroadBattleFinish;//是否播放升级与战斗力引导广播结束
    string image_lv1 = "MFUpgradeImage";
    string Upgrade = "Upgrade";

    public override void InitEvent()
    {
        shareBtn = GameTools.GetGameObject("MFUpgrade_Btn_GameShare", wndObject);
        closeBtn = GameTools.GetGameObject("MFUpgrade_Btn_Exit", wndObject);
        // With sharing off, the share button is hidden and the exit button moves to x = 0, keeping
        // its y and z.
        if (!Main.isAddShare)
        {
            shareBtn.SetActive(false);
            Transform tra = closeBtn.transform;
            tra.localPosition = new Vector3(0, tra.localPosition.y, tra.localPosition.z); 
        }

        GameTools.EventClick("MFUpgrade_Btn_Exit", wndObject, "Exit");
        
        GameTools.EventClick("MFUpgrade_Btn_GameShare", wndObject, "OnGameShare");
       
        // The labels are filled during InitEvent, so they show PlayerInfo values as they were when
        // the window was initialised.
        setTopLable();
        setButtomLable();
    }

    private void setButtomLable()
    {
        // Each currency label is overwritten with the ToString of the matching PlayerInfo value.
        UILabel gold = GameTools.GetComponent<UILabel>("MFUpgrade_text_Gold", wndObject);
        gold.text = PlayerInfo.GetIns().golds.ToString();


        UILabel silvers = GameTools.GetComponent<UILabel>("MFUpgrade_text_Silver", wndObject);
        silvers.text = PlayerInfo.GetIns().silverss.ToString();


        UILabel points = GameTools.GetComponent<UILabel>("MFUpgrade_text_Point", wndObject);
        points.text = PlayerInfo.GetIns().pointss.ToString();
    }


    private void setTopLable()
    {
        //当前师门等级
        UILabel ShimenLvLab = GameTools.GetComponent<UILabel>("MFUpgrade_Label_DiscipleLv", wndObject);
        // Each label keeps its existing prefab text as a prefix and has the player value appended,
        // so calling this twice on the same window would append the value a second time.
        ShimenLvLab.text = ShimenLvLab.text + PlayerInfo.GetIns().level + "级！";


        //上阵弟子
        UILabel FollowLab = GameTools.GetComponent<UILabel>("MFUpgrade_Label_Follower", wndObject);
        FollowLab.text = FollowLab.text + PlayerInfo.GetIns().fightFollowerNum;

        //弟子最高等级
        UILabel Followlvlab = GameTools.GetComponent<UILabel>("MFUpgrade_Label_FollowerLv", wndObject);
        Followlvlab.text = Followlvlab.text + PlayerInfo.GetIns().followerMaxLevel;

        //装备锻造等级
        UILabel EquipLab = GameTools.GetComponent<UILabel>("MFUpgrade_Label_Streng", wndObject);
        EquipLab.text = EquipLab.text + PlayerInfo.GetIns().equipMax;

        //剑斗总计
        UILabel SwordLab = GameTools.GetComponent<UILabel>("MFUpgrade_text_LJ", wndObject);

        // swordMaxSilver is compared as a string, and exactly "0" hides the label instead of
        // appending a zero.
        if (PlayerInfo.GetIns().swordMaxSilver != "0")
        {
            SwordLab.text = SwordLab.text + PlayerInfo.GetIns().swordMaxSilver;
        }
        else
        {
            SwordLab.gameObject.SetActive(false);
        }

        //等级UP
        GameObject lvUp = GameTools.GetGameObject("MfUPgradeUp", wndObject);
        GameObject lvUpSprite = GameTools.GetGameObject("MfUpgrade_Sprite_Up", wndObject);
        // The tween and the level check run only when the Up sprite exists; lvUp moves by 0.01 on
        // y over 0.25 seconds, looping ping-pong.
        if (lvUpSprite != null)
        {
            iTween.MoveBy(lvUp, iTween.Hash("y", 0.01f, "time", 0.25, "looptype",iTween.LoopType.pingPong));
            
            int level;
            // If the level string does not parse, the sprite is left as the prefab set it. Only
            // levels 2, 4, 9, 11, 16, 21 and 26 activate it, and nothing here deactivates it.
            if (int.TryParse(PlayerInfo.GetIns().level, out level))
            {
                switch (level)
                {
                    case 2:
                    case 4:
                    case 9:
                    case 11:
                    case 16:
                    case 21:
                    case 26:
                        lvUpSprite.SetActive(true);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    public override void Show()
    {
        
        // The extra array is passed as key/value pairs that name BeginnersGuideBroadcast as the
        // completion callback on wndObject.
        Show(GameTools.GetGameObject("MFUpgrade_panel", wndObject), GameTools.GetGameObject("MFUpgrade_mask", wndObject), new object[] { "oncomplete", "BeginnersGuideBroadcast", "oncompletetarget", wndObject });
    }

    public override void Close()
    {
        base.delayClose();
    }

    public bool IsBroadBattleFinish
    {
        get
        {
            return isBroadBattleFinish;
        }
        set
        {
            isBroadBattleFinish = value;
        }
    }

    /// <summary>
    /// Lays out up to three characters of num at y = 180, starting further left as the count grows:
    /// x = 99 for one, 92/110 for two, 82/98/115 for three. Length must not exceed num.Length or
    /// Substring throws, and any other Length creates nothing. The first character rejects '0'.
    /// </summary>
    private void SetDiscipleLv(int Length, string num)
    {
        switch (Length)
        {
            case 1:
                Bits = AddDigit(num, false, 99, 180);
                break;
            case 2:
                Bits = AddDigit(num.Substring(0, 1), false, 92, 180);
                Ten = AddDigit(num.Substring(1, 1), true, 110, 180);
                break;
            case 3:
                Bits = AddDigit(num.Substring(0, 1), false, 82, 180);
                Ten = AddDigit(num.Substring(1, 1), true, 98, 180);
                OneHundred = AddDigit(num.Substring(2, 1), true, 115, 180);
                break;
        }
    }

    //剑斗总收益
    private void SetSwordfightMoney(int Length, string num)
    {
        // Uses the same scheme at y = 15 for up to six characters starting at x = 62. A single
        // character allows '0', but with two or more only the first rejects it. From five
        // characters on, the spacing narrows (80, 98, 117 instead of 82, 103, 122).
        switch (Length)
        {
            case 1:
                Bits = AddDigit(num, true, 62, 15);
                break;
            case 2:
                Bits = AddDigit(num.Substring(0, 1), false, 62, 15);
                Ten = AddDigit(num.Substring(1, 1), true, 82, 15);
                break;
            case 3:
                Bits = AddDigit(num.Substring(0, 1), false, 62, 15);
                Ten = AddDigit(num.Substring(1, 1), true, 82, 15);
                OneHundred = AddDigit(num.Substring(2, 1), true, 103, 15);
                break;
            case 4:
                Bits = AddDigit(num.Substring(0, 1), false, 62, 15);
                Ten = AddDigit(num.Substring(1, 1), true, 82, 15);
                OneHundred = AddDigit(num.Substring(2, 1), true, 103, 15);
                OneThousand = AddDigit(num.Substring(3, 1), true, 122, 15);
                break;
            case 5:
                Bits = AddDigit(num.Substring(0, 1), false, 62, 15);
                Ten = AddDigit(num.Substring(1, 1), true, 80, 15);
                OneHundred = AddDigit(num.Substring(2, 1), true, 98, 15);
                OneThousand = AddDigit(num.Substring(3, 1), true, 117, 15);
                TenThousand = AddDigit(num.Substring(4, 1), true, 134, 15);
                break;
            case 6:
                Bits = AddDigit(num.Substring(0, 1), false, 62, 15);
                Ten = AddDigit(num.Substring(1, 1), true, 80, 15);
                OneHundred = AddDigit(num.Substring(2, 1), true, 98, 15);
                OneThousand = AddDigit(num.Substring(3, 1), true, 117, 15);
                TenThousand = AddDigit(num.Substring(4, 1), true, 134, 15);
                OneHundredThousand = AddDigit(num.Substring(5, 1), true, 152, 15);
                break;
        }
    }

    private void SetFoll(string num)
    {
        // Places num as one non-zero digit at (62, 132); a multi-character num fails IsDigit and
        // keeps the prefab's image.
        Bits = AddDigit(num, false, 62, 132);
    }

    // 综合评估
    private void SetComplex(int Length, string num, int type)
    {
        // type 0 lays digits out at y = 95 from x = 62, type 1 at y = 55 from x = 122, and any
        // other type creates nothing. Example: type 0 with "05" leaves the first object at the
        // prefab image (a leading '0' is rejected) and shows Upgrade10 at (77, 95).
        if (type == 0)
        {
            switch (Length)
            {
                case 1:
                    Bits = AddDigit(num, false, 62, 95);
                    break;
                case 2:
                    Bits = AddDigit(num.Substring(0, 1), false, 62, 95);
                    Ten = AddDigit(num.Substring(1, 1), true, 77, 95);
                    break;
                case 3:
                    Bits = AddDigit(num.Substring(0, 1), false, 62, 95);
                    Ten = AddDigit(num.Substring(1, 1), true, 77, 95);
                    OneHundred = AddDigit(num.Substring(2, 1), true, 97, 95);
                    break;
            }
        }
        else if (type == 1)
        {
            switch (Length)
            {
                case 1:
                    Bits = AddDigit(num, false, 122, 55);
                    break;
                case 2:
                    Bits = AddDigit(num.Substring(0, 1), false, 122, 55);
                    Ten = AddDigit(num.Substring(1, 1), true, 137, 55);
                    break;
                case 3:
                    Bits = AddDigit(num.Substring(0, 1), false, 122, 55);
                    Ten = AddDigit(num.Substring(1, 1), true, 137, 55);
                    OneHundred = AddDigit(num.Substring(2, 1), true, 156, 55);
                    break;
            }
        }
    }

    //数字图片：创建并设置图片与位置
    private GameObject AddDigit(string digit, bool allowZero, float x, float y)
    {
        // Each call adds a new child under MFUpgrade_panel_Panel from the MFUpgradeImage prefab.
        // The object is created and positioned even when the digit is rejected, and then keeps the
        // prefab's own sprite.
        GameObject digitObject = NGUITools.AddChild(GameTools.GetGameObject("MFUpgrade_panel_Panel", wndObject), PrefabMgr.Instance().GetPrefab(image_lv1));
        img_lv1 = digitObject.GetComponent<UISprite>();
        if (IsDigit(digit, allowZero))
        {
            GameTools.SetImage(img_lv1, img_lv1.atlas, imageName(digit), 1, true);
        }
        digitObject.transform.localPosition = new Vector3(x, y, 0);
        return digitObject;
    }

    private bool IsDigit(string digit, bool allowZero)
    {
        // Accepts exactly one character from '1' to '9', or from '0' to '9' when allowZero is
        // true.
        return digit != null && digit.Length == 1 && digit[0] >= (allowZero ? '0' : '1') && digit[0] <= '9';
    }

    private string imageName(string num)
    {
        // Sprite names are offset by five from the digit: "3" gives "Upgrade8" and "0" gives
        // "Upgrade5". int.Parse throws on non-numeric input, which IsDigit screens out before
        // AddDigit calls this.
        return Upgrade + (int.Parse(num) + 5);
    }
}
