/*
 * Fills the Session's fnMap with HandleData delegates, keyed by uint message ID, so each ID listed
 * here is paired with the handler method named beside it. MapFunction is one straight run of Add
 * calls with no branching, lookups or return value, so its only effect is on fnMap, and fnMap must
 * already exist when it is called. Keys come from GameServerProto.ProtoID, CommandID and an
 * unqualified ProtoID, plus six bare uint literals. Once cast to uint, all of them share one key
 * space in the same table.
 */
using System.Net.Sockets;
using UnityEngine;
using GameServerProto;
using LoginServerProto;

public partial class Session : MonoBehaviour
{
	/// <summary>
	/// Every handler is passed as a method group to new HandleData(...), so the compiler checks
	/// that each one has exactly HandleData's parameter list and return type. A new handler must
	/// match that signature before it can be registered here. The handlers are named without a
	/// qualifier, so each must be a member reachable from Session.
	/// </summary>
	void MapFunction()
	{
		// Each enum key is cast to uint because the table is keyed by uint, the same type as the
		// literal keys further down. After the cast, an enum member and a literal with the same
		// number name the same entry.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_RENAME, new HandleData(HandleReNameEvent));
		// This key is a C2S_-named member, registered for handling just like the S2C_ entries
		// around it. The table keys on the number alone, so the direction prefix in an enum name
		// does not decide which entry an ID reaches.
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_EXCHANGE_MYSTERIOUS_ITEMS, new HandleData(HandleMysteriousShopExchangeEvent));
		// The four mysterious-item IDs, from here through S2C_MYSTERIOUS_ITEM_INFO, go to four
		// separate handlers, so changing one handler leaves the other three IDs untouched.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_EXCHANGE_ID, new HandleData(HandleMysteriousShopExchange));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_REFRESH_CURRENT_MYSTERIOUS_ITEMS, new HandleData(HandleRefreshMysteriousShopInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_MYSTERIOUS_ITEM_INFO, new HandleData(HandleMysteriousShopInfo));
		// S2C_POOL_INFO and S2C_UPDATA_JACKPOT_INFO below are separate keys with separate
		// handlers, as are the top-3 and single-pool IDs, so each pool message keeps its own
		// method.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_POOL_TOP3_INFO, new HandleData(HandleGetPoolTop3Info));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_POOL_ID, new HandleData(HandlePoolSingInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATA_JACKPOT_INFO, new HandleData(HandleUpdateJackPotInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_POOL_INFO, new HandleData(HandleGetJackPotInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_MYSTICAL_SYSTEM_INFO, new HandleData(HandHuntSlaveJudge));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_LUCKDROW_INFO, new HandleData(HandGetLuckDrowInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_LUCKDROW, new HandleData(HandGetLuckDrow));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ADVENTURE_TYPE, new HandleData(HanddventureType));
		// This key is a bare literal rather than an enum member, so it will not follow any
		// renumbering of the enums, and it must be kept apart by hand from every enum value cast
		// in this method. HandLogin is a different method from HandleLogin, which is registered
		// later under the literal 10027u.
		fnMap.Add(10021u, new HandleData(HandLogin));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_MODIFY_PW, new HandleData(HandModifyPW));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_CHAPTER_ROBOT_INFO, new HandleData(HandGetForceInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_HORN_CROP, new HandleData(EventEventLevelUp));
		// S2C_IP is bound to HandConnectChatServer. The P2C_ keys that follow are members of the
		// same GameServerProto.ProtoID enum and go into the same fnMap, so they share one key
		// space with the S2C_ and C2S_ IDs.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_IP, new HandleData(HandConnectChatServer));
		fnMap.Add((uint)GameServerProto.ProtoID.P2C_LOGIN, new HandleData(HandEnterChatService));
		fnMap.Add((uint)GameServerProto.ProtoID.P2C_CROP, new HandleData(HandREquestHorn));
		fnMap.Add((uint)GameServerProto.ProtoID.P2C_CHARAT, new HandleData(HandMessageBroadcast));
		fnMap.Add((uint)GameServerProto.ProtoID.P2C_REST, new HandleData(HandRcheckHorn));
		fnMap.Add((uint)GameServerProto.ProtoID.P2C_QUIT, new HandleData(HandExitChat));
		fnMap.Add((uint)GameServerProto.ProtoID.P2C_ANCHAT, new HandleData(HandChatContent));
		// S2C_SWORD_FIN goes to HandSelfSkillAwaken, while C2S_SWORD_FIN is registered further
		// down to HandleSkillAwaken. They are distinct members and therefore distinct keys, each
		// with its own handler.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SWORD_FIN, new HandleData(HandSelfSkillAwaken));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_CAREER_LEVELUP, new HandleData(HandGetLevelAward));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_LEVELUP_REWARD_INFO, new HandleData(HandGetLrvelAwareInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_AUCTION_TIME, new HandleData(EventAuctionFinishTime));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ANOTHER_LOGIN, new HandleData(EventEnforceOffline));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_CHAPTER_INFO, new HandleData(EventGetChapterFightInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_REFRESH_CHAPTER, new HandleData(EventResidueChapterRefresh));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_SWORD_EVENT, new HandleData(EventEventUpdateSwordInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_BOSS_TIME_OVER_BROADCAST, new HandleData(EventBossTimeOver));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_BOSS_VIEW_INFO, new HandleData(HandBeatBossView));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_GLORY_EXCHANGE, new HandleData(HandGloryExchange));
		// This is another bare literal. HandSwordInfoView is a different method from
		// HandleSwordFightingView, which sits under the literal 10291u later on, so keep each
		// number paired with its own handler when editing either line.
		fnMap.Add(10292u, new HandleData(HandSwordInfoView));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_EXTRA_SWORD, new HandleData(HandGetExtraSwordTimes));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_BOSS_RAMK_BROADCAST, new HandleData(EventBeatBossTopBroadcast));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_BOSS_OVER, new HandleData(EventBossOver));
		// C2S_ENTER_BOSS and S2C_ENTER_BOSS two lines down are separate keys bound to
		// HandEnterBossgame and HandEnterBattleField. Swapping the two members would swap which
		// method each ID reaches.
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_ENTER_BOSS, new HandleData(HandEnterBossgame));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_BOSS_RANKING_BROADCAST, new HandleData(EventBeatBossBrodcast));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ENTER_BOSS, new HandleData(HandEnterBattleField));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_BOSS_NEW, new HandleData(HandBossCase));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_TIME, new HandleData(HandEventTimeRefresh));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_REGISTER_NICK_NAME, new HandleData(HandRegisterNickname));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_FOLLOWER, new HandleData(HandObtainFollower));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_FORTUNE_INFO, new HandleData(HandGetFoptuneInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_FORTUNE_ID, new HandleData(HandGetFortune));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_WIZARD_RESULT, new HandleData(HandGuideUpdate));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_FRIST_WIZARD, new HandleData(HandNewerGuide));
		// S2C_CHAPTER_ROBOT goes to HandGetChapterForce. S2C_CHAPTER_ROBOT_INFO, above, goes to
		// HandGetForceInfo, and C2S_CHAPTER_ROBOT_INFO, below, goes to HandleGetForce, so this
		// stem has three separate entries.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_CHAPTER_ROBOT, new HandleData(HandGetChapterForce));
		// S2C_BREAK_THROUGH maps to HandEventEquipFlyup, while C2S_BREAK_THROUGH maps to
		// HandleFollowerLeap further down. The shared stem does not make them one entry.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_BREAK_THROUGH, new HandleData(HandEventEquipFlyup));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SELL_PAPER, new HandleData(HandPaperSale));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_FOLLOWER_BUY, new HandleData(HandFollowerShopRecruit));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SERIES_BUY, new HandleData(HandFollowerSeriesRecruit));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SHOP_BUY, new HandleData(HandShopBuy));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_GOBEAT_SLAVE, new HandleData(HandResistSlaveRhsh));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_AUCTION, new HandleData(HandAuction));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_AUCTION_INFO, new HandleData(HandAuctionInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_AUTO_BATTLE, new HandleData(EventUpdateToggle));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_HURT, new HandleData(EventHuntSlaveUpdate));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_REPAIR_TIME, new HandleData(EventResidueChapterUptate));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SELL, new HandleData(EventSlaveInfoUpdate));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_QR_DELETE, new HandleData(HandDeleteSocials));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_QR_INI, new HandleData(HandSocietyView));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ACTIVENESS, new HandleData(EventUpdateUinqueSkill));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_PROPS, new HandleData(HandUseProp));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SERIES_GACHA, new HandleData(HandSeriesOpenBox));
		// C2S_C_FOLLOWER_EQUIP and C2S_C_FOLLOWER_SKILL are distinct members from
		// C2S_FOLLOWER_SKILL, which is registered below to HandleUniqueSkillUp.
		// FollowerChangeSkill and HandleUniqueSkillUp therefore sit under different keys.
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_C_FOLLOWER_EQUIP, new HandleData(FollowerChangeEquip));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_C_FOLLOWER_SKILL, new HandleData(FollowerChangeSkill));
		// CommandID is written without a namespace and resolves through the using directives at
		// the top. Its values are cast into the same uint key space as GameServerProto.ProtoID, so
		// a CommandID value equal to a ProtoID value would name the same key.
		fnMap.Add((uint)CommandID.LS_LIVE, new HandleData(HandleLive));
		fnMap.Add((uint)CommandID.C2S_GET_AREALIST, new HandleData(HandleGetAreaList));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_GET_GAMESERVER, new HandleData(HandleGetGameServer));
		// This is a bare literal key for HandleLogin, distinct from the literal 10021u used for
		// HandLogin above. The two handler names differ only by Hand and Handle, so check which
		// method a change belongs to.
		fnMap.Add(10027u, new HandleData(HandleLogin));
		// S2C_SIGN_IN goes to HandleSignIn. The S2C_TOTAL_SIGNE and S2C_SIGNE keys near the end
		// are separate entries with their own handlers.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SIGN_IN, new HandleData(HandleSignIn));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_PLAYER, new HandleData(HandleGetPlayerInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_FOLLOWER_HEROS, new HandleData(HandleGetFollowerInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_EQUIPMENT, new HandleData(HandleGetEquipInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SKILLS, new HandleData(HandleGetSkillInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_TOGGLE, new HandleData(HandleGetToggleInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_BAG, new HandleData(HandleGetBagInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_CHAPTER, new HandleData(HandleGetMapInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_RESIDUE_CHAPTER, new HandleData(HandleGetResidueChapterInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_WUCAI_ARRAY, new HandleData(HandleBrokenArrayInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_WUCAI_PRE_INFO, new HandleData(HandleBrokenArrayPrepareInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_WUCAI_REFRESH, new HandleData(HandleQuitBrokenArrayInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_WUCAI_REMOVE, new HandleData(HandleDestroyBrokenArrayBrickInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SWORD_FIGHTING, new HandleData(HandleGetSwordFightingInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SLAVE, new HandleData(HandleGetSlaveInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ADVENTURE, new HandleData(HandleGetTreasureHuntInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SHOP_INFO, new HandleData(HandleGetShopPropsInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_QR_INFO, new HandleData(HandleGetSocietyList));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_AREA_INFO, new HandleData(HandleGetPlayerList));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_LETTERS, new HandleData(HandleLettersInfo));
		// From here most keys are C2S_ members paired with Handle methods. The table stores them
		// exactly like S2C_ keys, so BREAK_THROUGH, AUTO_BATTLE, LETTERS, ADVENTURE and
		// GOBEAT_SLAVE each appear as both a C2S_ and an S2C_ entry, with a different handler on
		// each side.
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_BREAK_THROUGH, new HandleData(HandleFollowerLeap));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_BUY, new HandleData(HandleFollowerRecruit));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_GIVE, new HandleData(HandleFollowerInherit));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_CULTIVATE, new HandleData(HandleFollowerCultivate));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_CULTIVATE_INFO, new HandleData(HandleFollowerCultivateInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_CULTIVATE_ACC, new HandleData(HandleFollowerCultivateAccept));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_CHANGE_FOLLOER, new HandleData(HandleFollowerExchange));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_REPLACEMENT, new HandleData(HandleFollowerReplace));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_STRENGTHEN, new HandleData(HandleEquipEnhance));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_EMBED, new HandleData(HandleEquipInlay));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_REMOVE_GEM, new HandleData(HandleRemoveGem));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_CHANGE_EQUIPMENT, new HandleData(HandleEquipTransform));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_ADD_EQUIPMENT, new HandleData(HandleEquipMake));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_SELL_EQUIPMENTS, new HandleData(HandleEquipSale));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_SWORD_FIN, new HandleData(HandleSkillAwaken));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_FOLLOWER_SKILL, new HandleData(HandleUniqueSkillUp));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_AUTO_BATTLE, new HandleData(HandleToggleRush));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_WUCAI_REFRESH, new HandleData(HandleBrokenArrayRefresh));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_WUCAI_FIGHT, new HandleData(HandleBrokenArrayRush));
		// The four boss keys BOSS, BOSS_FIGHT, BOSS_SUPER_OUT and BOSS_OUT each get their own
		// handler. HandleBossStrongRebirth and HandleBossRebirth are separate methods for
		// SUPER_OUT and OUT.
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_BOSS, new HandleData(HandleBossBattle));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_BOSS_FIGHT, new HandleData(HandleBossRush));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_BOSS_SUPER_OUT, new HandleData(HandleBossStrongRebirth));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_BOSS_OUT, new HandleData(HandleBossRebirth));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_REPAIRE_FIGHT, new HandleData(HandleResidueChapterRush));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_REPAIR_EXCHANGE, new HandleData(HandleResidueChapterTransform));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_SWORD_FIGHTING_FIGHT, new HandleData(HandleSwordFightingRush));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_SWORD_FIGHTING_JIAN, new HandleData(HandleSwordFightingGet));
		// This is a bare literal key for HandleSwordFightingView, next in value to the 10292u key
		// used for HandSwordInfoView above. Neither is tied to an enum member, so both must be
		// kept by hand.
		fnMap.Add(10291u, new HandleData(HandleSwordFightingView));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_CHAPTER_ROBOT_INFO, new HandleData(HandleGetForce));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_GOBEAT_SLAVE, new HandleData(HandleHuntSlaveRefresh));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_GOBEAT_SLAVE_RUSH, new HandleData(HandleHuntSlaveRush));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_SELL_SLAVE, new HandleData(HandleHuntSlaveGet));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_ADVENTURE, new HandleData(HandleTreasureHuntRun));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_INVITE, new HandleData(HandleInvite));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_GET_GOLD, new HandleData(HandlePay));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_ENERGY_BUY, new HandleData(HandEnerygBuy));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_LETTERS, new HandleData(HandleLetterRush));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_LETTERS_GET, new HandleData(HandleLetterGet));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_REJECT_INVITE, new HandleData(HandleLetterRefuseInvite));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_AGREE_INVITE, new HandleData(HandleLetterAgreeInvite));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_QR_ADD, new HandleData(HandleSocietyAddFriend));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_QR_CHAT, new HandleData(HandleSocietyLeaveWord));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_QR_BREAK, new HandleData(HandleSocietyRush));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_QR_FOCUS, new HandleData(HandleSocietyFocus));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_TALK, new HandleData(HandleTalk));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_FEEDBACK, new HandleData(HandleBugSubmit));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_GET_INDIANA_CODE, new HandleData(HandleCDKeyExchange));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_GET_VIP_PRIVILEGE, new HandleData(HandleVIPGet));
		// S2C_UPDATE_PLAYER begins a run of HandleEvent handlers that mostly follow a fixed add,
		// delete and update pattern per kind.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_PLAYER, new HandleData(HandleEventUpdateUserInfo));
		// Swords, followers, equipment, materials, skills, props, residue chapters and areas each
		// have an ADD_, a DELETE_ and an UPDATE_ key, with three handlers per kind. A new kind
		// added in this style needs all three lines.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ADD_SWORDS, new HandleData(HandleEventAddSoul));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_DELETE_SWORDS, new HandleData(HandleEventDelSoul));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_SWORD, new HandleData(HandleEventUpdateSoul));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ADD_FOLLOWER, new HandleData(HandleEventAddFollower));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_DELETE_FOLLOWERS, new HandleData(HandleEventDelFollower));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_FOLLOWER, new HandleData(HandleEventUpdateFollower));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ADD_EQUIPMENTS, new HandleData(HandleEventAddEquip));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_DELETE_EQUIPMENTS, new HandleData(HandleEventDelEquip));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_EQUIPMENT, new HandleData(HandleEventUpdateEquip));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ADD_MATERIAL, new HandleData(HandleEventAddMaterial));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_DELETE_MATERIAL, new HandleData(HandleEventDelMaterial));
		// The update slot for materials uses the bare literal 10593u instead of an enum member,
		// unlike its add and delete neighbours.
		fnMap.Add(10593u, new HandleData(HandleEventUpdateMaterial));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ADD_SKILLS, new HandleData(HandleEventAddSkill));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_DELETE_SKILLS, new HandleData(HandleEventDelSkill));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_SKILL, new HandleData(HandleEventUpdateSkill));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ADD_PROPS, new HandleData(HandleEventAddProp));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_DELETE_PROPS, new HandleData(HandleEventDelProp));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_PROP, new HandleData(HandleEventUpdateProp));
		// Auction has only this update key in the run; its other auction IDs are registered
		// elsewhere in this method.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_AUCTION, new HandleData(HandleEventUpdateAuction));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ADD_RESIDUE_CHAPTERS, new HandleData(HandleEventAddResidue));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_DELETE_RESIDUE_CHAPTERS, new HandleData(HandleEventDelResidue));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_RESIDUE_CHAPTER, new HandleData(HandleEventUpdateResidue));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ADD_AREAS, new HandleData(HandleEventAddMan));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_DELETE_AREAS, new HandleData(HandleEventDelMan));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_AREA, new HandleData(HandleEventUpdateMan));
		// Letters have add and update keys only; this method registers no delete key for them.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ADD_LETTERS, new HandleData(HandleEventAddLetter));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_LETTERS, new HandleData(HandleEventUpdateLetter));
		// S2C_BATTLES and S2C_BATTLE_END go to two separate handlers, HandleEventBattles and
		// HandleEventEndBattle.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_BATTLES, new HandleData(HandleEventBattles));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_BATTLE_END, new HandleData(HandleEventEndBattle));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_RECRUIT, new HandleData(HandGetShopRecruitInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_GET_VIP_REWARD_BIT, new HandleData(HandIsGotVipPrivilegeAward));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_PLAYER_TODAY_DATA, new HandleData(HandDayUpdatePlayer));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_MESSAGE_BROAD, new HandleData(EventNoticeInfoBroadcast));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_RESOURCE_COUNTER, new HandleData(HandReSourceUpdate));
		// This recharge entry is keyed by a CommandID member, while C2S_PAY on the next line is a
		// GameServerProto.ProtoID member. HandleRechargeByOtherPlatform and HandleRecharge are
		// reached by different numbers from different enums.
		fnMap.Add((uint)CommandID.LS_PAY_ANDROID_BYANOTHER, new HandleData(HandleRechargeByOtherPlatform));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_PAY, new HandleData(HandleRecharge));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_CHUANGUAN_INFO, new HandleData(HandleAdvancedInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_ENERGY_INFO, new HandleData(HandleGetPowerInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SLAVE_REFRESH, new HandleData(HandleRefreshSlaveReward));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_BEGIN_WISH, new HandleData(HandleBeginWish));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SLAVE_REWARD, new HandleData(HandleGetSlaveReward));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SLAVE_RELEASE, new HandleData(HandleReleaseSlave));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_AUCTION_RECORD, new HandleData(HandleGetAuctionRecord));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_BATTLE_ANIMATION, new HandleData(HandleGetCartoonBattle));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_TEAM, new HandleData(HandleObtainFormationFollowerInfo));
		// This is a bare literal key for HandleGetMaterialInfo, a separate handler from the
		// material add, delete and update entries above.
		fnMap.Add(14027u, new HandleData(HandleGetMaterialInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_NUMBER_EQUIPMENTS, new HandleData(HandleGetEquipCount));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_EXPEDITION_TEAM, new HandleData(HandleExtraLineUpInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_EXPEDITION_TEAM, new HandleData(EventUpdateExtraLineUpInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_DISCARDED, new HandleData(HandleFollowerDrop));
		// The SUPPRESS and DRAGON keys from here to C2S_SUPPRESS_ESCAPE each have one handler;
		// capture and escape go to HandleOccupyDragonArea and HandleGiveUpDragonArea. Handler
		// names here are spelled Supress, while HandleSuppressCountDown further down uses
		// Suppress, so search for both spellings when tracing this group.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SUPPRESS_PRIZE, new HandleData(HandleGetSupressRewardInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SUPPRESS, new HandleData(HandleGetSupressInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SUPPRESS_CLASSIFICATION, new HandleData(HandleGetSupressRanklist));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SUPPRESS_OPPOSITE, new HandleData(HandleGetSupressViewFormationInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SUPPRESS_RESULT, new HandleData(HandleGetSupressBattleResult));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_DRAGON_AREA, new HandleData(HandleGetDragonAreaInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_DRAGON_INDIANA, new HandleData(HandleGetDragonAreaPlayerInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_SUPPRESS_BATTLE_INFO, new HandleData(HandleGetSupressBattleInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_SUPPRESS_CAPTURE, new HandleData(HandleOccupyDragonArea));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_SUPPRESS_ESCAPE, new HandleData(HandleGiveUpDragonArea));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_REPEAT_TOGGLE, new HandleData(HandleRepeatedToggleRush));
		// The three ATB keys, for get, clear and update, map to handlers whose names begin with
		// Handel, so a search for the Handle prefix will not find them.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_GET_ATB_TIME, new HandleData(HandelGetToggleColdDownTime));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_CLEAR_ATB, new HandleData(HandelClearToggleTime));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_UPDATE_ATB, new HandleData(HandelRefreshToggleTime));
		// This key is written as ProtoID without the GameServerProto prefix and resolves by
		// ordinary C# name lookup from inside Session. Confirm which enum that is before changing
		// numbers, since the cast value lands in the same uint key space as every other entry.
		fnMap.Add((uint)ProtoID.C2S_PAY_SUCCESS, new HandleData(HandleRecordPaySuccess));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SELL_ARMOR, new HandleData(HandleSaleSoul));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SUPPRESS_COUNTDOWN, new HandleData(HandleSuppressCountDown));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_OWN_PURCHASE, new HandleData(HandMyBuyInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_PAY_MONEY, new HandleData(HandleRechargeListinfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_CHANNEL_NAME, new HandleData(HandlePlatformName));
		// SERVER_GIFT and SERVER_GIFT_RECEIVE are separate keys bound to HandleGetOpenServerReward
		// and HandleOpenServerReward, whose names differ only by Get.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SERVER_GIFT, new HandleData(HandleGetOpenServerReward));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SERVER_GIFT_RECEIVE, new HandleData(HandleOpenServerReward));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_TOTAL_SIGNE, new HandleData(HandleGetDaySignInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_SIGNE, new HandleData(HandleGetDaySignReward));
		// The rebate keys are spelled FAN_LI_ON on this line and FANLI in the next two, so search
		// for both forms when looking up this group's enum members.
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_FAN_LI_ON, new HandleData(HandleRebateIsOpen));
		fnMap.Add((uint)GameServerProto.ProtoID.S2C_FANLI_INFO, new HandleData(HandleGetRebateInfo));
		fnMap.Add((uint)GameServerProto.ProtoID.C2S_FANLI_GET, new HandleData(HandleGetRebate));
		// Like the C2S_PAY_SUCCESS entry, this key and the next use the unqualified ProtoID rather
		// than GameServerProto.ProtoID.
		fnMap.Add((uint)ProtoID.S2C_RECONNECTION, new HandleData(HandleReconnect));
		fnMap.Add((uint)ProtoID.C2S_PASS_PIVOT, new HandleData(HandleGetTreasureBoxPreview));
	}
}
