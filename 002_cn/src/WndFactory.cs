/*
 * Turns an integer window id from WndID into a new, prepared window object. The switch picks the
 * concrete BaseWnd subclass together with two strings: an atlas name and a prefab name. After the
 * switch, every non-null window gets its id through SetWndType and then both strings through
 * Initialize. Every case builds a fresh instance, so nothing is cached here. An id with no case
 * leaves the window null, and null is what the caller receives.
 */
using UnityEngine;

public static class WndFactory
{
    /// <summary>
    /// Callers must null-check the result: only an id matching one of the case labels produces a
    /// window.
    /// </summary>
    public static BaseWnd CreateWnd(int wndType)
    {
        BaseWnd wnd = null;
        // Both names start empty and are read only after a case has assigned them, so the empty
        // strings never reach Initialize.
        string atlasName = string.Empty;
        string pfbName = string.Empty;

        // Case labels must be distinct compile-time constants, so giving a new WndID constant the
        // same value as an existing one stops this switch from compiling.
        switch (wndType)
        {
            // In most cases the atlas and prefab names are the same string, equal to the class
            // name without its Wnd suffix; the cases below that break this pattern are noted where
            // they occur.
            case WndID.WND_ID_ANNOUNCEMENT:
                {
                    atlasName = "Announcement";
                    pfbName = "Announcement";
                    wnd = new AnnouncementWnd();
                    break;
                }
            case WndID.WND_ID_CHANGEPASSWORD:
                {
                    atlasName = "ChangePassword";
                    pfbName = "ChangePassword";
                    wnd = new ChangePasswordWnd();
                    break;
                }
            // The strings use the spelling Server, and the window is built fresh on each call like
            // every other case, so a second request yields a second object.
            case WndID.WND_ID_CHOOSESERVER:
                {
                    atlasName = "ChooseServer";
                    pfbName = "ChooseServer";
                    wnd = new ChooseServerWnd();
                    break;
                }
            case WndID.WND_ID_FIRSTLOGIN:
                {
                    atlasName = "FirstLogin";
                    pfbName = "FirstLogin";
                    wnd = new FirstLoginWnd();
                    break;
                }
            case WndID.WND_ID_DOWNLOAD:
                {
                    atlasName = "DownLoad";
                    pfbName = "DownLoad";
                    wnd = new DownLoadWnd();
                    break;
                }
            // The id reads LOAD_DOWNLOAD, but the strings and the class read LoadDown; the id's
            // spelling has no effect on which names Initialize receives.
            case WndID.WND_ID_LOAD_DOWNLOAD:
                {
                    atlasName = "LoadDown";
                    pfbName = "LoadDown";
                    wnd = new LoadDownWnd();
                    break;
                }
            // Auction here and AuctionInfoBrief further down are separate windows, each with its
            // own id, class and pair of names.
            case WndID.WND_ID_AUCTION:
                {
                    atlasName = "Auction";
                    pfbName = "Auction";
                    wnd = new AuctionWnd();
                    break;
                }
            case WndID.WND_ID_CHATTING:
                {
                    atlasName = "Chatting";
                    pfbName = "Chatting";
                    wnd = new ChattingWnd();
                    break;
                }
            // Dialog and DialogInput below are separate windows with their own ids, classes and
            // names, so changing one leaves the other untouched.
            case WndID.WND_ID_DIALOG:
                {
                    atlasName = "Dialog";
                    pfbName = "Dialog";
                    wnd = new DialogWnd();
                    break;
                }
            case WndID.WND_ID_DIALOG_INPUT:
                {
                    atlasName = "DialogInput";
                    pfbName = "DialogInput";
                    wnd = new DialogInputWnd();
                    break;
                }
           
            // The atlas and prefab names differ here: "EquipInfo" for the atlas and
            // "EquipmentInfo" for the prefab; the class follows the atlas spelling.
            case WndID.WND_ID_EQUIPMENTINFO:
                {
                    atlasName = "EquipInfo";
                    pfbName = "EquipmentInfo";
                    wnd = new EquipInfoWnd();
                    break;
                }
            case WndID.WND_ID_FILTER:
                {
                    atlasName = "Filter";
                    pfbName = "Filter";
                    wnd = new FilterWnd();
                    break;
                }
            // The id says FOLLOWINFO, while the strings and the class say FollowerInfo; only the
            // strings reach Initialize.
            case WndID.WND_ID_FOLLOWINFO:
                {
                    atlasName = "FollowerInfo";
                    pfbName = "FollowerInfo";
                    wnd = new FollowerInfoWnd();
                    break;
                }
            // HomeCommon and the later HomePage case are distinct ids that build distinct classes
            // with distinct names.
            case WndID.WND_ID_HOMECOMMON:
                {
                    atlasName = "HomeCommon";
                    pfbName = "HomeCommon";
                    wnd = new HomeCommonWnd();
                    break;
                }
            
            // PlayerInfo and PlayerInfoBrief are two windows; each has its own id, class and pair
            // of names.
            case WndID.WND_ID_PLAYERINFO:
                {
                    atlasName = "PlayerInfo";
                    pfbName = "PlayerInfo";
                    wnd = new PlayerInfoWnd();
                    break;
                }
            case WndID.WND_ID_PLAYERINFO_BRIEF:
                {
                    atlasName = "PlayerInfoBrief";
                    pfbName = "PlayerInfoBrief";
                    wnd = new PlayerInfoBriefWnd();
                    break;
                }
            case WndID.WND_ID_LEADERINFO:
                {
                    atlasName = "LeaderInfo";
                    pfbName = "LeaderInfo";
                    wnd = new LeaderInfoWnd();
                    break;
                }
            case WndID.WND_ID_SKILLINFO:
                {
                    atlasName = "SkillInfo";
                    pfbName = "SkillInfo";
                    wnd = new SkillInfoWnd();
                    break;
                }
            case WndID.WND_ID_BREAKOUT:
                {
                    atlasName = "BreakOut";
                    pfbName = "BreakOut";
                    wnd = new BreakOutWnd();
                    break;
                }
            // The id is spelled WND_ID_DISCILE, while both strings read "Disciple"; the names come
            // only from the strings.
            case WndID.WND_ID_DISCILE:
                {
                    atlasName = "Disciple";
                    pfbName = "Disciple";
                    wnd = new DiscipleWnd();
                    break;
                }
            // The spelling Groop appears in the id, both strings and the class alike; only the two
            // strings are passed on to Initialize.
            case WndID.WND_ID_GROOP:
                {
                    atlasName = "Groop";
                    pfbName = "Groop";
                    wnd = new GroopWnd();
                    break;
                }
            case WndID.WND_ID_RECRUIT:
                {
                    atlasName = "Recruit";
                    pfbName = "Recruit";
                    wnd = new RecruitWnd();
                    break;
                }
            case WndID.WND_ID_TRANSFER:
                {
                    atlasName = "Transfer";
                    pfbName = "Transfer";
                    wnd = new TransferWnd();
                    break;
                }
            case WndID.WND_ID_CATCH_SLAVE:
                {
                    atlasName = "CatchSlave";
                    pfbName = "CatchSlave";
                    wnd = new CatchSlaveWnd();
                    break;
                }
            // EncouterReward is spelled the same way in the id, both names and the class, and the
            // strings are passed exactly as written.
            case WndID.WND_ID_ENCOUTER_REWARD:
                {
                    atlasName = "EncouterReward";
                    pfbName = "EncouterReward";
                    wnd = new EncouterRewardWnd();
                    break;
                }
            case WndID.WND_ID_HUNT:
                {
                    atlasName = "Hunt";
                    pfbName = "Hunt";
                    wnd = new HuntWnd();
                    break;
                }
            // As in the equipment info case, the atlas is "Equip" while the prefab is "Equipment",
            // so the two strings Initialize receives differ.
            case WndID.WND_ID_EQUIP:
                {
                    atlasName = "Equip";
                    pfbName = "Equipment";
                    wnd = new EquipWnd();
                    break;
                }
            case WndID.WND_ID_FORGE:
                {
                    atlasName = "Forge";
                    pfbName = "Forge";
                    wnd = new ForgeWnd();
                    break;
                }
            case WndID.WND_ID_INLAY:
                {
                    atlasName = "Inlay";
                    pfbName = "Inlay";
                    wnd = new InlayWnd();
                    break;
                }
            // Upgrade here and MFUpgrade further down are separate windows, each built from its
            // own class and names.
            case WndID.WND_ID_UPGRADE:
                {
                    atlasName = "Upgrade";
                    pfbName = "Upgrade";
                    wnd = new UpgradeWnd();
                    break;
                }
            case WndID.WND_ID_GRUDGE:
                {
                    atlasName = "Grudge";
                    pfbName = "Grudge";
                    wnd = new GrudgeWnd();
                    break;
                }
            case WndID.WND_ID_HOMEPAGE:
                {
                    atlasName = "HomePage";
                    pfbName = "HomePage";
                    wnd = new HomePageWnd();
                    break;
                }
            case WndID.WND_ID_LINEUP:
                {
                    atlasName = "LineUp";
                    pfbName = "LineUp";
                    wnd = new LineUpWnd();
                    break;
                }
            case WndID.WND_ID_MAP:
                {
                    atlasName = "Map";
                    pfbName = "Map";
                    wnd = new MapWnd();
                    break;
                }
            case WndID.WND_ID_MARKET:
                {
                    atlasName = "Market";
                    pfbName = "Market";
                    wnd = new MarketWnd();
                    break;
                }
            case WndID.WND_ID_PACKAGE:
                {
                    atlasName = "Package";
                    pfbName = "Package";
                    wnd = new PackageWnd();
                    break;
                }
            case WndID.WND_ID_SETTING:
                {
                    atlasName = "Setting";
                    pfbName = "Setting";
                    wnd = new SettingWnd();
                    break;
                }
            
            case WndID.WND_ID_FORMULAS:
                {
                    atlasName = "Formulas";
                    pfbName = "Formulas";
                    wnd = new FormulasWnd();
                    break;
                }
            case WndID.WND_ID_SKILLS:
                {
                    atlasName = "Skills";
                    pfbName = "Skills";
                    wnd = new SkillsWnd();
                    break;
                }
            case WndID.WND_ID_UNDERSTAND:
                {
                    atlasName = "Understand";
                    pfbName = "Understand";
                    wnd = new UnderstandWnd();
                    break;
                }
           
            case WndID.WND_ID_SOCIETY:
                {
                    atlasName = "Society";
                    pfbName = "Society";
                    wnd = new SocietyWnd();
                    break;
                }
            case WndID.WND_ID_TRAINING:
                {
                    atlasName = "Training";
                    pfbName = "Training";
                    wnd = new TrainingWnd();
                    break;
                }
            
            // BossFighting, LastBossFighting and the reward windows after them each have their own
            // id, class and names.
            case WndID.WND_ID_BOSS_FIGHTING:
                {
                    atlasName = "BossFighting";
                    pfbName = "BossFighting";
                    wnd = new BossFightingWnd();
                    break;
                }
			case WndID.WND_ID_LastBOSS_FIGHTING:
                {
                    atlasName = "LastBossFighting";
                    pfbName = "LastBossFighting";
                    wnd = new LastBossFightingWnd();
                    break;
                }

                // BossFightReward and BossFightRewardTen are two distinct windows with distinct
                // names, not one window in two modes.
                case WndID.WND_ID_BossFightReward:
                {
                    atlasName = "BossFightReward";
                    pfbName = "BossFightReward";
                    wnd = new BossFightRewardWnd();
                    break;
                }
                case WndID.WND_ID_BossFightRewardTen:
                {
                    atlasName = "BossFightRewardTen";
                    pfbName = "BossFightRewardTen";
                    wnd = new BossFightRewardTenWnd();
                    break;
                }
                // The id ends in Wnd but the strings do not: both are "LunJiangLookDialog", the
                // class name minus its suffix.
                case WndID.WND_ID_LunJiangLookDialogWnd:
                {
                    atlasName = "LunJiangLookDialog";
                    pfbName = "LunJiangLookDialog";
                    wnd = new LunJiangLookDialogWnd();
                    break;
                }

            case WndID.WND_ID_SIGNIN:
                {
                    atlasName = "SignIn";
                    pfbName = "SignIn";
                    wnd = new SignInWnd();
                    break;
                }
            case WndID.WND_ID_INFOR:
                {
                    atlasName = "Infor";
                    pfbName = "Infor";
                    wnd = new InforWnd();
                    break;
                }
            // Win and Lose are two separate windows, each with its own id, class and names.
            case WndID.WND_ID_WIN:
                {
                    atlasName = "Win";
                    pfbName = "Win";
                    wnd = new WinWnd();
                    break;
                }
            case WndID.WND_ID_Lose:
                {
                    atlasName = "Lose";
                    pfbName = "Lose";
                    wnd = new LoseWnd();
                    break;
                }
            // Drop2 and Drop6 are distinct windows; the digits are part of the names passed to
            // Initialize.
            case WndID.WND_ID_Drop2:
                {
                    atlasName = "Drop2";
                    pfbName = "Drop2";
                    wnd = new Drop2Wnd();
                    break;
                }
            case WndID.WND_ID_Drop6:
                {
                    atlasName = "Drop6";
                    pfbName = "Drop6";
                    wnd = new Drop6Wnd();
                    break;
                }
            // The atlas and prefab names differ here: the atlas is "LeaveMsg" and the prefab is
            // "LeaveMsgDialog"; the class follows the atlas name.
            case WndID.WND_ID_LEAVEMSG:
                {
                    atlasName = "LeaveMsg";
                    pfbName = "LeaveMsgDialog";
                    wnd = new LeaveMsgWnd();
                    break;
                }
            case WndID.WND_ID_ENEMYDIALOG:
                {
					atlasName = "EnemyDialog";
                    pfbName = "EnemyDialog";
                    wnd = new EnemyDialogWnd();
					break;
				}

            case WndID.WND_ID_ATTENTIONDIALOG:
                {
                    atlasName = "AttentionDialog";
                    pfbName = "AttentionDialog";
                    wnd = new AttentionDialogWnd();
                    break;
                }
            // The id WND_ID_ChiefOfficerDiaLog shares no word with what it builds: the class is
            // AssociationWnd and both strings are "Association".
            case WndID.WND_ID_ChiefOfficerDiaLog:
                {
                    atlasName = "Association";
                    pfbName = "Association";
                    wnd = new AssociationWnd();
                    break;
                }
            // FeedbackDialog here and Feedback further down are two windows with separate ids and
            // classes, so a change to one does not reach the other.
            case WndID.WND_ID_FeedbackDialogWnd:
                {
                    atlasName = "FeedbackDialog";
                    pfbName = "FeedbackDialog";
                    wnd = new FeedbackDialogWnd();
                    break;
                }
            case WndID.WND_ID_CDKeyDialogWnd:
                {
                    atlasName = "CDKeyDialog";
                    pfbName = "CDKeyDialog";
                    wnd = new CDKeyDialogWnd();
                    break;
                }
            case WndID.WND_ID_CustomServiceDialogWnd:
                {
                    atlasName = "CustomServiceDialog";
                    pfbName = "CustomServiceDialog";
                    wnd = new CustomServiceDialogWnd();
                    break;
                }
			case WndID.WND_ID_PROPINFO:
				{
					atlasName = "PropInfo";
					pfbName = "PropInfo";
					wnd = new PropInfoWnd();
					break;
				}

                // RechargeDialog and the later Recharge case are separate windows, each with its
                // own names.
                case WndID.WND_ID_RECHARGEDIALOG:
                {
                    atlasName = "RechargeDialog";
                    pfbName = "RechargeDialog";
                    wnd = new RechargeDialogWnd();
                    break;
                }
			case WndID.WND_ID_TIPS:
				{
					atlasName = "Tips";
					pfbName = "Tips";
					wnd = new TipsWnd();
					break;
				}
            case WndID.WND_ID_CreateUserName:
				{                   
					atlasName = "CreateUserName";
					pfbName = "CreateUserName";
					wnd = new CreateUserNameWnd();
					break;
				}
            // ChooseFollwer is spelled the same way in the id, the class and both strings, and the
            // strings keep that spelling when passed on.
            case WndID.WND_ID_ChooseFollwer:
				{                   
					atlasName = "ChooseFollwer";
					pfbName = "ChooseFollwer";
					wnd = new ChooseFollwerWnd();
					break;
				}
			case WndID.WND_ID_BATTLE_LOAD:
				{
					atlasName = "BattleLoad";
					pfbName = "BattleLoad";
					wnd = new BattleLoadWnd();
					break;
				}
			// The lower-case first letter of equipDrop is used for the id suffix, the class and
			// both strings alike.
			case WndID.WND_ID_equipDrop:
                {
                    atlasName = "equipDrop";
                    pfbName = "equipDrop";
                    wnd = new equipDropWnd();
                    break;
                }
			// The id says PropInfoDrop, but the strings and the class use a lower-case d,
			// "PropInfodrop"; only the strings reach Initialize.
			case WndID.WND_ID_PropInfoDrop:
                {
                    atlasName = "PropInfodrop";
                    pfbName = "PropInfodrop";
                    wnd = new PropInfodropWnd();
                    break;
                }
			case WndID.WND_ID_FightingInformation:
				{
                    atlasName = "FightingInformation";
					pfbName = "FightingInformation";
					wnd = new FightingInformationWnd();
					break;
				}

			case WndID.WND_ID_ToggleStory:
				{
					atlasName = "ToggleStory";
					pfbName = "ToggleStory";
					wnd = new ToggleStoryWnd();
					break;
				}

                // AuctionInfoBrief is separate from the Auction window above, with its own id,
                // class and names.
                case WndID.WND_ID_AuctionInfoBrief:
                    {
                        atlasName = "AuctionInfoBrief";
                        pfbName = "AuctionInfoBrief";
                        wnd = new AuctionInfoBriefWnd();
                        break;
                    }
			case WndID.WND_ID_FollowerAchieve:
				{
					atlasName = "FollowerAchieve";
					pfbName = "FollowerAchieve";
					wnd = new FollowerAchieveWnd();
					break;
				}
			case WndID.WND_ID_FollowerValue:
				{
					atlasName = "FollowerValue";
					pfbName = "FollowerValue";
					wnd = new FollowerValueWnd();
					break;
				}


			case WndID.WND_ID_LoginReward:
				{
					atlasName = "LoginReward";
					pfbName = "LoginReward";
					wnd = new LoginRewardWnd();
					break;
				}

            // The id ends in Wnd while the strings are "PackageDropR", again the class name minus
            // its suffix.
            case WndID.WND_ID_PackageDropRWnd:
                {
                    atlasName = "PackageDropR";
                    pfbName = "PackageDropR";
                    wnd = new PackageDropRWnd();
                    break;
                }

			case WndID.WND_ID_OtherSideLineUp:
				{
					atlasName = "OtherSideLineUp";
					pfbName = "OtherSideLineUp";
					wnd = new OtherSideLineUpWnd();
					break;
				}

			
			// LastBossFightReward is distinct from BossFightReward above; both sets of names exist
			// side by side.
			case WndID.WND_ID_LastBossFightReward:
				{
					atlasName = "LastBossFightReward";
					pfbName = "LastBossFightReward";
					wnd = new LastBossFightRewardWnd();
					break;
				}


			case WndID.WND_ID_ResidueFight:
				{
					atlasName = "ResidueFight";
					pfbName = "ResidueFight";
					wnd = new ResidueFightWnd();
					break;
				}
        case WndID.WND_ID_FEEDBACK:
            {
                atlasName = "Feedback";
                pfbName = "Feedback";
                wnd = new FeedbackWnd();
                break;
            }
        // GameHelp is separate from the HelpDialog case further down, with its own id and names.
        case WndID.WND_ID_GameHelp:
            {
                atlasName = "GameHelp";
                pfbName = "GameHelp";
                wnd = new GameHelpWnd();
                break;
            }
        case WndID.WND_ID_RecentlyActivity:
            {
                atlasName = "RecentlyActivity";
                pfbName = "RecentlyActivity";
                wnd = new RecentlyActivityWnd();
                break;
            }
        case WndID.WND_ID_BossHuntRanking:
            {
                atlasName = "BossHuntRanking";
                pfbName = "BossHuntRanking";
                wnd = new BossHuntRankingWnd();
                break;
            }
        case WndID.WND_ID_Adventure:
            {
                atlasName = "Adventure";
                pfbName = "Adventure";
                wnd = new AdventureWnd();
                break;
            }
        // ChattingDialog is its own window, separate from Chatting above, with a distinct id and
        // names.
        case WndID.WND_ID_ChattingDialogWnd:
            {
                atlasName = "ChattingDialog";
                pfbName = "ChattingDialog";
                wnd = new ChattingDialogWnd();
                break;
            }
        // MFUpgrade is a different window from Upgrade above, with its own names and class.
        case WndID.WND_ID_MFUpgradeWnd:
            {
                atlasName = "MFUpgrade";
                pfbName = "MFUpgrade";
                wnd = new MFUpgradeWnd();
                break;
            }
        // BeginnerGuide and the later GuideMovie case are separate windows with separate names.
        case WndID.WND_ID_BeginnerGuide:
            {
                atlasName = "BeginnerGuide";
                pfbName = "BeginnerGuide";
                wnd = new BeginnerGuideWnd();
                break;
            }
        // UserLogin and UserRegistration are separate cases; each call returns a new window, so
        // requesting both builds two objects.
        case WndID.WND_ID_UserLoginWnd:
            {
                atlasName = "UserLogin";
                pfbName = "UserLogin";
                wnd = new UserLoginWnd();
                break;
            }
        case WndID.WND_ID_UserRegistrationWnd:
            {
                atlasName = "UserRegistration";
                pfbName = "UserRegistration";
                wnd = new UserRegistrationWnd();
                break;
            }
        case WndID.WND_ID_OpenNewFunction:
            {
                atlasName = "OpenNewFunction";
                pfbName = "OpenNewFunction";
                wnd = new OpenNewFunctionWnd();
                break;
            }
        case WndID.WND_ID_BreakArrayReward:
            {
                atlasName = "BreakArrayReward";
                pfbName = "BreakArrayReward";
                wnd = new BreakArrayRewardWnd();
                break;
            }
        case WndID.WND_ID_RECHARGE:
            {
                atlasName = "Recharge";
                pfbName = "Recharge";
                wnd = new RechargeWnd();
                break;
            }
        case WndID.WND_ID_VIP_PRIVILEGE: //VIP特惠
            {
                atlasName = "VipPrivilege";
                pfbName = "VipPrivilege";
                wnd = new VipPrivilegeWnd();
                break;
            }
        // PrefabMgr.GetPrefab treats the name "Reconnection" specially, loading it with
        // Resources.Load instead of from a bundle, whether or not config data exists.
        case WndID.WND_ID_Reconnection: //断线重连Wnd
            {
                atlasName = "Reconnection";
                pfbName = "Reconnection";
                wnd = new ReconnectionWnd();
                break;
            }
        case WndID.WND_ID_UpdateInfoWnd: 
            {
                atlasName = "UpdateInfo";
                pfbName = "UpdateInfo";
                wnd = new UpdateInfoWnd();
                break;
            }  
        case WndID.WND_ID_SlaveInfoDialog:
            {
                atlasName = "SlaveInfoDialog";
                pfbName = "SlaveInfoDialog";
                wnd = new SlaveInfoDialogWnd();
                break;
            }  
        case WndID.WND_ID_SeriesRecruit:
            {
                atlasName = "SeriesRecruit";
                pfbName = "SeriesRecruit";
                wnd = new SeriesRecruitWnd();
                break;
            }  
        case WndID.WND_ID_ForceOffLineDialog:
            {
                atlasName = "ForceOffLineDialog";
                pfbName = "ForceOffLineDialog";
                wnd = new ForceOffLineDialogWnd();
                break;
            }
        case WndID.WND_ID_DragonNestInfo:
            {
                atlasName = "DragonNestInfo";
                pfbName = "DragonNestInfo";
                wnd = new DragonNestInfoWnd();
                break;
            }
        case WndID.WND_ID_DragVeinDialog:
            {
                atlasName = "DragVeinDialog";
                pfbName = "DragVeinDialog";
                wnd = new DragVeinDialogWnd();
                break;
            }
        case WndID.WND_ID_PublicDialogWnd:
            {
                atlasName = "PublicDialog";
                pfbName = "PublicDialog";
                wnd = new PublicDialogWnd();
                break;
            }
            case WndID.WND_ID_JackPotTopThree:
            {
                atlasName = "JackPotTopThree";
                pfbName = "JackPotTopThree";
                wnd = new JackPotTopThreeWnd();

                break;
            }
			case WndID.WND_ID_SuppressBattleResult:
			{
				atlasName = "SuppressBattleResult";
				pfbName = "SuppressBattleResult";
				wnd = new SuppressBattleResultWnd();
				
				break;
			}
            // SocietyChild is separate from the Society case above, with its own id, class and
            // names.
            case WndID.WND_ID_SocietyChild:
            {
                atlasName = "SocietyChild";
                pfbName = "SocietyChild";
                wnd = new SocietyChildWnd();

                break;
            }
        case WndID.WND_ID_RewardsShow:
            {
                atlasName = "RewardsShow";
                pfbName = "RewardsShow";
                wnd = new RewardsShowWnd();
                break;
            }
        case WndID.WND_ID_ReNameDialog:
            {
                atlasName = "ReNameDialog";
                pfbName = "ReNameDialog";
                wnd = new ReNameDialogWnd();
                break;
            }  
        case WndID.WND_ID_ReceiveAward:
            {
                atlasName = "ReceiveAward";
                pfbName = "ReceiveAward";
                wnd = new ReceiveAwardWnd();
                break;
            }
        case WndID.WND_ID_SystemInfo:
            {
                atlasName = "SystemInfo";
                pfbName = "SystemInfo";
                wnd = new SystemInfoWnd();
                break;
            }

        case WndID.WND_ID_LineFollDetailsDialogWnd:
            {
                atlasName = "LineFollDetailsDialog";
                pfbName = "LineFollDetailsDialog";
                wnd = new LineFollDetailsDialogWnd();
                break;
            }
        case WndID.WND_ID_ChoosePackPotDialogWnd:
            {
                atlasName = "ChoosePackPotDialog";
                pfbName = "ChoosePackPotDialog";
                wnd = new ChoosePackPotDialogWnd();
                break;
            }
        // HelpDialog is distinct from the earlier GameHelp window, with its own class and names.
        case WndID.WND_ID_HelpDialogWnd:
            {
                atlasName = "HelpDialog";
                pfbName = "HelpDialog";
                wnd = new HelpDialogWnd();
                break;
            }
        case WndID.WND_ID_FontDialog:
            {
                atlasName = "FontDialog";
                pfbName = "FontDialog";
                wnd = new FontDialogWnd();
                break;
            }
         case WndID.WND_ID_GuideMovie:
			{
				atlasName = "GuideMovie";
				pfbName = "GuideMovie";
				wnd = new GuideMovieWnd();
				break;
			}
        case WndID.WND_ID_LandingAward:
            {
                atlasName = "LandingAward";
                pfbName = "LandingAward";
                wnd = new LandingAwardWnd();
                break;
            }
		case WndID.WND_ID_GetUpShow:
			{
				atlasName = "GetUpShow";
				pfbName = "GetUpShow";
				wnd = new GetUpShowWnd();
				break;
			}
            // An unknown id ends up here with wnd still null, so the setup below is skipped and
            // null is returned; nothing is logged.
            default:
                break;
        }

        // Only the default path leaves wnd null, since every case assigns a newly constructed
        // window.
        if (wnd != null)
        {
            // SetWndType runs before Initialize, so the window's type is already set while
            // Initialize handles the two names.
            wnd.SetWndType(wndType);
            wnd.Initialize(atlasName, pfbName);
        }

        // The caller receives the window already initialized; this factory keeps no reference to
        // it.
        return wnd;
    }
}
