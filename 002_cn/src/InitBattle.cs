/*
 * Plays back a battle that was worked out in advance. Init builds both sides' cards from
 * BattleMgr's lists. StartBattle schedules the intro, the buff phase and TotalAttack, and
 * TotalAttack turns every cell of every round into a delayed Attack call. Nearly all sequencing
 * uses zero-length iTween tweens: the delay is the wait, and the oncomplete callback, sent back to
 * this component by name, is the next step. Attack decodes one 14-value order, maps slot numbers
 * to card indices through the last digit of each card name, fills the shared attacker, defender
 * and FX-position fields, and hands off to the animation, damage-number and HP-bar code.
 * BattleFinish ends the fight once one side has no active card, and ShowFollowUpInfo routes to a
 * follow-up chosen by toggleID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class InitBattle : MonoBehaviour
{
    public enum BattleEnum
    {
        FINISHED = 99999
    }

    /// <summary>
    /// Buff categories. Skill data marks a buff with skillType equal to the enum value plus 8, so
    /// ATTACK, DEFENCE and AGILITY buffs have skillType 8, 9 and 10 in BuffTypeNum,
    /// ContainsSkillType, DisplayBuff and DisplayBuffSkillText. The enum values also index
    /// arr_SelfBuffInterval and arr_EnemyBuffInterval.
    /// </summary>
    private enum BuffType
    {
        ATTACK = 0,
        DEFENCE = 1,
        AGILITY = 2
    };

    /// <summary>
    /// Own-side grid origin and spacing used by SetSelfPos. Even slot indices sit on a row at y 360
    /// and odd ones on a second row 175 lower, and each pair shares a column 140 wide. For example,
    /// index 3 lands at x -210 + 1 × 140 = -70, y 185.
    /// </summary>
    private const int SelfIndex1PosX = -210;
    private const int SelfIndex1PosY = 360;
    private const int i_SelfRowDistance = 175;
    private const int i_SelfColumnDistance = 140;
    /// <summary>
    /// Enemy grid used by SetEnemyPos and by the front rows of formations 3 and 4. Even indices sit
    /// at y -340 and odd ones 140 higher at y -200, with columns 120 apart, so index 5 lands at x
    /// -180 + 2 × 120 = 60, y -200.
    /// </summary>
    private const int EnemyIndex1PosX = -180;
    private const int EnemyIndex1PosY = -340;
    private const int i_EnemyRowDistance = 140;
    private const int i_EnemyColumnDistance = 120;
    /// <summary>
    /// Base durations in seconds. A normal attack flies for cardFlyTime each way, and TotalAttack
    /// budgets normalAttackTime per normal cell. Buff skill texts rise for buffTextFlyTime each,
    /// and f_MulOpDelay is the pause between the multi-operation cue and the attack that follows
    /// it.
    /// </summary>
    private const float cardFlyTime = 0.3f;
    private const float normalAttackTime = 1.6f;
    private const float buffTextFlyTime = 0.4f;
    private const float f_MulOpDelay = 1.0f;

    /// <summary>
    /// Time.timeScale values for the 1x, 2x and 4x settings, applied by SetSpeedUpImg and
    /// SetTimeScale; any other setting leaves the time scale unchanged. LevelRestrict_Speed2 is the
    /// player level from which NewSpeedUp allows more than 1x.
    /// </summary>
    private const float TimeScale_Speed1 = 1.4f;
    private const float TimeScale_Speed2 = 2.0f;
    private const float TimeScale_Speed4 = 3.0f;
    private const int LevelRestrict_Speed2 = 1;

    /// <summary>
    /// Scene objects found under BattleContent by Init. Panel, battleContent, CellAnchor,
    /// EnemyAnchor and SelfAnchor mostly carry the zero-length tweens that fire delayed callbacks;
    /// CellAnchor is also the fly-to point for skill move mode 2.
    /// </summary>
    private GameObject Panel;
    private GameObject BGAnchor;
    private GameObject obj_bgAnchorLable;
    private GameObject EnemyAnchor;
    private GameObject SelfAnchor;
    private GameObject CellAnchor;

    private GameObject battleContent;
    /// <summary>
    /// Card objects per side, in the same order as selfList and enemyList. Each card is named with
    /// a side prefix followed by its one-digit board slot, and GetIndex, AddMultiOpLight1 and the
    /// group-attack code read the slot back from that last character.
    /// </summary>
    public GameObject[] arr_selfCards;
    public GameObject[] arr_enemyCard;
    /// <summary>
    /// Total HP (arr_*Blood) and running HP (arr_*CurBlood) per card, indexed like the card arrays.
    /// The HP bar code divides current by total and draws a full bar 80 units wide.
    /// </summary>
    public int[] arr_selfBlood;
    public int[] arr_enemyBlood;
    public int[] arr_selfCurBlood;
    public int[] arr_enemyCurBlood;
    private GameObject go_selfs;
    private GameObject go_enemies;
    private GameObject attackPrefab;
    private GameObject attack;

    private GameObject SkillTextForBuffPrefab;
    private GameObject skillTextForBuff;

    private GameObject go_operationSign;
    private GameObject pfb_battleNum;
    private GameObject overComePfb;

    private GameObject go_fierceAttack;
    private string str_fierceAttack = "Fighting53";
    private GameObject go_miss;
    private string str_miss = "Fighting50";
    private string str_agile = "Fighting44";
    private string str_attack = "Fighting48";
    private string str_defense = "Fighting47";
    private string str_IgnoreDefence = "Fighting52";
    private string str_bBeRestrained = "Fighting77";
    private GameObject go_ignoreDefence;
    private GameObject go_ignoreDefenceAnimPrefab;
    private GameObject go_ignoreDefenceAnim;
    private GameObject go_seriesAttack;
    private GameObject go_addAttackBuffPrefab;
    private GameObject go_addAttackBuff;
    private GameObject go_openingAnim;

    private GameObject go_multiOperation;
    private GameObject go_multiOpLight1;
    private GameObject go_multiOpLight1Prefab;
    private GameObject go_multiOpLight2;
    private GameObject go_multiOpLight2Prefab;

    private GameObject go_fxContent;
    private GameObject go_maskPrefab;
    private GameObject go_mask;
    private GameObject go_averageAgilityBGPrefab;
    private GameObject go_enemyAgilityBG;
    private GameObject go_selfAgilityBG;
    private GameObject go_battleFinish;
    private GameObject go_battleResultBG;
    private GameObject go_curUnitNum_top;
    private GameObject go_times;
    private GameObject go_cardEdgePrefab;
    private GameObject go_cardEdge;
    private UILabel lblHuiHeShu;
    private GameObject curRoundNumPanel;
    private GameObject go_typeTarget;
    /// <summary>
    /// Target-effect prefabs chosen by a card's effectID in DisplayTypeAttack: effectID 1, 2 and 3
    /// use entries 0, 1 and 2.
    /// </summary>
    private GameObject[] go_AttckPfb = new GameObject[3];
    private string cardDesName = "zhan_dou_si_wang";
    /// <summary>
    /// Digit objects from the latest DisplayDigits call. The array has six slots, so a drawn number
    /// can have at most six digits. Each call overwrites the slots it uses, so moves and fades for
    /// a number must be queued before the next number is drawn.
    /// </summary>
    private GameObject[] go_Number = new GameObject[6];
    private GameObject go_palmAttackPfb;
    private GameObject go_swordAttackPfb;
    private GameObject go_clawAttackPfb;
    /// <summary>
    /// Enemy local positions for formations 2 to 6, filled by InitF2Pos to InitF6Pos. BattleTools
    /// converters map a slot number to an index in these arrays.
    /// </summary>
    private Vector3[] vec3_monsterPosF5;
    private Vector3[] vec3_monsterPosF2;
    private Vector3[] vec3_monsterPosF3;
    private Vector3[] vec3_monsterPosF4;
    private Vector3[] vec3_monsterPosF6;
    /// <summary>
    /// Grid positions for 8, 6 and 4 cards per side, built by InitStartPosition; SetSelfPosLV and
    /// SetEnemyPosLV pick one of them by level.
    /// </summary>
    private Vector3[] vec3_enemyPosition;
    private Vector3[] vec3_enemyPosition6;
    private Vector3[] vec3_enemyPosition4;
    private Vector3[] vec3_selfPosition;
    private Vector3[] vec3_selfPosition6;
    private Vector3[] vec3_selfPosition4;
    private string s_HPValueName;
    /// <summary>
    /// Board slot numbers parsed from FightingMgr's self and enemy arrays. Entry i is the slot of
    /// card i, so it both names the card and picks its grid position.
    /// </summary>
    private List<int> arr_PosIndex;
    private List<int> arr_selfPosIndex;
    private List<int> arr_enemyPosIndex;
    /// <summary>
    /// Per round, the cards that get a multi-operation light, from BattleTools.MultiOpIndex.
    /// Positive numbers are own slots and negative numbers are enemy slots with the sign flipped,
    /// as AddMultiOpLight1 reads them.
    /// </summary>
    private List<List<int>> list_MultiOpIndex;
    private float fxOffset;

    /// <summary>
    /// FX-camera positions of each grid slot, computed in StartBattle by InitSelfFXPosition and
    /// InitEnemyFXPosition. F1 is the 8-slot enemy grid, F14 and F16 are the 4- and 6-slot grids,
    /// and F2 to F5 are the monster formations.
    /// </summary>
    [HideInInspector]
    public Vector3[] vec3_enemyFXPosition_F1;
    [HideInInspector]
    public Vector3[] vec3_enemyFXPosition_F16;
    [HideInInspector]
    public Vector3[] vec3_enemyFXPosition_F14;
    [HideInInspector]
    public Vector3[] vec3_selfFXPosition;
    [HideInInspector]
    public Vector3[] vec3_selfFXPosition6;
    [HideInInspector]
    public Vector3[] vec3_selfFXPosition4;
    [HideInInspector]
    private Vector3[] vec3_enemyFXPosition_F2;
    [HideInInspector]
    private Vector3[] vec3_enemyFXPosition_F3;
    [HideInInspector]
    private Vector3[] vec3_enemyFXPosition_F4;
    [HideInInspector]
    private Vector3[] vec3_enemyFXPosition_F5;
    /// <summary>
    /// Defenders of the current cell, handed to FXPlayer together with fxPos_dfns. Attack clears
    /// all 13 entries first, so a single-target cell never inherits targets left by an earlier
    /// group attack.
    /// </summary>
    [HideInInspector]
    private GameObject[] arr_curDefenders = new GameObject[13];
    [HideInInspector]
    private GameObject go_curAttacker;
    private Vector3[] fxPos_dfns = new Vector3[13];
    [HideInInspector]
    public List<FightingVo> selfList;
    [HideInInspector]
    public List<FightingVo> enemyList;
    [HideInInspector]
    public List<RoundVo> roundList;
    [HideInInspector]
    public int[] arr_enemyHP;
    [HideInInspector]
    public int[] arr_selfHP;

    /// <summary>
    /// Damage and death flags of the current cell, indexed by slot number minus one. Single attacks
    /// use entry 0 and group attacks fill one entry per hit slot. TriggerEffect reads the nonzero
    /// entries back as the list of hit slots.
    /// </summary>
    private int[] groupHP = new int[8];
    private int[] groupDead = new int[8];
    private bool isSelfAttack;
    private int sexType;
    private Vector3 fxPos_atk;
    /// <summary>
    /// Per-target hit rows for skills timed by XLFDTime or set up by MassiveSkillAttack2. FXTime
    /// counts their entries to lengthen the effect, and DisplaySpecialEffect passes them to
    /// FXPlayer.
    /// </summary>
    private List<List<int>> list_damageValues;

    /// <summary>
    /// These hold slot numbers when Attack reads them and are replaced by card array indices once
    /// SetFXPos has used the slot numbers.
    /// </summary>
    [HideInInspector]
    public int attackerIndex;
    [HideInInspector]
    public int defenderIndex;
    public int attackSkill;
    private int triggerEffect;
    private bool isSeries;
    private bool isBossFight;
    /// <summary>
    /// Overcome flag from the order's last value: 1 marks a single target, and -1 marks a group
    /// whose slots are the nonzero entries of overcome. MassiveSkillAttack1 and MassiveSkillAttack2
    /// rebuild overcome with eight entries.
    /// </summary>
    public int isOvercome;
    private bool isExtreme;
    public int[] overcome;
    private int recoverHPValue;
    /// <summary>
    /// Shared timing for floating labels. A label usually starts fading after startFadeDelayTime
    /// (0.7 s) and fades over fadeTime (0.3 s), so it is gone one second after it appears.
    /// </summary>
    private float displayTime = 0.5f;
    private float delayTime;
    private float startFadeDelayTime = 0.7f;
    private float fadeTime = 0.3f;
    private int Posy;
    private int EndPosy = 60;
    private int fiercePosy;
    /// <summary>
    /// Multiplier on scheduled delays and durations. It is private and only ever set to 1.0, so
    /// changes of pace go through Time.timeScale instead.
    /// </summary>
    private float speed = 1.0f;
    private int fxStage = 1;
    private int toggleID;
    private Vector3 selfCentrePos;
    /// <summary>
    /// Static handle to the active instance, set in both Start and Init.
    /// </summary>
    [HideInInspector]
    public static InitBattle ib;
    private GameObject btn_SpeedUp;
    private GameObject btn_SkipBattle;
    /// <summary>
    /// While true, DisplayDigits draws no sign sprite and puts the digits on a fixed row at y -25.
    /// It is set for the agility intro and the suppress level-up number, and ChangeIsAverageAgility
    /// clears it.
    /// </summary>
    private bool isAverageAgility;
    private int curBuffStage;
    private int speedUp_RoundIndex;
    private int speedUp_CellIndex;
    /// <summary>
    /// Chosen speed setting, 1, 2 or 4. NewSpeedUp doubles it and StartBattle restores it from
    /// PlayerPrefs.
    /// </summary>
    private int SpeedUpTimes = 1;
    /// <summary>
    /// Battle phase marker: 1 during the intro and fade-in, 2 in the buff phase, and 3 once
    /// TotalAttack has scheduled every attack.
    /// </summary>
    private int stage = 1;
    private string fxName = string.Empty;
    /// <summary>
    /// Seconds reserved for each buff type per side, filled by FillArrInterval. Their sums decide
    /// how long StartBattle waits before TotalAttack.
    /// </summary>
    private float[] arr_SelfBuffInterval = new float[3];
    private float[] arr_EnemyBuffInterval = new float[3];
    private FXPlayer fxPlayer;
    private bool isBattleResultShowed;
    /// <summary>
    /// Speed tip labels still on screen, at most three. DesTips removes each one when its fade
    /// ends.
    /// </summary>
    private List<GameObject> tipsList = new List<GameObject>();
    private UIFont wmhForLabel;
    private float damageValueDelay = 0.35f;
    private Camera camL1;
    private Camera cameraForFX;

    [HideInInspector]
    public int cellIndex, roundIndex;
    private bool isSkipBtnColliderTrue;
    private bool isTipsShowed;
    /// <summary>
    /// Wait used by PlayOvercome for skill overcomes: the skill's FXTime minus 0.7 s.
    /// </summary>
    private float delay;
    private int skillType;
    /// <summary>
    /// Defender handed to PlayOvercomNormalAttack, because Invoke cannot pass an argument. A second
    /// normal-attack overcome within 0.35 s replaces it before the first label is drawn.
    /// </summary>
    private GameObject obj;
    private UISprite uiSprite;
    private bool disableCheatSpeedUp;
    private int[] cellNum;
    private static Dictionary<string, int> gd;

    /// <summary>
    /// Round-start lights still attached to cards. GetDataCircle keeps their particle size in step
    /// with the card scale, and DisplayMultiOpLight2 removes a card's light when that card acts.
    /// </summary>
    private List<GameObject> list_multiOpLight1 = new List<GameObject>();
    /// <summary>
    /// Sprite-name prefix for digits. DisplayDigits appends the digit, or 10 for the sign sprite.
    /// </summary>
    private string numPrefix = string.Empty;

    /// <summary>
    /// Registers the boss and offline listeners, publishes the instance and starts polling
    /// GetDataCircle every 0.1 s. Building the battle is left to separate Init and StartBattle
    /// calls.
    /// </summary>
    public void Start()
    {
        Messenger.AddListener(EventID.BOSSOVER, getBattleBossTimeOverInfo);
        Messenger.AddListener(10241, getBattleBossTenInfo);
        Messenger.AddListener(EventID.ID_OFFLINE, enforceOffLine);
        speed = 1.0f;
        ib = this;
        InvokeRepeating("GetDataCircle", 0.0f, 0.1f);
    }

    /// <summary>
    /// Offline handler. It tears the battle down and sets the global time scale back to 1.
    /// </summary>
    public void enforceOffLine()
    {
        ClearBattleObjects();
        Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Builds the battle scene from BattleMgr's current lists. It sizes the per-card arrays, looks
    /// up scene objects and prefabs, wires the two buttons, reads the formation and background from
    /// toggleID, and creates both sides' cards fully transparent. It must run before StartBattle,
    /// which needs the placed cards to compute FX positions. It returns early, creating no cards,
    /// when no BattleContent object exists.
    /// </summary>
    public void Init()
    {
        selfList = BattleMgr.GetIns().selfList;
        enemyList = BattleMgr.GetIns().enemyList;
        roundList = BattleMgr.GetIns().roundList2;

        GDebug.Log5("selfList.Count = " + selfList.Count);
        GDebug.Log5("enemyList.Count = " + enemyList.Count);

        #region "INIT FIGHTING ARRAY"
        // The arrays are sized from the list counts, so card i, its HP entries and list entry i
        // stay aligned for the whole battle.
        this.arr_selfCards = new GameObject[selfList.Count];
        this.arr_enemyCard = new GameObject[enemyList.Count];
        this.arr_selfBlood = new int[selfList.Count];
        this.arr_enemyBlood = new int[enemyList.Count];
        this.arr_selfCurBlood = new int[selfList.Count];
        this.arr_enemyCurBlood = new int[enemyList.Count];
        #endregion

        #region "INIT GAMEOBJECTS"
        this.battleContent = GameObject.Find("BattleContent");
        this.go_fxContent = GameObject.Find("FXContent");
        if (battleContent == null)
            return;
        this.Panel = GameTools.GetGameObject("BGPanel", this.battleContent);
        this.BGAnchor = GameTools.GetGameObject("BGAnchor", this.battleContent);
        this.obj_bgAnchorLable = GameTools.GetGameObject("BGAnchorLableTip", this.battleContent);
        this.CellAnchor = GameTools.GetGameObject("CellAnchor", this.battleContent);
        this.SelfAnchor = GameTools.GetGameObject("SelfAnchor", this.battleContent);
        this.EnemyAnchor = GameTools.GetGameObject("EnemyAnchor", this.battleContent);
        this.go_selfs = GameTools.GetGameObject("Selfs", this.battleContent);
        this.go_enemies = GameTools.GetGameObject("Enemies", this.battleContent);
        this.btn_SpeedUp = GameTools.GetGameObject("SpeedUpButton", this.battleContent);
        this.btn_SkipBattle = GameTools.GetGameObject("SkipButton", this.battleContent);

        // The opening effect is a child of this object, not of BattleContent; it plays with its
        // start sound on every Init.
        this.go_openingAnim = GameTools.GetGameObject("zhan_dou_kai_chang", this.gameObject);
        if (this.go_openingAnim != null)
        {
            this.go_openingAnim.SetActive(true);
            this.go_openingAnim.GetComponent<ParticleSystem>().Play();
            Music.getInit().PlaySound("BattleStart");
        }

        // The speed button sends NewSpeedUp to battleContent, and limitPressTime is turned off for
        // it, unlike the skip button below.
        UIButtonMessage btnMsg1 = this.btn_SpeedUp.GetComponent<UIButtonMessage>();
        if (btnMsg1 == null)
            btnMsg1 = this.btn_SpeedUp.AddComponent<UIButtonMessage>();
        btnMsg1.limitPressTime = false;
        btnMsg1.target = this.battleContent;
        btnMsg1.functionName = "NewSpeedUp";

        this.go_times = GameTools.GetGameObject("SpeedUpTimes", battleContent);

        UIButtonMessage btnMsg2 = this.btn_SkipBattle.GetComponent<UIButtonMessage>();
        if (btnMsg2 == null)
            btnMsg2 = this.btn_SkipBattle.AddComponent<UIButtonMessage>();
        btnMsg2.target = this.battleContent;
        btnMsg2.functionName = "SkipBattle";

        // With skipping allowed, both buttons sit 120 units either side of center; otherwise the
        // speed button is centered and the skip button hidden.
        if (BattleMgr.GetIns().CanSkip)
        {
            this.btn_SpeedUp.transform.localPosition = new Vector3(-120f, this.btn_SpeedUp.transform.localPosition.y, this.btn_SpeedUp.transform.localPosition.z);
            this.btn_SkipBattle.transform.localPosition = new Vector3(120f, this.btn_SkipBattle.transform.localPosition.y, this.btn_SkipBattle.transform.localPosition.z);
            this.btn_SpeedUp.SetActive(true);
            this.btn_SkipBattle.SetActive(true);
        }

        if (!BattleMgr.GetIns().CanSkip)
        {
            this.btn_SpeedUp.transform.localPosition = new Vector3(0f, this.btn_SpeedUp.transform.localPosition.y, this.btn_SpeedUp.transform.localPosition.z);
            this.btn_SpeedUp.SetActive(true);
            this.btn_SkipBattle.SetActive(false);
        }

        // Both colliders start disabled. SetTimeScale enables the speed button when the intro
        // timer fires, and SetSkipBtnColliderTrue enables skip half a second after the first round
        // number is shown.
        this.btn_SkipBattle.GetComponent<Collider>().enabled = false;
        this.btn_SpeedUp.GetComponent<Collider>().enabled = false;
        this.isSkipBtnColliderTrue = false;

        this.attackPrefab = PrefabMgr.Instance().GetPrefab("AddAttack");
        this.SkillTextForBuffPrefab = PrefabMgr.Instance().GetPrefab("BuffSkillText");
        this.go_ignoreDefenceAnimPrefab = PrefabMgr.Instance().GetPrefab("po_fang");
        this.go_maskPrefab = PrefabMgr.Instance().GetPrefab("Mask");
        this.go_averageAgilityBGPrefab = PrefabMgr.Instance().GetPrefab("AverageAgilityBG");

        this.go_multiOpLight1Prefab = PrefabMgr.Instance().GetPrefab("buff_guang_quan1");
        this.go_multiOpLight2Prefab = PrefabMgr.Instance().GetPrefab("buff_guang_quan2");
        this.go_cardEdgePrefab = PrefabMgr.Instance().GetPrefab("cardedge");

        this.go_AttckPfb[0] = PrefabMgr.Instance().GetPrefab("dao_jian_gong_ji_guang");
        this.go_AttckPfb[1] = PrefabMgr.Instance().GetPrefab("zhang_gong_ji_mu_biao");
        this.go_AttckPfb[2] = PrefabMgr.Instance().GetPrefab("zhao_gong_ji_mu_biao");

        this.go_palmAttackPfb = PrefabMgr.Instance().GetPrefab("zhang_gong_ji_mu_biao");
        this.go_swordAttackPfb = PrefabMgr.Instance().GetPrefab("dao_jian_gong_ji_guang");
        this.go_clawAttackPfb = PrefabMgr.Instance().GetPrefab("zhao_gong_ji_mu_biao");

        this.pfb_battleNum = PrefabMgr.Instance().GetPrefab("BattleNumber");
        this.overComePfb = PrefabMgr.Instance().GetPrefab("overCome_Battle");

        // GetCamToFxcam uses the UI camera and the FX camera to project card positions into FX
        // space.
        this.camL1 = GameObject.Find("UICamera_L1").GetComponent<Camera>();
        this.cameraForFX = GameObject.Find("CameraForFX").GetComponent<Camera>();
        #endregion
        #region "INIT POSITION"

        // The position tables must exist before the cards are created, because card placement
        // reads them.
        ib = this;
        this.InitStartPosition();
        this.InitF2Pos();
        this.InitF3Pos();
        this.InitF4Pos();
        this.InitF5Pos();
        this.InitF6Pos();

        // Entry i of each list is the board slot of card i on that side.
        arr_selfPosIndex = BattleTools.GetIns().ParseArray(Manager<FightingMgr>.GetIns().selfArray);
        arr_enemyPosIndex = BattleTools.GetIns().ParseArray(Manager<FightingMgr>.GetIns().enemyArray);

        this.toggleID = BattleMgr.GetIns().ToggleID;

        // Toggles from 140000 to 159999 carry a formation and background in their mix data. Below
        // 150000 the fight is a normal one and above it a boss fight, which takes the other
        // StartBattle timeline. Every other toggle uses formation 0, the level-based enemy grid.
        if (this.toggleID >= 140000 && this.toggleID < 160000)
        {
            IDictionary dataGetMixData = BaseData.GetInst().GetMixData(toggleID);
            this.formation = int.Parse(dataGetMixData["formation"].ToString());
            GDebug.Log5(" formation = " + this.formation);
            if (this.toggleID >= 140000 && this.toggleID < 150000)
            {
                this.isBossFight = false;
            }
            else if (this.toggleID >= 150000 && this.toggleID < 160000)
            {
                this.isBossFight = true;
            }
            string battleBGName = BattleMgr.GetIns().battleBGName;
            // Debug builds take the background named in the mix data instead of BattleMgr's.
            if (Utility.IsDebug)
            {
                battleBGName = dataGetMixData["Background"].ToString();
            }
            GameObject obj_battleBG = GameTools.GetGameObject("BattleBG", this.battleContent);
            UISprite battleBG = obj_battleBG.GetComponent<UISprite>();

            UIAtlas bgAtlas = PrefabMgr.Instance().GetAtlas(battleBGName);
            if (bgAtlas != null)
                GameTools.SetImage(battleBG, bgAtlas, battleBGName);
            else
                GDebug.Log5(" bgAtlas is null !!! ");
        }
        else
        {
            this.formation = 0;
            GDebug.Log5(" formation = " + this.formation);
            GameObject obj_battleBG = GameTools.GetGameObject("BattleBG", this.battleContent);
            UISprite battleBG = obj_battleBG.GetComponent<UISprite>();

            string battleBGName = BattleMgr.GetIns().battleBGName;
            if (Utility.IsDebug)
            {
                battleBGName = "BattleBackground1";
            }

            GDebug.Log5("BattleMgr.GetIns().battleBGName = " + BattleMgr.GetIns().battleBGName);

            UIAtlas bgAtlas = PrefabMgr.Instance().GetAtlas(battleBGName);
            if (bgAtlas != null)
                GameTools.SetImage(battleBG, bgAtlas, battleBGName);
            else
                GDebug.Log5(" bgAtlas is null !!! ");
        }

        // One entry per round; AddMultiOpLight1 indexes it by round number minus one.
        this.list_MultiOpIndex = new List<List<int>>();
        this.list_MultiOpIndex = BattleTools.GetIns().MultiOpIndex(roundList);

        int enemyLV = Manager<FightingMgr>.GetIns().enemyLV;
        GDebug.Log5(" Init : enemyLv = " + enemyLV);

        // Formation 0 builds the level-based enemy grid and 1 to 6 the monster layouts. Any other
        // formation value creates no enemy cards.
        if (this.formation == 0)
            InitEnemy2();
        else if (this.formation >= 1 && this.formation <= 6)
            InitMonster(this.formation);

        InitSelf2();

        this.lblHuiHeShu = GameTools.GetComponent<UILabel>("Label_2_BattleContent_HuiHeShu", battleContent);
        this.curRoundNumPanel = GameTools.GetGameObject("CurRoundNum", battleContent);
        this.go_curUnitNum_top = GameTools.GetGameObject("unitNum_top", battleContent);
        UISprite pannel = go_curUnitNum_top.GetComponent<UISprite>();


        if (fxPlayer == null)
            fxPlayer = FXPlayer.GetIns();
        isBattleResultShowed = false;
        // Font for the speed tip labels added by AddTipsLabel.
        wmhForLabel = PrefabMgr.Instance().GetPrefab("MiNiJianLingXin28").GetComponent<UIFont>();
        #endregion
        // Turns keys 3 and 4 in GetDataCircle back on; BattleFinish turns them off once the result
        // is decided.
        this.disableCheatSpeedUp = false;
    }

    #region "CARD FLOAT"
    /// <summary>
    /// Starts an endless ping-pong bob on every card. Each card gets a random start offset of up to
    /// 0.1 s, so the cards do not move in step.
    /// </summary>
    void CardFloat()
    {
        int len = arr_selfCards.Length;
        for (int i = 0; i < len; i++)
        {
            iTween.MoveBy(this.arr_selfCards[i], iTween.Hash("y", 0.05, "x", 0.01, "islocal", true, "time", 0.5, "delay", UnityEngine.Random.Range(0.01f, 0.1f),
                "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));
        }

        int length = arr_enemyCard.Length;
        for (int i = 0; i < length; i++)
        {
            iTween.MoveBy(this.arr_enemyCard[i], iTween.Hash("y", 0.05, "x", 0.01, "islocal", true, "time", 0.5, "delay", UnityEngine.Random.Range(0.01f, 0.1f),
                "easeType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong));

        }
    }
    #endregion

    #region "MAIN CAMERA ===>FX CAMERA"
    /// <summary>
    /// Projects an object's position from the UI camera into FX space: world to screen through
    /// camL1, then screen back to world through cameraForFX at depth z. A null object yields
    /// Vector3.zero.
    /// </summary>
    Vector3 GetCamToFxcam(GameObject obj, float z)
    {
        Vector3 ret;
        ret = new Vector3();

        if (obj != null)
        {
            Vector3 vCam = camL1.WorldToScreenPoint(obj.transform.position);
            ret = cameraForFX.ScreenToWorldPoint(new Vector3(vCam.x, vCam.y, z));
        }
        return ret;
    }
    /// <summary>
    /// Converts the first index local grid positions under the own-side root into FX-space points.
    /// It moves one temporary child to each position, projects it, and destroys the helper at the
    /// end. Odd indices (the row 175 lower) are placed at FX depth 18 and even ones at 22, so the
    /// two rows sit at different depths.
    /// </summary>
    Vector3[] GetSelfFxPos(int index, Vector3[] selfPos)
    {
        Vector3[] ret = new Vector3[index];
        GameObject go_temp = new GameObject();
        go_temp.transform.parent = go_selfs.transform;
        go_temp.transform.localPosition = Vector3.zero;
        for (int i = 0; i < index; i++)
        {
            go_temp.transform.localPosition = selfPos[i];

            if (i % 2 != 0)
                ret[i] = GetCamToFxcam(go_temp, 18);
            else
                ret[i] = GetCamToFxcam(go_temp, 22);
        }
        Destroy(go_temp);
        go_temp = null;
        return ret;
    }
    /// <summary>
    /// Enemy counterpart of GetSelfFxPos: even indices at FX depth 26 and odd indices at 30.
    /// </summary>
    Vector3[] GetEnemyFxPos(int index, Vector3[] vecEnemyPos)
    {
        Vector3[] ret = new Vector3[index];
        GameObject go_temp = new GameObject();
        go_temp.transform.parent = go_enemies.transform;
        go_temp.transform.localPosition = Vector3.zero;
        for (int i = 0; i < index; i++)
        {
            go_temp.transform.localPosition = vecEnemyPos[i];

            if (i % 2 == 0)
                ret[i] = GetCamToFxcam(go_temp, 26);
            else
                ret[i] = GetCamToFxcam(go_temp, 30);
        }
        Destroy(go_temp);
        go_temp = null;
        return ret;
    }

    /// <summary>
    /// Variant for the monster formations, where depth follows the index instead of row parity.
    /// Indices 4 and up, or every index when bZ30 is set, use depth 30 and the rest use 26. In
    /// formation 3 the four cards at y -400 get 26 and the two at y -220 get 30.
    /// </summary>
    Vector3[] GetEnemyFxPosType(int index, Vector3[] vecEnemyPos, bool bZ30 = false)
    {
        Vector3[] ret = new Vector3[index];
        GameObject go_temp = new GameObject();
        go_temp.transform.parent = go_enemies.transform;
        go_temp.transform.localPosition = Vector3.zero;
        for (int i = 0; i < index; i++)
        {
            go_temp.transform.localPosition = vecEnemyPos[i];

            if (i >= 4 || bZ30)
                ret[i] = GetCamToFxcam(go_temp, 30);
            else
                ret[i] = GetCamToFxcam(go_temp, 26);
        }
        Destroy(go_temp);
        go_temp = null;
        return ret;
    }

    /// <summary>
    /// FX positions for all three own grid sizes. This needs camL1, cameraForFX and go_selfs from
    /// Init.
    /// </summary>
    void InitSelfFXPosition()
    {
        vec3_selfFXPosition = GetSelfFxPos(8, vec3_selfPosition);
        vec3_selfFXPosition4 = GetSelfFxPos(4, vec3_selfPosition4);
        vec3_selfFXPosition6 = GetSelfFxPos(6, vec3_selfPosition6);
    }

    /// <summary>
    /// Enemy FX tables for every layout. Formation 6 has no table of its own; SetFXPos and
    /// MassiveSkillAttack2 reuse the F2 table shifted one unit down.
    /// </summary>
    void InitEnemyFXPosition()
    {
        vec3_enemyFXPosition_F1 = GetEnemyFxPos(8, vec3_enemyPosition);
        vec3_enemyFXPosition_F14 = GetEnemyFxPos(4, vec3_enemyPosition4);
        vec3_enemyFXPosition_F16 = GetEnemyFxPos(6, vec3_enemyPosition6);
        vec3_enemyFXPosition_F2 = GetEnemyFxPos(3, vec3_monsterPosF2);

        vec3_enemyFXPosition_F3 = GetEnemyFxPosType(6, vec3_monsterPosF3);
        vec3_enemyFXPosition_F4 = GetEnemyFxPosType(7, vec3_monsterPosF4);
        vec3_enemyFXPosition_F5 = GetEnemyFxPosType(2, vec3_monsterPosF5, true);
    }
    #endregion "MAIN CAMERA ===>FX CAMERA"

    #region GAME CONTROL
    /// <summary>
    /// Cuts the battle short. It hides the battlefield except the background, card panel and
    /// opening effect, destroys spawned FX, hides every card, resets the time scale, and removes
    /// every iTween component under the battle and FX roots. The rest of the fight exists only as
    /// delayed iTween callbacks, so removing those components cancels every pending attack. It then
    /// lays a mask, sets the win flag from FightingMgr's BattleResult, plays the matching sound and
    /// calls ShowFollowUpInfo.
    /// </summary>
    void SkipBattle()
    {
        for (int i = 0; i < battleContent.transform.childCount; i++)
        {
            GameObject obj = battleContent.transform.GetChild(i).gameObject;
            if (obj.name != "BGPanel" && obj.name != "CardPanel" && obj.name != "zhan_dou_kai_chang")
                obj.SetActive(false);
        }

        // Everything under FXContent except its Anchors child was spawned for this battle, so it
        // is destroyed rather than hidden.
        for (int i = 0; i < go_fxContent.transform.childCount; i++)
        {
            GameObject go = go_fxContent.transform.GetChild(i).gameObject;
            if (go.name != "Anchors")
            {
                Destroy(go);
            }

        }

        for (int i = 0; i < go_enemies.transform.childCount; i++)
        {
            go_enemies.transform.GetChild(i).gameObject.SetActive(false);

        }

        for (int i = 0; i < go_selfs.transform.childCount; i++)
        {
            go_selfs.transform.GetChild(i).gameObject.SetActive(false);

        }

        // The time scale returns to 1 before the result music and the follow-up delay run.
        Time.timeScale = 1.0f;
        DesiChilerenTweens(battleContent);
        DesiChilerenTweens(go_fxContent);

        this.btn_SkipBattle.GetComponent<Collider>().enabled = false;
        this.btn_SpeedUp.GetComponent<Collider>().enabled = false;
        GameTools.GetGameObject("CurRoundNum", this.battleContent).SetActive(false);

        this.go_mask = NGUITools.AddChild(this.gameObject, this.go_maskPrefab);
        this.go_mask.transform.localPosition = new Vector3(0f, 0f, -76f);
        this.go_mask.transform.localScale = new Vector3(10000f, 10000f, 0f);

        // BattleResult 0 to 2 is a win and 3 or 4 a loss. For -1 the result follows whether the
        // boss died, and any other value leaves IsBattleWin as it was.
        switch (Manager<FightingMgr>.GetIns().BattleResult)
        {
            case -1:
                BattleMgr.GetIns().IsBattleWin = BattleMgr.GetIns().IsBossDie;
                break;
            case 0:
            case 1:
            case 2:
                BattleMgr.GetIns().IsBattleWin = true;
                Music.getInit().FadeInBGMusic("Victory", 2.5f, 2.5f, true);
                Music.getInit().PlaySound("BattleVectory");
                break;
            case 3:
            case 4:
                BattleMgr.GetIns().IsBattleWin = false;
                Music.getInit().PlaySound("BattleFailed");
                break;
        }

        // The follow-up comes after 0.5 s here, against one second after a battle that was played
        // to the end.
        ShowFollowUpInfo(0.5f);

        // In formation 0 fights, the training window is told that skip was pressed.
        TrainingWnd tw = (TrainingWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING);
        if (this.formation == 0 && tw != null)
            tw.isSkipBtnClicked = true;
    }


    /// <summary>
    /// Walks target's children. Each child whose name GameTools.GetGameObject cannot find under
    /// parent is hidden (type 0) or destroyed (type 1). A child whose name does exist under parent
    /// is searched recursively instead.
    /// </summary>
    void SetNonSelfObjFalse(Transform target, GameObject parent, int type = 0)
    {
        for (int i = 0; i < target.childCount; i++)
        {
            Transform childObj = target.GetChild(i);

            if (GameTools.GetGameObject(childObj.name, parent) == null)
            {
                if (type == 0)
                    childObj.gameObject.SetActive(false);
                if (type == 1)
                    Destroy(childObj.gameObject);
            }
            else
                SetNonSelfObjFalse(childObj, parent);
        }
    }

    /// <summary>
    /// Cycles the speed setting by doubling it: 1, 2, 4. It wraps to 1 when the doubled value
    /// exceeds the player's cap: 2 from level LevelRestrict_Speed2 below VIP 3, 4 from VIP 3, and 0
    /// below that level, so such a player always falls back to 1. For a VIP 1 player the presses
    /// give 2, then 4, which exceeds 2 and wraps to 1. The result is saved to PlayerPrefs and
    /// applied through SetSpeedUpImg.
    /// </summary>
    void NewSpeedUp()
    {
        GDebug.Log5(" ################################## Enter Brand New SpeedUp ################################## ");

        this.SpeedUpTimes = this.SpeedUpTimes * 2;

        int playerTimesRestrict = 0;

        //正常玩家
        if (PlayerInfo.GetIns().lv >= LevelRestrict_Speed2 && PlayerInfo.GetIns().viplv < 3)
        {
            playerTimesRestrict = 2;
        }

        if (PlayerInfo.GetIns().lv >= LevelRestrict_Speed2 && PlayerInfo.GetIns().viplv >= 3)
        {
            playerTimesRestrict = 4;
        }

        if (this.SpeedUpTimes > playerTimesRestrict)
        {
            this.SpeedUpTimes = 1;
        }

        // Players whose cap is not 4 get a tip on each press, with no more than three tips on
        // screen at once.
        if (playerTimesRestrict != 4 && this.tipsList.Count < 3)
        {
            ShowSpeedTips2(playerTimesRestrict);
        }

        PlayerPrefs.SetInt("PlayerSpeed", this.SpeedUpTimes);

        SetSpeedUpImg(this.SpeedUpTimes);
        GDebug.Log5("SpeedUpTimes = " + this.SpeedUpTimes);
        GDebug.Log5("Time.timeScale = " + Time.timeScale);
        GDebug.Log5(" ################################## Quit Brand New SpeedUp ################################## ");
    }

    /// <summary>
    /// Doubles Time.timeScale on each call and drops back to 1 once it reaches 32. From 1.4 the
    /// steps are 2.8, 5.6, 11.2 and 22.4, then 44.8 resets to 1. Once the result is shown, a call
    /// only resets the scale to 1.
    /// </summary>
    void NewSpeedUp_Cheat()
    {
        GDebug.Log5(" ################################## 作弊加速 ################################## ");

        if (this.isBattleResultShowed)
        {
            Time.timeScale = 1.0f;
            return;
        }

        Time.timeScale *= 2.0f;
        if (Time.timeScale >= 32.0f)
            Time.timeScale = 1.0f;
    }

    /// <summary>
    /// Single tip label. The text is chosen by restrictNum (1 or 2, otherwise empty); the label
    /// appears at the label anchor and fades out over one second after one second.
    /// </summary>
    void ShowSpeedTips(int restrictNum)
    {
        string tipStr = string.Empty;
        if (restrictNum == 1)
        {
            tipStr = BaseData.GetInst().GetTips(201205);
        }
        if (restrictNum == 2)
        {
            tipStr = BaseData.GetInst().GetTips(201206);
        }

        UILabel lbl_tips = NGUITools.AddWidget<UILabel>(this.obj_bgAnchorLable);
        lbl_tips.font = this.wmhForLabel;
        lbl_tips.effectStyle = UILabel.Effect.Outline;
        lbl_tips.text = tipStr;
        lbl_tips.transform.localScale = new Vector3(28f, 28f, 1f);
        NewTypeMethod(lbl_tips.gameObject, 1f, 1f, "FadeOut");
    }

    void SetisTipsShowedFalse()
    {
        this.isTipsShowed = false;
    }

    /// <summary>
    /// Stacked tip display. The first tip is added at once. When tips are already showing, each
    /// existing tip slides 30 units up over 0.25 s, and the new one is added 0.05 s later through a
    /// zero-length tween on the label anchor, in the spot the others moved out of.
    /// </summary>
    void ShowSpeedTips2(int restrictNum)
    {
        if (this.tipsList.Count >= 3)
            return;
        if (this.tipsList.Count == 0)
        {
            AddTipsLabel(restrictNum);
        }

        else if (this.tipsList.Count > 0)
        {
            iTween.ShakeRotation(this.obj_bgAnchorLable, iTween.Hash("z", 0, "time", 0, "delay", 0.05, "oncomplete", "AddTipsLabel", "oncompletetarget", this.gameObject, "oncompleteparams", restrictNum));

            for (int i = this.tipsList.Count - 1; i >= 0; i--)
            {
                if (this.tipsList[i] != null)
                    iTween.MoveTo(this.tipsList[i], iTween.Hash("y", this.tipsList[i].transform.localPosition.y + 30, "time", 0.25f, "islocal", true));
            }
        }
    }

    /// <summary>
    /// Creates a tip label at the anchor's origin, starts its 0.54 s fade after 0.5 s, and records
    /// it in tipsList. The fadeout_tips mode makes FadeMethod destroy it through DesTips, which
    /// also shrinks the list.
    /// </summary>
    void AddTipsLabel(int restrictNum)
    {
        string tipStr = string.Empty;
        if (restrictNum == 1)
        {
            tipStr = BaseData.GetInst().GetTips(201205);
        }
        else if (restrictNum == 2)
        {
            tipStr = BaseData.GetInst().GetTips(201206);
        }

        UILabel lbl_tips = NGUITools.AddWidget<UILabel>(this.obj_bgAnchorLable);
        lbl_tips.font = this.wmhForLabel;
        lbl_tips.effectStyle = UILabel.Effect.Outline;
        lbl_tips.text = tipStr;
        lbl_tips.transform.localPosition = new Vector3(0f, 0f, -100f);
        lbl_tips.transform.localScale = new Vector3(28f, 28f, 1f);
        NewTypeMethod(lbl_tips.gameObject, 0.54f, 0.5f, "fadeout_tips");
        this.tipsList.Add(lbl_tips.gameObject);
    }

    /// <summary>
    /// Shows the setting on the speed label and maps it to the time scale: 1 to 1.4, 2 to 2.0, 4 to
    /// 3.0. Other values change only the label.
    /// </summary>
    void SetSpeedUpImg(int speedUpTimes)
    {

        UILabel speedLabel = go_times.GetComponent<UILabel>();
        speedLabel.text = speedUpTimes.ToString();
        switch (speedUpTimes)
        {
            case 1:
                Time.timeScale = TimeScale_Speed1;
                break;
            case 2:
                Time.timeScale = TimeScale_Speed2;
                break;
            case 4:
                Time.timeScale = TimeScale_Speed4;
                break;
        }
    }

    /// <summary>
    /// Destroys every iTween component on target, which cancels its running tweens and every
    /// callback they would still fire.
    /// </summary>
    void DesiTweens(GameObject target)
    {
        iTween[] arr_iTween = target.GetComponents<iTween>();
        for (int i = 0; i < arr_iTween.Length; i++)
        {
            Destroy(arr_iTween[i]);
        }
    }

    /// <summary>
    /// Recursive form of DesiTweens that covers target and all of its descendants.
    /// </summary>
    void DesiChilerenTweens(GameObject target)
    {
        for (int i = 0; i < target.transform.childCount; i++)
        {
            Transform targetChildren = target.transform.GetChild(i);
            int tmp_count = targetChildren.childCount;
            if (tmp_count > 0)
            {
                DesiChilerenTweens(targetChildren.gameObject);
            }
            DesiTweens(targetChildren.gameObject);
        }
        DesiTweens(target);
    }

    /// <summary>
    /// Reads the round number shown on the round label; a label that is not a number gives 0.
    /// </summary>
    int CurRoundNum()
    {
        int roundNum = 0;
        int.TryParse(lblHuiHeShu.text, out roundNum);
        return roundNum;
    }

    /// <summary>
    /// Schedules the whole fight in one pass. For each cell of each round it adds the expected
    /// length of the previous cell to a running delay, builds the 14-value order Attack expects,
    /// and starts a zero-length tween on CellAnchor that calls Attack after that delay. Type 0
    /// rounds also show the round number and round-start lights, then pause 2.5 s. For a first
    /// round with a normal cell and a skill cell, the round display fires at 0.5 s, the first
    /// attack at 3.0 s and the second at 4.6 s.
    /// </summary>
    void TotalAttack()
    {
        this.stage = 3;
        GDebug.Log5(" *********************************************** stage = 3 **************************************************************");

        float delayTime = 0.0f;
        speedUp_RoundIndex = 0;
        for (int i = 0; i < roundList.Count; i++)
        {
            // Rounds of type -1 are skipped here, and the search below for the previous round
            // passes over them as well.
            if (this.roundList[i].type == -1)
                continue;
            int enemyHP = 0;
            int selfHP = 0;

            int list_count = roundList[i].GetRoundlist().Count;
            for (int j = 0; j < list_count; j++)
            {
                // In type 1 rounds, each cell after the first waits one extra second.
                if (i > 0 && roundList[i].type == 1 && j > 0)
                {
                    delayTime += 1 * speed;
                }

                // A cell after the first waits for the previous cell of its round. A skill cell
                // waits its effect time plus 0.8 s; the effect time comes from the first five
                // characters of FontID, or from XLFDTime for itemid 71045. A normal cell waits
                // normalAttackTime.
                if (j > 0)
                {
                    if (roundList[i].GetRoundlist()[j - 1].cell[3] != 0)
                    {
                        int skillID = roundList[i].GetRoundlist()[j - 1].cell[3];
                        IDictionary skillInfo = BaseData.GetInst().GetMixData(skillID);

                        if (int.Parse(skillInfo["itemid"].ToString()) == 71045)
                        {
                            // XLFDTime also rebuilds list_damageValues for that cell while timing
                            // it.
                            delayTime += (XLFDTime(i, j - 1) + 0.8f) * speed;
                        }
                        else
                        {
                            string fxName = skillInfo["FontID"].ToString();
                            int fxIndex = int.Parse(fxName.Substring(0, 5));
                            delayTime += (FXTime(fxIndex) + 0.8f) * speed;
                        }
                    }
                    else
                    {
                        delayTime += normalAttackTime * speed;
                    }
                }
                else if (i == 0) // 第一回合
                {
                    delayTime += 0.5f;
                }
                else if (i > 0) // 非第一回合
                {
                    // The first cell of a later round waits for the last cell of the nearest
                    // earlier round that is not type -1. It waits one more second when that round
                    // was type 1 with a single cell. If there is no such round, the search falls
                    // back to round 0.
                    int index = 0;
                    for (int t = i - 1; t >= 0; t--)
                    {
                        if (roundList[t].type != -1)
                        {
                            index = t;
                            break;
                        }
                    }
                    if (j == 0 && roundList[index].type == 1 && roundList[index].GetRoundlist().Count == 1)
                        delayTime += 1f * speed;
                    if (i > 0 && roundList[index].GetRoundlist()[roundList[index].GetRoundlist().Count - 1].cell[3] != 0)
                    {
                        int _guardIndex = roundList[index].GetRoundlist().Count - 1;
                        int skillID = roundList[index].GetRoundlist()[_guardIndex].cell[3];
                        IDictionary skillInfo = BaseData.GetInst().GetMixData(skillID);

                        if (int.Parse(skillInfo["itemid"].ToString()) == 71045)
                        {
                            delayTime += (XLFDTime(index, _guardIndex) + 0.8f) * speed;
                        }
                        else
                        {
                            string fxName = skillInfo["FontID"].ToString();
                            int fxIndex = int.Parse(fxName.Substring(0, 5));
                            delayTime += (FXTime(fxIndex) + 0.8f) * speed;
                        }
                    }
                    else if (i > 0 && roundList[index].GetRoundlist()[roundList[index].GetRoundlist().Count - 1].cell[3] == 0)
                    {
                        delayTime += normalAttackTime * speed;
                    }
                }

                // Order layout: 0 side (0 for an own attack), 1 attacker slot, 2 defender slot, 3
                // skill ID (0 for a normal attack), 4 trigger effect, 5 series flag, 6 damage or
                // -1/-2 for group cells, 7 death flag. Entries 8 and 9 are round and cell, written
                // only for group cells. Entries 10 and 11 are heal flag and amount, 12 is the
                // multi-operation flag and 13 the overcome flag.
                int[] battleOrders = new int[14];

                for (int k = 0; k < 8; k++)
                {
                    battleOrders[k] = roundList[i].GetRoundlist()[j].cell[k];
                }

                if (battleOrders[6] == -1 || battleOrders[6] == -2)
                {
                    battleOrders[8] = i; // roundIndex
                    battleOrders[9] = j; // cellIndex
                }

                // A heal is attached when the attacker's entry in its own side's HP list for the
                // round is nonzero. The list is indexed by slot minus one, so slot 3 reads entry
                // 2.
                if (battleOrders[0] == 0 && battleOrders[1] != 0 && roundList[i].selfhp.Count > 0 && roundList[i].selfhp[battleOrders[1] - 1] != 0)
                {
                    GDebug.Log5("selfHP index = " + (battleOrders[1] - 1));
                    battleOrders[10] = 1;
                    battleOrders[11] = roundList[i].selfhp[battleOrders[1] - 1];
                    selfHP++;
                }
                else if (battleOrders[0] == 1 && battleOrders[1] != 0 && roundList[i].enemyhp.Count > 0 && roundList[i].enemyhp[battleOrders[1] - 1] != 0)
                {
                    GDebug.Log5("enemyHP index = " + (battleOrders[1] - 1));
                    battleOrders[10] = 1;
                    battleOrders[11] = roundList[i].enemyhp[battleOrders[1] - 1];
                    enemyHP++;
                }
                else
                {
                    battleOrders[10] = 0;
                    battleOrders[11] = 0;
                }

                // Type 1 rounds get the multi-operation cue unless the cell is a series attack;
                // type 0 rounds never get it.
                if (roundList[i].type == 1 || roundList[i].type == -1)
                {
                    if (battleOrders[5] != 1) // 连击 battleOrder[5] = 1
                    {
                        battleOrders[12] = 1;
                    }
                }

                if (roundList[i].type == 0)
                {
                    battleOrders[12] = 0;
                }

                battleOrders[13] = roundList[i].GetRoundlist()[j].cell[8];

                // At round start, the round number and the round-start lights fire together. The
                // first attack of the round then waits 2.5 s more, a pause that is not multiplied
                // by speed.
                if (roundList[i].type == 0 && j == 0)
                {
                    if (toggleID >= 150000 && toggleID <= 160000)
                    {
                        iTween.ShakePosition(this.battleContent, iTween.Hash("z", 0, "time", 0, "delay", delayTime, "oncomplete", "DisplayCurRoundNum", "oncompletetarget", this.gameObject, "oncompleteparams", roundList[i]));
                        iTween.ShakePosition(this.EnemyAnchor, iTween.Hash("z", 0, "time", 0, "delay", delayTime, "oncomplete", "AddMultiOpLight1", "oncompletetarget", this.gameObject, "oncompleteparams", roundList[i].curRoundNum - 1));
                    }
                    else
                    {
                        iTween.ShakePosition(this.battleContent, iTween.Hash("z", 0, "time", 0, "delay", delayTime, "oncomplete", "DisplayCurRoundNum", "oncompletetarget", this.gameObject, "oncompleteparams", roundList[i]));
                        iTween.ShakePosition(this.EnemyAnchor, iTween.Hash("z", 0, "time", 0, "delay", delayTime, "oncomplete", "AddMultiOpLight1", "oncompletetarget", this.gameObject, "oncompleteparams", roundList[i].curRoundNum - 1));
                    }

                    delayTime += 2.5f;
                }
                // A zero-length MoveTo whose only job is the delayed Attack callback. Its name
                // tags it with round and cell, for example 2,0 for the first cell of the third
                // round.
                iTween.MoveTo(CellAnchor, iTween.Hash("z", CellAnchor.transform.position.z, "time", 0d, "delay", delayTime, "oncomplete", "Attack", "oncompletetarget", this.gameObject, "oncompleteparams", battleOrders, "name", i + "," + j));
            }
        }
    }

    /// <summary>
    /// Timing for the itemid 71045 skill. It refills list_damageValues with the rows of the cell's
    /// listRandom whose first value is nonzero, then returns FXTime(60451), which counts those
    /// rows' entries. The rows are added by reference, not copied.
    /// </summary>
    float XLFDTime(int roundIndex, int cellIndex)
    {
        if (this.list_damageValues != null)
        {
            this.list_damageValues.Clear();
        }
        list_damageValues = new List<List<int>>();

        List<List<int>> list = roundList[roundIndex].GetRoundlist()[cellIndex].listRandom;
        for (int j = 0, listcount = list.Count; j < listcount; j++)
        {
            if (list[j][0] != 0)
            {
                List<int> _list = list[j];
                this.list_damageValues.Add(_list);
            }
        }
        return FXTime(60451);
    }

    /// <summary>
    /// Runs one scheduled order. It clears the per-cell buffers and copies the order into fields.
    /// For cells marked -1 or -2 it lets the group handlers fill the defenders, then reads the
    /// attacker's sexType. It computes FX positions while attackerIndex and defenderIndex are still
    /// slot numbers, and only then converts them to card indices. After showing any heal, it starts
    /// the attack at once or, for multi-operation cells, one f_MulOpDelay later.
    /// </summary>
    void Attack(int[] battleOrders)
    {
        // These buffers are shared by all cells and handed to FXPlayer as array references, so
        // they are reset before each order.
        for (int j = 0; j < this.arr_curDefenders.Length; j++)
        {
            this.arr_curDefenders[j] = null;

            fxPos_dfns[j].x = 0f;
            fxPos_dfns[j].y = 0f;
            fxPos_dfns[j].z = 0f;
        }

        for (int j = 0; j < groupHP.Length; j++)
        {
            groupHP[j] = 0;
            groupDead[j] = 0;
        }

        isSelfAttack = battleOrders[0] == 0 ? true : false;
        attackerIndex = battleOrders[1];
        defenderIndex = battleOrders[2];
        attackSkill = battleOrders[3];
        triggerEffect = battleOrders[4];
        isSeries = battleOrders[5] == 0 ? false : true;

        // Damage of zero or more is used as is, and values below -2 are negated, so -350 shows as
        // 350. For -1 and -2, groupHP[0] stays 0, and MassiveSkillAttack1 fills groupHP per slot.
        if (battleOrders[6] >= 0)
            groupHP[0] = battleOrders[6];
        else if (battleOrders[6] < -2)
        {
            groupHP[0] = -battleOrders[6];
            GDebug.Log5(" 服务器传的伤害值小于-2 ！！ ");
        }
        // Damage of a million or more is only logged with the full order. Below that, roundIndex
        // and cellIndex take the order's round and cell.
        if (groupHP[0] >= 1000000)
        {
            GDebug.Log5(" damageValue = " + groupHP[0]);
            GDebug.Log5(" 伤害值大于七位数 !!! ");
            GDebug.Log5(" 战斗序列是 : " + battleOrders[0] + " " + battleOrders[1] + " " + battleOrders[2] + " " + battleOrders[3] + " " + battleOrders[4] + " " + battleOrders[5] + " " + battleOrders[6] + " " + battleOrders[7]);
            GDebug.Log5(" 第 " + battleOrders[8] + " 回合 ， 第 " + battleOrders[9] + " 个cell !!! ");
        }
        else
        {
            roundIndex = battleOrders[8];
            cellIndex = battleOrders[9];
        }

        groupDead[0] = battleOrders[7];
        isOvercome = battleOrders[13];

        if (battleOrders[6] == -1)
        {
            MassiveSkillAttack1(battleOrders);
        }
        else if (battleOrders[6] == -2)
        {
            MassiveSkillAttack2(battleOrders);
        }

        IDictionary dataGetMixData1;
        // For toggles 140000 to 159999, an enemy attacker's data comes from BattleTools.cardIDs by
        // slot instead of from enemyList.
        if (toggleID >= 140000 && toggleID < 160000)
        {
            if (isSelfAttack)
            {
                int index_Att = GetIndex(true, attackerIndex);
                dataGetMixData1 = BaseData.GetInst().GetMixData(selfList[index_Att].resid);
            }
            else
            {
                int index_Att = GetIndex(false, attackerIndex);
                int ID = BattleTools.GetIns().cardIDs[attackerIndex - 1];
                dataGetMixData1 = BaseData.GetInst().GetMixData(ID);
            }
        }
        else
        {
            if (isSelfAttack)
            {
                int index_Att = GetIndex(true, attackerIndex);
                dataGetMixData1 = BaseData.GetInst().GetMixData(selfList[index_Att].resid);
            }
            else
            {
                int index_Att = GetIndex(false, attackerIndex);
                dataGetMixData1 = BaseData.GetInst().GetMixData(enemyList[index_Att].resid);
            }
        }

        GDebug.Log5(" 确定 sexType  isSelfAttack = " + isSelfAttack + " toggleID = " + toggleID);
        this.sexType = int.Parse(dataGetMixData1["sexType"].ToString());
        // SetFXPos must run here, before the conversions below, because it expects slot numbers.
        SetFXPos(isSelfAttack);

        // The own attacker becomes a card index through its name. The enemy defender is converted
        // through arr_enemyPosIndex only when the first enemy card's name prefix and resid range
        // match one of the two checked layouts; otherwise it is logged and left as a slot number.
        if (isSelfAttack)
        {
            attackerIndex = GetIndex(true, attackerIndex);

            if (arr_enemyCard[0].name.Substring(0, 7).ToLower() == "monster" && enemyList[0].resid >= 50000 && enemyList[0].resid < 70000)
                defenderIndex = EnemyIndex(defenderIndex);
            else if (arr_enemyCard[0].name.Substring(0, 5).ToLower() == "enemy" && enemyList[0].resid >= 70000)
                defenderIndex = EnemyIndex(defenderIndex);
            else
            {
                GDebug.Log5(" isSelfAttack == true 没进循环 ");
            }
        }
        else
        {
            if (arr_enemyCard[0].name.Substring(0, 7).ToLower() == "monster" && enemyList[0].resid >= 50000 && enemyList[0].resid < 70000)
                attackerIndex = EnemyIndex(attackerIndex);
            else if (arr_enemyCard[0].name.Substring(0, 5).ToLower() == "enemy" && enemyList[0].resid >= 70000)
                attackerIndex = EnemyIndex(attackerIndex);
            else
            {
                GDebug.Log5(" isSelfAttack == false 没进循环 ");
            }

            defenderIndex = GetIndex(true, defenderIndex);
        }

        // Single-target orders set the attacker and the first defender. Group orders set only the
        // attacker, because the group handlers have already listed the defenders.
        if (battleOrders[6] >= 0)
        {
            if (isSelfAttack)
            {
                go_curAttacker = this.arr_selfCards[attackerIndex]; // 设置攻击者
                arr_curDefenders[0] = this.arr_enemyCard[defenderIndex]; // 设置被攻击者
            }
            else
            {
                go_curAttacker = this.arr_enemyCard[attackerIndex];
                arr_curDefenders[0] = this.arr_selfCards[defenderIndex];
            }

        }
        else
        {
            if (isSelfAttack)
                go_curAttacker = this.arr_selfCards[attackerIndex]; // 设置攻击者
            else
                go_curAttacker = this.arr_enemyCard[attackerIndex];
        }

        // A heal is shown on the attacker: DisplayHPValue draws the number with the heal sign set,
        // and DisplayBloodChange raises the bar by the amount.
        if (battleOrders[0] == 0 && battleOrders[10] == 1) // 己方攻击
        {
            this.s_HPValueName = "RecoverHP";
            DisplayHPValue(this.arr_selfCards[attackerIndex], battleOrders[11]);
            DisplayBloodChange(this.arr_selfCards[attackerIndex], battleOrders[11]);
        }
        else if (battleOrders[0] == 1 && battleOrders[10] == 1)
        {
            this.s_HPValueName = "RecoverHP";
            DisplayHPValue(this.arr_enemyCard[attackerIndex], battleOrders[11]);
            DisplayBloodChange(this.arr_enemyCard[attackerIndex], battleOrders[11]);
        }

        int[] array = {attackerIndex, defenderIndex};
        // A multi-operation cell first shows the cue on the attacker, then runs the attack
        // f_MulOpDelay later through a zero-length tween on go_fxContent.
        if (battleOrders[12] == 1)
        {
            if (isSelfAttack)
            {
                DisplayMultiOpLight2(this.arr_selfCards[attackerIndex]);
            }
            else
            {
                DisplayMultiOpLight2(this.arr_enemyCard[attackerIndex]);
            }

            iTween.PunchPosition(go_fxContent, iTween.Hash(
                "z", 0, "time", 0, "delay", f_MulOpDelay * speed, "oncomplete", "NormalAndSkillAttack",
                "oncompletetarget", this.gameObject, "oncompleteparams", array
            ));
        }
        else
        {
            NormalAndSkillAttack(array);
        }
    }

    /// <summary>
    /// Maps a slot number to the card's array index by comparing it with the last character of each
    /// card name, so slot numbers must be single digits. It returns -1 when no card has that slot.
    /// For cards named selfCard3, selfCard5 and selfCard1, slot 5 gives 1.
    /// </summary>
    int GetIndex(bool isSelf, int index)
    {
        GameObject[] arr_battleCards;
        int cardIndex = -1;
        if (isSelf)
            arr_battleCards = arr_selfCards;
        else
            arr_battleCards = arr_enemyCard;
        for (int i = 0; i < arr_battleCards.Length; i++)
        {
            if (int.Parse(arr_battleCards[i].name.Substring(arr_battleCards[i].name.Length - 1, 1)) == index)
            {
                cardIndex = i;
                break;
            }
        }
        return cardIndex;
    }

    /// <summary>
    /// Fills fxPos_atk and fxPos_dfns[0] for a single-target order from the FX tables. Own cards
    /// use the level-based table at their grid slot. Enemy cards use the formation's table, through
    /// a BattleTools slot converter for formations 2 to 6 and the level-based table for formation
    /// 0. Both indices must still be slot numbers.
    /// </summary>
    void SetFXPos(bool isSelfAttack)
    {
        if (isSelfAttack)
        {
            GDebug.Log5(" 攻击者空间位置 attackerIndex = " + attackerIndex);
            int attDx = GetIndex(true, attackerIndex);
            fxPos_atk = SetSelfFXPosLV(arr_selfPosIndex[attDx] - 1);

            if (formation == 1)
            {
                GDebug.Log5(" 被攻击者空间位置 defenderIndex = " + defenderIndex);
                // Formation 1 tables are indexed directly by slot minus one.
                fxPos_dfns[0] = vec3_enemyFXPosition_F1[defenderIndex - 1];
            }
            else if (this.formation == 2) // 单体拍摄
            {
                int dfnIndex = BattleTools.GetIns().ConvertF2PosIndex(defenderIndex);
                fxPos_dfns[0] = vec3_enemyFXPosition_F2[dfnIndex];
            }
            else if (this.formation == 3) // 竖型拍摄
            {
                int dfnIndex = BattleTools.GetIns().ConvertF3PosIndex(defenderIndex);
                fxPos_dfns[0] = vec3_enemyFXPosition_F3[dfnIndex];
            }
            else if (this.formation == 4) // 横型拍摄
            {
                int dfnIndex = BattleTools.GetIns().ConvertF4PosIndex(defenderIndex);
                fxPos_dfns[0] = vec3_enemyFXPosition_F4[dfnIndex];
            }
            else if (this.formation == 5) // 大型
            {
                int dfnIndex = BattleTools.GetIns().ConvertF5PosIndex(defenderIndex);
                fxPos_dfns[0] = vec3_enemyFXPosition_F5[dfnIndex];
            }
            else if (this.formation == 6) // 单体最大(音波攻击)
            {
                int dfnIndex = BattleTools.GetIns().ConvertF2PosIndex(defenderIndex);
                // Formation 6 reuses the formation 2 table, one unit lower in FX space.
                fxPos_dfns[0] = vec3_enemyFXPosition_F2[dfnIndex] + new Vector3(0f, -1f, 0f);
            }
            else if (this.formation == 0)
            {
                int re_defenderPosIndex = GetIndex(false, defenderIndex);
                fxPos_dfns[0] = SetEnemyFXPosLV(arr_enemyPosIndex[re_defenderPosIndex] - 1);
            }
        }
        else
        {
            if (this.formation == 1)
            {
                GDebug.Log5(" 攻击者空间位置 attackerIndex =  " + attackerIndex);
                fxPos_atk = vec3_enemyFXPosition_F1[attackerIndex - 1];
            }
            else if (this.formation == 2) // 单体拍摄
            {
                int attIndex = BattleTools.GetIns().ConvertF2PosIndex(attackerIndex);
                fxPos_atk = vec3_enemyFXPosition_F2[attIndex];
            }
            else if (this.formation == 3) // 竖型拍摄
            {
                int attIndex = BattleTools.GetIns().ConvertF3PosIndex(attackerIndex);
                fxPos_atk = vec3_enemyFXPosition_F3[attIndex];
            }
            else if (this.formation == 4) // 横型拍摄
            {
                int attIndex = BattleTools.GetIns().ConvertF4PosIndex(attackerIndex);
                fxPos_atk = vec3_enemyFXPosition_F4[attIndex];
            }
            else if (this.formation == 5) // 大型BOSS
            {
                int attIndex = BattleTools.GetIns().ConvertF5PosIndex(attackerIndex);
                fxPos_atk = vec3_enemyFXPosition_F5[attIndex];
            }
            else if (this.formation == 6) // 单体最大(音波攻击)
            {
                int attIndex = BattleTools.GetIns().ConvertF2PosIndex(attackerIndex);
                fxPos_atk = vec3_enemyFXPosition_F2[attIndex] + new Vector3(0f, -1f, 0f);
            }
            else if (this.formation == 0)
            {
                int re_attackerPosIndex = GetIndex(false, attackerIndex);
                fxPos_atk = SetEnemyFXPosLV(arr_enemyPosIndex[re_attackerPosIndex] - 1);
            }

            int dx = GetIndex(true, defenderIndex);
            GDebug.Log5(" 被攻击者空间位置 defenderIndex = " + defenderIndex + " posIndex = " + dx);
            fxPos_dfns[0] = SetSelfFXPosLV(arr_selfPosIndex[dx] - 1);
        }
    }

    /// <summary>
    /// Local position of an enemy grid index, with the grid chosen by enemy level: 1 to 10 the
    /// 4-card grid, 11 to 20 the 6-card grid, 21 and up or -1 the 8-card grid. Any other level
    /// yields the origin. The index must fit the chosen grid, so level 5 accepts indices 0 to 3.
    /// </summary>
    Vector3 SetEnemyPosLV(int posIndex)
    {
        Vector3 ret = new Vector3(0f, 0f, 0f);
        int enemyLV = Manager<FightingMgr>.GetIns().enemyLV;

        if (enemyLV >= 1 && enemyLV <= 10)
        {
            ret = vec3_enemyPosition4[posIndex];
        }
        else if (enemyLV >= 11 && enemyLV <= 20)
        {
            ret = vec3_enemyPosition6[posIndex];
        }
        else if (enemyLV >= 21 || enemyLV == -1)
        {
            ret = vec3_enemyPosition[posIndex];
        }
        return ret;
    }

    /// <summary>
    /// Local position of an enemy index in the current formation's layout. Formation 0 and unknown
    /// values fall back to the level-based grid.
    /// </summary>
    Vector3 allVector3Enemy(int posIndex)
    {
        switch (this.formation)
        {
            case 1:
                return vec3_enemyPosition[posIndex];
            case 2:
                return vec3_monsterPosF2[posIndex];
            case 3:
                return vec3_monsterPosF3[posIndex];
            case 4:
                return vec3_monsterPosF4[posIndex];
            case 5:
                return vec3_monsterPosF5[posIndex];
            case 6:
                return vec3_monsterPosF6[posIndex];
            default:
                return SetEnemyPosLV(posIndex);
        }
    }

    /// <summary>
    /// Used by skill move mode 1 to find the point to fly toward.
    /// </summary>
    Vector3 GetEnemyPos(int posIndex)
    {
        if (this.formation == 0)
        {
            return SetEnemyPosLV(posIndex);
        }
        else
        {
            return allVector3Enemy(posIndex);
        }
    }

    /// <summary>
    /// FX-space counterpart of SetEnemyPosLV, with the same level bands.
    /// </summary>
    Vector3 SetEnemyFXPosLV(int posIndex)
    {
        Vector3 ret = new Vector3(0f, 0f, 0f);
        int enemyLV = Manager<FightingMgr>.GetIns().enemyLV;
        if (enemyLV >= 1 && enemyLV <= 10)
        {
            ret = vec3_enemyFXPosition_F14[posIndex];
        }
        else if (enemyLV >= 11 && enemyLV <= 20)
        {
            ret = vec3_enemyFXPosition_F16[posIndex];
        }
        else if (enemyLV >= 21 || enemyLV == -1)
        {
            ret = vec3_enemyFXPosition_F1[posIndex];
        }
        return ret;
    }

    /// <summary>
    /// Own grid chosen by player level: 1 to 10 four cards, 11 to 20 six, 21 and up or level 0
    /// eight. Other levels yield the origin.
    /// </summary>
    Vector3 SetSelfPosLV(int posIndex)
    {
        Vector3 ret = new Vector3(0f, 0f, 0f);
        int LV = PlayerInfo.GetIns().lv;
        if (LV >= 1 && LV <= 10)
        {
            ret = vec3_selfPosition4[posIndex];
        }
        else if (LV >= 11 && LV <= 20)
        {
            ret = vec3_selfPosition6[posIndex];
        }
        else if (LV >= 21 || LV == 0)
        {
            ret = vec3_selfPosition[posIndex];
        }
        return ret;
    }

    /// <summary>
    /// FX-space counterpart of SetSelfPosLV, with the same level bands.
    /// </summary>
    Vector3 SetSelfFXPosLV(int posIndex)
    {
        Vector3 ret = new Vector3(0f, 0f, 0f);
        int LV = PlayerInfo.GetIns().lv;
        if (LV >= 1 && LV <= 10)
        {
            ret = vec3_selfFXPosition4[posIndex];
        }
        else if (LV >= 11 && LV <= 20)
        {
            ret = vec3_selfFXPosition6[posIndex];
        }
        else if (LV >= 21 || LV == 0)
        {
            ret = vec3_selfFXPosition[posIndex];
        }
        return ret;
    }

    /// <summary>
    /// Picks the own FX table by the number of own cards rather than by level.
    /// MassiveSkillAttackformation uses it for group hits on the own side.
    /// </summary>
    Vector3 SetSelfFXPosSelfNum(int slefNum, int posIndex)
    {
        Vector3 ret = new Vector3(0f, 0f, 0f);
        if (slefNum >= 1 && slefNum <= 4)
        {
            ret = vec3_selfFXPosition4[posIndex];
        }
        else if (slefNum >= 1 && slefNum <= 6)
        {
            ret = vec3_selfFXPosition6[posIndex];
        }
        else if (slefNum >= 1 || slefNum <= 8)
        {
            ret = vec3_selfFXPosition[posIndex];
        }
        return ret;
    }

    /// <summary>
    /// Callback that takes the attacker and defender card indices as a two-element array, because
    /// iTween passes a single parameter. It picks the normal or skill animation by attackSkill.
    /// </summary>
    void NormalAndSkillAttack(int[] cardIndex)
    {
        int attackerIndex = cardIndex[0];
        int defenderIndex = cardIndex[1];

        if (this.attackSkill == 0)
        {
            if (isSelfAttack)
                NormalAttack(arr_selfCards[attackerIndex], arr_enemyCard[defenderIndex]);
            else
                NormalAttack(arr_enemyCard[attackerIndex], arr_selfCards[defenderIndex]);
        }
        else
        {
            if (isSelfAttack)
                SkillAttack(arr_selfCards[attackerIndex], arr_enemyCard[defenderIndex], defenderIndex);
            else
                SkillAttack(arr_enemyCard[attackerIndex], arr_selfCards[defenderIndex], defenderIndex);
        }
    }

    /// <summary>
    /// Group order of type -1. It copies the cell's per-slot damage, death and overcome data into
    /// groupHP, groupDead and overcome, then lists the hit cards in arr_curDefenders. Cards are
    /// listed in card-array order, not slot order, and the number of nonzero damage entries caps
    /// the list. For groupHp {0, 120, 0, 80} the hit slots are 2 and 4.
    /// </summary>
    void MassiveSkillAttack1(int[] battleOrders)
    {
        int[] groupHp = roundList[battleOrders[8]].GetRoundlist()[battleOrders[9]].groupHp;
        int[] cellGroupDead = roundList[battleOrders[8]].GetRoundlist()[battleOrders[9]].groupDead;
        int[] overcome = roundList[battleOrders[8]].GetRoundlist()[battleOrders[9]].overCome;

        int count = 0;
        List<int> indexObjBattleList = new List<int>();

        for (int i = 0, cardlen = groupHp.Length; i < cardlen; i++)
        {
            if (groupHp[i] != 0)
            {
                groupHP[i] = groupHp[i];
                count++;
                indexObjBattleList.Add((i + 1));
            }
        }

        for (int i = 0, cardlen = cellGroupDead.Length; i < cardlen; i++)
        {
            if (cellGroupDead[i] != 0)
                groupDead[i] = cellGroupDead[i];
        }

        int oLength = overcome.Length;
        // overcome is rebuilt with eight entries for each group order, so entries from an earlier
        // order do not carry over.
        this.overcome = new int[8];
        for (int i = 0; i < oLength; i++)
        {
            if (overcome[i] != 0)
                this.overcome[i] = overcome[i];
        }

        if (battleOrders[0] == 0) // isSelfAttck
        {
            int k = 0;
            for (int i = 0; i < arr_enemyCard.Length; i++)
            {
                int index = int.Parse(arr_enemyCard[i].name.Substring(arr_enemyCard[i].name.Length - 1, 1));
                for (int j = 0; j < indexObjBattleList.Count; j++)
                {
                    if (indexObjBattleList[j] == index && k < count)
                    {
                        arr_curDefenders[k++] = arr_enemyCard[i];
                    }
                }
            }
        }
        else
        {
            int k = 0;
            for (int i = 0; i < arr_selfCards.Length; i++)
            {
                int index = int.Parse(arr_selfCards[i].name.Substring(arr_selfCards[i].name.Length - 1, 1));
                for (int j = 0; j < indexObjBattleList.Count; j++)
                {
                    if (indexObjBattleList[j] == index && k < count)
                    {
                        arr_curDefenders[k++] = arr_selfCards[i];
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fills one FX position per hit slot. An own attack looks each slot up in the given enemy
    /// table through ConvertPosIndex; an enemy attack uses the own table chosen by own card count,
    /// at slot minus one.
    /// </summary>
    void MassiveSkillAttackformation(int[] battleOrders, int dfnPoxLength, Vector3[] vec3_enemyFXPosition, List<int> indexList, int formation)
    {
        if (battleOrders[0] == 0) // is SelfAttack
        {
            for (int i = 0; i < dfnPoxLength; i++)
            {
                fxPos_dfns[i] = vec3_enemyFXPosition[this.ConvertPosIndex(formation, i, indexList)];
            }
        }
        else
        {
            for (int i = 0; i < dfnPoxLength; i++)
            {
                fxPos_dfns[i] = SetSelfFXPosSelfNum(this.selfList.Count, indexList[i] - 1);
            }
        }
    }

    /// <summary>
    /// Index into a formation's enemy FX table for the num-th hit slot: slot minus one for
    /// formation 1, the BattleTools converters for 2 to 5, and 0 for formation 0 or any other
    /// value.
    /// </summary>
    int ConvertPosIndex(int formation, int num, List<int> indexList)
    {
        int ret = 0;
        switch (formation)
        {
            case 0:
                break;
            case 1:
                ret = indexList[num] - 1;
                break;
            case 2:
                ret = BattleTools.GetIns().ConvertF2PosIndex(indexList[num]);
                break;
            case 3:
                ret = BattleTools.GetIns().ConvertF3PosIndex(indexList[num]);
                break;
            case 4:
                ret = BattleTools.GetIns().ConvertF4PosIndex(indexList[num]);
                break;
            case 5:
                ret = BattleTools.GetIns().ConvertF5PosIndex(indexList[num]);
                break;
        }

        return ret;
    }

    /// <summary>
    /// Group order of type -2. It copies death and overcome data. For itemid 71045 skills it also
    /// takes the hit slots from listRandom: row i is slot i + 1 and counts as hit when its first
    /// value is nonzero. It then fills FX positions per formation, lists the hit cards, and
    /// rebuilds list_damageValues from the same rows for FXTime and FXPlayer. Other -2 skills only
    /// copy the death and overcome data.
    /// </summary>
    void MassiveSkillAttack2(int[] battleOrders)
    {
        int[] cellGroupDead = roundList[battleOrders[8]].GetRoundlist()[battleOrders[9]].groupDead;
        int[] overcome = roundList[battleOrders[8]].GetRoundlist()[battleOrders[9]].overCome;

        for (int i = 0, cardlen = cellGroupDead.Length; i < cardlen; i++)
        {
            if (cellGroupDead[i] != 0)
                groupDead[i] = cellGroupDead[i];
        }

        int oLength = overcome.Length;
        this.overcome = new int[8];
        for (int i = 0; i < oLength; i++)
        {
            if (overcome[i] != 0)
                this.overcome[i] = overcome[i];
        }

        IDictionary skillInfo = BaseData.GetInst().GetMixData(battleOrders[3]);
        if (int.Parse(skillInfo["itemid"].ToString()) == 71045)
        {
            int count = 0;
            List<int> indexObjBattleList = new List<int>();
            List<List<int>> list = roundList[battleOrders[8]].GetRoundlist()[battleOrders[9]].listRandom;

            for (int i = 0, cardlen = list.Count; i < cardlen; i++)
            {
                if (list[i][0] != 0)
                {
                    count++;
                    indexObjBattleList.Add((i + 1));
                }
            }

            if (this.formation == 1)
            {
                MassiveSkillAttackformation(battleOrders, count, vec3_enemyFXPosition_F1, indexObjBattleList, this.formation);
            }
            else if (this.formation == 2)
            {
                MassiveSkillAttackformation(battleOrders, count, vec3_enemyFXPosition_F2, indexObjBattleList, this.formation);
            }
            else if (this.formation == 3)
            {
                MassiveSkillAttackformation(battleOrders, count, vec3_enemyFXPosition_F3, indexObjBattleList, this.formation);
            }
            else if (this.formation == 4)
            {
                MassiveSkillAttackformation(battleOrders, count, vec3_enemyFXPosition_F4, indexObjBattleList, this.formation);
            }
            else if (this.formation == 5)
            {
                MassiveSkillAttackformation(battleOrders, count, vec3_enemyFXPosition_F5, indexObjBattleList, this.formation);
            }
            else if (this.formation == 6)
            {
                for (int i = 0; i < count; i++)
                {
                    fxPos_dfns[i] = vec3_enemyFXPosition_F2[BattleTools.GetIns().ConvertF2PosIndex(indexObjBattleList[i])];
                }
            }
            else if (this.formation == 0)
            {
                // In formation 0 the enemy card array index is used as the slot for enemy targets.
                // When the enemy side attacks, own slots come from each own card's position.
                if (battleOrders[0] == 0)
                {
                    for (int i = 0; i < count; i++)
                    {

                        int re_defenderPosIndex = GetIndex(false, indexObjBattleList[i]);
                        fxPos_dfns[i] = vec3_enemyFXPosition_F1[re_defenderPosIndex];
                    }
                }
                else
                {
                    for (int i = 0; i < count; i++)
                    {
                        int re_attackerPosIndex = GetIndex(true, indexObjBattleList[i]);
                        fxPos_dfns[i] = SetSelfFXPosLV(arr_selfPosIndex[re_attackerPosIndex] - 1);
                    }
                }
            }




            GDebug.Log5("dfnPoxLength = " + count);
            GDebug.Log5("indexList.Count = " + indexObjBattleList.Count);
            int m = 0;
            if (battleOrders[0] == 0) // isSelfAttck
            {


                for (int i = 0; i < arr_enemyCard.Length; i++)
                {
                    int index = int.Parse(arr_enemyCard[i].name.Substring(arr_enemyCard[i].name.Length - 1, 1));
                    for (int j = 0; j < indexObjBattleList.Count; j++)
                    {
                        if (indexObjBattleList[j] == index && m < count)
                        {
                            arr_curDefenders[m++] = arr_enemyCard[i];
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < arr_selfCards.Length; i++)
                {
                    int index = int.Parse(arr_selfCards[i].name.Substring(arr_selfCards[i].name.Length - 1, 1));
                    for (int j = 0; j < indexObjBattleList.Count; j++)
                    {
                        if (indexObjBattleList[j] == index && m < count)
                        {
                            arr_curDefenders[m++] = arr_selfCards[i];
                        }
                    }
                }
            }

            if (this.list_damageValues != null)
            {
                this.list_damageValues.Clear();
            }

            this.list_damageValues = new List<List<int>>();
            for (int i = 0, listcount = list.Count; i < listcount; i++)
            {
                if (list[i][0] != 0)
                {
                    List<int> _list = list[i];
                    this.list_damageValues.Add(_list);
                }
            }
        }
    }
    #region "PLAY FIGHTING ANIMATION"
    /// <summary>
    /// Normal attack animation. It looks up the attacker's effectID to show a target effect, scales
    /// own attackers to 0.7 and enemy attackers to 1.3, and lifts the card to z -32 so it draws in
    /// front. It flies the card to the defender and back and restores its z after 0.65 s. The
    /// defender shakes on arrival unless the attack missed, and then series, trigger and overcome
    /// effects are queued.
    /// </summary>
    void NormalAttack(GameObject attacker, GameObject defender)
    {
        int type = -1;
        int cardIndex = -1;

        if (IfSelf(attacker.name))
        {
            for (int i = 0; i < arr_selfCards.Length; i++)
            {
                if (arr_selfCards[i].name == attacker.name)
                {
                    cardIndex = i;
                    break;
                }
            }
            if (cardIndex != -1)
            {
                IDictionary dataGetMixData = BaseData.GetInst().GetMixData(selfList[cardIndex].resid);
                type = int.Parse(dataGetMixData["effectID"].ToString());
            }
            else
            {
                GDebug.Log5(" follower's type index is not found !!! ");
            }
        }
        else
        {
            for (int i = 0; i < arr_enemyCard.Length; i++)
            {
                if (arr_enemyCard[i].name == attacker.name)
                {
                    cardIndex = i;
                    break;
                }
            }
            if (cardIndex != -1)
            {
                IDictionary dataGetMixData = BaseData.GetInst().GetMixData(enemyList[cardIndex].resid);
                type = int.Parse(dataGetMixData["effectID"].ToString());
            }
            else
            {
                GDebug.Log5(" monster's type index is not found !!! ");
            }
        }

        if (type != -1)
        {
            DisplayTypeAttack(attacker, defender, type);
        }
        else
        {
            GDebug.Log5("type is not confirmed !!!");
        }

        if (IfSelf(attacker.name))
            FightingCardSale(attacker, cardFlyTime * speed, 0f, cardFlyTime * speed, 0.7f);
        else
            FightingCardSale(attacker, cardFlyTime * speed, 0f, cardFlyTime * speed, 1.3f);

        Vector3 selfScale = attacker.transform.localPosition;
        attacker.transform.localPosition = new Vector3(selfScale.x, selfScale.y, -32f);

        float z = selfScale.z;
        // The original z goes to ChangeZAxis, which puts the card back in its draw order after the
        // flight.
        object[] param1 = {attacker, z};

        // Arrival comes at cardFlyTime and the return starts at that same moment, so the card
        // touches the defender and flies straight back.
        FightingCardMove(attacker, defender, 0f, cardFlyTime * speed);

        iTween.PunchRotation(attacker, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 0.65f, "oncomplete", "ChangeZAxis",
                                 "oncompletetarget", this.gameObject, "oncompleteparams", param1
                             ));

        // A miss (effect 2) skips the hit shake; TriggerEffect queues the dodge instead.
        if (triggerEffect != 2)
        {
            iTween.ShakePosition(defender, iTween.Hash(
                                     "x", 0.05, "y", 0.03, "time", 0.2 * speed, "delay", cardFlyTime * speed
                                 ));
        }

        if (isSeries)
        {
            SeriesAttack(attacker);
        }

        TriggerEffect(defender);
        if (isOvercome == 1 || isOvercome == -1)
            OvercomeEffect(defender);
    }
    /// <summary>
    /// Skill attack animation. It reads the effect index and length from the skill's mix data and
    /// flags itemid 71062 and up as extreme for FXPlayer. It lifts the attacker in front and scales
    /// it to 1.3 for the skill's length, and attaches an edge effect that is destroyed one second
    /// before the skill ends. Movement follows skillMove, and the effect itself starts 0.2 s later
    /// through DisplaySpecialEffect. For a 3.0 s skill, the edge effect goes at 2.0 s and the scale
    /// returns at 3.0 s.
    /// </summary>
    void SkillAttack(GameObject attacker, GameObject defender, int defnerIndex = 0)
    {
        IDictionary dataGetMixData = BaseData.GetInst().GetMixData(attackSkill);
        string fxName = dataGetMixData["FontID"].ToString();
        int fxIndex = int.Parse(fxName.Substring(0, 5));
        int itemId = int.Parse(dataGetMixData["itemid"].ToString());
        float skillTime = FXTime(fxIndex);

        if (itemId >= 71062)
            isExtreme = true;
        else
            isExtreme = false;

        FXPlayer.GetIns().isExtreme = isExtreme;

        Vector3 selfScale = attacker.transform.localPosition;
        attacker.transform.localPosition = new Vector3(selfScale.x, selfScale.y, -32f);

        float z = selfScale.z;
        object[] param1 = {attacker, z};

        FightingCardSale(attacker, 0.1f * speed, 0f, skillTime * speed, 1.3f);

        go_cardEdge = NGUITools.AddChild(attacker, this.go_cardEdgePrefab);
        go_cardEdge.SetActive(false);

        go_cardEdge.transform.localPosition = new Vector3(0f, 10.28f, -3f);

        go_cardEdge.GetComponent<ParticleSystem>().startSize *= attacker.transform.localPosition.x * attacker.transform.parent.localPosition.x;
        go_cardEdge.SetActive(true);
        go_cardEdge.GetComponent<ParticleSystem>().Play();

        iTween.MoveTo(attacker, iTween.Hash(
                          "z", attacker.transform.position.z, "time", 0, "delay", (skillTime - 1) * speed, "oncomplete", "Des",
                          "oncompletetarget", this.gameObject, "oncompleteparams", go_cardEdge
                      ));

        // skillMove is a comma list of move mode, offset, flight start delay and stay time. It is
        // parsed with the invariant culture, so a decimal point reads the same in every locale.
        string fontMoveStr = dataGetMixData["skillMove"].ToString();
        string[] fontMove = fontMoveStr.Split(',');

        SkillCardMove(fontMove, attacker, defender, skillTime, defnerIndex, param1);

        if (isSeries)
            SeriesAttack(attacker);

        TriggerEffect(defender);
        if (isOvercome == 1 || isOvercome == -1)
            OvercomeEffect(defender);

        object[] values = {fxIndex, 1, fxName};

        // The effect is started through a zero-length tween 0.2 s in, with the lethal value passed
        // as 1.
        iTween.ShakePosition(go_fxContent, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 0.2f * speed, "oncomplete", "DisplaySpecialEffect",
                                 "oncompletetarget", this.gameObject, "oncompleteparams", values
                             ));
    }
    /// <summary>
    /// Moves the attacker for a skill and schedules its z restore. Mode 1 flies to a point offset
    /// from the defender's grid position: 170 plus the offset below it when attacking the enemy,
    /// 180 plus the offset above it when attacking the own side. Mode 2 flies to CellAnchor. Any
    /// other mode, or fewer than four fields, leaves the card in place. The return starts at skill
    /// length minus 0.5 plus stay time, so a 2.0 s skill with stay 0.3 returns at 1.8 s.
    /// </summary>
    void SkillCardMove(string[] fontMove, GameObject attacker, GameObject defender, float skillTime, int defnerIndex, object[] param)
    {
        float comeDelayTime = skillTime + 0.25f;

        if (fontMove.Length >= 4)
        {
            float x_Offset = float.Parse(fontMove[1], CultureInfo.InvariantCulture);
            float cardComeTime = float.Parse(fontMove[2], CultureInfo.InvariantCulture);
            float cardStayTime = float.Parse(fontMove[3], CultureInfo.InvariantCulture);

            if ("1" == fontMove[0])
            {
                float y_Offset = 0;

                GameObject tempObj = new GameObject();
                tempObj.transform.parent = defender.transform.parent;
                tempObj.transform.localPosition = defender.transform.localPosition;
                if (isSelfAttack)
                {
                    y_Offset = -170f - x_Offset;
                    tempObj.transform.localPosition = GetEnemyPos(defnerIndex) + new Vector3(0, y_Offset, 0);
                }
                else
                {
                    y_Offset = 180 + x_Offset;
                    tempObj.transform.localPosition = SetSelfPosLV(defnerIndex) + new Vector3(0, y_Offset, 0);
                }
                comeDelayTime = cardFlyTime + skillTime + 0.15f;

                FightingCardMove(attacker, tempObj, cardComeTime, (skillTime - 0.5f + cardStayTime) * speed);
                // Destroying the helper at once does not affect the flight, because
                // FightingCardMove has already copied its coordinates into the tween.
                Destroy(tempObj);
            }
            else if ("2" == fontMove[0])
            {
                comeDelayTime = cardFlyTime + skillTime + 0.15f;

                FightingCardMove(attacker, CellAnchor, cardComeTime, (skillTime - 0.5f + cardStayTime) * speed);
            }
        }

        iTween.PunchRotation(attacker, iTween.Hash(
                                 "z", 0, "time", 0, "delay", comeDelayTime, "oncomplete", "ChangeZAxis",
                                 "oncompletetarget", this.gameObject, "oncompleteparams", param
                             ));
    }
    #endregion "PLAY FIGHTING ANIMATION"

    #region iTWEEN ANIMATION
    /// <summary>
    /// Scales a card by scaleMultiple over timeSpeen after delayTime, then back to its current size
    /// at delayComeTime. Both x and y are set from the x scale.
    /// </summary>
    void FightingCardSale(GameObject attackerObject, float timeSpeen, float delayTime, float delayComeTime, float scaleMultiple)
    {
        iTween.ScaleTo(attackerObject, iTween.Hash(
                           "scale", new Vector3(attackerObject.transform.localScale.x * scaleMultiple, attackerObject.transform.localScale.x * scaleMultiple, 1f),
                           "time", timeSpeen, "delay", delayTime, "easetype", iTween.EaseType.linear
                       ));
        iTween.ScaleTo(attackerObject, iTween.Hash(
                           "scale", new Vector3(attackerObject.transform.localScale.x * 1f, attackerObject.transform.localScale.x * 1f, 1f),
                           "time", timeSpeen, "delay", delayComeTime, "easetype", iTween.EaseType.linear
                       ));
    }
    /// <summary>
    /// Flies a card to another object's world position and, after delayComeTime, back to where it
    /// stands now. Both targets are read at call time, so the card must be at rest when this is
    /// called.
    /// </summary>
    void FightingCardMove(GameObject attackerObject, GameObject defenderObject, float delayTime, float delayComeTime)
    {
        iTween.MoveTo(attackerObject, iTween.Hash(
                          "x", defenderObject.transform.position.x, "y", defenderObject.transform.position.y, "time", cardFlyTime * speed, "delay", delayTime * speed,
                          "easetype", iTween.EaseType.linear
                      ));
        iTween.MoveTo(attackerObject, iTween.Hash(
                          "x", attackerObject.transform.position.x, "y", attackerObject.transform.position.y, "time", cardFlyTime * speed, "delay", delayComeTime * speed,
                          "easetype", iTween.EaseType.linear
                      ));
    }

    /// <summary>
    /// Restores a card's local z after an attack; param carries the card and its saved z.
    /// </summary>
    void ChangeZAxis(object[] param)
    {
        GameObject obj = (GameObject)param[0];
        float value = (float)param[1];
        Vector3 selfScale = obj.transform.localPosition;
        obj.transform.localPosition = new Vector3(selfScale.x, selfScale.y, value);
    }
    #endregion

    #region "TRIGGER EFFECT"
    /// <summary>
    /// Shows the series label on the attacker, a quarter larger on own cards, fading over
    /// cardFlyTime after cardFlyTime.
    /// </summary>
    void SeriesAttack(GameObject obj)
    {
        go_seriesAttack = NGUITools.AddChild(obj, this.attackPrefab);
        GameTools.SetImage(go_seriesAttack.GetComponent<UISprite>(), go_seriesAttack.GetComponent<UISprite>().atlas, "Fighting51");

        if (IfSelf(obj.name))
        {
            Vector3 tempScale = go_seriesAttack.transform.localScale;
            go_seriesAttack.transform.localScale = new Vector3(1.25f * tempScale.x, 1.25f * tempScale.y, 1f);
        }
        go_seriesAttack.transform.localPosition = new Vector3(0f, 0f, -5f);
        NewTypeMethod(go_seriesAttack, cardFlyTime, cardFlyTime, "FadeOut");
    }
    /// <summary>
    /// Queues the defender's reaction for trigger effects 0 to 3. For normal attacks, effects 0, 1
    /// and 3 also schedule the damage number after damageValueDelay. For skills, effects 0 and 3
    /// only add labels, 0.7 s before the skill ends: on the defender for skillType 2, or on every
    /// opposing card with a nonzero groupHP entry for skillType 3. Effect 2 dodges the defender and
    /// shows the miss label.
    /// </summary>
    void TriggerEffect(GameObject defender)
    {
        if (this.triggerEffect == 0)
        {
            int fxSkillType = 0;
            if (this.attackSkill != 0)
            {
                IDictionary dataGetMixData = BaseData.GetInst().GetMixData(attackSkill);
                fxSkillType = int.Parse(dataGetMixData["skillType"].ToString());
            }

            if (this.attackSkill == 0)
            {
                iTween.ScaleTo(defender, iTween.Hash(
                                   "scale", defender.transform.localScale, "time", 0, "delay", damageValueDelay * speed,
                                   "oncomplete", "PlayFierceAttack", "oncompletetarget", this.gameObject, "oncompleteparams", defender
                               ));

                object[] value = {defender, groupHP[0], groupDead[0]};

                iTween.ShakeScale(defender, iTween.Hash(
                                      "z", 0, "time", 0, "delay", damageValueDelay * speed, "oncomplete", "PlayDamageValue",
                                      "oncompletetarget", this.gameObject, "oncompleteparams", value
                                  ));

                GameTools.GetGameObject("DamageValue", defender).transform.localPosition = new Vector3(0f, 0f, -1f);
            }
            else if (fxSkillType == 2)
            {
                IDictionary dataGetMixData = BaseData.GetInst().GetMixData(attackSkill);
                string fxName = dataGetMixData["FontID"].ToString();
                int fxIndex = int.Parse(fxName.Substring(0, 5));
                float delayTime = FXTime(fxIndex) - 0.7f;

                iTween.ScaleTo(defender, iTween.Hash(
                                   "scale", defender.transform.localScale, "time", 0, "delay", delayTime * speed, "oncomplete",
                                   "PlayFierceAttack", "oncompletetarget", this.gameObject, "oncompleteparams", defender
                               ));
            }
            else if (fxSkillType == 3)
            {
                IDictionary dataGetMixData = BaseData.GetInst().GetMixData(attackSkill);
                string fxName = dataGetMixData["FontID"].ToString();
                int fxIndex = int.Parse(fxName.Substring(0, 5));
                float delayTime = FXTime(fxIndex) - 0.7f;

                List<int> indexObjBattleList = new List<int>();
                // Nonzero groupHP entries give the hit slots. For example, {0, 400, 0, 250, ...}
                // gives slots 2 and 4, which are then matched against the last character of each
                // card name.
                for (int i = 0, grouplen = groupHP.Length; i < grouplen; i++)
                {
                    if (groupHP[i] != 0)
                        indexObjBattleList.Add((i + 1));
                }

                GameObject[] arr_battleCards;
                if (isSelfAttack)
                    arr_battleCards = this.arr_enemyCard;
                else
                    arr_battleCards = this.arr_selfCards;

                for (int j = 0; j < arr_battleCards.Length; j++)
                {
                    string s = arr_battleCards[j].name;
                    for (int i = 0; i < indexObjBattleList.Count; i++)
                    {
                        if (s.Substring(s.Length - 1, 1) == indexObjBattleList[i].ToString())
                        {
                            iTween.ScaleTo(arr_battleCards[j], iTween.Hash(
                                "scale", arr_battleCards[j].transform.localScale, "time", 0, "delay", delayTime * speed,
                                "oncomplete", "PlayFierceAttack", "oncompletetarget", this.gameObject, "oncompleteparams", arr_battleCards[j]));
                        }
                    }
                }

            }
            GDebug.Log5("Bao Ji !!!");
        }
        else if (this.triggerEffect == 1)
        {
            if (this.attackSkill == 0)
            {
                object[] values = {defender, groupHP[0], groupDead[0]};

                iTween.ShakeScale(defender, iTween.Hash(
                                      "z", 0, "time", 0, "delay", damageValueDelay * speed, "oncomplete", "PlayDamageValue",
                                      "oncompletetarget", this.gameObject, "oncompleteparams", values
                                  ));
            }
            GDebug.Log5("Ming Zhong !!!");
        }
        else if (this.triggerEffect == 2)
        {
            // The dodge moves the card 20 units, down for own cards and up for enemy cards, for
            // 0.05 s, then moves it back.
            if (IfSelf(defender.name))
            {
                iTween.MoveTo(defender, iTween.Hash(
                                  "y", defender.transform.localPosition.y - 20, "islocal", true, "time", 0.05 * speed,
                                  "delay", damageValueDelay * speed
                              ));
                iTween.MoveTo(defender, iTween.Hash(
                                  "y", defender.transform.localPosition.y, "islocal", true, "time", 0.05 * speed,
                                  "delay", (damageValueDelay + 0.05) * speed
                              ));
            }
            else
            {
                iTween.MoveTo(defender, iTween.Hash(
                                  "y", defender.transform.localPosition.y + 20, "islocal", true, "time", 0.05 * speed,
                                  "delay", damageValueDelay * speed
                              ));
                iTween.MoveTo(defender, iTween.Hash(
                                  "y", defender.transform.localPosition.y, "islocal", true, "time", 0.05 * speed,
                                  "delay", (damageValueDelay + 0.05) * speed
                              ));
            }

            iTween.ShakePosition(go_fxContent, iTween.Hash(
                                     "z", 0, "time", 0, "delay", damageValueDelay * speed, "oncomplete", "DisplayMiss",
                                     "oncompletetarget", this.gameObject, "oncompleteparams", defender
                                 ));
            GDebug.Log5("Shan Bi !!!");
        }
        else if (this.triggerEffect == 3)
        {
            int fxSkillType = 0;
            if (this.attackSkill != 0)
            {
                IDictionary dataGetMixData = BaseData.GetInst().GetMixData(attackSkill);
                fxSkillType = int.Parse(dataGetMixData["skillType"].ToString());
            }

            if (this.attackSkill == 0)
            {
                iTween.ShakeScale(defender.transform.parent.gameObject, iTween.Hash(
                                      "z", 0, "time", 0, "delay", damageValueDelay * speed, "oncomplete",
                                      "PlayIgnoreDefence", "oncompletetarget", this.gameObject, "oncompleteparams", defender
                                  ));

                object[] values = {defender, groupHP[0], groupDead[0]};

                iTween.PunchRotation(defender, iTween.Hash(
                                         "z", 0, "time", 0, "delay", damageValueDelay * speed,
                                         "oncomplete", "PlayDamageValue", "oncompletetarget", this.gameObject,
                                         "oncompleteparams", values
                                     ));
            }
            else if (fxSkillType == 2)
            {
                IDictionary dataGetMixData = BaseData.GetInst().GetMixData(attackSkill);
                string fxName = dataGetMixData["FontID"].ToString();
                int fxIndex = int.Parse(fxName.Substring(0, 5));
                float delayTime = FXTime(fxIndex) - 0.7f;

                iTween.PunchPosition(defender, iTween.Hash(
                                         "z", 0, "time", 0, "delay", delayTime * speed,
                                         "oncomplete", "PlayIgnoreDefence", "oncompletetarget", this.gameObject,
                                         "oncompleteparams", defender
                                     ));
            }
            else if (fxSkillType == 3)
            {
                IDictionary dataGetMixData = BaseData.GetInst().GetMixData(attackSkill);
                string fxName = dataGetMixData["FontID"].ToString();
                int fxIndex = int.Parse(fxName.Substring(0, 5));
                float delayTime = FXTime(fxIndex) - 0.7f;

                List<int> indexObjBattleList = new List<int>();
                for (int i = 0, grouplen = groupHP.Length; i < grouplen; i++)
                {
                    if (groupHP[i] != 0)
                        indexObjBattleList.Add((i + 1));
                }

                GameObject[] arr_battleCards;
                if (isSelfAttack)
                    arr_battleCards = this.arr_enemyCard;
                else
                    arr_battleCards = this.arr_selfCards;
                for (int j = 0; j < arr_battleCards.Length; j++)
                {
                    string s = arr_battleCards[j].name;
                    for (int i = 0; i < indexObjBattleList.Count; i++)
                    {
                        if (s.Substring(s.Length - 1, 1) == indexObjBattleList[i].ToString())
                        {
                            iTween.ScaleTo(arr_battleCards[j], iTween.Hash(
                                "scale", arr_battleCards[j].transform.localScale, "time", 0, "delay", delayTime * speed,
                                "oncomplete", "PlayIgnoreDefence", "oncompletetarget", this.gameObject, "oncompleteparams", arr_battleCards[j]));
                        }
                    }
                }
            }
            GDebug.Log5("Hu Shi Fang Yu !!!");
        }
    }
    /// <summary>
    /// Queues the overcome label. A single target (isOvercome 1) gets it 0.35 s after a normal
    /// attack, or 0.7 s before a type 2 skill ends. For a skill group (isOvercome -1), every
    /// opposing card whose slot has a nonzero overcome entry gets it at that skill-based time.
    /// Normal attacks pass the defender through the obj field because Invoke takes no arguments.
    /// </summary>
    void OvercomeEffect(GameObject defender)
    {
        if (this.isOvercome == 0)
            return;

        if (this.attackSkill != 0)
        {
            IDictionary dataGetMixData = BaseData.GetInst().GetMixData(attackSkill);
            this.skillType = int.Parse(dataGetMixData["skillType"].ToString());
        }
        if (this.isOvercome == 1)
        {
            if (this.attackSkill == 0)
            {
                this.obj = defender;
                Invoke("PlayOvercomNormalAttack", this.damageValueDelay);
            }
            else if (this.skillType == 2)
            {
                IDictionary mixData = BaseData.GetInst().GetMixData(attackSkill);
                string fxName = mixData["FontID"].ToString();
                int fxIndex = int.Parse(fxName.Substring(0, 5));
                this.delay = FXTime(fxIndex) - 0.7f;
                StartCoroutine(PlayOvercome(defender));
            }
        }
        else if (this.isOvercome == -1)
        {
            if (this.attackSkill != 0)
            {
                IDictionary mixData = BaseData.GetInst().GetMixData(attackSkill);

                string tmp = "群攻--attackSkill::" + attackSkill;
                GDebug.Log5(tmp);

                string fxName = mixData["FontID"].ToString();
                int fxIndex = int.Parse(fxName.Substring(0, 5));
                this.delay = FXTime(fxIndex) - 0.7f;
                List<int> indexObjBattleList = new List<int>();
                for (int i = 0, grouplen = overcome.Length; i < grouplen; i++)
                {
                    if (overcome[i] != 0)
                        indexObjBattleList.Add((i + 1));
                }

                GameObject[] arr_battleCards;
                if (isSelfAttack)
                    arr_battleCards = this.arr_enemyCard;
                else
                    arr_battleCards = this.arr_selfCards;
                for (int j = 0; j < arr_battleCards.Length; j++)
                {
                    string s = arr_battleCards[j].name;
                    for (int i = 0; i < indexObjBattleList.Count; i++)
                    {
                        if (s.Substring(s.Length - 1, 1) == indexObjBattleList[i].ToString())
                        {
                            StartCoroutine(PlayOvercome(arr_battleCards[j]));
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits the delay set by OvercomeEffect, then adds the overcome label 40 units below the card
    /// center. The label starts fading after 0.8 s (displayTime plus cardFlyTime) and fades over
    /// 0.3 s.
    /// </summary>
    IEnumerator PlayOvercome(GameObject defender)
    {
        if (this.attackSkill == 0 && this.isOvercome == 1 && this.skillType != 2)
        {
            yield return new WaitForSeconds(this.damageValueDelay);
        }
        else
        {
            if (this.attackSkill != 0)
            {
                if (this.isOvercome == 1 || this.isOvercome == -1)
                {
                    yield return new WaitForSeconds(this.delay);
                }
            }
        }

        GameObject overcome = NGUITools.AddChild(defender, this.overComePfb);
        overcome.transform.localPosition = new Vector3(0f, -40f, -8f);
        UISprite spriteBg = overcome.GetComponent<UISprite>();
        GameTools.SetImage(spriteBg, spriteBg.atlas, str_bBeRestrained);
        NewTypeMethod(overcome, this.fadeTime, this.displayTime + cardFlyTime, "FadeOut");
    }

    /// <summary>
    /// Invoke target for normal-attack overcomes; it shows the same label as PlayOvercome on the
    /// stored defender.
    /// </summary>
    void PlayOvercomNormalAttack()
    {
        GameObject overcome = NGUITools.AddChild(obj, this.overComePfb);
        overcome.transform.localPosition = new Vector3(0f, -40f, -8f);
        UISprite spriteBg = overcome.GetComponent<UISprite>();
        GameTools.SetImage(spriteBg, spriteBg.atlas, str_bBeRestrained);
        NewTypeMethod(overcome, this.fadeTime, this.displayTime + cardFlyTime, "FadeOut");
    }

    /// <summary>
    /// Adds the ignore-defence label 40 units above the card center, a quarter larger on own cards,
    /// fading after 0.7 s. It then starts the matching particle effect.
    /// </summary>
    void PlayIgnoreDefence(GameObject defender)
    {
        this.go_ignoreDefence = NGUITools.AddChild(defender, this.attackPrefab);
        UISprite spriteBg = go_ignoreDefence.GetComponent<UISprite>();
        GameTools.SetImage(spriteBg, spriteBg.atlas, str_IgnoreDefence);

        if (IfSelf(defender.name))
        {
            Vector3 scale = go_ignoreDefence.transform.localScale;
            go_ignoreDefence.transform.localScale = new Vector3(1.25f * scale.x, 1.25f * scale.y, 1f);
        }

        go_ignoreDefence.transform.localPosition = new Vector3(0f, 40f, -6f);
        NewTypeMethod(go_ignoreDefence, fadeTime, displayTime + 0.2f, "FadeOut");

        PlayIgnoreDefenceAnim(defender);
    }

    /// <summary>
    /// Particle effect on the card, sized by the card's scale times its parent's scale and
    /// destroyed after the system's duration.
    /// </summary>
    void PlayIgnoreDefenceAnim(GameObject obj)
    {
        this.go_ignoreDefenceAnim = NGUITools.AddChild(obj, this.go_ignoreDefenceAnimPrefab);
        this.go_ignoreDefenceAnim.transform.localPosition = new Vector3(0f, 0f, -3f);
        this.go_ignoreDefenceAnim.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));

        ParticleSystem particle = this.go_ignoreDefenceAnim.GetComponent<ParticleSystem>();
        particle.startSize *= obj.transform.localScale.x * obj.transform.parent.localScale.x;
        particle.startLifetime *= speed;

        iTween.ShakePosition(this.go_ignoreDefenceAnim, iTween.Hash(
                                 "z", 0, "time", 0, "delay", particle.duration * speed, "oncomplete", "Des",
                                 "oncompletetarget", this.gameObject, "oncompleteparams", this.go_ignoreDefenceAnim
                             ));
    }

    /// <summary>
    /// Round-start callback that lights every card listed for the round in list_MultiOpIndex.
    /// Positive entries are own slots; negative entries are enemy slots with the sign flipped, so
    /// -3 lights the enemy card in slot 3.
    /// </summary>
    void AddMultiOpLight1(int curRoundIndex)
    {
        for (int i = 0; i < list_MultiOpIndex[curRoundIndex].Count; i++)
        {
            int _ownerIndex = list_MultiOpIndex[curRoundIndex][i];
            if (_ownerIndex > 0) // 儿子号位
            {
                for (int j = 0; j < arr_selfCards.Length; j++)
                {
                    if (int.Parse(arr_selfCards[j].name.Substring(arr_selfCards[j].name.Length - 1, 1)) == _ownerIndex)
                    {
                        _ownerIndex = j;
                        break;
                    }
                }
                DisplayMultiOpLight1(arr_selfCards[_ownerIndex]);
            }
            else if (_ownerIndex < 0) // 敌人号位
            {
                for (int j = 0; j < arr_enemyCard.Length; j++)
                {
                    string enemyName = arr_enemyCard[j].name;
                    int enemyIndex = int.Parse(enemyName.Substring(enemyName.Length - 1, 1));
                    if (enemyIndex == (-1) * _ownerIndex)
                    {
                        DisplayMultiOpLight1(arr_enemyCard[j]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Adds the round-start light at most once per card, checked by child name. The particle size
    /// is scaled by the card's scale times its parent's, and the light is tracked so GetDataCircle
    /// can resize it.
    /// </summary>
    void DisplayMultiOpLight1(GameObject attacker)
    {
        if (attacker.transform.FindChild("multiOpLight1Prefab") != null)
        {
            return;
        }
        go_multiOpLight1 = NGUITools.AddChild(attacker, this.go_multiOpLight1Prefab);
        go_multiOpLight1.name = "multiOpLight1Prefab";
        go_multiOpLight1.transform.localPosition = new Vector3(0f, 0f, -5f);
        go_multiOpLight1.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
        float attRateY = attacker.transform.localScale.x * attacker.transform.parent.localScale.x;
        SetParticleSize(go_multiOpLight1, attRateY);
        list_multiOpLight1.Add(go_multiOpLight1);
    }

    /// <summary>
    /// Multiplies startSize on the object's own ParticleSystem and on each direct child's by ratio.
    /// Every direct child must carry a ParticleSystem.
    /// </summary>
    private void SetParticleSize( GameObject particle, float ratio )
    {
        for( int i = 0; i < particle.transform.childCount; i++ )
        {
            particle.transform.GetChild( i ).GetComponent<ParticleSystem>().startSize *= ratio;
        }

        particle.transform.GetComponent<ParticleSystem>().startSize *= ratio;
    }

    /// <summary>
    /// Sets the top round counter and pops it from scale 60 down to 33 over 0.5 s. A null round is
    /// ignored.
    /// </summary>
    private void DisplayTopCurRoundNum(RoundVo rvo)
    {
        if (rvo == null)
            return;
        UILabel unitLabel = this.go_curUnitNum_top.GetComponent<UILabel>();
        unitLabel.text = rvo.curRoundNum.ToString();

        Vector3 lbScale = this.go_curUnitNum_top.transform.localScale;
        this.go_curUnitNum_top.transform.localScale = new Vector3(60, 60, 1);
        iTween.ScaleTo(this.go_curUnitNum_top, iTween.Hash("scale", new Vector3(33, 33, 1), "time", 0.5f * speed));
    }

    /// <summary>
    /// Round-start callback. For toggles 153000 to 153199, it shows the level-up number on flagged
    /// rounds after the first. It updates both round displays, plays the round banner when a
    /// BattleHuiHe component is present, and enables the skip button 0.5 s later.
    /// </summary>
    void DisplayCurRoundNum(RoundVo rvo)
    {
        //显示升级抑制效果
        if (this.toggleID >= 153000 && this.toggleID < 153200 && rvo.isLevelUp == 1 && rvo.curRoundNum > 1)
        {
            DisplaySuppressLevelUp(rvo.curRoundNum);
        }

        DisplayTopCurRoundNum(rvo);

        if (this.lblHuiHeShu != null)
        {
            this.lblHuiHeShu.text = rvo.curRoundNum.ToString();
        }

        BattleHuiHe hehe = curRoundNumPanel.GetComponent<BattleHuiHe>();

        if (hehe != null)
        {
            hehe.Play();
        }

        Invoke("SetSkipBtnColliderTrue", 0.5f);
    }

    //显示文图升级效果
    void DisplaySuppressLevelUp(int curRoundNum)
    {
        // Shows the level-up sprite and a number on the first enemy card. When 30 + 5 × round is
        // under 100, the number is 30 plus 5 per earlier round, so round 3 shows 40 in two digits.
        // Otherwise it is 30 + 5 × round in three digits, so round 14 shows 100. isAverageAgility
        // stays set for 0.2 s, so the digits use the fixed row with no sign.
        GameObject levelUpTextObj = NGUITools.AddChild(this.arr_enemyCard[0], PrefabMgr.Instance().GetPrefab("SuppressLevelUp")) as GameObject;
        UISprite textBg = levelUpTextObj.GetComponent<UISprite>();
        GameTools.SetImage(textBg, textBg.atlas, "Fighting78");
        levelUpTextObj.transform.localPosition = new Vector3(0, 15f, -1f);

        this.isAverageAgility = true;
        GDebug.Log5(" 显示平乱时怪升级效果 curRoundNum = " + curRoundNum);

        this.numPrefix = "Damagefigures";
        if ((30 + curRoundNum * 5) < 100)
        {
            DisplayDigits(arr_enemyCard[0], (30 + ((curRoundNum - 1) * 5)), -35, 2, 10);
        }
        else
        {
            DisplayDigits(arr_enemyCard[0], (30 + (curRoundNum * 5)), -45, 3, 100);
        }

        // DisplayDigits writes two or three slots here, so slot 2 is only used when three digits
        // were drawn.
        if ((30 + curRoundNum * 5) >= 100)
            this.go_Number[2].transform.localPosition = new Vector3(this.go_Number[2].transform.localPosition.x + 12f, -15f, -4f);
        this.go_Number[1].transform.localPosition = new Vector3(this.go_Number[1].transform.localPosition.x + 12f, -15f, -4f);
        this.go_Number[0].transform.localPosition = new Vector3(this.go_Number[0].transform.localPosition.x + 12f, -15f, -4f);


        if ((30 + curRoundNum * 5) >= 100)
            NewTypeMethod(this.go_Number[2], this.fadeTime, this.startFadeDelayTime, "FadeOut");
        NewTypeMethod(this.go_Number[1], this.fadeTime, this.startFadeDelayTime, "FadeOut");
        NewTypeMethod(this.go_Number[0], this.fadeTime, this.startFadeDelayTime, "FadeOut");

        NewTypeMethod(levelUpTextObj, this.fadeTime, this.startFadeDelayTime, "FadeOut");

        Invoke("ChangeIsAverageAgility", 0.2f);
    }

    /// <summary>
    /// Enables the skip button at most once per battle, and only when skipping is allowed.
    /// </summary>
    private void SetSkipBtnColliderTrue()
    {
        if (this.isSkipBtnColliderTrue || !BattleMgr.GetIns().CanSkip)
            return;

        GDebug.Log5(" @@@@@@@@@@@@@@@@@@@@@@@@@@@@@@ 设置跳过按钮为 ");
        this.btn_SkipBattle.GetComponent<Collider>().enabled = true;
        this.isSkipBtnColliderTrue = true;
    }

    /// <summary>
    /// Shows a heal number on an own card given by array index; the enemy version below does the
    /// same for an enemy card.
    /// </summary>
    void RecoverSelfHP(int attackerIndex, int hpValue)
    {
        this.s_HPValueName = "RecoverHP";
        DisplayHPValue(this.arr_selfCards[attackerIndex], hpValue);
    }
    void RecoverEnemyHP(int attackerIndex, int hpValue)
    {
        this.s_HPValueName = "RecoverHP";
        DisplayHPValue(this.arr_enemyCard[attackerIndex], hpValue);
    }
    #endregion "TRIGGER EFFECT"

    #region "INIT CARD POSITION"
    /// <summary>
    /// Builds the 8-, 6- and 4-slot grids for both sides. The smaller grids are shifted right by
    /// one and two half-columns: 60 and 120 for enemies, whose columns are 120 apart, and 70 and
    /// 140 for own cards, whose columns are 140 apart. This keeps every grid centered on x 0.
    /// </summary>
    void InitStartPosition()
    {
        vec3_enemyPosition = SetEnemyPos(8, 0f);
        vec3_selfPosition = SetSelfPos(8, 0f);

        vec3_enemyPosition6 = SetEnemyPos(6, 60f);
        vec3_selfPosition6 = SetSelfPos(6, 70f);

        vec3_enemyPosition4 = SetEnemyPos(4, 120f);
        vec3_selfPosition4 = SetSelfPos(4, 140f);
    }

    /// <summary>
    /// Enemy layout: 0 for the level-based grid, or 1 to 6 for the monster layouts read from mix
    /// data in Init.
    /// </summary>
    public int formation = 1;

    /// <summary>
    /// Own grid of index slots. Slot i sits in column i / 2, even slots on the upper row at z -20
    /// and odd slots 175 lower at z -30. With spacSelf 0, index 5 gives (-210 + 2 × 140, 185, -30)
    /// = (70, 185, -30).
    /// </summary>
    Vector3[] SetSelfPos(int index, float spacSelf)
    {
        Vector3[] ret = new Vector3[index];

        for (int i = 0; i < index; i++)
        {
            if (i % 2 == 0)
            {
                ret[i] = new Vector3((SelfIndex1PosX + spacSelf) + (i / 2 * i_SelfColumnDistance), SelfIndex1PosY, -20f);
            }
            else
            {
                ret[i] = new Vector3((SelfIndex1PosX + spacSelf) + (i / 2 * i_SelfColumnDistance), SelfIndex1PosY - 175, -30f);
            }
        }
        return ret;
    }

    /// <summary>
    /// Enemy grid. Even slots sit on the row at y -340 and z -10, odd slots 140 higher at z 0, with
    /// columns 120 apart. Index 5 with spacEnemy 0 gives (60, -200, 0).
    /// </summary>
    Vector3[] SetEnemyPos(int index, float spacEnemy)
    {
        Vector3[] ret = new Vector3[index];
        for (int i = 0; i < index; i++)
        {
            if (i % 2 == 0)
            {
                ret[i] = new Vector3((EnemyIndex1PosX + spacEnemy) + (i / 2 * i_EnemyColumnDistance), EnemyIndex1PosY, -10f);
            }
            else
            {
                ret[i] = new Vector3((EnemyIndex1PosX + spacEnemy) + (i / 2 * i_EnemyColumnDistance), EnemyIndex1PosY + 140f, 0f);
            }
        }
        return ret;
    }

    /// <summary>
    /// Three positions: two at the sides and a middle one 120 units higher.
    /// </summary>
    private void InitF2Pos() // 单体 拍摄
    {
        vec3_monsterPosF2 = new Vector3[3];
        vec3_monsterPosF2[0] = new Vector3(-160f, -300f, -10f);
        vec3_monsterPosF2[1] = new Vector3(0f, -180f, 0f);
        vec3_monsterPosF2[2] = new Vector3(160f, -300f, -10f);
    }

    /// <summary>
    /// Four positions in a row at y -400 from x -180 to 180, plus two further up at x -100 and 100,
    /// y -220.
    /// </summary>
    private void InitF3Pos() // 竖型 拍摄
    {
        vec3_monsterPosF3 = new Vector3[6];
        for (int i = 0; i < 4; i++)
            vec3_monsterPosF3[i] = new Vector3(EnemyIndex1PosX + i_EnemyColumnDistance * i, -400f, -10f);
        vec3_monsterPosF3[4] = new Vector3(-100f, -220f, 0f);
        vec3_monsterPosF3[5] = new Vector3(100f, -220f, 0f);
    }

    /// <summary>
    /// The same row of four as formation 3, plus three further up: the outer two at y -260 and the
    /// middle one at y -200.
    /// </summary>
    private void InitF4Pos()
    {
        vec3_monsterPosF4 = new Vector3[7];
        for (int i = 0; i < 4; i++)
            vec3_monsterPosF4[i] = new Vector3(EnemyIndex1PosX + i_EnemyColumnDistance * i, -400f, -10f);
        vec3_monsterPosF4[4] = new Vector3(-180f, -260f, 0f);
        vec3_monsterPosF4[5] = new Vector3(0f, -200f, 0f);
        vec3_monsterPosF4[6] = new Vector3(180f, -260f, 0f);
    }
    /// <summary>
    /// Two positions side by side, used with the doubled card scale of formation 5.
    /// </summary>
    private void InitF5Pos()
    {
        vec3_monsterPosF5 = new Vector3[2];
        vec3_monsterPosF5[0] = new Vector3(-120f, -300f, 0f);
        vec3_monsterPosF5[1] = new Vector3(120f, -300f, 0f);
    }

    /// <summary>
    /// A single central position.
    /// </summary>
    private void InitF6Pos()
    {
        vec3_monsterPosF6 = new Vector3[1];
        vec3_monsterPosF6[0] = new Vector3(0f, -280f, 0f);
    }

    /// <summary>
    /// Returns the list position of a slot number in arr_enemyPosIndex, which equals the enemy
    /// card's array index because cards are created in that order. Returns -1 when the slot is
    /// absent.
    /// </summary>
    int EnemyIndex(int index)
    {
        int ret = -1;
        for (int i = 0; i < arr_enemyPosIndex.Count; i++)
        {
            if (index == arr_enemyPosIndex[i])
            {
                ret = i;
                break;
            }
        }
        return ret;
    }
    /// <summary>
    /// Own-side counterpart of EnemyIndex.
    /// </summary>
    int SelfIndex(int index)
    {
        int ret = -1;
        for (int i = 0; i < arr_selfPosIndex.Count; i++)
        {
            if (index == arr_selfPosIndex[i])
            {
                ret = i;
                break;
            }
        }
        return ret;
    }
    #endregion "INIT CARD POSITION"


    #region "MATEP"
    /// <summary>
    /// Multiplies startLifetime by speed on the object's own ParticleSystem, which must exist, and
    /// on each direct child that has one.
    /// </summary>
    void SetParticleSystemSpeed(GameObject target)
    {
        for (int i = target.transform.childCount, j = 0; j < i; j++)
        {
            Transform obj = target.transform.GetChild(j);
            if (obj.GetComponent<ParticleSystem>() != null)
            {
                obj.GetComponent<ParticleSystem>().startLifetime *= speed;
            }
        }
        target.GetComponent<ParticleSystem>().startLifetime *= speed;
    }

    /// <summary>
    /// Callback that adds a target effect to the defender and destroys it 0.5 s later; param holds
    /// the defender and the prefab.
    /// </summary>
    void DisplayTypeTarget(object[] param)
    {
        GameObject defender = (GameObject)param[0];
        GameObject targetPfb = (GameObject)param[1];

        if (defender == null || targetPfb == null)
        {
            Debug.Log("defender null!!!And targetPfb null!!!");
            return;
        }

        this.go_typeTarget = NGUITools.AddChild(defender, targetPfb);
        this.go_typeTarget.transform.localPosition = new Vector3(0f, 0f, -5f);
        SetParticleSystemSpeed(this.go_typeTarget);
        iTween.RotateTo(defender, iTween.Hash(
                            "rotation", defender.transform.rotation, "time", 0, "delay", 0.5f * speed,
                            "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", this.go_typeTarget
                        ));
    }
    /// <summary>
    /// Schedules the target effect for the moment the attacker arrives (cardFlyTime). It applies
    /// only to effectIDs 1 to 3 and only when the attack does not miss.
    /// </summary>
    void DisplayTypeAttack(GameObject attacker, GameObject defender, int type)
    {
        if (this.triggerEffect != 2 && type <= 3 && type >= 1)
        {
            object[] values = {defender, this.go_AttckPfb[type - 1]};

            iTween.MoveTo(defender, iTween.Hash(
                              "z", defender.transform.position.z, "time", 0, "delay", cardFlyTime * speed, "oncomplete", "DisplayTypeTarget",
                              "oncompletetarget", this.gameObject, "oncompleteparams", values
                          ));
        }
    }
    #endregion

    #region FierceAttkack
    /// <summary>
    /// Adds the fierce-attack label 35 units above the card center, 1.5 times larger on own cards
    /// and 1.25 on enemies, fading over 0.3 s after 0.7 s.
    /// </summary>
    void PlayFierceAttack(GameObject defender)
    {
        this.go_fierceAttack = NGUITools.AddChild(defender, this.attackPrefab);
        this.go_fierceAttack.SetActive(false);
        this.go_fierceAttack.transform.localPosition = new Vector3(0f, 35f, -5f);
        UISprite spriteBg = go_fierceAttack.GetComponent<UISprite>();
        GameTools.SetImage(spriteBg, spriteBg.atlas, str_fierceAttack);

        this.go_fierceAttack.SetActive(true);
        if (IfSelf(defender.name))
        {
            this.go_fierceAttack.transform.localScale *= 1.5f;
        }
        else
        {
            this.go_fierceAttack.transform.localScale *= 1.25f;
        }

        NewTypeMethod(this.go_fierceAttack, fadeTime, startFadeDelayTime, "FadeOut");
    }

    /// <summary>
    /// Own cards are recognised by a name starting with self, in any case.
    /// </summary>
    bool IfSelf(string name)
    {
        return name.Substring(0, 4).ToLower() == "self" ? true : false;
    }
    #endregion ""

    #region Miss
    /// <summary>
    /// Adds the miss label at the card center, scaled like the fierce-attack label, fading over
    /// cardFlyTime after 0.2 s.
    /// </summary>
    void DisplayMiss(GameObject defender)
    {
        this.go_miss = NGUITools.AddChild(defender, this.attackPrefab);
        UISprite spriteBg = go_miss.GetComponent<UISprite>();
        GameTools.SetImage(spriteBg, spriteBg.atlas, str_miss);
        if (IfSelf(defender.name))
        {
            this.go_miss.transform.localScale *= 1.5f;
        }
        else
        {
            this.go_miss.transform.localScale *= 1.25f;
        }
        this.go_miss.transform.localPosition = new Vector3(0f, 0f, -5f);
        NewTypeMethod(this.go_miss, cardFlyTime, 0.2f, "FadeOut");
    }
    #endregion ""


    //Display Enemy monster
    void SetMonsterScale(int monType, GameObject enemyCard, int Index, int i)
    {
        // Places and scales one monster card, starting every card at 0.85. Formation 1 uses the
        // 8-slot enemy grid at Index. Formations 2 to 6 convert the slot through BattleTools and
        // keep the current position when the converter returns -1. Formation 2 multiplies the
        // scale by 1.3 (to 1.105), formation 3 sets slots 2 and 6 to 1.3, formation 4 sets slot 4
        // to 1.3, formation 5 sets every card to 2, and formation 6 sets 1.3.
        enemyCard.transform.localScale = new Vector3(0.85f, 0.85f, 1f);
        int posIndex2 = -1;
        switch (monType)
        {
            case 1:
                enemyCard.transform.localPosition = vec3_enemyPosition[Index];
                break;
            case 2:
                posIndex2 = BattleTools.GetIns().ConvertF2PosIndex(arr_enemyPosIndex[i]);
                if (posIndex2 != -1)
                {
                    enemyCard.transform.localPosition = vec3_monsterPosF2[posIndex2];
                }
                Vector3 tempScale = enemyCard.transform.localScale;
                enemyCard.transform.localScale = new Vector3(1.3f * tempScale.x, 1.3f * tempScale.y, 1f);
                break;
            case 3:
                posIndex2 = BattleTools.GetIns().ConvertF3PosIndex(arr_enemyPosIndex[i]);
                if (posIndex2 != -1)
                {
                    enemyCard.transform.localPosition = vec3_monsterPosF3[posIndex2];
                }
                if (arr_enemyPosIndex[i] == 2 || arr_enemyPosIndex[i] == 6)
                {
                    enemyCard.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
                }
                break;
            case 4:
                posIndex2 = BattleTools.GetIns().ConvertF4PosIndex(arr_enemyPosIndex[i]);
                if (posIndex2 != -1)
                {
                    enemyCard.transform.localPosition = vec3_monsterPosF4[posIndex2];
                }
                if (arr_enemyPosIndex[i] == 4)
                {
                    enemyCard.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
                }
                break;
            case 5:
                posIndex2 = BattleTools.GetIns().ConvertF5PosIndex(arr_enemyPosIndex[i]);
                if (posIndex2 != -1)
                {
                    enemyCard.transform.localPosition = vec3_monsterPosF5[posIndex2];
                }
                enemyCard.transform.localScale = new Vector3(2f, 2f, 1f);
                break;
            case 6:
                posIndex2 = BattleTools.GetIns().ConvertF6PosIndex(arr_enemyPosIndex[i]);
                if (posIndex2 != -1)
                {
                    enemyCard.transform.localPosition = vec3_monsterPosF6[posIndex2];
                }
                enemyCard.transform.localScale = new Vector3(1.3f, 1.3f, 1f);
                break;
        }
    }

    #region ENTER BATTLE
    /// <summary>
    /// Creates one monster card per enemy entry, named monsterCard plus its slot and placed by
    /// SetMonsterScale. It stores full HP and sets alpha to 0, so the cards stay hidden until
    /// EnemyFadeIn.
    /// </summary>
    void InitMonster(int nType)
    {
        if (this.arr_enemyCard == null)
            return;

        int length = arr_enemyCard.Length;
        for (int i = 0; i < length; i++)
        {
            arr_enemyCard[i] = NGUITools.AddChild(go_enemies, PrefabMgr.Instance().GetPrefab("Card"));
            arr_enemyCard[i].name = "monsterCard" + arr_enemyPosIndex[i];
            SetMonsterScale(nType, arr_enemyCard[i], arr_enemyPosIndex[i] - 1, i);

            SetBattleCardPicture(arr_enemyCard[i], i);

            int blood = enemyList[i].totalHp;
            this.arr_enemyBlood[i] = blood;
            this.arr_enemyCurBlood[i] = blood;

            GDebug.Log5("arr_enemyBlood[ " + i + " ] = " + this.arr_enemyBlood[i]);

            CardFadeInOut(this.arr_enemyCard[i], 0f, 0f);
        }
    }

    /// <summary>
    /// Creates enemy cards on the level-based grid. Init calls this only for formation 0, so they
    /// are named enemyCard plus slot. A card that starts with zero HP gets an almost empty bar.
    /// </summary>
    void InitEnemy2()
    {
        if (this.arr_enemyCard == null)
            return;

        int length = arr_enemyCard.Length;
        for (int i = 0; i < length; i++)
        {
            arr_enemyCard[i] = NGUITools.AddChild(go_enemies, PrefabMgr.Instance().GetPrefab("Card"));
            arr_enemyCard[i].transform.localScale = new Vector3(0.85f, 0.85f, 1f);

            if (this.formation == 0)
                arr_enemyCard[i].name = "enemyCard" + arr_enemyPosIndex[i];
            else
                arr_enemyCard[i].name = "monsterCard" + arr_enemyPosIndex[i];

            SetBattleCardPicture(arr_enemyCard[i], i);
            arr_enemyCard[i].transform.localPosition = SetEnemyPosLV(arr_enemyPosIndex[i] - 1);



            int blood = enemyList[i].totalHp;
            this.arr_enemyBlood[i] = blood;
            this.arr_enemyCurBlood[i] = blood;

            if (blood == 0)
            {
                Transform BloodCard = GameTools.GetGameObject("Blood_card", arr_enemyCard[i]).transform;
                BloodCard.localScale = new Vector3(0.01f, BloodCard.localScale.y, 1f);
            }

            CardFadeInOut(this.arr_enemyCard[i], 0f, 0f);
        }
    }

    /// <summary>
    /// Creates own cards named selfCard plus slot on the level-based own grid at scale 1, with full
    /// HP and alpha 0 until SelfFadeIn.
    /// </summary>
    void InitSelf2()
    {
        if (this.arr_selfCards == null)
            return;

        int length = arr_selfCards.Length;
        for (int i = 0; i < length; i++)
        {
            arr_selfCards[i] = NGUITools.AddChild(go_selfs, PrefabMgr.Instance().GetPrefab("Card"));
            arr_selfCards[i].transform.localScale = new Vector3(1f, 1f, 1f);
            arr_selfCards[i].name = "selfCard" + arr_selfPosIndex[i];

            SetBattleCardPicture(arr_selfCards[i], i);
            arr_selfCards[i].transform.localPosition = SetSelfPosLV(arr_selfPosIndex[i] - 1);

            int blood = selfList[i].totalHp;
            this.arr_selfBlood[i] = blood;
            this.arr_selfCurBlood[i] = blood;

            GDebug.Log5("arr_selfBlood[ " + i + " ] = " + this.arr_selfBlood[i]);

            CardFadeInOut(this.arr_selfCards[i], 0f, 0f);
        }
    }

    /// <summary>
    /// Fills a card's picture, name and quality colors from the mix data of list entry index, so
    /// index must match the card's position in the card arrays. Players at level 0 or below get no
    /// quality colors. Enemies in toggles 140000 to 149999 read quality, enemies in 150000 to
    /// 159999 use the fixed value 4, and all other cards read CEDuality.
    /// </summary>
    void SetBattleCardPicture(GameObject battleCard, int index)
    {
        Transform cardObj = battleCard.transform;
        UISprite cardSprite = GameTools.GetComponent<UISprite>("Img_card", battleCard);
        int cardID = 0;
        IDictionary infoDict = null;
        if (IfSelf(battleCard.name))
        {
            cardID = selfList[index].resid;
            infoDict = BaseData.GetInst().GetMixData(selfList[index].resid);
        }
        else
        {
            cardID = enemyList[index].resid;
            infoDict = BaseData.GetInst().GetMixData(enemyList[index].resid);
        }

        if (infoDict != null && cardID != 0)
        {
            GameTools.SetBattleFollSprite(cardSprite, cardID);
        }

        IDictionary dataGetMixData = BaseData.GetInst().GetMixData(cardID);
        string nameTxt = dataGetMixData["name"].ToString();
        UILabel name = GameTools.GetComponent<UILabel>("name_card", battleCard);

        if (name == null)
            return;

        name.text = nameTxt;

        string quality = string.Empty;
        if (PlayerInfo.GetIns().lv <= 0)
            return;

        if (toggleID >= 140000 && toggleID < 150000)
        {
            if (IfSelf(battleCard.name))
            {
                quality = infoDict["CEDuality"].ToString();
            }
            else
            {
                quality = infoDict["quality"].ToString();
            }
        }
        else if (toggleID >= 150000 && toggleID < 160000)
        {
            if (IfSelf(battleCard.name))
            {
                quality = infoDict["CEDuality"].ToString();
            }
            else
            {
                quality = "4";
            }
        }
        else
        {
            quality = infoDict["CEDuality"].ToString();
        }

        UISprite bottomBG = GameTools.GetComponent<UISprite>("bottomColorBg", battleCard);
        UISprite topBG = GameTools.GetComponent<UISprite>("topColorBg", battleCard);
        int inum = int.Parse(quality);
        bottomBG.color = GameTools.GetColor(inum);
        topBG.color = GameTools.GetColor(inum);
    }
    #endregion



    #region Display Skill
    /// <summary>
    /// Multi-operation cue on the acting card: a text sprite fading after 0.5 s, and a particle
    /// whose size and lifetime follow the card's scale while its emission rate is divided by that
    /// scale, so a card at half scale emits twice as often. It also removes the card's round-start
    /// light and destroys the particle after f_MulOpDelay.
    /// </summary>
    void DisplayMultiOpLight2(GameObject attacker)
    {
        //多段攻击光效
        go_multiOperation = NGUITools.AddChild(attacker, PrefabMgr.Instance().GetPrefab("AddAttack"));
        UISprite textMul = go_multiOperation.GetComponent<UISprite>();
        go_multiOperation.transform.localPosition = new Vector3(0f, 0f, -11f);
        GameTools.SetImage(textMul, textMul.atlas, "Fighting54");
        NewTypeMethod(go_multiOperation, 0.5f, 0.5f, "FadeOut");

        this.go_multiOpLight2 = NGUITools.AddChild(attacker, this.go_multiOpLight2Prefab);
        this.go_multiOpLight2.transform.localPosition = new Vector3(0f, -60f, -10f);
        this.go_multiOpLight2.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));

        ParticleSystem particle2 = this.go_multiOpLight2.GetComponent<ParticleSystem>();
        float attRateY = attacker.transform.localScale.x * attacker.transform.parent.localScale.x;
        particle2.startSize *= attRateY;
        particle2.startLifetime *= attRateY;

        if (attRateY != 0)
        {
            particle2.emissionRate /= attRateY;
        }

        Transform butTrans1 = attacker.transform.FindChild("multiOpLight1Prefab");
        if (butTrans1 != null)
        {
            list_multiOpLight1.Remove(butTrans1.gameObject);
            Destroy(butTrans1.gameObject);
        }
        else
        {
            GDebug.Log5("multiOpLight1Prefab is not found ");
        }
        iTween.PunchPosition(attacker, iTween.Hash(
                                 "z", 0, "time", 0, "delay", f_MulOpDelay * speed, "oncomplete", "Des",
                                 "oncompletetarget", this.gameObject, "oncompleteparams", go_multiOpLight2
                             ));
    }
    #endregion

    /// <summary>
    /// Places, scales and plays the opening effect with its start sound, then hides it after one
    /// second.
    /// </summary>
    void PlayOpeningAnimation()
    {
        this.go_openingAnim = GameTools.GetGameObject("zhan_dou_kai_chang", this.gameObject);
        if (this.go_openingAnim == null)
            return;
        this.go_openingAnim.transform.localPosition = new Vector3(160f, 0f, -76f);
        this.go_openingAnim.transform.localRotation = Quaternion.Euler(new Vector3(-90f, 0f, 0f));
        this.go_openingAnim.transform.localScale = new Vector3(480f, 480f, 480f);
        ParticleSystem particlExtreme = this.go_openingAnim.GetComponent<ParticleSystem>();
        if (particlExtreme != null)
        {
            particlExtreme.Play();
        }

        Music.getInit().PlaySound("BattleStart");

        iTween.ShakePosition(this.go_openingAnim, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 1, "oncomplete", "Hide", "oncompletetarget", this.gameObject,
                                 "oncompleteparams", this.go_openingAnim
                             ));
    }

    /// <summary>
    /// Tweens alpha on an object and, when present, on its bloodPanel child, which needs its own
    /// tween. A missing or destroyed object is ignored. FadeMethod uses this for labels too.
    /// </summary>
    void CardFadeInOut(GameObject cardGameObject, float fadeTime, float fAlpha)
    {
        if (cardGameObject)
        {
            TweenAlpha.Begin(cardGameObject, fadeTime, fAlpha);
            GameObject bloodPanel = GameTools.GetGameObject("bloodPanel", cardGameObject);
            if (bloodPanel != null)
            {
                TweenAlpha.Begin(bloodPanel, fadeTime, fAlpha);
            }
        }
    }

    /// <summary>
    /// Fades every enemy card in over 0.5 s.
    /// </summary>
    void EnemyFadeIn()
    {
        this.stage = 1;
        for (int i = 0; i < arr_enemyCard.Length; i++)
        {
            CardFadeInOut(arr_enemyCard[i], 0.5f * speed, 1f);
        }
    }

    /// <summary>
    /// Fades every own card in over 0.5 s.
    /// </summary>
    void SelfFadeIn()
    {
        this.stage = 1;
        for (int i = 0; i < arr_selfCards.Length; i++)
        {
            CardFadeInOut(arr_selfCards[i], 0.5f * speed, 1f);
        }
    }

    #region "BUFF EFFECT"
    /// <summary>
    /// Sets each buff type's time per side to 1.8 s plus 0.45 s per buff of that type on the card
    /// that has the most, or to 0 when no card has one. A card with two attack buffs gives 1.8 +
    /// 0.9 = 2.7 s. This must run before StartBattle and BattleBuff, which sum these values.
    /// </summary>
    public void FillArrInterval()
    {
        for (int j = 0; j < 3; j++)
        {
            int num = BuffTypeNum(j + (int)BuffType.ATTACK + 8, true);
            if (num > 0)
                this.arr_SelfBuffInterval[j] = 1.8f + 0.45f * num;
            else if (num == 0)
                this.arr_SelfBuffInterval[j] = 0f;

            num = BuffTypeNum(j + (int)BuffType.ATTACK + 8, false);
            if (num > 0)
                this.arr_EnemyBuffInterval[j] = 1.8f + 0.45f * num;
            else if (num == 0)
                this.arr_EnemyBuffInterval[j] = 0f;
        }
    }

    /// <summary>
    /// Largest number of skills with the given skillType held by any single card of one side; an
    /// empty side gives 0.
    /// </summary>
    int BuffTypeNum(int buffType, bool isSelf)
    {
        List<FightingVo> list;
        if (isSelf)
            list = this.selfList;
        else
            list = this.enemyList;

        int[] arr_num = new int[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            int num = 0;

            for (int j = 0, slen = list[i].skill.Count; j < slen; j++)
            {
                IDictionary dataGetMixData = BaseData.GetInst().GetMixData(list[i].skill[j]);
                if (int.Parse(dataGetMixData["skillType"].ToString()) == buffType)
                    num++;
            }
            arr_num[i] = num;
        }

        int maxNum = 0;
        for (int i = 0; i < arr_num.Length; i++)
        {
            if (maxNum < arr_num[i])
                maxNum = arr_num[i];
        }
        return maxNum;
    }

    /// <summary>
    /// True when any of the skills is a buff of the given type, meaning its skillType equals the
    /// type plus 8.
    /// </summary>
    bool ContainsSkillType(List<int> skillList, int buffType)
    {
        for (int k = 0; k < skillList.Count; k++)
        {
            IDictionary dataGetMixData = BaseData.GetInst().GetMixData(skillList[k]);
            if (((buffType == (int)BuffType.ATTACK) && int.Parse(dataGetMixData["skillType"].ToString()) == (int)BuffType.ATTACK + 8) ||
                    (buffType == (int)BuffType.DEFENCE && int.Parse(dataGetMixData["skillType"].ToString()) == (int)BuffType.DEFENCE + 8)
                    || (buffType == (int)BuffType.AGILITY && int.Parse(dataGetMixData["skillType"].ToString()) == (int)BuffType.AGILITY + 8) )
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Starts the buff phase. Each side with any buff time begins its own AddBuff chain at type 0
    /// after 0.5 s.
    /// </summary>
    void BattleBuff()
    {
        this.stage = 2;
        GDebug.Log5(" *********************************************** stage = 2 **************************************************************");

        float selfBuffInterval = this.arr_SelfBuffInterval[0] + this.arr_SelfBuffInterval[1] + this.arr_SelfBuffInterval[2];
        float enemyBuffInterval = this.arr_EnemyBuffInterval[0] + this.arr_EnemyBuffInterval[1] + this.arr_EnemyBuffInterval[2];

        if (selfBuffInterval > 0.1f)
        {
            object[] values = {0, true};
            iTween.MoveTo(battleContent, iTween.Hash(
                              "z", battleContent.transform.position.z, "time", 0, "delay", 0.5 * speed, "oncomplete", "AddBuff",
                              "oncompletetarget", this.gameObject, "oncompleteparams", values
                          ));
        }

        if (enemyBuffInterval > 0.1f)
        {
            object[] values = {0, false};
            iTween.MoveTo(go_fxContent, iTween.Hash(
                              "z", go_fxContent.transform.position.z, "time", 0, "delay", 0.5 * speed, "oncomplete", "AddBuff",
                              "oncompletetarget", this.gameObject, "oncompleteparams", values
                          ));
        }
    }

    /// <summary>
    /// One step of a side's buff chain. It shows buff type i on every card that has it, then
    /// schedules type i + 1 after this type's interval while a later type still has time. With
    /// intervals {2.7, 0, 2.25}, type 0 shows at once, type 1 runs 2.7 s later with nothing to
    /// show, and type 2 follows with no further delay.
    /// </summary>
    void AddBuff(object[] param)
    {
        int i = (int)param[0];
        bool b_isSelf = (bool)param[1];

        GameObject[] arr_Battle;
        List<FightingVo> list;
        float[] arr_f;
        if (b_isSelf)
        {
            arr_Battle = arr_selfCards;
            list = selfList;
            arr_f = arr_SelfBuffInterval;
        }
        else
        {
            arr_Battle = arr_enemyCard;
            list = enemyList;
            arr_f = arr_EnemyBuffInterval;
        }

        for (int j = 0; j < arr_Battle.Length; j++)
        {
            if (list[j].skill != null && list[j].skill.Count > 0 && ContainsSkillType(list[j].skill, i))
                DisplayBuff(arr_Battle[j], i, j);
        }
        // A next step follows type 0 when type 1 or 2 has time, and follows type 1 when type 2 has
        // time; type 2 ends the chain.
        if (i == 0 && (arr_f[1] > 0f || arr_f[2] > 0f) || i == 1 && arr_f[2] > 0f)
        {
            object[] values = {i + 1, b_isSelf};
            if (i == 0 && arr_f[1] == 0f && arr_f[2] > 0f)
                values[0] = i + 1;

            iTween.MoveTo(Panel, iTween.Hash(
                              "z", Panel.transform.position.z, "time", 0, "delay", arr_f[i] * speed, "oncomplete", "AddBuff",
                              "oncompletetarget", this.gameObject, "oncompleteparams", values
                          ));
        }
    }

    /// <summary>
    /// Buff sequence on one card: the type sprite at 0.1 s, the skill texts at 1.5 s, and the buff
    /// particle after 1.5 s plus 0.42 s per skill of that type on the card, so two such skills give
    /// 2.34 s. index is the card's position in its side's list.
    /// </summary>
    void DisplayBuff(GameObject obj, int skillType, int index)
    {
        object[] values = {obj, skillType};

        iTween.ShakePosition(obj, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 0.1 * speed, "oncomplete", "DisplayBuffTypePic",
                                 "oncompletetarget", this.gameObject, "oncompleteparams", values
                             ));

        iTween.ShakeScale(obj, iTween.Hash(
                              "z", 0, "time", 0, "delay", 1.5 * speed, "oncomplete", "DisplayBuffSkillText",
                              "oncompletetarget", this.gameObject, "oncompleteparams", values
                          ));

        float num = 0f;
        int n = 0;

        List<FightingVo> list;
        if (IfSelf(obj.name))
            list = selfList;
        else
            list = enemyList;

        for (int j = 0, slen = list[index].skill.Count; j < slen; j++)
        {
            IDictionary dataGetMixData = BaseData.GetInst().GetMixData(list[index].skill[j]);
            if (int.Parse(dataGetMixData["skillType"].ToString()) == skillType + 8)
                n++;
        }

        num = 0.42f * n;
        iTween.ShakeRotation(obj, iTween.Hash(
                                 "z", 0, "time", 0, "delay", (1.5 + num) * speed, "oncomplete", "DisplayBuffAnim",
                                 "oncompletetarget", this.gameObject, "oncompleteparams", values
                             ));
    }

    /// <summary>
    /// Adds the buff type sprite, enlarged 1.25 times on own cards and 1.1 times on enemies, fading
    /// over 0.5 s after 0.8 s.
    /// </summary>
    void DisplayBuffTypePic(object[] param)
    {
        GameObject defender = (GameObject)param[0];
        int buffType = (int)param[1];

        attack = NGUITools.AddChild(defender, attackPrefab);
        UISprite textBg = attack.GetComponent<UISprite>();

        if (buffType == (int)BuffType.ATTACK)
        {
            GameTools.SetImage(textBg, textBg.atlas, str_attack);
        }
        else if (buffType == (int)BuffType.DEFENCE)
        {
            GameTools.SetImage(textBg, textBg.atlas, str_defense);
        }
        else if (buffType == (int)BuffType.AGILITY)
        {
            GameTools.SetImage(textBg, textBg.atlas, str_agile);
        }

        if (IfSelf(defender.name))
        {
            Vector3 selfScale = attack.transform.localScale;
            attack.transform.localScale = new Vector3(1.25f * selfScale.x, 1.25f * selfScale.y, 1f);
        }
        else
        {
            Vector3 enemyScale = attack.transform.localScale;
            attack.transform.localScale = new Vector3(1.1f * enemyScale.x, 1.1f * enemyScale.y, 1f);
        }

        attack.transform.localPosition = new Vector3(0f, 0f, -5f);
        NewTypeMethod(attack, 0.5f, 0.8f, "FadeOut");
    }

    /// <summary>
    /// Shows one rising text for each matching skill. The card's slot comes from its name,
    /// FightingMgr's resid list gives the resid for that slot, and the first list entry with that
    /// resid supplies the skills. Text k starts k × 0.4 s after the first, is made opaque as it
    /// starts, rises to y 50 over 0.4 s, and is destroyed on arrival, with a fade from k × 0.4 +
    /// 0.25 s.
    /// </summary>
    void DisplayBuffSkillText(object[] param)
    {
        GameObject defender = (GameObject)param[0];
        int buffType = (int)param[1];
        int index = 0;
        List<int> skillList = new List<int>();

        if (IfSelf(defender.name))
        {
            // FightingMgr's own resid list is indexed by slot minus one.
            index = int.Parse(defender.name.Substring(defender.name.Length - 1, 1));
            int resID = Manager<FightingMgr>.GetIns().selfResIDLis[index - 1];

            for (int k = 0; k < this.selfList.Count; k++)
            {
                if (selfList[k].resid == resID)
                {
                    index = k;
                    break;
                }
            }

            for (int k = 0; k < this.selfList[index].skill.Count; k++)
            {
                IDictionary dataGetMixData = BaseData.GetInst().GetMixData(this.selfList[index].skill[k]);
                int skillType = int.Parse(dataGetMixData["skillType"].ToString());
                if (skillType == buffType + 8)
                {
                    skillList.Add(this.selfList[index].skill[k]);
                }
            }
        }
        else
        {
            // For enemies, slot minus one indexes FightingMgr's enemy resid list.
            index = int.Parse(defender.name.Substring(defender.name.Length - 1, 1)) - 1;
            int resID = Manager<FightingMgr>.GetIns().enemyResIDLis[index];
            for (int k = 0; k < this.enemyList.Count; k++)
            {
                if (enemyList[k].resid == resID)
                {
                    index = k;
                    break;
                }
            }

            for (int k = 0; k < this.enemyList[index].skill.Count; k++)
            {
                IDictionary dataGetMixData = BaseData.GetInst().GetMixData(this.enemyList[index].skill[k]);
                int skillType = int.Parse(dataGetMixData["skillType"].ToString());
                if (skillType == buffType + 8)
                {
                    skillList.Add(this.enemyList[index].skill[k]);
                }
            }
        }

        for (int k = 0; k < skillList.Count; k++)
        {
            this.skillTextForBuff = NGUITools.AddChild(defender, this.SkillTextForBuffPrefab);
            IDictionary dataGetMixData = BaseData.GetInst().GetMixData(skillList[k]);
            string fxName = dataGetMixData["FontID"].ToString();
            UISprite textBg = skillTextForBuff.GetComponent<UISprite>();
            GameTools.SetImage(textBg, textBg.atlas, fxName);

            skillTextForBuff.transform.localPosition = new Vector3(0f, -50f, -5f);
            iTween.ShakeRotation(defender, iTween.Hash(
                                     "z", 0, "time", 0, "delay", k * buffTextFlyTime * speed, "oncomplete", "ChangeAlpha",
                                     "oncompletetarget", this.gameObject, "oncompleteparams", skillTextForBuff
                                 ));

            iTween.MoveTo(skillTextForBuff, iTween.Hash(
                              "y", 50, "islocal", true, "time", buffTextFlyTime * speed, "delay", k * buffTextFlyTime * speed,
                              "easetype", iTween.EaseType.linear, "oncomplete", "Des", "oncompletetarget", this.gameObject,
                              "oncompleteparams", skillTextForBuff
                          ));

            NewTypeMethod(skillTextForBuff, 0.15f, k * buffTextFlyTime + 0.25f, "FadeOut");
        }
    }

    /// <summary>
    /// Makes a buff text visible as its flight begins.
    /// </summary>
    void ChangeAlpha(GameObject target)
    {
        CardFadeInOut(target, 0f, 1f);
    }

    /// <summary>
    /// Adds the buff_fx particle below the card for 1.5 s, sized by the card's scale times its
    /// parent's. All three buff types use the same prefab, and a missing prefab is only logged.
    /// </summary>
    void DisplayBuffAnim(object[] param)
    {
        GameObject obj = (GameObject)param[0];
        int buffType = (int)param[1];

        if (buffType == (int)BuffType.ATTACK)
        {
            go_addAttackBuffPrefab = PrefabMgr.Instance().GetPrefab("buff_fx");
        }
        else if (buffType == (int)BuffType.DEFENCE)
        {
            go_addAttackBuffPrefab = PrefabMgr.Instance().GetPrefab("buff_fx");
        }
        else if (buffType == (int)BuffType.AGILITY)
        {
            go_addAttackBuffPrefab = PrefabMgr.Instance().GetPrefab("buff_fx");
        }

        if (this.go_addAttackBuffPrefab == null)
        {
            Debug.Log("Null buff_fx Skill!!!!!!!!!!!!!!!!!!!!!!!!");
            return;
        }

        this.go_addAttackBuff = NGUITools.AddChild(obj, this.go_addAttackBuffPrefab);
        this.go_addAttackBuff.transform.localPosition = new Vector3(0.1396933f, -76.92017f, -27.75554f);
        this.go_addAttackBuff.transform.localScale = new Vector3(302f, 402f, 402f);

        float rateBuff = obj.transform.localScale.x * obj.transform.parent.localScale.x; // 自己的卡牌放大比率*背景比率
        SetParticleSize(this.go_addAttackBuff, rateBuff);
        this.go_addAttackBuff.transform.rotation = Quaternion.Euler(290f, 180f, 180f);
        iTween.MoveTo(obj, iTween.Hash(
                          "x", obj.transform.position.x, "time", 0, "delay", 1.5 * speed, "oncomplete", "Des",
                          "oncompletetarget", this.gameObject, "oncompleteparams", this.go_addAttackBuff
                      ));
    }
    #endregion "BUFF EFFECT"



    #region ALL KIND DAMAGE DISPLAY ANIMATION
    /// <summary>
    /// Draws a number the same way as damage, but only when groupHP[0] is positive, then floats it
    /// up with its sign. It uses whatever s_HPValueName and numPrefix currently hold.
    /// </summary>
    void DisplayHPValue(GameObject obj, int recoverHPValue)
    {
        int posX = -95;
        int digit = recoverHPValue.ToString().Length;
        int exponent = (int)Math.Pow(10f, (double)(digit - 1));

        if (this.groupHP[0] > 0)
        {
            DisplayDigits(obj, recoverHPValue, posX + (8 - digit) * 10, digit, exponent);
            iTweenMoveToDisplayDigits(digit);
        }
    }

    private void Hide(GameObject obj)
    {
        if (obj.activeSelf)
        {
            obj.SetActive(false);
        }
    }

    private void SetActive(GameObject obj)
    {
        if (!obj.activeSelf)
        {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// Common callback that destroys whatever a tween passed, ignoring objects already destroyed.
    /// </summary>
    private void Des(GameObject obj)
    {
        if (obj != null)
            Destroy(obj);
    }

    /// <summary>
    /// Draws a positive value, shifted left according to its digit count; the agility intro uses
    /// it.
    /// </summary>
    void PlayDigits(GameObject obj, int damageValue)
    {
        int posX = -95;
        int digit = damageValue.ToString().Length;
        int exponent = (int)Math.Pow(10f, (double)(digit - 1));

        if (damageValue > 0)
        {
            DisplayDigits(obj, damageValue, posX + (8 - digit) * 10, digit, exponent);
        }
    }

    /// <summary>
    /// Draws values digit by digit under the object's DamageValue child, into go_Number. numDigit
    /// must be 10 to the power of digit minus one. The first digit is the value divided by it,
    /// middle digits use the remainder by the previous power, and the last digit is the value
    /// modulo 10. For 3057 with numDigit 1000 the digits are 3, 0, 5, 7. Digits are 25 units apart,
    /// starting one step right of posX.
    /// </summary>
    void DisplayDigits(GameObject obj, int values, int posX, int digit, int numDigit = 100000)
    {
        if (!this.isAverageAgility)
        {
            // The sign sprite sits at posX, one step left of the first digit. Heals use the heal
            // sign sprite, and every other number uses the current prefix.
            go_operationSign = NGUITools.AddChild(GameTools.GetGameObject("DamageValue", obj), pfb_battleNum);
            if (this.s_HPValueName == "RecoverHP")
            {
                uiSprite = go_operationSign.GetComponent<UISprite>();
                GameTools.SetImage(uiSprite, uiSprite.atlas, "Replyfigures10");
            }
            else
            {
                uiSprite = go_operationSign.GetComponent<UISprite>();
                GameTools.SetImage(uiSprite, uiSprite.atlas, this.numPrefix + "10");
            }

            // Effect 0 draws on fiercePosy, and every other effect on Posy.
            if (triggerEffect != 0)
            {
                go_operationSign.transform.localPosition = new Vector3(posX, this.Posy, -7f);
            }
            else
            {
                go_operationSign.transform.localPosition = new Vector3(posX, this.fiercePosy, -7f);
            }
        }

        int numbeD = numDigit;
        int preN = 1;
        for (int i = 0; i < digit; i++)
        {
            go_Number[i] = NGUITools.AddChild(GameTools.GetGameObject("DamageValue", obj), pfb_battleNum);

            uiSprite = go_Number[i].GetComponent<UISprite>();

            int PicNum = 0;
            if (i == 0)
            {
                PicNum = values / numbeD;
            }
            else if (i + 1 == digit)
            {
                PicNum = values % 10;
            }
            else
            {
                PicNum = (values % preN) / numbeD;
            }

            GameTools.SetImage(uiSprite, uiSprite.atlas, this.numPrefix + PicNum.ToString());

            if (triggerEffect != 0)
            {
                go_Number[i].transform.localPosition = new Vector3(posX +
                        25 * (i + 1), this.Posy, -7f);
            }
            else
            {
                go_Number[i].transform.localPosition = new Vector3(posX +
                        25 * (i + 1), this.fiercePosy, -7f);
            }

            numbeD = numbeD / 10;
            preN = numbeD * 10;
        }
        // The fixed layout moves each digit 15 units left and onto y -25.
        if (this.isAverageAgility)
        {
            for (int i = 0; i < digit; i++)
            {
                go_Number[i].transform.localPosition = new Vector3(posX + 10 +
                        25 * (i), -25f, -7f);
            }
        }

    }

    /// <summary>
    /// Floats the sign and digits up to EndPosy over 0.3 s and fades them over 0.1 s after 0.2 s;
    /// with bShowSign false the sign is left alone.
    /// </summary>
    void iTweenMoveToDisplayDigits(int digit, bool bShowSign = true)
    {
        if (bShowSign)
        {
            iTween.MoveTo(go_operationSign, iTween.Hash(
                              "y", this.EndPosy, "islocal", true, "time", 0.3 * speed
                          ));
            NewTypeMethod(go_operationSign, 0.1f, 0.2f, "FadeOut");
        }


        for (int i = 0; i < digit; i++)
        {
            iTween.MoveTo(go_Number[i], iTween.Hash(
                              "y", this.EndPosy, "islocal", true, "time", 0.3 * speed
                          ));
            NewTypeMethod(go_Number[i], 0.1f, 0.2f, "FadeOut");
        }
    }

    /// <summary>
    /// For effect 1, the number rises to EndPosy over displayTime after delayTime. For every
    /// effect, sign and digits fade over fadeTime after startFadeDelayTime.
    /// </summary>
    void EffectMoveToDisplayDigits(int digit)
    {
        //特技编号不为0， 对应的伤害值会产生相应的动画效果
        if (this.triggerEffect == 1)
        {
            iTween.MoveTo(go_operationSign, iTween.Hash(
                              "y", this.EndPosy, "islocal", true, "time", this.displayTime * speed, "delay", this.delayTime * speed, "easetype",
                              iTween.EaseType.linear
                          ));

            for (int i = 0; i < digit; i++)
            {
                iTween.MoveTo(go_Number[i], iTween.Hash(
                                  "y", this.EndPosy, "islocal", true, "time", this.displayTime * speed, "delay", this.delayTime * speed, "easetype",
                                  iTween.EaseType.linear
                              ));
            }
        }
        NewTypeMethod(go_operationSign, this.fadeTime, this.startFadeDelayTime, "FadeOut");
        for (int i = 0; i < digit; i++)
        {
            NewTypeMethod(go_Number[i], this.fadeTime, this.startFadeDelayTime, "FadeOut");
        }
    }

    /// <summary>
    /// Delayed fade. A zero-length ShakePosition named NewTypeMethod acts as a timer and calls
    /// FadeMethod with the target, fade time and mode after delayTime. A null target is logged and
    /// ignored.
    /// </summary>
    public void NewTypeMethod(GameObject target, float fadeTime, float delayTime, string type)
    {
        if (target == null)
        {
            GDebug.Log5(" NewTypeMethod's target is null !!! ");
            return;
        }
        object[] values = {target, fadeTime, type};

        iTween.ShakePosition(target, iTween.Hash(
                                 "name", "NewTypeMethod", "z", 0, "time", 0, "delay", delayTime, "oncomplete", "FadeMethod",
                                 "oncompletetarget", this.gameObject, "oncompleteparams", values
                             ));
    }

    /// <summary>
    /// Applies a fade mode, matched without regard to case. fadein makes the object opaque, fadeout
    /// makes it transparent and destroys it when the fade ends, and fadeout_tips does the same
    /// through DesTips. Unknown modes do nothing.
    /// </summary>
    void FadeMethod(object[] param)
    {
        GameObject target = (GameObject)param[0];
        float fadeTime = (float)param[1];
        string str = ((string)param[2]).ToLower();

        #region FadeMethod
        if (str == "fadein")
        {
            CardFadeInOut(target, fadeTime, 1f);
        }
        else if (str == "fadeout")
        {
            CardFadeInOut(target, fadeTime, 0f);
            iTween.PunchPosition(target, iTween.Hash(
                                     "name", "FadeMethod", "z", 0, "time", 0, "delay", fadeTime, "oncomplete", "Des", "oncompletetarget", this.gameObject,
                                     "oncompleteparams", target
                                 ));
        }
        else if (str == "fadeout_tips")
        {
            CardFadeInOut(target, fadeTime, 0f);
            iTween.PunchPosition(target, iTween.Hash(
                                     "name", "FadeMethod", "z", 0, "time", 0, "delay", fadeTime, "oncomplete", "DesTips", "oncompletetarget", this.gameObject,
                                     "oncompleteparams", target
                                 ));
        }
        #endregion
    }

    /// <summary>
    /// Destroys a tip and removes it from tipsList, so later presses can add tips again.
    /// </summary>
    void DesTips(GameObject target)
    {
        if (target != null)
        {
            Destroy(target);
            if (this.tipsList.Contains(target))
            {
                this.tipsList.Remove(target);
            }
        }
    }

    /// <summary>
    /// Damage callback. It uses the Critfigures digits for effects 0 and 3 and the Damagefigures
    /// digits otherwise, and draws and animates the number when it is positive. It lowers the HP
    /// bar 0.5 s later through DelayDisplayBloodChange. When the lethal flag is 1, it starts the
    /// death sequence after one second (fadeTime + startFadeDelayTime).
    /// </summary>
    public void PlayDamageValue(object[] param)
    {
        int posX = -95;
        GameObject obj = (GameObject)param[0];
        int damageValue = (int)param[1];
        int lethal = (int)param[2];
        int digit = damageValue.ToString().Length;
        int exponent = (int)Math.Pow(10f, (double)(digit - 1));
        string message = ":PlayDigits:" + digit + "-----damageValue:" + damageValue;

        if (this.triggerEffect == 3 || this.triggerEffect == 0)
        {
            s_HPValueName = "FierceDamage";
            this.numPrefix = "Critfigures";
        }
        else
        {
            s_HPValueName = "NormalDamage";
            this.numPrefix = "Damagefigures";
        }


        if (damageValue > 0)
        {
            DisplayDigits(obj, damageValue, posX + (8 - digit) * 10, digit, exponent);
            EffectMoveToDisplayDigits(digit);
        }


        object[] values = {obj, -damageValue};
        iTween.ShakeScale(GameTools.GetGameObject("DamageValue", obj), iTween.Hash(
                              "z", 0, "time", 0, "delay", 0.5, "oncomplete", "DelayDisplayBloodChange",
                              "oncompletetarget", this.gameObject, "oncompleteparams", values
                          ));
        // 如果处于致命关头
        if (lethal == 1)
        {
            iTween.ShakeRotation(obj, iTween.Hash(
                                     "z", 0, "time", 0, "delay", (fadeTime + startFadeDelayTime), "oncomplete", "CardDead",
                                     "oncompletetarget", this.gameObject, "oncompleteparams", obj
                                 ));
        }
    }

    /// <summary>
    /// Bar step used for heals. It adds damageValue to current HP and moves the bar by its share
    /// of 80 units, up for a heal and down for damage. For example, -200 out of 1000 takes a bar
    /// at 80 to 64. The value is clamped to 0.001 to 81.
    /// </summary>
    void DisplayBloodChange(GameObject obj, int damageValue)
    {
        GameObject bloodSlider = GameTools.GetGameObject("Blood_card", obj);

        GameObject[] arr_BattleCards;
        int[] arr_curHP;
        int[] arr_totalHP;

        if (IfSelf(obj.name))
        {
            arr_BattleCards = this.arr_selfCards;
            arr_curHP = this.arr_selfCurBlood;
            arr_totalHP = this.arr_selfBlood;
        }
        else
        {
            arr_BattleCards = this.arr_enemyCard;
            arr_curHP = this.arr_enemyCurBlood;
            arr_totalHP = this.arr_enemyBlood;
        }

        // The card is found by name in its side's array; an unknown name leaves both HP and bar
        // unchanged.
        int index = -1;
        for (int i = 0; i < arr_BattleCards.Length; i++)
        {
            if (obj.name == arr_BattleCards[i].name)
            {
                index = i;
                break;
            }
        }

        if (index == -1)
            return;

        // Current HP changes here too, so a later DelayDisplayBloodChange starts from the healed
        // value.
        arr_curHP[index] += damageValue;

        float blood = bloodSlider.transform.localScale.x;

        #region DisplayBloodChange
        blood += 80f * (damageValue * 1.0f) / (arr_totalHP[index] * 1.0f);
        if (blood <= 1f)
        {
            blood = 0.001f;
        }

        if (blood >= 81f)
            blood = 81f;
        iTween.ScaleTo(bloodSlider, iTween.Hash(
                           "x", blood, "time", 0.2 * speed
                       ));
        #endregion
    }

    /// <summary>
    /// Applies an HP change and redraws the bar from the resulting share rather than stepping it.
    /// The width is 80 × current / total. Widths above 1 and up to 5 are raised to 5, negative
    /// widths become 0.001, and widths are capped at 81. With total 1000, taking 960 damage from
    /// full leaves 40 HP, 3.2 units, drawn as 5; taking 1100 gives -8, drawn as 0.001.
    /// </summary>
    void DelayDisplayBloodChange(object[] param)
    {
        GameObject obj = (GameObject)param[0];
        int damageValue = (int)param[1];
        GameObject bloodSlider = GameTools.GetGameObject("Blood_card", obj);

        GameObject[] arr_BattleCards;
        int[] arr_curHP;
        int[] arr_totalHP;

        if (IfSelf(obj.name))
        {
            arr_BattleCards = this.arr_selfCards;
            arr_curHP = this.arr_selfCurBlood;
            arr_totalHP = this.arr_selfBlood;
        }
        else
        {
            arr_BattleCards = this.arr_enemyCard;
            arr_curHP = this.arr_enemyCurBlood;
            arr_totalHP = this.arr_enemyBlood;
        }

        int index = -1;
        for (int i = 0; i < arr_BattleCards.Length; i++)
        {
            if (obj.name == arr_BattleCards[i].name)
            {
                index = i;
                break;
            }
        }

        if (index == -1)
            return;

        arr_curHP[index] += damageValue;

        float blood = bloodSlider.transform.localScale.x;

        #region DelayDisplayBloodChange
        blood = 80f * (arr_curHP[index] * 1.0f) / (arr_totalHP[index] * 1.0f);

        if (blood > 1.0f && blood <= 5.0f)
        {
            blood = 5.0f;
        }

        if (blood < 0f)
        {
            blood = 0.001f; // 此处为了跳血
        }

        if (blood >= 81f)
            blood = 81f;
        iTween.ScaleTo(bloodSlider, iTween.Hash(
                           "x", blood, "time", 0.2 * speed
                       ));
        #endregion
    }
    #region Fitting dead animation
    /// <summary>
    /// Death sequence on a card: the death effect at 0.1 s, the card hidden at 0.6 s, and a
    /// BattleFinish check at 1.2 s, by which time the card counts as dead.
    /// </summary>
    void CardDead(GameObject defender)
    {
        iTween.MoveTo(defender, iTween.Hash(
                          "z", defender.transform.localPosition.z, "islocal", true, "time", 0, "delay", 0.1*speed, "oncomplete", "CardDeadAnimation",
                          "oncompletetarget", this.gameObject, "oncompleteparams", defender
                      ));
        iTween.ScaleTo(defender, iTween.Hash(
                           "scale", defender.transform.localScale, "time", 0f, "delay", 0.6 * speed, "oncomplete", "Hide", "oncompletetarget", this.gameObject,
                           "oncompleteparams", defender
                       ));
        iTween.PunchScale(go_selfs, iTween.Hash(
                              "z", 0, "time", 0, "delay", 1.2 * speed, "oncomplete", "BattleFinish", "oncompletetarget", this.gameObject
                          ));
    }

    /// <summary>
    /// Spawns the death effect beside the card, 10 units in front, sized by the card's scale times
    /// its parent's, and destroys it after 2 s.
    /// </summary>
    void CardDeadAnimation(GameObject obj)
    {
        GameObject cardDeadAnim = NGUITools.AddChild(obj.transform.parent.gameObject, PrefabMgr.Instance().GetPrefab(this.cardDesName));
        cardDeadAnim.transform.localPosition = obj.transform.localPosition + new Vector3(0f, 0f, -10f);
        cardDeadAnim.transform.localScale = new Vector3(480f, 480f, 480f);

        FXPlayer.GetIns().AdjustFXSize(cardDeadAnim, obj.transform.localScale.x * obj.transform.parent.localScale.x);
        cardDeadAnim.transform.rotation = Quaternion.Euler(270f, 0f, 0f);

        iTween.ShakePosition(cardDeadAnim, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 2f * speed, "oncomplete", "Des",
                                 "oncompletetarget", this.gameObject, "oncompleteparams", cardDeadAnim
                             ));
    }
    #endregion fitting dead animation


    /// <summary>
    /// Ends the battle once every card of either side is inactive. The win flag is set only when
    /// exactly one side is wiped out; if both are, it keeps its previous value. The result is
    /// handled once. The time scale returns to 1, keys 3 and 4 and both buttons are disabled, and
    /// level 0 players take the beginner path. Everyone else sees the result panel at once and the
    /// follow-up one second later.
    /// </summary>
    void BattleFinish()
    {
        if (this.isBattleResultShowed)
            return;

        bool _EnemyAllDead = IsEnemyAllDead();
        bool _SelfAllDead = IsSelfAllDead();

        if (_EnemyAllDead == true && _SelfAllDead == false)
        {
            BattleMgr.GetIns().IsBattleWin = true;
        }
        else if (_EnemyAllDead == false && _SelfAllDead == true)
        {
            BattleMgr.GetIns().IsBattleWin = false;
        }

        bool _isBattleEnd = _EnemyAllDead || _SelfAllDead;
        if (!_isBattleEnd)
            return;

        this.isBattleResultShowed = true;
        Time.timeScale = 1f;
        this.disableCheatSpeedUp = true;

        this.btn_SkipBattle.GetComponent<Collider>().enabled = false;
        this.btn_SpeedUp.GetComponent<Collider>().enabled = false;

        if (PlayerInfo.GetIns().lv == 0)
        {
            BattleFinish_BeginnerGuide();
            return;
        }

        iTween.MoveTo(this.EnemyAnchor, iTween.Hash(
                          "z", EnemyAnchor.transform.position.z, "time", 0, "oncomplete", "DisplayBattleResult", "oncompletetarget", this.gameObject));

        ShowFollowUpInfo(1f);
    }

    /// <summary>
    /// Beginner ending. Outside debug builds it releases battle assets after 1 s. It triggers the
    /// beginner window's ComicBattleFinish after 1.5 s and shows the result after cardFlyTime.
    /// </summary>
    private void BattleFinish_BeginnerGuide()
    {
        if (!Utility.IsDebug)
        {
            Invoke("DestoryBattleAsset", 1f);
        }

        BeginnerGuideWnd comicBattleWindow = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        GameObject comicBattle = comicBattleWindow.GetWndGameObject();

        iTween.ShakePosition(comicBattle, iTween.Hash(
                          "z", 0, "time", 0, "delay", 1.5, "oncomplete", "ComicBattleFinish", "oncompletetarget", comicBattle));

        Invoke("DisplayBattleResult", cardFlyTime);
    }

    /// <summary>
    /// Clears the beginner window's running flag when that window exists.
    /// </summary>
    private void SetBattleRunningFalse()
    {
        BeginnerGuideWnd window = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        if (window != null)
        {
            window.isBattleRunning = false;
        }
    }

    /// <summary>
    /// Routes to the follow-up for the battle type after delayTime. Toggles 140000 to 149999 show
    /// the fighting info window, 152000 to 152099 the boss reward flow, and 153000 to 153199 the
    /// suppress result. -2 and -3 clear the battle directly, and -1, -4 and -5 go through handlers
    /// that also clear it. Other toggles schedule nothing. The local timer restarts in every case.
    /// </summary>
    private void ShowFollowUpInfo(float delayTime)
    {
        if (this.toggleID >= 140000 && this.toggleID < 150000)
            iTween.PunchPosition(SelfAnchor, iTween.Hash(
                                     "z", 0, "time", 0, "delay", delayTime, "oncomplete", "ShowFightingInfo", "oncompletetarget", this.gameObject));
        else if (this.toggleID >= 152000 && this.toggleID < 152100)
            iTween.MoveTo(SelfAnchor, iTween.Hash(
                              "z", SelfAnchor.transform.position.z, "time", 0, "delay", delayTime, "oncomplete", "ShowBossFightInfo", "oncompletetarget", this.gameObject));
        else if (this.toggleID >= 153000 && this.toggleID < 153200)
            iTween.ShakePosition(SelfAnchor, iTween.Hash(
                                     "z", 0, "time", 0, "delay", delayTime, "oncomplete", "ShowSuppressBattleInfo", "oncompletetarget", this.gameObject));
        else if (this.toggleID == -1) // 抓战俘
            iTween.MoveTo(SelfAnchor, iTween.Hash(
                              "z", SelfAnchor.transform.position.z, "time", 0, "delay", delayTime, "oncomplete", "ShowSwordFightInfo", "oncompletetarget", this.gameObject));
        else if (this.toggleID == -2) // 收战俘
        {
            GDebug.Log5(" 战斗结束_抓战俘 !!!");
            iTween.MoveTo(SelfAnchor, iTween.Hash(
                              "z", SelfAnchor.transform.position.z, "time", 0, "delay", delayTime, "oncomplete", "ClearBattleObjects", "oncompletetarget", this.gameObject));
        }
        else if (this.toggleID == -3) // 破阵
        {
            GDebug.Log5(" 战斗结束_破阵 !!!");
            iTween.MoveTo(SelfAnchor, iTween.Hash(
                              "z", SelfAnchor.transform.position.z, "time", 0, "delay", delayTime, "oncomplete", "ClearBattleObjects", "oncompletetarget", this.gameObject));
        }
        else if (this.toggleID == -4) // 残卷
        {
            GDebug.Log5(" 战斗结束_残章 !!!");
            iTween.MoveTo(SelfAnchor, iTween.Hash(
                              "z", SelfAnchor.transform.position.z, "time", 0, "delay", delayTime, "oncomplete", "ShowCanZhangInfo", "oncompletetarget", this.gameObject));
        }
        else if (this.toggleID == -5) // 邪道碎片
        {
            iTween.ShakePosition(SelfAnchor, iTween.Hash(
                                     "z", 0, "time", 0, "delay", delayTime, "oncomplete", "ShowDragonVeinInfo", "oncompletetarget", this.gameObject));
        }

        GameTools.GetMain().GetComponent<LocalTimer>().RestartTimer();
    }

    void ShowFightingInfo()
    {
        WndMgr.Instance().SetShowing(false);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_FightingInformation);

    }

    /// <summary>
    /// Clears the battle, then shows a reward window only when one of the first three drop entries
    /// has a count. A win shows the top-ten reward when IsTopTen is set, and a loss shows the
    /// normal reward. The drop list must hold at least three entries.
    /// </summary>
    void ShowBossFightInfo()
    {
        List<CombatBossVo> theObj = Manager<CombatBossMgr>.GetIns().GetCombatBossdroplist();
        if (theObj[0].CombatBosscount > 0 || theObj[1].CombatBosscount > 0 || theObj[2].CombatBosscount > 0)
        {
            ClearBattleObjects();
            if (BattleMgr.GetIns().IsBattleWin == true)
            {
                if (Manager<CombatBossMgr>.GetIns().IsTopTen)
                {
                    WndMgr.Instance().ShowWnd(WndID.WND_ID_BossFightRewardTen);
                }
            }
            else
            {
                WndMgr.Instance().ShowWnd(WndID.WND_ID_BossFightReward);
            }
        }
        else
        {
            ClearBattleObjects();
        }
    }

    /// <summary>
    /// Shows the suppress result window for the training window's current suppress index.
    /// </summary>
    void ShowSuppressBattleInfo()
    {
        SuppressBattleResultWnd suppressWnd = (SuppressBattleResultWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_SuppressBattleResult);
        TrainingWnd tw = (TrainingWnd)(WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING));
        if (suppressWnd != null)
        {
            suppressWnd.ShowResultPanel(tw.curSuppressIndex);
        }

        GDebug.Log5(" 显示平乱战斗结果 ");
    }

    void ShowSwordFightInfo()
    {
        ClearBattleObjects();
    }

    void ShowCanZhangInfo()
    {
        ClearBattleObjects();
    }

    void ShowDragonVeinInfo()
    {
        ClearBattleObjects();
    }

    /// <summary>
    /// Shows the result over the battlefield. A full-screen mask with a collider blocks input.
    /// BattleResult picks the sprite and effect: 0 to 2 get the win set, and -1, 3 and 4 the loss
    /// set. The sprite grows with an elastic ease from scale 1 to its prefab scale over 1 s. The
    /// battle is then marked as no longer running.
    /// </summary>
    void DisplayBattleResult()
    {
        if (this.go_maskPrefab == null)
        {
            GDebug.Log5(" 显示掩膜 go_maskPrefab == null ");
        }


        this.go_mask = NGUITools.AddChild(this.gameObject, this.go_maskPrefab);
        this.go_mask.transform.localPosition = new Vector3(0f, 0f, -100f);
        this.go_mask.transform.localScale = new Vector3(10000f, 10000f, 0f);
        BoxCollider boxClt = this.go_mask.AddComponent<BoxCollider>();
        boxClt.center = new Vector3(0f, 0f, -1f);


        this.go_battleFinish = NGUITools.AddChild(this.gameObject, PrefabMgr.Instance().GetPrefab("BattleResult"));
        this.go_battleFinish.transform.localPosition = new Vector3(0f, 185f, -102f);
        UISprite battleresult = go_battleFinish.GetComponent<UISprite>();
        this.go_battleFinish.SetActive(false);

        float scaleOffset = 1.0f;
        switch (Manager<FightingMgr>.GetIns().BattleResult)
        {
            case 0:
            case 1:
            case 2:
                GameTools.SetImage(battleresult, battleresult.atlas, "Fighting16", scaleOffset);
                break;
            case -1:
            case 3:
            case 4:
                GameTools.SetImage(battleresult, battleresult.atlas, "Fighting25", scaleOffset);
                break;
        }

        switch (Manager<FightingMgr>.GetIns().BattleResult)
        {
            case 0:
            case 1:
            case 2:
                Music.getInit().FadeInBGMusic("Victory", 2.5f, 2.5f, true);
                Music.getInit().PlaySound("BattleVectory");
                GameObject shengli = NGUITools.AddChild(this.gameObject, PrefabMgr.Instance().GetPrefab("shen_li_te_xiao"));
                shengli.transform.localPosition = new Vector3(0, 200, -101f);
                break;
            case -1:
            case 3:
            case 4:
                Music.getInit().PlaySound("BattleFailed");
                GameObject xibai = NGUITools.AddChild(this.gameObject, PrefabMgr.Instance().GetPrefab("xi_bai_te_xiao"));
                xibai.transform.localPosition = new Vector3(0, 200, -101f);
                break;
        }

        Vector3 battleFinishScale = this.go_battleFinish.transform.localScale;
        this.go_battleFinish.transform.localScale = new Vector3(1, 1, 1);
        this.go_battleFinish.SetActive(true);

        iTween.ScaleTo(this.go_battleFinish, iTween.Hash(
                           "scale", battleFinishScale, "time", 1, "easetype", iTween.EaseType.easeOutElastic
                       ));

        BattleMgr.GetIns().IsBattleRunning = false;
    }

    /// <summary>
    /// Full teardown. It turns the beginner guide's mask collider on for players below level 5 and
    /// marks the battle finished. It destroys the battle and FX roots, releases battle assets
    /// outside debug builds, and empties FightingMgr's lists. It then broadcasts event 9999,
    /// removes the offline listener, stops audio, and fades in background music chosen by which
    /// window is open.
    /// </summary>
    public void ClearBattleObjects()
    {
        GameObject go = GameObject.Find("BeginnerGuide(Clone)");

        if (go != null && PlayerInfo.GetIns().lv < 5)
        {
            go.GetComponent<BeginnerGuideEvent>().SetMaskColliderStatus(true);
        }

        BattleMgr.GetIns().IsBattleFinished = true;
        UnityEngine.Object.Destroy(this.battleContent);
        UnityEngine.Object.Destroy(this.go_fxContent);

        if (!Utility.IsDebug)
        {
            DestoryBattleAsset();
        }
        Manager<FightingMgr>.GetIns().deletelistFighting();
        Manager<FightingMgr>.GetIns().deletelistEnemy();
        Manager<FightingMgr>.GetIns().deletelistRound();

        Messenger.Broadcast(9999);

        Messenger.RemoveListener(EventID.ID_OFFLINE, enforceOffLine);

        Music.getInit().StopAudio();

        if (WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING) != null ||
                WndMgr.Instance().GetWnd(WndID.WND_ID_BossFightReward) != null)
        {
            Music.getInit().FadeInBGMusic("TrainingBM", 2.5f, 2.5f, true);
        }
        else if (WndMgr.Instance().GetWnd(WndID.WND_ID_SOCIETY) != null)
        {
            Music.getInit().FadeInBGMusic("SocietyMusic", 2.5f, 2.5f, true);
        }
        else
        {
            Music.getInit().FadeInBGMusic("Default", 2.5f, 2.5f, true);
        }
    }

    /// <summary>
    /// Lighter teardown: the same destruction and asset release, with the 9999 broadcast optional,
    /// and without the beginner mask, listener removal or audio stop.
    /// </summary>
    public void ClearBattleObjects(bool isBroad)
    {
        BattleMgr.GetIns().IsBattleFinished = true;
        UnityEngine.Object.Destroy(this.battleContent);
        UnityEngine.Object.Destroy(this.go_fxContent);

        if (!Utility.IsDebug)
        {
            DestoryBattleAsset();
        }
        Manager<FightingMgr>.GetIns().deletelistFighting();
        Manager<FightingMgr>.GetIns().deletelistEnemy();
        Manager<FightingMgr>.GetIns().deletelistRound();

        if (isBroad)
        {
            Messenger.Broadcast(9999);
        }

        if (WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING) != null ||
                WndMgr.Instance().GetWnd(WndID.WND_ID_BossFightReward) != null)
        {
            Music.getInit().FadeInBGMusic("TrainingBM", 2.5f, 2.5f, true);
        }
        else if (WndMgr.Instance().GetWnd(WndID.WND_ID_SOCIETY) != null)
        {
            Music.getInit().FadeInBGMusic("SocietyMusic", 2.5f, 2.5f, true);
        }
        else
        {
            Music.getInit().FadeInBGMusic("Default", 2.5f, 2.5f, true);
        }
    }

    /// <summary>
    /// A side counts as dead when none of its cards is active; CardDead deactivates cards, and a
    /// side with no cards also counts as dead.
    /// </summary>
    bool IsSelfAllDead()
    {
        for (int i = 0; i < arr_selfCards.Length; i++)
        {
            if (arr_selfCards[i].activeSelf)
                return false;
        }
        return true;
    }

    bool IsEnemyAllDead()
    {
        for (int i = 0; i < arr_enemyCard.Length; i++)
        {
            if (arr_enemyCard[i].activeSelf)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Releases the configured battle atlases and FX prefabs, plus this battle's background, FX and
    /// card assets. It then nulls this component's scene references and calls ReleaseAll.
    /// </summary>
    void DestoryBattleAsset()
    {
        // 战斗场景资源释放
        List<string> BattleBGAtlas = LoadConfigData.GetInst().GetBattleBGAtlas();
        for (int i = 0; i < BattleBGAtlas.Count; i++)
        {
            PrefabMgr.Instance().DelAsset(BattleBGAtlas[i]);

        }

        List<string> fxPrefabs = LoadConfigData.GetInst().GetFxPrefabs();
        for (int i = 0; i < fxPrefabs.Count; i++)
        {
            PrefabMgr.Instance().DelAsset(fxPrefabs[i]);
        }

        PrefabMgr.Instance().DelAsset(BattleMgr.GetIns().battleBGName);

        for (int i = 0, length = BattleMgr.GetIns().fxNameList.Count; i < length; i++)
        {
            PrefabMgr.Instance().DelAsset(BattleMgr.GetIns().fxNameList[i]);
        }

        for (int i = 0, length = BattleMgr.GetIns().battleCardList.Count; i < length; i++)
        {
            PrefabMgr.Instance().DelAsset(BattleMgr.GetIns().battleCardList[i]);
        }

        this.SetNullMemberObject();
        PrefabMgr.Instance().ReleaseAll();
    }
    #endregion

    #region DISPLAY SKILL FX
    /// <summary>
    /// Length of a skill effect in seconds, read from skilltime. For effect 60451, and for 60748
    /// with skillAoe above 1, it is normalAttackTime + hits × skilltime + 1, where hits counts
    /// every entry in list_damageValues; 6 hits at 0.2 s give 1.6 + 1.2 + 1 = 3.8 s. Index 0 gives
    /// 0. The count uses whatever list_damageValues holds at the time of the call.
    /// </summary>
    float FXTime(int index = 0)
    {
        if (index != 0)
        {
            IDictionary dataGetMixData = BaseData.GetInst().GetMixData(index);

            //----Modify the fxtime of ren jian ze shi skill no.60451
            float fxtime = float.Parse(dataGetMixData["skilltime"].ToString());
            int skillAoe = int.Parse(dataGetMixData["skillAoe"].ToString());
            if (index == 60451 || (index == 60748 && skillAoe > 1))
            {
                float attackInterval = 0.0f;
                int knifeNum = 0;
                for (int i = 0; i < list_damageValues.Count; i++)
                {
                    for (int j = 0; j < list_damageValues[i].Count; j++)
                    {
                        knifeNum++;
                    }
                }
                GDebug.Log5(" knifeNum = " + knifeNum);
                attackInterval = normalAttackTime + knifeNum * fxtime + 1.0f;
                return attackInterval;
            }

            return fxtime;
        }
        return 0.0f;
    }

    void DisplaySpeciaEffectNew(object[] param)
    {
        int index = (int)param[0];
        int lethal = (int)param[1];
        string fxName = (string)param[2];
    }

    /// <summary>
    /// Effect callback. It passes the current attacker, defenders, per-slot damage and death data,
    /// FX positions and hit rows to FXPlayer. It then sets the spawned effect's SkillText sprite to
    /// the skill's FontID when that child exists.
    /// </summary>
    void DisplaySpecialEffect(object[] param)
    {
        int index = (int)param[0];
        int lethal = (int)param[1];
        string fxName = (string)param[2];

        FXPlayer fxPlayer = FXPlayer.GetIns();
        fxPlayer.FXPlayerSkill(FXTime(index), index, go_curAttacker, arr_curDefenders, groupHP, groupDead,
                               fxPos_atk, fxPos_dfns, lethal, isSelfAttack, sexType, speed, list_damageValues);

        if (fxPlayer.curFX != null)
        {
            UISprite textBg = GameTools.GetComponent<UISprite>("SkillText", fxPlayer.curFX);
            if (textBg == null)
            {
                return;
            }
            GameTools.SetImage(textBg, textBg.atlas, fxName);
        }
    }
    #endregion


    #region 检查输入的索引
    void CheckIndex(int index)
    {
        if (index > 8 || index < 1)
        {
            GDebug.Log5("Please make sure the 'index' parameter is between 1 and 8 !!!");
            return;
        }

    }

    /// <summary>
    /// True when index is a 1-based position within the enemy card array; the own-side check below
    /// works the same way.
    /// </summary>
    bool CheckEnemyIndex(int index)
    {
        if (index > arr_enemyCard.Length || index < 1)
        {
            GDebug.Log5("Please make sure the ' arr_enemyCard index ' parameter is between 1 and 8 !!!");
            return false;
        }
        return true;
    }

    bool CheckSelfIndex(int index)
    {
        if (index > arr_selfCards.Length || index < 1)
        {
            GDebug.Log5("Please make sure the ' arr_selfCards  index ' parameter is between 1 and 8 !!!");
            return false;
        }
        return true;
    }
    #endregion

    int SamUp(int index)
    {
        int num = 0;
        for (int k = 0; k <= index; k++)
        {
            num = num + cellNum[k];
        }
        return num;
    }

    int SamUp2(int index)
    {
        int num = 0;
        for (int k = 0; k < index; k++)
        {
            num = num + cellNum[k];
        }
        return num;
    }
    #region INTRO :神速闪电
    /// <summary>
    /// Agility intro. It covers the field with a mask and adds two agility panels, the enemy one
    /// tinted red at the upper right and the own one tinted blue at the lower left, then runs
    /// AgilityActions.
    /// </summary>
    void DecideFirstAttack()
    {
        this.stage = 1;
        GDebug.Log5(" *********************************************** stage = 1 **************************************************************");

        GameObject FXContent = GameObject.Find("FXContent");
        this.go_mask = NGUITools.AddChild(FXContent, this.go_maskPrefab);
        this.go_mask.transform.localScale = new Vector3(10000f, 10000f, 1f);

        this.go_enemyAgilityBG = NGUITools.AddChild(FXContent, this.go_averageAgilityBGPrefab);
        UISprite spriteEnemyAgi = GameTools.GetGameObject("AgilityBG", this.go_enemyAgilityBG).GetComponent<UISprite>();
        spriteEnemyAgi.transform.localPosition = new Vector3(0f, 0f, -1f);
        spriteEnemyAgi.color = new Color32(255, 0, 0, 255);

        GameTools.SetImage(spriteEnemyAgi, spriteEnemyAgi.atlas, "Fighting65");

        this.go_enemyAgilityBG.transform.localPosition = new Vector3(500f, 300f, -80f);

        this.go_selfAgilityBG = NGUITools.AddChild(FXContent, this.go_averageAgilityBGPrefab);
        UISprite spriteSelfAgi = GameTools.GetGameObject("AgilityBG", this.go_selfAgilityBG).GetComponent<UISprite>();
        spriteSelfAgi.transform.localPosition = new Vector3(0f, 0f, -1f);
        spriteSelfAgi.color = new Color32(0, 0, 255, 255);
        GameTools.SetImage(spriteSelfAgi, spriteSelfAgi.atlas, "Fighting65");
        this.go_selfAgilityBG.transform.localPosition = new Vector3(-500f, -300f, -80f);

        AgilityActions();
    }

    /// <summary>
    /// Shows both sides' agility with the Replyfigures digits and decides which panel reads as
    /// first. In toggles 140000 to 149999 the own side goes first unless the first enemy is in slot
    /// 1, in which case the enemy goes first on equal or higher agility. In toggles -1 to -5 the
    /// enemy goes first on equal or higher agility. Enemy cards fade in at 0.5 s, own cards at 1 s,
    /// the fixed digit layout ends at 2.6 s and the mask fades at 3.0 s.
    /// </summary>
    void AgilityActions()
    {
        int enemyAgility = Manager<FightingVo>.GetIns().enemyAgile;
        int selfAgility = Manager<FightingVo>.GetIns().selfAgile;

        this.isAverageAgility = true;
        this.numPrefix = "Replyfigures";
        if (go_enemyAgilityBG != null)
            PlayDigits(go_enemyAgilityBG, enemyAgility);

        if (go_selfAgilityBG != null)
            PlayDigits(go_selfAgilityBG, selfAgility);


        if (toggleID >= 140000 && toggleID < 150000)
        {
            if (this.go_selfAgilityBG != null && this.go_enemyAgilityBG != null)
            {
                if (this.arr_enemyPosIndex[0] != 1)
                {
                    PlayAgilityActions(this.go_selfAgilityBG, true);
                    PlayAgilityActions(this.go_enemyAgilityBG, false);
                }
                //敌军在1号位的情况下，敌速大于等于我方敌先攻
                else if (enemyAgility >= selfAgility && this.arr_enemyPosIndex[0] == 1)
                {
                    PlayAgilityActions(this.go_enemyAgilityBG, true);
                    PlayAgilityActions(this.go_selfAgilityBG, false);
                }
                //敌军在1号位的情况下，敌速小于我方我方先攻
                else if (enemyAgility < selfAgility && this.arr_enemyPosIndex[0] == 1)
                {
                    PlayAgilityActions(this.go_selfAgilityBG, true);
                    PlayAgilityActions(this.go_enemyAgilityBG, false);
                }
            }
        }

        if (toggleID == -1 || toggleID == -2 || toggleID == -3 || toggleID == -4 || toggleID == -5)
        {
            if (this.go_selfAgilityBG != null && this.go_enemyAgilityBG != null)
            {
                if (enemyAgility >= selfAgility)
                {
                    PlayAgilityActions(this.go_enemyAgilityBG, true);
                    PlayAgilityActions(this.go_selfAgilityBG, false);
                }
                else if (enemyAgility < selfAgility)
                {
                    PlayAgilityActions(this.go_selfAgilityBG, true);
                    PlayAgilityActions(this.go_enemyAgilityBG, false);

                }
            }
        }

        iTween.MoveTo(this.go_fxContent, iTween.Hash(
                          "z", this.go_fxContent.transform.position.z, "time", 0, "delay", 2.6 * speed, "oncomplete", "ChangeIsAverageAgility",
                          "oncompletetarget", this.gameObject
                      ));

        if (this.go_mask != null)
        {
            iTween.MoveTo(this.go_mask, iTween.Hash(
                              "z", this.go_mask.transform.position.z, "time", 0, "delay", (2.6 + .4) * speed, "oncomplete", "FadeMask",
                              "oncompletetarget", this.gameObject
                          ));
        }

        iTween.ShakePosition(EnemyAnchor, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 0.5 * speed, "oncomplete", "EnemyFadeIn", "oncompletetarget", this.gameObject
                             ));

        iTween.ShakePosition(SelfAnchor, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 1 * speed, "oncomplete", "SelfFadeIn", "oncompletetarget", this.gameObject
                             ));
    }

    /// <summary>
    /// Panel motion. The panel slides to x 0 over 1 s from 0.5 s, then scales y to -1 over 1 s from
    /// 1.5 s while its digits are hidden. It shows the first or second text (child 0 or 1 of Texts)
    /// at 1.7 s and is destroyed at 2.5 s.
    /// </summary>
    void PlayAgilityActions(GameObject target, bool isFirstToAttack)
    {
        GameObject go_damageValue = GameTools.GetGameObject("DamageValue", target);
        GameObject text;
        if (isFirstToAttack)
        {
            text = GameTools.GetGameObject("Texts", target).transform.GetChild(0).gameObject;
        }
        else
        {
            text = GameTools.GetGameObject("Texts", target).transform.GetChild(1).gameObject;
        }

        iTween.MoveTo(target, iTween.Hash(
                          "x", 0, "time", 1f * speed, "delay", .5 * speed
                      ));

        iTween.ScaleTo(target, iTween.Hash(
                           "y", -1, "time", 1.0f * speed, "delay", 1.5 * speed
                       ));

        iTween.MoveTo(target, iTween.Hash(
                          "y", target.transform.position.y, "time", 0, "delay", 1.5 * speed, "oncomplete", "Hide", "oncompletetarget", this.gameObject,
                          "oncompleteparams", go_damageValue
                      ));

        iTween.MoveTo(target, iTween.Hash(
                          "y", target.transform.position.y, "time", 0, "delay", 1.7 * speed, "onstart", "ChangeText", "onstarttarget", this.gameObject,
                          "onstartparams", text
                      ));

        iTween.MoveTo(target, iTween.Hash(
                          "y", target.transform.position.y, "time", 0, "delay", 2.5 * speed, "oncomplete", "Des", "oncompletetarget", this.gameObject,
                          "oncompleteparams", target
                      ));
    }

    void ChangeIsAverageAgility()
    {
        this.isAverageAgility = false;
    }

    /// <summary>
    /// Fades the mask out over 0.5 s and destroys it when the fade is done.
    /// </summary>
    void FadeMask()
    {
        TweenAlpha.Begin(this.go_mask, 0.5f, 0f);
        iTween.MoveTo(this.go_mask, iTween.Hash(
                          "x", this.go_mask.transform.position.x, "time", 0, "delay", .5 * speed, "oncomplete", "Des",
                          "oncompletetarget", this.gameObject, "oncompleteparams", this.go_mask
                      ));
    }

    /// <summary>
    /// Activates the chosen text, sets its sprite according to whether it is named First, and
    /// places it 20 units up.
    /// </summary>
    void ChangeText(GameObject text)
    {
        text.SetActive(true);
        if (text.name == "First")
        {
            UISprite spriteFirstTxt = text.GetComponent<UISprite>();
            GameTools.SetImage(spriteFirstTxt, spriteFirstTxt.atlas, "Fighting67");
        }
        else
        {
            UISprite spriteLastTxt = text.GetComponent<UISprite>();
            GameTools.SetImage(spriteLastTxt, spriteLastTxt.atlas, "Fighting66");
        }
        text.transform.localPosition = new Vector3(0f, 20f, -1f);
    }
    #endregion

    /// <summary>
    /// Battle music chosen by the difficulty stored in SocietyChildEvent; StartBattle resets that
    /// choice to EASY right after.
    /// </summary>
    void PlayMusic()
    {
        switch (SocietyChildEvent.selectedBattleLevel)
        {
            case SocietyChildEvent.BattleLevel.EASY:
                Music.getInit().FadeInBGMusic("BattleEasy", 1.5f, 2.5f, true);
                break;
            case SocietyChildEvent.BattleLevel.NORMAL:
                Music.getInit().FadeInBGMusic("BattleNormal", 1.5f, 2.5f, true);
                break;
            case SocietyChildEvent.BattleLevel.HARD:
                Music.getInit().FadeInBGMusic("BattleHard", 1.5f, 2.5f, true);
                break;
        }
    }

    //正式开始战斗
    void StartBattle()
    {
        // Starts playback on the cards Init built: computes FX positions, pauses the local timer,
        // starts music and restores the saved speed. Boss fights fade enemies in at 1 s and own
        // cards at 1.5 s, start buffs at 2 s, and start TotalAttack at 2.5 s plus the longer
        // side's buff time. Other fights run DecideFirstAttack at 1 s and start buffs at 4.5 s,
        // when its mask is destroyed (1 + 3.0 + 0.5). Their TotalAttack comes at 5 s plus buff
        // time, so 2.7 s of buffs gives 5.2 s or 7.7 s.
        InitSelfFXPosition();
        InitEnemyFXPosition();

        GameTools.GetMain().GetComponent<LocalTimer>().CancelTimer();

        Music.getInit().PlaySound("BattleStart");
        PlayMusic();

        SocietyChildEvent.selectedBattleLevel = SocietyChildEvent.BattleLevel.EASY;

        // The saved speed falls back to 1 when it is unset, when the player is below level 1, and
        // when it exceeds 2 for a player below VIP 3.
        this.SpeedUpTimes = PlayerPrefs.GetInt("PlayerSpeed");
        GDebug.Log5("PlayerPrefs.GetInt( PlayerSpeed ) = " + PlayerPrefs.GetInt("PlayerSpeed"));
        if (PlayerInfo.GetIns().lv < 1 || SpeedUpTimes == 0)
        {
            this.SpeedUpTimes = 1;
        }

        if (PlayerInfo.GetIns().lv >= 1 && PlayerInfo.GetIns().viplv < 3
                && SpeedUpTimes > 2)
        {
            this.SpeedUpTimes = 1;
        }

        SetSpeedUpImg(this.SpeedUpTimes);

        // Time runs at 1 until SetTimeScale applies the chosen speed one second in.
        Time.timeScale = 1.0f;
        if (this.isBossFight)
        {
            float delayTime = 1f;
            iTween.ShakePosition(SelfAnchor, iTween.Hash(
                                     "z", 0, "time", 0, "delay", delayTime, "oncomplete", "EnemyFadeIn", "oncompletetarget", this.gameObject
                                 ));

            iTween.ShakePosition(EnemyAnchor, iTween.Hash(
                                     "z", 0, "time", 0, "delay", delayTime, "oncomplete", "SetTimeScale", "oncompletetarget",
                                     this.gameObject, "oncompleteparams", SpeedUpTimes
                                 ));

            iTween.ShakePosition(SelfAnchor, iTween.Hash(
                                     "z", 0, "time", 0, "delay", delayTime + .5 * speed, "oncomplete", "SelfFadeIn", "oncompletetarget", this.gameObject
                                 ));

            float maxBuffTime;
            float selfBuffInterval = this.arr_SelfBuffInterval[0] + this.arr_SelfBuffInterval[1] + this.arr_SelfBuffInterval[2];
            float enemyBuffInterval = this.arr_EnemyBuffInterval[0] + this.arr_EnemyBuffInterval[1] + this.arr_EnemyBuffInterval[2];

            if (selfBuffInterval >= enemyBuffInterval)
                maxBuffTime = selfBuffInterval;
            else
                maxBuffTime = enemyBuffInterval;

            iTween.ShakePosition(battleContent, iTween.Hash(
                                     "z", 0, "time", 0, "delay", delayTime + 1 * speed, "oncomplete", "BattleBuff", "oncompletetarget", this.gameObject
                                 ));

            iTween.ShakeScale(Panel, iTween.Hash(
                                  "z", 0, "time", 0, "delay", delayTime + (1.5d + maxBuffTime) * speed, "oncomplete", "TotalAttack",
                                  "oncompletetarget", this.gameObject
                              ));
        }
        else
        {
            iTween.ShakePosition(SelfAnchor, iTween.Hash(
                                     "z", 0, "time", 0, "delay", 1d, "oncomplete", "DecideFirstAttack", "oncompletetarget", this.gameObject
                                 ));

            iTween.ShakePosition(EnemyAnchor, iTween.Hash(
                                     "z", 0, "time", 0, "delay", 1d, "oncomplete", "SetTimeScale", "oncompletetarget",
                                     this.gameObject, "oncompleteparams", SpeedUpTimes
                                 ));

            float maxBuffTime = 0.0f;
            float selfBuffInterval = this.arr_SelfBuffInterval[0] + this.arr_SelfBuffInterval[1] + this.arr_SelfBuffInterval[2];
            float enemyBuffInterval = this.arr_EnemyBuffInterval[0] + this.arr_EnemyBuffInterval[1] + this.arr_EnemyBuffInterval[2];
            if (selfBuffInterval >= enemyBuffInterval)
                maxBuffTime = selfBuffInterval;
            else
                maxBuffTime = enemyBuffInterval;

            iTween.ShakePosition(battleContent, iTween.Hash(
                                     "z", 0, "time", 0, "delay", 1.5d + 3 * speed, "oncomplete", "BattleBuff", "oncompletetarget", this.gameObject
                                 ));

            iTween.ShakeScale(Panel, iTween.Hash(
                                  "z", 0, "time", 0, "delay", 1.5d + (3.5d + maxBuffTime) * speed, "oncomplete", "TotalAttack",
                                  "oncompletetarget", this.gameObject
                              ));
        }
    }
    #region
    /// <summary>
    /// Scripted beginner start. The speed button is hidden, enemy and own cards fade in at 1 s and
    /// 1.5 s, and two dialog lines appear at 2 s and 5.5 s. At 8.5 s the time scale jumps to 3.0
    /// (setting 4) and buffs begin, and TotalAttack follows at 9.5 s plus the longer side's buff
    /// time.
    /// </summary>
    public void StartBattle_BeginnerGuide()
    {
        Music.getInit().FadeInBGMusic("BattleEasy", 1.5f, 2.5f, true);
        InitSelfFXPosition();
        InitEnemyFXPosition();
        this.btn_SpeedUp.SetActive(false);
        Time.timeScale = 1.0f;
        float EnemyFadeDelay = 3f;

        iTween.ShakePosition(SelfAnchor, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 1d, "oncomplete", "EnemyFadeIn", "oncompletetarget", this.gameObject
                             ));

        iTween.ShakePosition(SelfAnchor, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 1.5d, "oncomplete", "SelfFadeIn", "oncompletetarget", this.gameObject
                             ));

        iTween.ShakePosition(go_fxContent, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 2, "oncomplete", "ShowDialog", "oncompletetarget", this.gameObject, "oncompleteparams", 0
                             ));

        iTween.ShakePosition(go_fxContent, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 5.5, "oncomplete", "ShowDialog", "oncompletetarget", this.gameObject, "oncompleteparams", 1
                             ));

        float maxBuffTime;
        float selfBuffInterval = this.arr_SelfBuffInterval[0] + this.arr_SelfBuffInterval[1] + this.arr_SelfBuffInterval[2];
        float enemyBuffInterval = this.arr_EnemyBuffInterval[0] + this.arr_EnemyBuffInterval[1] + this.arr_EnemyBuffInterval[2];
        if (selfBuffInterval >= enemyBuffInterval)
            maxBuffTime = selfBuffInterval;
        else
            maxBuffTime = enemyBuffInterval;

        iTween.ShakePosition(EnemyAnchor, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 5.5d + EnemyFadeDelay, "oncomplete", "SetTimeScale",
                                 "oncompletetarget", this.gameObject, "oncompleteparams", 4
                             ));

        iTween.ShakePosition(battleContent, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 5.5d + EnemyFadeDelay, "oncomplete", "BattleBuff", "oncompletetarget", this.gameObject
                             ));

        iTween.ShakeScale(Panel, iTween.Hash(
                              "z", 0, "time", 0, "delay", 6.5d + maxBuffTime + EnemyFadeDelay, "oncomplete", "TotalAttack", "oncompletetarget", this.gameObject
                          ));
    }
    /// <summary>
    /// Shows one dialog line, index 0 at y -10 and index 1 at y 70. Each line fades in over 0.5 s
    /// and fades out two seconds later. A missing part stops the method before any text is set.
    /// </summary>
    void ShowDialog(int index)
    {
        //关卡1中提示
        GameObject tBattleDialogPfb = PrefabMgr.Instance().GetPrefab("BattleDialog");
        GameObject dialogItem = NGUITools.AddChild(this.gameObject, tBattleDialogPfb);
        UISprite dialogBg = GameTools.GetComponent<UISprite>("dialogBG", dialogItem);
        if (dialogBg == null)
        {
            return;
        }
        UILabel dialogContent = GameTools.GetComponent<UILabel>("dialogContent", dialogItem);

        if (dialogContent == null)
        {
            return;
        }
        UISprite dialogBg2 = GameTools.GetComponent<UISprite>("dialogBG2", dialogItem);

        if (dialogBg2 == null)
        {
            return;
        }

        switch (index)
        {
            case 0:
                dialogItem.transform.localPosition = new Vector3(0f, -10f, -70f);
                dialogContent.transform.localPosition = new Vector3(dialogContent.transform.localPosition.x, 0,
                        dialogContent.transform.localPosition.z);
                dialogContent.text = "威震天，为什么要赶尽杀绝？我们只是想离开而已";
                break;
            case 1:
                dialogItem.transform.localPosition = new Vector3(0f, 70f, -70);
                dialogContent.transform.localPosition = new Vector3(dialogContent.transform.localPosition.x, 0,
                        dialogContent.transform.localPosition.z);
                dialogContent.text = "哼哼！擎天柱！只有我说谁能离开，谁才能离开";
                break;
        }
        TweenAlpha.Begin(dialogBg.gameObject, 0.5f, 1f);
        TweenAlpha.Begin(dialogBg2.gameObject, 0.5f, 1f);
        TweenAlpha.Begin(dialogContent.gameObject, 0.5f, 1f);

        iTween.ShakePosition(dialogItem, iTween.Hash(
                                 "z", 0, "time", 0, "delay", 2, "oncomplete", "SetDialogItemTransparent",
                                 "oncompletetarget", this.gameObject, "oncompleteparams", dialogItem
                             ));
    }
    /// <summary>
    /// Fades all three dialog parts to transparent over 0.5 s; the dialog object itself is kept.
    /// </summary>
    void SetDialogItemTransparent(GameObject dialogItem)
    {
        GameObject dialogBg = GameTools.GetGameObject("dialogBG", dialogItem);
        GameObject dialogBg2 = GameTools.GetGameObject("dialogBG2", dialogItem);
        GameObject dialogContent = GameTools.GetGameObject("dialogContent", dialogItem);
        if (dialogContent == null)
        {
            return;
        }
        if (dialogBg == null)
        {
            return;
        }
        if (dialogBg2 == null)
        {
            return;
        }
        TweenAlpha.Begin(dialogBg, 0.5f, 0);
        TweenAlpha.Begin(dialogBg2, 0.5f, 0);
        TweenAlpha.Begin(dialogContent, 0.5f, 0);
    }
    #endregion
    /// <summary>
    /// Restarts the battle from the same data. It destroys the battle root's spawned children,
    /// recognised by names ending in ) such as Unity's (Clone) suffix, and every card. It resets
    /// the speed display to 1x, then runs Init and StartBattle. Destroy takes effect at the end of
    /// the frame, so the loops that count children while destroying them still visit every child.
    /// </summary>
    public void ReplayBattle()
    {
        // 清空战场上的卡牌
        for (int i = 0; i < battleContent.transform.childCount; i++)
        {
            Transform target = battleContent.transform.GetChild(i);
            if (target.name.Substring(target.name.Length - 1, 1) == ")")
            {
                UnityEngine.Object.Destroy(target.gameObject);
            }
        }

        for (int i = 0; i < this.go_enemies.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(this.go_enemies.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < this.go_selfs.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(this.go_selfs.transform.GetChild(i).gameObject);
        }

        this.SetSpeedUpImg(1);
        Init();
        this.StartBattle();
    }

    /// <summary>
    /// Intro callback that applies the chosen speed with the same mapping as SetSpeedUpImg and
    /// enables the speed button.
    /// </summary>
    void SetTimeScale(int speedUpTime)
    {
        switch (speedUpTime)
        {
            case 1:
                Time.timeScale = TimeScale_Speed1;
                break;
            case 2:
                Time.timeScale = TimeScale_Speed2;
                break;
            case 4:
                Time.timeScale = TimeScale_Speed4;
                break;
        }
        this.btn_SpeedUp.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// Runs every 0.1 s from Start. It keeps the skill edge effect's particle size at 0.4 times the
    /// card's scale times its parent's. It handles keys 1 to 4: speed cycle, replay, time-scale
    /// doubling and skip, with the last two disabled once the result is decided. It also keeps
    /// round-start lights at half the card's scale times its parent's.
    /// </summary>
    void GetDataCircle()
    {
        if ( go_cardEdge != null )
        {
            go_cardEdge.GetComponent<ParticleSystem>().startSize = go_cardEdge.transform.parent.localScale.x*go_cardEdge.transform.parent.parent.localScale.x * buffTextFlyTime;
        }

        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            NewSpeedUp();
        }
        if (Input.GetKeyDown(KeyCode.Alpha2))
            ReplayBattle();
        if (Input.GetKeyDown(KeyCode.Alpha3) && !disableCheatSpeedUp)
            NewSpeedUp_Cheat();
        if (Input.GetKeyDown(KeyCode.Alpha4) && !disableCheatSpeedUp)
            SkipBattle();

        for (int i = 0; i < list_multiOpLight1.Count; i++) {
            if (list_multiOpLight1[i] != null) {
                Transform tmp = list_multiOpLight1[i].transform.parent;
                list_multiOpLight1[i].GetComponent<ParticleSystem>().startSize = tmp.localScale.x * tmp.parent.localScale.x * 0.5f;
            }
        }
    }

    /// <summary>
    /// Boss time-over handler. It marks the boss dead, resets the saved boss state in PlayerPrefs
    /// and closes the boss server connection.
    /// </summary>
    public void getBattleBossTimeOverInfo()
    {
        Manager<CombatBossMgr>.GetIns().IsBossDie = true;
        PlayerPrefs.SetFloat("bossBloodPercent", 1);
        PlayerPrefs.SetInt("YinBoxOpen", 0);
        PlayerPrefs.SetInt("MunBoxOpen", 0);
        Utility.GetRoot().GetComponent<ClientServer>().CloseBossServer();
    }

    /// <summary>
    /// Records that the player placed in the boss top ten.
    /// </summary>
    public void getBattleBossTenInfo()
    {
        Manager<CombatBossMgr>.GetIns().IsTopTen = true;
    }

    /// <summary>
    /// Drops references to scene objects and prefabs after teardown. The card arrays keep their
    /// length but hold null entries.
    /// </summary>
    void SetNullMemberObject()
    {
        battleContent = null;
        Panel = null;
        BGAnchor = null;
        EnemyAnchor = null;
        SelfAnchor = null;
        CellAnchor = null;

        go_selfs = null;
        go_enemies = null;

        attackPrefab = null;
        attack = null;

        SkillTextForBuffPrefab = null;
        skillTextForBuff = null;

        go_operationSign = null;
        pfb_battleNum = null;

        go_fierceAttack = null;

        go_miss = null;

        go_ignoreDefence = null;

        go_ignoreDefenceAnimPrefab = null;
        go_ignoreDefenceAnim = null;

        go_seriesAttack = null;

        go_addAttackBuffPrefab = null;
        go_addAttackBuff = null;

        go_openingAnim = null;

        go_multiOperation = null;
        go_multiOpLight1 = null;
        go_multiOpLight1Prefab = null;
        go_multiOpLight2 = null;
        go_multiOpLight2Prefab = null;

        go_fxContent = null;
        go_maskPrefab = null;
        go_mask = null;
        go_averageAgilityBGPrefab = null;
        go_enemyAgilityBG = null;
        go_selfAgilityBG = null;
        go_battleFinish = null;
        go_battleResultBG = null;
        go_curUnitNum_top = null;
        go_times = null;
        go_cardEdgePrefab = null;
        go_cardEdge = null;
        go_typeTarget = null;

        this.btn_SpeedUp = null;
        for (int i = 0; i < this.arr_selfCards.Length; i++)
        {
            this.arr_selfCards[i] = null;
        }
        for (int i = 0; i < this.arr_enemyCard.Length; i++)
        {
            this.arr_enemyCard[i] = null;
        }
    }
    #endregion
}
