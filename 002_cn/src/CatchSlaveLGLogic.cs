/*
 * Drives the wish-and-captive panel from the state held by SlaveMgr. Start runs Init once to look
 * up widgets and wire clicks, then polls GetDataCircle about every 0.011 seconds. While a wish
 * runs, the tick shows the countdown; each time the minute field changes it adds GetWashValue to
 * growvalue and redraws the progress bar and reward boxes. SetCatchSlaveInfo redraws the whole
 * panel: work state, wish value, the four captive slots and the six rewards. Handlers send
 * requests through SessionMgr or open other windows. growvalue is the only SlaveMgr field this
 * class writes.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections;
using System.Collections.Generic;

public class CatchSlaveLGLogic : MonoBehaviour
{
    /// <summary>
    /// Hope per reward box. growvalue / SLAVEVALUE gives the number of boxes earned, and the
    /// remainder gives the subtract label.
    /// </summary>
    readonly int SLAVEVALUE = 88888;
    /// <summary>
    /// Six times SLAVEVALUE, so all six boxes are earned; at or above it the slider is pinned at 1.
    /// </summary>
    readonly int TOTALHOPE = 533328;
    /// <summary>
    /// Slider divisor below TOTALHOPE. A value just under TOTALHOPE therefore shows about 0.89 and
    /// then jumps to 1.
    /// </summary>
    readonly int SHOWHOPE = 599994;
    /// <summary>
    /// Refresh price in gold. It is shown in lblNeedGold and compared in OnRefreshBtnClick.
    /// </summary>
    readonly int GOLDREFRESH = 5;
    private GameObject objWish;
    private GameObject objNoWish;
    private GameObject objSub;
    private GameObject objGet;
    private GameObject objResist;
    private GameObject objResistBtn;
    private GameObject objStartBtn;
    /// <summary>
    /// Reward boxes RewardFrame1..6 in order. SetWishValue, SetReward and OnRewardBtnClick all
    /// index them by reward position.
    /// </summary>
    private GameObject[] objReward;
    private UILabel lblHopeValue;
    private UILabel subHopeValue;
    private UISlider sldProgress;
    private UITexture sprtSlaveImg;
    private UILabel lblMasterName;
    private UILabel lblNeedGold;
    private UIImageButton catchBtn1;
    private UIImageButton catchBtn2;
    private UIImageButton catchBtn3;
    private UIImageButton catchBtn4;
    /// <summary>
    /// Gates the countdown tick. GetDataCircle clears it once the reward can be collected, and
    /// SetWorkState sets it again while a wish is still running.
    /// </summary>
    private bool canUpdate = false;
    private bool isWork = false;
    private bool isAdd = false;
    /// <summary>
    /// Last minute value seen by the tick. A change in it adds one minute's worth of hope to
    /// growvalue (GetWashValue: the player's own hope when free, plus the captives' gain).
    /// </summary>
    private int oldMinutes = 0;

    private bool isInit = false;
    private bool isFirstEnterSlave = true;

    private TrainingWnd trainingWnd;

    // Use this for initialization
    void Start()
    {
        canUpdate = false;

        Init();

        canUpdate = true;

        trainingWnd = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
        // Runs about 90 times a second. The label changes only once a second, but a reward that
        // becomes collectable is noticed almost at once.
        InvokeRepeating("GetDataCircle", 0, 0.011f);
        TimeSpan span = Manager<SlaveMgr>.GetIns().GetCutDownTime();
        // Seeded with the current minute so the first tick does not add a minute's hope at once.
        oldMinutes = span.Minutes;
    }

    void Init()
    {
        // Runs once, whether Start or SetCatchSlaveInfo calls it first.
        if (!isInit)
        {
            objWish = GameTools.GetGameObject("CatchSlaveLG_Obj_Wish", gameObject);
            objNoWish = GameTools.GetGameObject("CatchSlaveLG_Obj_NoWish", gameObject);
            objSub = GameTools.GetGameObject("CatchSlaveLG_Obj_Subtract", gameObject);
            objGet = GameTools.GetGameObject("CatchSlaveLG_Obj_Get", gameObject);
            objResist = GameTools.GetGameObject("CatchSlaveLG_Obj_Resist", gameObject);
            objResistBtn = GameTools.GetGameObject("CatchSlaveLG_Btn_Resist", gameObject);
            objStartBtn = GameTools.GetGameObject("CatchSlaveLG_Btn_Start", gameObject);

            objReward = new GameObject[6];
            for (int i = 0; i < objReward.Length; i++)
            {
                objReward[i] = GameTools.GetGameObject("CatchSlaveLG_Obj_RewardFrame" + (i + 1), gameObject);
            }

            lblHopeValue = GameTools.GetComponent<UILabel>("CatchSlaveLG_Lbl_HopeValue", gameObject);
            // Placeholder only; while a wish runs, GetDataCircle overwrites it with an HH:MM:SS
            // countdown.
            lblHopeValue.text = "0天0时0分0秒";

            subHopeValue = GameTools.GetComponent<UILabel>("CatchSlaveLG_Lbl_SubValue", gameObject);
            lblNeedGold = GameTools.GetComponent<UILabel>("CatchSlaveLG_Lbl_NeedGold", gameObject);
            // The refresh price is wrapped in NGUI colour markup.
            lblNeedGold.text = "[fecf11]" + GOLDREFRESH + "[-]";
            sldProgress = GameTools.GetComponent<UISlider>("CatchSlaveLG_Slider_Work", gameObject);
            lblMasterName = GameTools.GetComponent<UILabel>("CatchSlaveLG_Lbl_Name", gameObject);
            sprtSlaveImg = GameTools.GetComponent<UITexture>("CatchSlaveLG_Sprt_Img", gameObject);
            catchBtn1 = GameTools.GetComponent<UIImageButton>("CatchSlaveLG_Obj_Slave_Btn1", gameObject);
            catchBtn2 = GameTools.GetComponent<UIImageButton>("CatchSlaveLG_Obj_Slave_Btn2", gameObject);
            catchBtn3 = GameTools.GetComponent<UIImageButton>("CatchSlaveLG_Obj_Slave_Btn3", gameObject);
            catchBtn4 = GameTools.GetComponent<UIImageButton>("CatchSlaveLG_Obj_Slave_Btn4", gameObject);

            // Handlers are given as strings that match the private method names below, so renaming
            // a method needs the string changed too.
            GameTools.EventClick("CatchSlaveLG_Btn_Refresh", gameObject, "OnRefreshBtnClick");
            GameTools.EventClick("CatchSlaveLG_Btn_Start", gameObject, "OnStartBtnClick");
            GameTools.EventClick("CatchSlaveLG_Btn_Get", gameObject, "OnSlaveGetBtnClick");
            GameTools.EventClick("CatchSlaveLG_Btn_Help", gameObject, "OnSlaveHelpBtnClick");
            GameTools.EventClick("CatchSlaveLG_Btn_Resist", gameObject, "OnSlaveResistBtnClick");

            // All four catch buttons share one handler, which tells them apart by the last
            // character of the touched object's name.
            GameTools.EventClick("CatchSlaveLG_Obj_Slave_Btn1", gameObject, "OnSlaveCatchBtnClick");
            GameTools.EventClick("CatchSlaveLG_Obj_Slave_Btn2", gameObject, "OnSlaveCatchBtnClick");
            GameTools.EventClick("CatchSlaveLG_Obj_Slave_Btn3", gameObject, "OnSlaveCatchBtnClick");
            GameTools.EventClick("CatchSlaveLG_Obj_Slave_Btn4", gameObject, "OnSlaveCatchBtnClick");

            // The four info panels share a handler that reads the slot number from the last
            // character of the touched object's parent name.
            GameTools.EventClick("CatchSlaveLG_Obj_Slave1_Panel", gameObject, "OnSlaveInforBtnClick");
            GameTools.EventClick("CatchSlaveLG_Obj_Slave2_Panel", gameObject, "OnSlaveInforBtnClick");
            GameTools.EventClick("CatchSlaveLG_Obj_Slave3_Panel", gameObject, "OnSlaveInforBtnClick");
            GameTools.EventClick("CatchSlaveLG_Obj_Slave4_Panel", gameObject, "OnSlaveInforBtnClick");

            isInit = true;
        }
    }

    public void ResetCatchSlaveTime()
    {
    }

    public void SetCatchSlaveInfo()
    {
        Init();
        // Only the first follower of lineup list 0 is used, and only for the portrait texture.
        FollowerOnLineVo lineVo = Manager<LineUpMgr>.GetIns().GetList(0)[0];
        IDictionary follower = BaseData.GetInst().GetMixData(lineVo.ResID);

        GameTools.SetFollLGSprite(sprtSlaveImg, lineVo.ResID, 0.6f, "Camera_L1+(3D)", false);

        SetWorkState();
        SetWishValue();                     // 设置愿望
        for (int i = 0; i < 4; i++)            // 设置囚徒
        {
            SetSlave(i);
        }
        SetReward();                        // 设置奖品
    }

    // 设置愿望
    private void SetWishValue()
    {
        int getValue = Manager<SlaveMgr>.GetIns().growvalue;   // 获得的愿望值
        // Hope left until the next multiple of SLAVEVALUE. For example, growvalue 100000 gives
        // 88888 - 11112 = 77776. A growvalue of 0 or an exact multiple gives the full 88888.
        int subValue = SLAVEVALUE - Manager<SlaveMgr>.GetIns().growvalue % SLAVEVALUE;                   // 放弃一个囚徒需要减少的愿望值

        subHopeValue.text = subValue.ToString();
        // 初始化进度条
        float value = 0;
        // For example, 100000 / 599994 gives a slider value of about 0.167.
        if (getValue < TOTALHOPE)
            value = getValue * 1.0f / SHOWHOPE;
        else
            value = 1;
        sldProgress.sliderValue = value;

        // 初始化宝箱状态
        int getBoxCount = 0;
        // Whole boxes earned; for example, 200000 / 88888 = 2, so boxes 0 and 1 count as earned.
        getBoxCount = getValue / SLAVEVALUE;
        for (int i = 0; i < objReward.Length && i < 6; i++)
        {
            GameObject objbluegift = objReward[i].transform.Find("ChatSlaveLG_SpritePanel").gameObject;
            GameObject objbluegift1 = objReward[i].transform.Find("ChatSlaveLG_SpritePanel_blue1").gameObject;
            GameObject objyellowgift = objReward[i].transform.Find("ChatSlaveLG_SpritePanel_yellow1").gameObject;
            GameObject item = objReward[i].transform.Find("item").gameObject;
            // The last box, once earned, turns on both objbluegift and objyellowgift and raises
            // its item to y -103. Other earned boxes show only objyellowgift, and unearned boxes
            // show only objbluegift1 at y -138.
            if (i < getBoxCount && i == objReward.Length - 1)
            {
                NGUITools.SetActive(objbluegift, true);
                NGUITools.SetActive(objyellowgift, true);
                NGUITools.SetActive(objbluegift1, false);
                item.transform.localPosition = new Vector3(0, -103, 0);
            }
            else if (i < getBoxCount)
            {
                NGUITools.SetActive(objbluegift, false);
                NGUITools.SetActive(objyellowgift, true);
                NGUITools.SetActive(objbluegift1, false);
                item.transform.localPosition = new Vector3(0, -138, 0);
            }
            else
            {
                NGUITools.SetActive(objbluegift, false);
                NGUITools.SetActive(objyellowgift, false);
                NGUITools.SetActive(objbluegift1, true);
                item.transform.localPosition = new Vector3(0, -138, 0);
            }
        }
    }

    // 设置工作状态
    public void SetWorkState()
    {
        // There are three states: wishing and collectable (the get view), wishing and still
        // counting (the wish and subtract views), and not wishing (the start button). Each state
        // sets all four catch-button sprites.
        if (Manager<SlaveMgr>.GetIns().isWish)      // 正在许愿
        {
            if (Manager<SlaveMgr>.GetIns().CanGet())   // 能够领取奖励
            {
                NGUITools.SetActive(objGet, true);
                NGUITools.SetActive(objWish, false);
                NGUITools.SetActive(objSub, false);
                GameTools.SetImgBtn(catchBtn1, "BXJG_AtlasBoss", "nvli_12", "nvli_12", "nvli_12", "nvli_12", true);
                GameTools.SetImgBtn(catchBtn2, "BXJG_AtlasBoss", "nvli_12", "nvli_12", "nvli_12", "nvli_12", true);
                GameTools.SetImgBtn(catchBtn3, "BXJG_AtlasBoss", "nvli_12", "nvli_12", "nvli_12", "nvli_12", true);
                GameTools.SetImgBtn(catchBtn4, "BXJG_AtlasBoss", "nvli_12", "nvli_12", "nvli_12", "nvli_12", true);
            }
            else
            {
                // Restarts the tick, which GetDataCircle stops once CanGet is true.
                canUpdate = true;
                NGUITools.SetActive(objGet, false);
                NGUITools.SetActive(objWish, true);
                NGUITools.SetActive(objSub, true);
                GameTools.SetImgBtn(catchBtn1, "BXJG_AtlasBoss", "nvli_09", "nvli_09", "nvli_09", "nvli_09", true);
                GameTools.SetImgBtn(catchBtn2, "BXJG_AtlasBoss", "nvli_09", "nvli_09", "nvli_09", "nvli_09", true);
                GameTools.SetImgBtn(catchBtn3, "BXJG_AtlasBoss", "nvli_09", "nvli_09", "nvli_09", "nvli_09", true);
                GameTools.SetImgBtn(catchBtn4, "BXJG_AtlasBoss", "nvli_09", "nvli_09", "nvli_09", "nvli_09", true);
            }
            NGUITools.SetActive(objNoWish, false);
            NGUITools.SetActive(objStartBtn, false);
        }
        else       // 没有许愿                       
        {
            NGUITools.SetActive(objNoWish, true);
            NGUITools.SetActive(objStartBtn, true);
            NGUITools.SetActive(objWish, false);
            NGUITools.SetActive(objSub, false);
            NGUITools.SetActive(objGet, false);

            GameTools.SetImgBtn(catchBtn1, "BXJG_AtlasBoss", "nvli_12", "nvli_12", "nvli_12", "nvli_12", true);
            GameTools.SetImgBtn(catchBtn2, "BXJG_AtlasBoss", "nvli_12", "nvli_12", "nvli_12", "nvli_12", true);
            GameTools.SetImgBtn(catchBtn3, "BXJG_AtlasBoss", "nvli_12", "nvli_12", "nvli_12", "nvli_12", true);
            GameTools.SetImgBtn(catchBtn4, "BXJG_AtlasBoss", "nvli_12", "nvli_12", "nvli_12", "nvli_12", true);
        }
        // The resist widgets depend on both the master and the wish state, so they are refreshed
        // after every work-state change.
        SetEnSlaveness();
    }

    // 设置奖品
    public void SetReward()
    {
        List<SlaveMgr.SlaveReward> list = Manager<SlaveMgr>.GetIns().GetSlaveReward();
        // Declared outside the loop, so a reward whose data lookup fails keeps the previous
        // reward's quality, or 1 for the first reward.
        int quality = 1;

        // With no rewards, all six boxes are reset: the count is hidden, the frame is set to
        // quality 1 and the icon atlas is cleared.
        if (list == null || list.Count <= 0)
        {
            for (int j = 0; j < objReward.Length && j < 6; j++)
            {
                UISprite rewardFrame_Spr = objReward[j].transform.Find("item/CatchSlaveLG_Sprt_RewardFrame").GetComponent<UISprite>();
                UISprite rewardImg_Spr = objReward[j].transform.Find("item/CatchSlaveLG_Sprt_RewardImg").GetComponent<UISprite>();
                GameObject objNum = objReward[j].transform.Find("item/CatchSlaveLG_Obj_Num").gameObject;
                NGUITools.SetActive(objNum, false);
                GameTools.SetQualitySprite(rewardFrame_Spr, quality, 1f);
                rewardImg_Spr.atlas = null;
            }
            return;
        }

        // Boxes beyond list.Count keep whatever they showed before.
        for (int i = 0; i < list.Count && i < 6; i++)
        {
            // The reward is stored on the box itself. OnRewardBtnClick finds it two parents up
            // from the frame sprite, because the frame sits at box/item/frame.
            UIData uiData = objReward[i].GetComponent<UIData>();
            if (uiData == null)
                uiData = objReward[i].AddComponent<UIData>();
            uiData.Data = list[i];
            UISprite rewardFrame_Sprite = objReward[i].transform.Find("item/CatchSlaveLG_Sprt_RewardFrame").GetComponent<UISprite>();
            UISprite rewardImg_Sprite = objReward[i].transform.Find("item/CatchSlaveLG_Sprt_RewardImg").GetComponent<UISprite>();
            GameObject objNumGame = objReward[i].transform.Find("item/CatchSlaveLG_Obj_Num").gameObject;
            // The count label appears only for stacks larger than one.
            if (list[i].Count <= 1)
                NGUITools.SetActive(objNumGame, false);
            else
            {
                NGUITools.SetActive(objNumGame, true);
                UILabel numLabel = objNumGame.transform.Find("CatchSlaveLG_Lbl_Num").GetComponent<UILabel>();
                numLabel.text = list[i].Count.ToString();
            }
            GameTools.EventClick(rewardFrame_Sprite.gameObject, null, gameObject, "OnRewardBtnClick");

            PropType type = BaseData.GetInst().GetPropType(list[i].ResID);
            // A skill reward goes through its mix data: the itemid field names the prop whose
            // quality and icon are shown.
            if (type == PropType.Skill)
            {
                IDictionary npcSkill = BaseData.GetInst().GetMixData(list[i].ResID);
                if (npcSkill != null)
                {
                    int skillId = int.Parse(npcSkill["itemid"].ToString());
                    IDictionary skill = BaseData.GetInst().GetPropData(skillId);
                    if (skill != null)
                    {
                        quality = int.Parse(skill["quality"].ToString());
                        GameTools.SetIconSprite(rewardImg_Sprite, skillId, 1f);
                    }
                    else
                        rewardImg_Sprite.atlas = null;
                }
                else
                    rewardImg_Sprite.atlas = null;
                GameTools.SetQualitySprite(rewardFrame_Sprite, quality, 1.0f);
                continue;
            }
            // Types other than Skill, None and Follower leave the icon and frame as they were.
            if (type == PropType.None || type == PropType.Follower)
            {
                IDictionary proper = BaseData.GetInst().GetPropData(list[i].ResID);
                if (proper != null)
                {
                    quality = int.Parse(proper["quality"].ToString());
                    GameTools.SetIconSprite(rewardImg_Sprite, list[i].ResID, 1f);
                }
                else
                    rewardImg_Sprite.atlas = null;
                GameTools.SetQualitySprite(rewardFrame_Sprite, quality, 1f);
            }
        }
    }

    /// <summary>
    /// 设置奴性 
    /// </summary>
    private void SetEnSlaveness()
    {
        // A master of 0 means the player is free. The resist panel is hidden and the player's own
        // name is shown.
        if (Manager<SlaveMgr>.GetIns().master == 0)      // 没有主人
        {
            NGUITools.SetActive(objResist, false);          // 关闭反抗暴动
            lblMasterName.text = PlayerInfo.GetIns().name;    // 设置该角色是囚徒
        }
        else               // 有主人
        {
            NGUITools.SetActive(objResist, true);
            NGUITools.SetActive(objResistBtn, true);
            lblMasterName.text = "您的主人\n" + GameTools.EncodeColor(Color.red) + (Manager<SlaveMgr>.GetIns().masterName == null ? string.Empty : Manager<SlaveMgr>.GetIns().masterName);
        }
        // This overrides the branch above: even with a master, the resist button stays hidden when
        // no wish runs or when its reward is collectable.
        if (!Manager<SlaveMgr>.GetIns().isWish || Manager<SlaveMgr>.GetIns().CanGet())      // 未许愿或冷却时间已到
        {
            NGUITools.SetActive(objResistBtn, false);
        }
    }

    // 设置囚徒信息
    public void SetSlave(int index)
    {
        GameObject objSlave = GameTools.GetGameObject("CatchSlaveLG_Obj_Slave_Btn" + (index + 1), gameObject);
        GameObject objSlaveInfor = GameTools.GetGameObject("CatchSlaveLG_Obj_SlaveInfor" + (index + 1), gameObject);
        UILabel lblSlaveInfor = GameTools.GetComponent<UILabel>("CatchSlaveLG_Lbl_SlaveInfor" + (index + 1), gameObject);

        System.Collections.Generic.List<SlaveVo> enSlaveVoList = Manager<SlaveMgr>.GetIns().GetSlaveCatch();

        // A null list, an index out of range, or a slot with used == 0 all count as empty: the
        // catch button is shown and the info is hidden.
        if (enSlaveVoList == null || index < 0 || index >= enSlaveVoList.Count)         // 没有囚徒
        {
            NGUITools.SetActive(objSlaveInfor, false);
            NGUITools.SetActive(objSlave, true);
        }
        else            // 设置囚徒信息
        {
            SlaveVo vo = enSlaveVoList[index];
            if (vo.used == 0)           // 没有囚徒
            {
                NGUITools.SetActive(objSlaveInfor, false);
                NGUITools.SetActive(objSlave, true);
            }
            else
            {
                NGUITools.SetActive(objSlaveInfor, true);
                NGUITools.SetActive(objSlave, false);
                lblSlaveInfor.text = (vo.name == null ? string.Empty : vo.name);
                lblSlaveInfor.text += "\n";
                lblSlaveInfor.text += GameTools.EncodeColor(new Color32(238, 186, 74, 0xff));
                // For example, a captive with gain 12 shows its name, then "愿望：+12/分钟" in gold on
                // the next line.
                lblSlaveInfor.text += "愿望：+" + vo.gain + "/分钟";
            }
        }
    }

    public int GetWashValue()
    {
        int value = 0;
        // For example, own hope 10 plus two used captives with gains 3 and 5 gives 18; with a
        // master, the result is 8. A null captive list returns only the first part.
        if (Manager<SlaveMgr>.GetIns().master == 0)
        {
            value += Manager<SlaveMgr>.GetIns().hope;
        }

        List<SlaveVo> enSlaveVoList = Manager<SlaveMgr>.GetIns().GetSlaveCatch();
        if (enSlaveVoList == null)
            return value;

        for (int i = 0; i < enSlaveVoList.Count; i++)
        {
            // Only occupied slots (used == 1) add their gain.
            if (enSlaveVoList[i].used == 1)
            {
                value += enSlaveVoList[i].gain;
            }
        }

        return value;
    }

    /// <summary>
    /// 帮助Button
    /// </summary>
    private void OnSlaveHelpBtnClick()
    {
        IDictionary help = BaseData.GetInst().GetPromptData(205004);
        string content = help["des"].ToString();
        HelpDialogWnd.Show("帮助", content);
    }

    // 立即领取Button
    private void OnSlaveGetBtnClick()
    {
        // Only sends the request; this method does not redraw the panel.
        SessionMgr.Instance().SendGetSlaveReward();
    }

    // 反抗暴动Button
    private void OnSlaveResistBtnClick()
    {
        // The resist request is sent first, then the battle loading window opens with ToggleID set
        // to -2.
        SessionMgr.Instance().SendResistSlaveRhsh();
        BattleMgr.GetIns().ToggleID = -2;
        WndMgr.Instance().ShowWnd(WndID.WND_ID_BATTLE_LOAD);
    }

    // 抢夺囚徒按钮
    private void OnSlaveCatchBtnClick()
    {
        // Catching is refused under the same condition that hides the resist button: no wish is
        // running, or its reward is already collectable.
        if ((!Manager<SlaveMgr>.GetIns().isWish) || Manager<SlaveMgr>.GetIns().CanGet())
        {
            GameTools.GetMain().GetComponent<Main>().ShowTips(201013);         // 如果已经领取或者根本没有开始许愿，则无法抢夺其他囚徒
            return;
        }
        GameObject current = UICamera.currentTouch.current;
        if (current == null)
            return;

        // The last character of the name is the slot number; for example,
        // CatchSlaveLG_Obj_Slave_Btn3 gives 3, and SlaveIndex becomes 2. int.Parse throws if that
        // character is not a digit.
        int index = int.Parse(current.name.Substring(current.name.Length - 1, 1));
        CatchSlaveWnd csWnd = (CatchSlaveWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_CATCH_SLAVE);
        if (csWnd == null)
            return;
        csWnd.SlaveIndex = index - 1;
    }

    // 囚徒详细信息描述面板
    private void OnSlaveInforBtnClick()
    {
        GameObject current = UICamera.currentTouch.current;
        if (current == null)
            return;
        Transform temp = current.transform.parent;
        if (temp == null)
            return;
        int index = 0;
        // TryParse lets a touch on an object whose parent name does not end in a digit simply do
        // nothing.
        bool boolTemp = int.TryParse(temp.name.Substring(temp.name.Length - 1, 1), out index);
        if (!boolTemp)
            return;
        SlaveInfoDialogWnd eDWnd = (SlaveInfoDialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SlaveInfoDialog);

        if (eDWnd == null)
            return;
        eDWnd.SetSlave(index - 1);
        eDWnd.SetTitle("提醒");
    }

    private void OnRewardBtnClick()
    {
        GameObject current = UICamera.currentTouch.current;
        if (current == null)
            return;

        // Walks up from the touched frame sprite through item to the reward box that holds the
        // UIData.
        Transform temp = current.transform.parent;
        if (temp == null)
            return;
        temp = temp.parent;
        if (temp == null)
            return;
        UIData data = temp.GetComponent<UIData>();
        if (data == null)
            return;
        if (data.Data == null)
            return;
        // Requires the exact type SlaveMgr.SlaveReward, so a subclass would be ignored.
        if (!data.Data.GetType().Equals(typeof(SlaveMgr.SlaveReward)))
            return;

        SlaveMgr.SlaveReward reward = (SlaveMgr.SlaveReward)data.Data;
        PropType type = BaseData.GetInst().GetPropType(reward.ResID);

        if (type == PropType.Skill)
        {
            SkillInfoWnd equipInfoWnd = (SkillInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SKILLINFO);
            if (equipInfoWnd == null)
                return;
            equipInfoWnd.ShowInfo(0, reward.ResID, -1, SkillInfoWnd.BtnShowType.CloseOnly, false, null);
            return;
        }
        if (type == PropType.None || type == PropType.Follower)
        {
            IDictionary proper = BaseData.GetInst().GetPropData(reward.ResID);
            if (proper != null)
            {
                // The prop's cType replaces the first type and picks the follower window, the
                // equipment window, or the plain prop window as a fallback.
                type = (PropType)int.Parse(proper["cType"].ToString());
                if (type == PropType.Follower)
                {
                    FollowerInfoWnd fInfoWnd = (FollowerInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FOLLOWINFO);
                    if (fInfoWnd == null)
                        return;
                    fInfoWnd.ShowInfo(reward.ResID, false, -1, FollowerInfoWnd.BtnShowType.CloseOnly);
                    return;
                }
                if (type == PropType.Weapon || type == PropType.Clothes || type == PropType.Belt || type == PropType.Decoration)
                {
                    EquipInfoWnd equipInfoWnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);
                    if (equipInfoWnd == null)
                        return;
                    equipInfoWnd.ShowInfo(reward.ResID, -1, EquipInfoWnd.BtnShowType.CloseOnly);
                    return;
                }
                PropInfoWnd pInfoWnd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);
                if (pInfoWnd == null)
                    return;
                pInfoWnd.SetProp(reward.ResID, -1);
            }
        }
    }

    // 刷新囚徒
    private void OnRefreshBtnClick()
    {
        // The price is only compared here; gold is not deducted locally.
        if (PlayerInfo.GetIns().gold >= GOLDREFRESH)
        {
            SessionMgr.Instance().SendRefreshSlaveReward();
        }
        else
        {
            WndMgr.Instance().ShowWnd(WndID.WND_ID_RECHARGE);
        }
    }

    private void OnStartBtnClick()
    {
        // Only sends the request; the view changes once SlaveMgr reports isWish and the panel is
        // redrawn.
        SessionMgr.Instance().SendBeginWish();
    }

    private void GetDataCircle()
    {
        // Nothing is shown or added unless a wish is running and the tick is enabled.
        if (canUpdate == true && Manager<SlaveMgr>.GetIns().isWish == true)
        {
            TimeSpan daojishi = Manager<SlaveMgr>.GetIns().GetCutDownTime();
            StringBuilder daojishitext = new StringBuilder();
            // Days are folded into hours; for example, 1 day 2 h 5 min 9 s shows as 26:05:09.
            int hour = daojishi.Days * 24 + daojishi.Hours;
            int minute = daojishi.Minutes;
            // Only the padding "0" is conditional; the Append after the semicolon always runs.
            if (hour < 10) daojishitext.Append("0"); daojishitext.Append(hour);
            daojishitext.Append(":");
            if (daojishi.Minutes < 10) daojishitext.Append("0"); daojishitext.Append(daojishi.Minutes);
            daojishitext.Append(":");
            if (daojishi.Seconds < 10) daojishitext.Append("0"); daojishitext.Append(daojishi.Seconds);
            lblHopeValue.text = daojishitext.ToString();

            // Fires whenever the minute field changes, roughly once per minute of countdown, and
            // adds one minute's hope.
            if (minute != oldMinutes)               // 一分钟加一次愿望
            {
                oldMinutes = minute;
                Manager<SlaveMgr>.GetIns().growvalue += GetWashValue();
                GDebug.Log5("Slave grown : " + Manager<SlaveMgr>.GetIns().growvalue);
                SetWishValue();
            }

            // Once the reward is collectable, ticking stops and the panel switches to the get
            // view.
            if (Manager<SlaveMgr>.GetIns().CanGet())
            {
                canUpdate = false;
                SetWorkState();
            }
        }
    }
}
