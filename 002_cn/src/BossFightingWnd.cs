/*
 * Drives the in-fight boss screen: boss portrait, remaining-health bar, the player's own attack
 * summary, three reward boxes with closed and opened states, a countdown label and timed tips.
 * InitEvent caches every widget by name, wires button clicks to handler names and raises a
 * camera's depth. Close lowers that depth again and re-enables the training window's player
 * object. Show and BossFightingGameOver both read the boss id from PlayerPrefs.
 * BossFightingGameOver also restores the saved health fraction and box states, then picks the
 * start or revive layout from CombatBossMgr's hit count and the IsTimeOut flag.
 */
using UnityEngine;
using System.Collections;

public class BossFightingWnd : SmallPopWndBase
{
    public UISlider HuntBossBlood;
    public int resid;
    public UILabel PlayerSelfHuntNum;
    public UILabel PlayerReviveNum;
    public UITexture PlayerSpriteBk;
    public int bossid;
    public UIButton GlodBox;
    public UIButton GlodBoxOpen;
    public UIButton YinBox;
    public UIButton YinBoxOpen;

    public UIButton MunBox;
    public UIButton MunBoxOpen;

    public UILabel FightRZhiHuntBloodNum1;
    public UILabel FightRZhiHitNum1;
    public UILabel FightRZhiPlayerName1;

    public UILabel FightRZhiHuntBloodNum2;
    public UILabel FightRZhiHitNum12;
    public UILabel FightRZhiPlayerName2;

    public UILabel FightRZhiHuntBloodNum3;
    public UILabel FightRZhiHitNum3;
    public UILabel FightRZhiPlayerName3;


    public UILabel topPlayerName;
    public UILabel BossFightHuntBossNum;

    public UILabel BossFightHuntRankNum;
    public UILabel BossFightHuntRankPlayerLv;
    public UILabel BossFightHuntRankPlayerName;
    GameObject huntInfo;
    GameObject chongShengObj;
    GameObject chongShengGold;
    GameObject startGold;
    TrainingWnd trainingWnd;
    private GameObject ReviveBtn;
    private GameObject Ranking;
    private GameObject PoZhenBtn;
    private GameObject objTipsPanel;

    public GameObject DamageValue;
    public GameObject BossFighting_Panel;

    public UILabel top1PlayerName;
    public UILabel top1PlayerLv;
    public UILabel top1PlayerHuntBloodNum;
    private UILabel daoJishiLabel;
    public GameObject daojishiPanel;
    /// <summary>
    /// Three slots, filled in InitEvent from names numbered 1 to 3, so index 0 holds the first
    /// player entry.
    /// </summary>
    public UILabel[] FightRZhiHuntBloodNum = new UILabel[3];
    public UILabel[] FightRZhiHitNum = new UILabel[3];
    public UILabel[] FightRZhiPlayerName = new UILabel[3];

    /// <summary>
    /// Two follower slots, indexed the same way from names numbered 1 and 2.
    /// </summary>
    public UISprite[] followerSprite = new UISprite[2];
    public GameObject[] followerObj = new GameObject[2];
    public UISprite[] followerFrame = new UISprite[2];
    private bool isInBossFightGUI = true;
    /// <summary>
    /// Set from outside this class; BossFightingGameOver shows the revive layout only while this is
    /// true.
    /// </summary>
    private bool isTimeOut;
    public bool IsTimeOut
    {
        set
        {
            isTimeOut = value;
        }
        get
        {
            return isTimeOut;
        }
    }

    public bool IsInBossFihtGUI
    {
        set
        {
            isInBossFightGUI = value;
        }
        get
        {
            return isInBossFightGUI;
        }
    }

