/// <summary>
/// Two uint-backed enumerations of numeric codes: UIMessage names message kinds, mostly with GET_
/// and EVENT_ prefixes, and UIType names screens and dialogs. Every member has an explicit value,
/// so moving a line never changes a code, but renumbering one changes the number that anything
/// storing or comparing these values sees. Neither type has methods; both are sets of named
/// constants, and uint as the base type rules out negative codes.
/// </summary>
public enum UIMessage : uint
{
    GET_FOLLOWER_INFO = 1,
    GET_EQUIP_INFO = 2,
    GET_SKILL_INFO = 3,
    GET_BAG_INFO = 4,
    GET_MAP_INFO = 5,
    GET_RESIDUE_CHAPTER_INFO = 6,
    GET_BROKEN_ARRAY_INFO = 7,
    GET_SWORD_FIGHTING_INFO = 8,
    GET_SLAVE_INFO = 9,
    GET_TREASURE_HUNT_INFO = 10,
    GET_SHOP_PROPS_INFO = 11,
    GET_SOCIETY_INFO = 12,
    GET_PLAYER_LIST = 13,
    GET_LETTERS_INFO = 14,
    GET_AUCTION_INFO = 15,
    EVENT_ADD_SOUL = 16,
    EVENT_ADD_FOLLOWER = 17,
    EVENT_ADD_EQUIP = 18,
    EVENT_ADD_MATERIAL = 19,
    EVENT_ADD_PATTERN = 20,
    EVENT_ADD_SKILL = 21,
    EVENT_ADD_PROP = 22,
    EVENT_ADD_AUCTION = 23,
    EVENT_ADD_RESIDUE = 24,
    EVENT_ADD_UNIQUE_SKILL = 25,
    GET_TOGGLE_INFO = 26,
    EVENT_UPDATE_TOGGLE = 27,
    HUNT_SLAVE_REFRESH = 28,
    EVENT_HUNT_SLAVE_UPDATE = 29,
    GET_PLAYER_INFO = 30,
    EVENT_UPDATE_USER_INFO = 31,
    EVENT_BATTLE = 32,
    EVENT_ADD_LETTER = 33,
    BOSS_BATTLE = 34,
    LOGIN = 35,
    SIGN_IN = 36,
    

    /// <summary>
    /// FINISHED sits out of numeric order; because every value is explicit its position does not
    /// affect its value, and Enum.GetValues, which sorts by value, lists it last.
    /// </summary>
    FINISHED = 9999,

    /// <summary>
    /// Numbering resumes at 37 after FINISHED and rises by one up to 58.
    /// </summary>
    GET_CHAPTER_FIGHT_INFO = 37,
    RESIDUE_CHAPTER_REFRESH = 38,
    USE_PROP = 39,
    SWORD_INFO_VIEW = 40,
    BOSS_RUSH = 41,
    BEAT_BOSS_TOP_BROADCAST = 42,
    TOGGLE_RUSH = 43,
    BEAT_BOSS_VIEW = 44,
    SWORD_FIGHTING_VIEW = 45,
    BOSS_CASE = 46,
    FOLLOWER_SHOP_RECRUIT = 47,
    BROKEN_ARRAY_REFRESH = 48,
    GET_LEVEL_AWARD = 49,
    BeginnerGuide = 50,
    GET_LUCK_DROW_INFO = 51,
    GET_BROKEN_PREPARE_INFO = 52,
    GET_QUIT_BROKEN_ARRAY_INFO = 53,
    DESTORY_1_WAIT = 54,
    EVENT_DEL_PATTERN = 55,
    GET_FOLLOWER_SHORT = 56,
    RESET_SKILL_LIST_SHOW = 57,
    UPDATE_LETTER_COUNT = 58,
    /// <summary>
    /// EVENT_BATTLE_LOAD jumps to 68, leaving 59 to 67 without a name; casting one of those numbers
    /// to UIMessage still succeeds but gives a value that matches no member, and Enum.IsDefined
    /// returns false for it.
    /// </summary>
    EVENT_BATTLE_LOAD = 68,
    
    /// <summary>
    /// GAME_DISCONNECT is 70, so 69 has no name either. A new member needs a number not already
    /// used, since C# accepts duplicate enum values without error and two names would then share
    /// one code.
    /// </summary>
    GAME_DISCONNECT = 70,
    
}

/// <summary>
/// Codes are mostly multiples of ten, with some entries placed between them, for example 145 and
/// 146 or 362 to 364, so a new screen should take a number not yet listed.
/// </summary>
public enum UIType : uint
{
    Announcement = 0,           //公告弹出界面
    ChangePassword = 10,         //修改密码界面
    ChooseServer = 20,           //选择服务器
    FirstLogin = 41,            //第一次登陆 选择主角界面
	DownLoad = 55,              //下载界面
    LoadDown = 56,              //Loading界面
    Auction = 60,	           //拍卖
    Chatting = 70,               //聊天界面
    
    Dialog = 90,                 //弹出框   
    DialogInput = 100,            //弹出框输入
    EquipInfo = 110,             //装备详细信息
    Filter = 120,                //过滤器界面
    FollowerInfo = 130,          //弟子详细信息界面
    HomeCommon = 140,            //主界面通用
    PlayerInfo = 145,            //别人信息界面
    PlayerInfoBrief = 146,        //查看别人信息
    LeaderInfo = 150,            //主角信息界面
 
    



 
    SkillInfo = 160,              //技能详细信息界面

