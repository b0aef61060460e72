/// <summary>
/// Window ids. WndMgr.ShowWnd/GetWnd/CloseWnd/HideWnd/ToggleWnd take them and WndFactory.CreateWnd
/// switches on them. Each value is the literal id the code passes for that window (e.g. 130 for
/// FollowerInfoWnd, 310 HomePage, 544 Reconnection); every window has its own value.
/// </summary>
public static class WndID
{
    public const int WND_ID_ANNOUNCEMENT = 0;                   // AnnouncementWnd
    public const int WND_ID_CHANGEPASSWORD = 10;                // ChangePasswordWnd
    public const int WND_ID_CHOOSESERVER = 20;                  // ChooseServerWnd
    public const int WND_ID_FIRSTLOGIN = 41;                    // FirstLoginWnd
    public const int WND_ID_DOWNLOAD = 55;                      // DownLoadWnd
    public const int WND_ID_LOAD_DOWNLOAD = 56;                 // LoadDownWnd
    public const int WND_ID_AUCTION = 60;                       // AuctionWnd
    public const int WND_ID_CHATTING = 70;                      // ChattingWnd
    public const int WND_ID_DIALOG = 90;                        // DialogWnd
    public const int WND_ID_DIALOG_INPUT = 100;                 // DialogInputWnd
    public const int WND_ID_EQUIPMENTINFO = 110;                // EquipInfoWnd
    public const int WND_ID_FILTER = 120;                       // FilterWnd
    public const int WND_ID_FOLLOWINFO = 130;                   // FollowerInfoWnd
    public const int WND_ID_HOMECOMMON = 140;                   // HomeCommonWnd
    public const int WND_ID_PLAYERINFO = 145;                   // PlayerInfoWnd
    public const int WND_ID_PLAYERINFO_BRIEF = 146;             // PlayerInfoBriefWnd
    public const int WND_ID_LEADERINFO = 150;                   // LeaderInfoWnd
    public const int WND_ID_SKILLINFO = 160;                    // SkillInfoWnd
    public const int WND_ID_BREAKOUT = 170;                     // BreakOutWnd
    public const int WND_ID_DISCILE = 180;                      // DiscipleWnd
    public const int WND_ID_GROOP = 190;                        // GroopWnd
    public const int WND_ID_RECRUIT = 200;                      // RecruitWnd
    public const int WND_ID_TRANSFER = 210;                     // TransferWnd
    public const int WND_ID_CATCH_SLAVE = 220;                  // CatchSlaveWnd
    public const int WND_ID_ENCOUTER_REWARD = 240;              // EncouterRewardWnd
    public const int WND_ID_HUNT = 250;                         // HuntWnd
    public const int WND_ID_EQUIP = 260;                        // EquipWnd
    public const int WND_ID_FORGE = 270;                        // ForgeWnd
    public const int WND_ID_INLAY = 280;                        // InlayWnd
    public const int WND_ID_UPGRADE = 290;                      // UpgradeWnd
    public const int WND_ID_GRUDGE = 300;                       // GrudgeWnd
    public const int WND_ID_HOMEPAGE = 310;                     // HomePageWnd
    public const int WND_ID_LINEUP = 320;                       // LineUpWnd
    public const int WND_ID_MAP = 330;                          // MapWnd
    public const int WND_ID_MARKET = 340;                       // MarketWnd
    public const int WND_ID_PACKAGE = 350;                      // PackageWnd
    public const int WND_ID_SETTING = 360;                      // SettingWnd
    public const int WND_ID_FORMULAS = 390;                     // FormulasWnd
    public const int WND_ID_SKILLS = 400;                       // SkillsWnd
    public const int WND_ID_UNDERSTAND = 410;                   // UnderstandWnd
    public const int WND_ID_SOCIETY = 420;                      // SocietyWnd
    public const int WND_ID_TRAINING = 430;                     // TrainingWnd
    public const int WND_ID_BOSS_FIGHTING = 432;                // BossFightingWnd
    public const int WND_ID_LastBOSS_FIGHTING = 511;            // LastBossFightingWnd
    public const int WND_ID_BossFightReward = 513;              // BossFightRewardWnd
    public const int WND_ID_BossFightRewardTen = 516;           // BossFightRewardTenWnd
    public const int WND_ID_LunJiangLookDialogWnd = 515;        // LunJiangLookDialogWnd
    public const int WND_ID_SIGNIN = 440;                       // SignInWnd
    public const int WND_ID_INFOR = 450;                        // InforWnd
    public const int WND_ID_WIN = 441;                          // WinWnd
    public const int WND_ID_Lose = 442;                         // LoseWnd
    public const int WND_ID_Drop2 = 452;                        // Drop2Wnd
    public const int WND_ID_Drop6 = 456;                        // Drop6Wnd
    public const int WND_ID_LEAVEMSG = 460;                     // LeaveMsgWnd
    public const int WND_ID_ENEMYDIALOG = 461;                  // EnemyDialogWnd
    public const int WND_ID_ATTENTIONDIALOG = 462;              // AttentionDialogWnd
    public const int WND_ID_ChiefOfficerDiaLog = 463;           // AssociationWnd
    public const int WND_ID_FeedbackDialogWnd = 362;            // FeedbackDialogWnd
    public const int WND_ID_CDKeyDialogWnd = 363;               // CDKeyDialogWnd
    public const int WND_ID_CustomServiceDialogWnd = 364;       // CustomServiceDialogWnd
    public const int WND_ID_PROPINFO = 470;                     // PropInfoWnd
    public const int WND_ID_RECHARGEDIALOG = 490;               // RechargeDialogWnd
    public const int WND_ID_TIPS = 500;                         // TipsWnd
    public const int WND_ID_CreateUserName = 501;               // CreateUserNameWnd
    public const int WND_ID_ChooseFollwer = 502;                // ChooseFollwerWnd
    public const int WND_ID_BATTLE_LOAD = 510;                  // BattleLoadWnd
    public const int WND_ID_equipDrop = 459;                    // equipDropWnd
    public const int WND_ID_PropInfoDrop = 458;                 // PropInfodropWnd
    public const int WND_ID_FightingInformation = 514;          // FightingInformationWnd
    public const int WND_ID_ToggleStory = 520;                  // ToggleStoryWnd
    public const int WND_ID_AuctionInfoBrief = 517;             // AuctionInfoBriefWnd
    public const int WND_ID_FollowerAchieve = 519;              // FollowerAchieveWnd
    public const int WND_ID_FollowerValue = 521;                // FollowerValueWnd
    public const int WND_ID_LoginReward = 522;                  // LoginRewardWnd
    public const int WND_ID_PackageDropRWnd = 523;              // PackageDropRWnd
    public const int WND_ID_OtherSideLineUp = 525;              // OtherSideLineUpWnd
    public const int WND_ID_LastBossFightReward = 526;          // LastBossFightRewardWnd
    public const int WND_ID_ResidueFight = 528;                 // ResidueFightWnd
    public const int WND_ID_FEEDBACK = 529;                     // FeedbackWnd
    public const int WND_ID_GameHelp = 530;                     // GameHelpWnd
    public const int WND_ID_RecentlyActivity = 531;             // RecentlyActivityWnd
    public const int WND_ID_BossHuntRanking = 532;              // BossHuntRankingWnd
    public const int WND_ID_Adventure = 533;                    // AdventureWnd
    public const int WND_ID_ChattingDialogWnd = 534;            // ChattingDialogWnd
    public const int WND_ID_MFUpgradeWnd = 535;                 // MFUpgradeWnd
    public const int WND_ID_BeginnerGuide = 536;                // BeginnerGuideWnd
    public const int WND_ID_UserLoginWnd = 537;                 // UserLoginWnd
    public const int WND_ID_UserRegistrationWnd = 538;          // UserRegistrationWnd
    public const int WND_ID_OpenNewFunction = 540;              // OpenNewFunctionWnd
    public const int WND_ID_BreakArrayReward = 542;             // BreakArrayRewardWnd
    public const int WND_ID_RECHARGE = 480;                     // RechargeWnd
    public const int WND_ID_VIP_PRIVILEGE = 481;                // VipPrivilegeWnd
    public const int WND_ID_Reconnection = 544;                 // ReconnectionWnd
    public const int WND_ID_UpdateInfoWnd = 545;                // UpdateInfoWnd
    public const int WND_ID_SlaveInfoDialog = 547;              // SlaveInfoDialogWnd
    public const int WND_ID_SeriesRecruit = 548;                // SeriesRecruitWnd
    public const int WND_ID_ForceOffLineDialog = 549;           // ForceOffLineDialogWnd
    public const int WND_ID_DragonNestInfo = 551;               // DragonNestInfoWnd
    public const int WND_ID_DragVeinDialog = 552;               // DragVeinDialogWnd
    public const int WND_ID_PublicDialogWnd = 555;              // PublicDialogWnd
    public const int WND_ID_JackPotTopThree = 558;              // JackPotTopThreeWnd
    public const int WND_ID_SuppressBattleResult = 559;         // SuppressBattleResultWnd
    public const int WND_ID_SocietyChild = 560;                 // SocietyChildWnd
    public const int WND_ID_RewardsShow = 561;                  // RewardsShowWnd
    public const int WND_ID_ReNameDialog = 562;                 // ReNameDialogWnd
    public const int WND_ID_ReceiveAward = 563;                 // ReceiveAwardWnd
    public const int WND_ID_SystemInfo = 564;                   // SystemInfoWnd
    public const int WND_ID_LineFollDetailsDialogWnd = 565;     // LineFollDetailsDialogWnd
    public const int WND_ID_ChoosePackPotDialogWnd = 566;       // ChoosePackPotDialogWnd
    public const int WND_ID_HelpDialogWnd = 567;                // HelpDialogWnd
    public const int WND_ID_FontDialog = 568;                   // FontDialogWnd
    public const int WND_ID_GuideMovie = 569;                   // GuideMovieWnd
    public const int WND_ID_LandingAward = 570;                 // LandingAwardWnd
    public const int WND_ID_GetUpShow = 571;                    // GetUpShowWnd