    public override void InitEvent()
    {
        base.InitEvent();
        // Cached here, but Close looks the training window up again instead of using this field.
        trainingWnd = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
        huntInfo = GameTools.GetGameObject("BossFighting_obj_huntInfo", wndObject);
        chongShengObj = GameTools.GetGameObject("BossFighting_obj_Chongsheng", wndObject);
        chongShengGold = GameTools.GetGameObject("BossFighting_obj_chongshengGold", wndObject);
        startGold = GameTools.GetGameObject("BossFighting_obj_StartGold", wndObject);
        PlayerSpriteBk = GameTools.GetComponent<UITexture>("BossFighting_PlayerSprite", wndObject);
        ReviveBtn = GameTools.GetGameObject("BossFighting_Btn_Revive",wndObject);
        PoZhenBtn = GameTools.GetGameObject("BossFighting_Btn_Start", wndObject);
        HuntBossBlood = GameTools.GetComponent<UISlider>("BossFighting_Bar_HuntBossBlood", wndObject);
        PlayerSelfHuntNum = GameTools.GetComponent<UILabel>("BossFighting_lbl_HuntNum", wndObject);
        PlayerReviveNum = GameTools.GetComponent<UILabel>("BossFighting_lbl_ReviveNum", wndObject);

        GlodBox = GameTools.GetComponent<UIButton>("BossFighting_Btn_GlodBox",wndObject);
        GlodBoxOpen = GameTools.GetComponent<UIButton>("BossFighting_Btn_GlodBoxOPen",wndObject);
        YinBox = GameTools.GetComponent<UIButton>("BossFighting_Btn_YinBox", wndObject);
        YinBoxOpen = GameTools.GetComponent<UIButton>("BossFighting_Btn_YinBoxOPen", wndObject);
        MunBox = GameTools.GetComponent<UIButton>("BossFighting_Btn_MunBox", wndObject);
        MunBoxOpen = GameTools.GetComponent<UIButton>("BossFighting_Btn_MunBoxOpen", wndObject);

        daoJishiLabel = GameTools.GetComponent<UILabel>("BossFighting_Label_DaoJiShi",wndObject);
        daojishiPanel = GameTools.GetGameObject("BossFighting_daojishiPanel",wndObject);
        objTipsPanel = GameTools.GetGameObject("BossFighting_Obj_TipsPanel",wndObject);
        DamageValue = GameTools.GetGameObject("BossFighting_DamageValue",wndObject);
        top1PlayerName = GameTools.GetComponent<UILabel>("BossFighting_Player1Name",wndObject);
        top1PlayerLv = GameTools.GetComponent<UILabel>("BossFighting_Player1Lv",wndObject);
        top1PlayerHuntBloodNum = GameTools.GetComponent<UILabel>("BossFighting_Player1HuntBloodNum",wndObject);
        for (int i = 0; i < 2; i++)
        {
            followerSprite[i] = GameTools.GetComponent<UISprite>("BossFighting_FollowerSprite" + (i + 1), wndObject);
            followerObj[i] = GameTools.GetGameObject("BossFighting_FollowerObj" + (i + 1), wndObject);
            followerFrame[i] = GameTools.GetComponent<UISprite>("BossFighting_FollowerFrame" + (i + 1), wndObject);
        }
        for (int i = 0; i < 3; i++)
        {
            FightRZhiHuntBloodNum[i] = GameTools.GetComponent<UILabel>("BossFighting_obj_FightRZhiPlayer" + (i+1) + "HuntBloodNum", wndObject);
            FightRZhiHitNum[i] = GameTools.GetComponent<UILabel>("BossFighting_obj_FightRZhiPlayer" + (i+1) + "HuntNum", wndObject);
            FightRZhiPlayerName[i] = GameTools.GetComponent<UILabel>("BossFighting_obj_FightRZhiPlayer" + (i+1) + "Name", wndObject);
        }
        GameTools.EventClick("BossFighting_Btn_Start", wndObject, "OnGoBattleBtnClick");
        GameTools.EventClick("BossFighting_Btn_Quit", wndObject, "OnQuitBtnClick");
        GameTools.EventClick("BossFighting_btn_Chongsheng", wndObject, "OnReBirthBtnClick");
        GameTools.EventClick("BossFighting_Btn_Revive", wndObject, "OnReviveBtnClick");
        // Closed and opened buttons of all three boxes go to the same OnBoxClick handler.
        GameTools.EventClick("BossFighting_Btn_GlodBox", wndObject, "OnBoxClick");
        GameTools.EventClick("BossFighting_Btn_GlodBoxOPen", wndObject, "OnBoxClick");
        GameTools.EventClick("BossFighting_Btn_YinBox", wndObject, "OnBoxClick");
        GameTools.EventClick("BossFighting_Btn_YinBoxOPen", wndObject, "OnBoxClick");
        GameTools.EventClick("BossFighting_Btn_MunBox", wndObject, "OnBoxClick");
        GameTools.EventClick("BossFighting_Btn_MunBoxOpen", wndObject, "OnBoxClick");
        GameTools.EventClick("BossFighting_Top_Btn", wndObject, "OnTopBtnClick");
        // Camera depth is raised to 1 once the window is initialised; Close sets it back to -3.
        GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", 1);
    }