   //炼体
    BreakOut = 170,              
    //弟子部分
    Disciple = 180,               //弟子
    Groop = 190,                  //群组界面
    Recruit = 200,                //招募界面
    Transfer = 210,               //弟子过继
 
    //家园部分
    CatchSlave = 220,             //奴隶
    Encounter = 230,              //奇遇
    EncouterReward = 240,         //奇遇奖励

    Hunt = 250,	                  //寻宝

    //装备部分
    Equip = 260,                  //装备
    Forge = 270,                  //锻造
    Inlay = 280,                  //镶嵌
    Upgrade = 290,                //升级
    
  
	//仇人
    Grudge = 300,

    HomePage = 310,              //首页
    LineUp = 320,                //阵型界面

    
    
    Map = 330,                   //地图界面
    Market = 340,               //商店界面   
    Package = 350,                //背包                       
    Setting = 360,               //设置界面
    FeedbackDialog = 362,		//用户反馈弹出对话框
    CDKeyDialog = 363,			//CDKEY输入对话框
    CustomServiceDialog = 364, 	//客服
    Formulas = 390,              //合成
    
    Skills = 400,                //技能
    Understand = 410,            //悟性  
    Society = 420,               //名望界面
    Training = 430,              //修炼

    BossFighting = 432,          //BOSS战

    SignIn = 440,                //签到
    Win =441,
    Lose =442,    

    /// <summary>
    /// Infor through equipDrop fill the consecutive codes 450 to 459, with Drop1 to Drop6 at 451 to
    /// 456.
    /// </summary>
    Infor =450,
    Drop1 =451,
    Drop2 =452,
    Drop3 =453,
    Drop4 =454,
    Drop5 =455,
    Drop6 =456,
    SkillDrop = 457,
    PropInfodrop = 458,
    equipDrop = 459,
    LeaveMsg = 460,
    EnemyDialog = 461,
    AttentionDialog = 462,
    Association = 463,           //三问派界面
    
    PropInfo = 470,              //道具详情
    
    Recharge = 480,              //充值
    VipPrivilege = 481,			//VIP特权
    
    RechargeDialog = 490,			//充值弹窗提示

    /// <summary>
    /// From Tips at 500 onward codes rise by one to three instead of ten, and some numbers, such as
    /// 512, 518 and 524, are left unused.
    /// </summary>
    Tips = 500,                      //提示
    
    CreateUserName=501,          //创建人物
    ChooseFollower=502,          //选择弟子
    
    BattleLoad = 510,              //战斗画面开始加载
    
    LastBossFighting=511,              //跨服秘境                                                      
    BossFightReward = 513,          //跨服scene3的奖励界面
    FightingInformation = 514,      //跨服BOSS战战报界面
    LunJiangLookDialog = 515,		//跨服farway玩家界面
    BossFightRewardTen = 516,        //领取跨服scene3第一名奖励界面
    AuctionInfoBrief = 517,          //查看拍卖信息
    //3.62新增
    FollowerAchieve = 519,    //弟子成果

    ToggleStory = 520 ,               //关卡剧情对话界面

    // 3.62新增
    FollowerValue = 521,              //查看资质值界面

    //用户登陆奖励界面
    LoginReward = 522,

    //道具掉落可选择界面
    PackageDropR = 523,

	//跨服同一阵型弹窗
	OtherSideLineUp = 525,   
	//跨服BOSS结果界面
	LastBossFightReward =526,
    //跨服发起战斗弹框
    LunJianFightNumDialog = 527,
    ResidueFight = 528,
    Feedback = 529,
    GameHelp = 530,
    RecentlyActivity = 531,//近期活动
    BossHuntRanking = 532,
    Adventure = 533,
    ChattingDialog = 534,
    MFUpgrade = 535,
    /// <summary>
    /// BeginnerGuide is 536 here and 50 in UIMessage; the two enums are separate types, so the
    /// shared name does not clash, but converting one to the other by number does not map these two
    /// members onto each other.
    /// </summary>
    BeginnerGuide = 536,
    UserLogin = 537,
    UserRegistration = 538,
    OpenNewFunction = 540,
    BreakArrayReward = 542,	//破阵完成界面
    Reconnection = 544,         //重连界面
    UpdateInfo = 545,
    SlaveInfoDialog = 547,
    SeriesRecruit = 548,             //连续招募界面
    ForceOffLineDialog = 549,	//强制下线

    DragonNestInfo = 551,	//英雄谷
    DragVeinDialog = 552,	//龙脉孵化界面

    //公共弹框
    PublicDialogWnd = 555,

    //押镖排行界面
    JackPotTopThree = 558,
    
    SuppressBattleResult = 559,	//镇妖塔战斗结果
    //分府界面
    SocietyChild = 560,
    RewardsShow = 561,
    //充值界面改名界面
    ReName = 562,
    //奖励领取提示界面
    ReceiveAward = 563,
    SystemInfoPanel = 564,//系统时间
 	//分府、国伐弹框
    LineFollDetailsDialog = 565,    
    ChoosePackPotDialog = 566,//选择龙襄包界面
    HelpDialog = 567,//新手帮助界面
    FontDialog = 568,//全区界面
    GuideMovie = 569,
    
    LandingAward = 570,	//登陆奖励
    GetUpShow = 571,	//掉落界面
}