    /// <summary>
    /// Screens without a window class: WndFactory.CreateWnd returns null for them.
    /// </summary>
    public const int WND_ID_Encounter = 230;                    // 奇遇 (old encounter screen; GameHelp data and HuntEvent still pass 230)
    public const int WND_ID_Drop1 = 451;                        
    public const int WND_ID_Drop3 = 453;                        
    public const int WND_ID_Drop4 = 454;                        
    public const int WND_ID_Drop5 = 455;                        
    public const int WND_ID_SkillDrop = 457;                    
    public const int WND_ID_LunJianFightNumDialog = 527;        // 跨服发起战斗弹框

    /// <summary>
    /// Ids the code shows or closes that no window class, literal or factory case pins down; their
    /// values are only distinct from every other window id (600 and up).
    /// </summary>
    public const int DAREBATTLE_WND = 600;                      // WndMgr.ShowWnd ignores it while CHOOSEHERO_WND is open
    public const int CHOOSEHERO_WND = 601;
    public const int DailyChallengeWnd = 602;                   // FollowerInfoEvent
    public const int MonsChallengeConfirm = 603;                // FollowerInfoEvent
    public const int MonsChallengeInfoWnd = 604;                // FollowerInfoEvent
    public const int Shop = 605;                                // GameHelp jump target
    public const int WND_ID_MISSIONDIALOG = 606;                // SkillsEvent
    public const int Award7Wnd = 607;                           // EncouterRewardEvent
    public const int broadBoxGot = 609;                         // FightingInformationEvent: equipment box drop
    public const int VipRechargeAward_Wnd = 610;                // VipPrivilegeEvent
    public const int VipUpdateAward_Wnd = 611;                  // VipPrivilegeEvent
    public const int RecruitEffect = 612;                       // BeginnerGuideWnd compares guide data uitype with it
}