    public void BossFightingGameOver()
    {
        bossid = PlayerPrefs.GetInt("bossid");
        SetBossIconInfo(bossid);
        // The hunt info stays hidden unless the player has hit the boss at least once and the
        // fight timed out. For example, HarmCount 5 with IsTimeOut false still takes the HideObj
        // branch.
        if(Manager<CombatBossMgr>.GetIns().HarmCount ==0)
        {
            HideObj();
        }
        else if(!IsTimeOut)
        {
            HideObj();
        }
        else
        {
            ShowObj();
        }
        // A missing key defaults to 1.0, which is a full bar.
        float bloodSlider = PlayerPrefs.GetFloat("bossBloodPercent", 1.0f);
        GDebug.Log5("bossBloodPercent:" + bloodSlider);
        HuntBossBlood.sliderValue = bloodSlider;

        // Each box shows its opened button only when its key stores exactly 1. A missing key reads
        // as 0 in PlayerPrefs and shows the closed button.
        if (PlayerPrefs.GetInt("MunBoxOpen") == 1)
        {
            NGUITools.SetActive(MunBox.gameObject, false);
            NGUITools.SetActive(MunBoxOpen.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(MunBox.gameObject, true);
            NGUITools.SetActive(MunBoxOpen.gameObject, false);
        }

        if (PlayerPrefs.GetInt("YinBoxOpen") == 1)
        {
            NGUITools.SetActive(YinBox.gameObject, false);
            NGUITools.SetActive(YinBoxOpen.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(YinBox.gameObject, true);
            NGUITools.SetActive(YinBoxOpen.gameObject, false);
        }

        if (PlayerPrefs.GetInt("GlodBoxOpen") == 1)
        {
            NGUITools.SetActive(GlodBox.gameObject, false);
            NGUITools.SetActive(GlodBoxOpen.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(GlodBox.gameObject, true);
            NGUITools.SetActive(GlodBoxOpen.gameObject, false);
        }
    }
    public override void Show()
    {
        BossFighting_Panel = GameTools.GetGameObject("BossFighting_Panel", wndObject);
        Show(BossFighting_Panel);
        // Read on every Show, so the portrait follows whatever boss id was saved last.
        bossid = PlayerPrefs.GetInt("bossid");
        SetBossIconInfo(bossid);
    }
    public override void Close()
    {
        base.delayClose();
        GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", -3);

        // Fetched again from the window manager; if it returns null, nothing is re-enabled.
        TrainingWnd trainingWnd = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
        if (trainingWnd != null)
        {
            trainingWnd.setPlayerObject(true);
        }
    }

    //提示语
    public IEnumerator ShowTips(string tips)
    {
        // Does nothing unless started as a coroutine. Once started, it sets the label and shows
        // the tips panel at once, then hides the panel three seconds later.
        UILabel lblTips = GameTools.GetComponent<UILabel>("BossFighting_Lbl_Tips",wndObject);

        lblTips.text = tips;
        SetTipsPanelActive(true);

        yield return new WaitForSeconds(3);
        SetTipsPanelActive(false);
    }
    public void SetTipsPanelActive(bool isActive)
    {
        NGUITools.SetActive(objTipsPanel, isActive);
    }
    public void SetDaoJiShiNum(string daojiSHiLable)
    {
        daoJishiLabel.text = daojiSHiLable;
    }

    public void SetReviveNum(string tx)
    {
        PlayerReviveNum.text = tx;
    }
    /// <summary>
    /// Start layout: hunt info, the rebirth and gold objects and the revive button are hidden, and
    /// the start button is shown. ShowObj sets the same six objects to the opposite states.
    /// </summary>
    public void HideObj()
    {
        NGUITools.SetActive(huntInfo, false);
        NGUITools.SetActive(chongShengObj, false);
        NGUITools.SetActive(chongShengGold, false);
        NGUITools.SetActive(startGold, false);
        NGUITools.SetActive(ReviveBtn.gameObject,false);
        NGUITools.SetActive(PoZhenBtn, true);
    }

    public void ShowObj()
    {
        NGUITools.SetActive(huntInfo, true);
        // Refreshes the hit count and total damage text each time the hunt info is shown.
        ShowPlayerSelfHuntBossInfo();
        NGUITools.SetActive(chongShengObj, true);
        NGUITools.SetActive(chongShengGold, true);
        NGUITools.SetActive(startGold, true);
        NGUITools.SetActive(ReviveBtn.gameObject, true);
        NGUITools.SetActive(PoZhenBtn, false);

    }

    public void ShowPlayerSelfHuntBossInfo()
    {
        // Inserts the hit count and total damage from CombatBossMgr as their plain ToString
        // values, with no digit formatting.
        PlayerSelfHuntNum.text = string.Format("您已攻击对手{0}次，造成总伤害{1}", 
            Manager<CombatBossMgr>.GetIns().HarmCount,
            Manager<CombatBossMgr>.GetIns().AllHarm);
    }

    public void SetBossIconInfo(int resid)
    {
        IDictionary sDict = BaseData.GetInst().GetMixData(resid);

        GameTools.SetFollLGSprite(PlayerSpriteBk, resid, 0.8f, "Default", true);
        // SendMessage calls a HidePlayerEffect method on components of the window object, passing
        // the portrait's transform. Unity logs an error if no component there has that method.
        wndObject.SendMessage("HidePlayerEffect", PlayerSpriteBk.transform);
    }

    void ClearTopTenList()
    {
    }
}
