/*
 * Loads Unity asset bundles through WWW and registers them with PrefabMgr: config tables, data
 * stores, atlases, textures, prefabs and a fixed set of packs. It also turns game events into UI
 * refreshes. Start subscribes handlers to Messenger events, and each handler usually runs a
 * coroutine that walks a manager's list, yields on one icon coroutine per id, then broadcasts a
 * follow-up event so the UI redraws only after those waits. The download paths share lstLoading,
 * keyed by bundle path without its suffix, so a second request for a bundle already downloading
 * waits on the same WWW instead of starting another. The loader field and count feed the progress
 * getters, and newdata carries the update table from LoadConfigUpdateData to LoadAllPack.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// 场景资源加载器
public class Loader : MonoBehaviour 
{
    // 进度指示器
    private WWW loader = null;
    // 已经载入的文件数，用于进度计算
    private int count = 0;
    // 正在加载的列表
    private Dictionary<string, WWW> lstLoading = new Dictionary<string, WWW>();
    /// <summary>
    /// Fixed packs for LoadAllPack: column 0 is the bundle name, and column 1 is "0" until the pack
    /// has been handled and "1" afterwards. Length counts all 20 cells, so Length / 2 gives the 10
    /// rows each loop over it uses. LoadAsset flips the flag for any name it is asked for, so a
    /// pack already requested elsewhere is skipped by LoadAllPack.
    /// </summary>
    protected string[,] packNames = new string[,] {{"Atlas_BXJG0","0"},{"GUI","0"},{"BXJG_UIEffect","0"},{"BattleAtlas","0"},
                                                   {"Unit","0"},{"Music1","0"},{"Music2","0"},{"Music3","0"},{"Music4","0"},
                                                   {"Sound1","0"}};
    /// <summary>
    /// While true, LoadConfigUpdateData merges every update entry whatever its type; when false,
    /// entries with type 2 or more stay out of the config table and only LoadAllPack consults them.
    /// </summary>
    bool isBeforeLoad = true;
    /// <summary>
    /// Update table parsed by LoadConfigUpdateData and kept for LoadAllPack, which treats its type
    /// 2 entries as packs to fetch from the update folder; it is null until an update file has been
    /// read.
    /// </summary>
    private IDictionary newdata;
	// Use this for initialization
	void Start () 
	{               
        // Each subscription pairs a data event with a handler. Most handlers start a coroutine and
        // end by broadcasting a UI event, so a view listening for that second event redraws only
        // after the waits have run; the shop and auction handlers broadcast synchronously.
        Messenger.AddListener(EventID.NetSkillChipData, GetChapterInfo_CallBack);
        Messenger.AddListener(EventID.ShopGetProps, GetShopPropsInfo_CallBack);
        Messenger.AddListener(EventID.DropRush, Toggle_Rush);
        Messenger.AddListener(EventID.GetProp, AddAuction_CallBack);
        Messenger.AddListener(EventID.ID_GETBATTLEVO, BattleEvent_CallBack);
        Messenger.AddListener(EventID.NetBrokenData, BrokenArray_CallBack);
        Messenger.AddListener(EventID.BrokenArrayPrepareRefresh, GetBrokenArrayPrepareInfo_CallBack);
        Messenger.AddListener(EventID.BrokenArrayQuit, GetQuitBrokenArray_CallBack);
        Messenger.AddListener(EventID.DestroysMaganagerRefresh, BrokenArrayRefresh_CallBack);
        Messenger.AddListener(EventID.ID_CHAPTERFIGHT, GetCHapterFightInfo_CallBack);
        Messenger.AddListener(EventID.ID_REFRESHCHAPTERLIST, GetChapterRefresh_CallBack);
        Messenger.AddListener(EventID.SESSION_SWORD_INFORMATION, GetLunJianLook_CallBack);
        Messenger.AddListener(EventID.SESSION_GET_SYS_GRADE, GetLevelAward);
        Messenger.AddListener(EventID.SESSION_GET_BOSS_RUSH, GetBossRush_CallBack);
        Messenger.AddListener(EventID.ID_BOSSBROADCAST, GetBossRewardTen_CallBack);
        Messenger.AddListener(EventID.SESSION_GET_BOSS_VIEW, GetBeatBossView_CallBack);
        Messenger.AddListener(EventID.SESSION_SWORD_VIEW, GetSwordFightingView_CallBack);
        Messenger.AddListener(EventID.SESSION_BOSSCASE, GetBossCase_CallBack);
        Messenger.AddListener(EventID.FollowerShopRecruit, GetFollowerShopRecruit_CallBack);
        Messenger.AddListener(EventID.SESSION_GET_GETLUCKDROW_INFO, GetLuckDrowInfo_CallBack);
    }
    #region 战斗卡牌
    private void BattleEvent_CallBack()
    {
        StartCoroutine(LoadBattleEventAtlas());
    }
    /// <summary>
    /// Rebuilds battleCardList from scratch: it clears the list, then waits for each unit's bust
    /// atlas and records that atlas's bundle name, first for the enemy lineup and then for the
    /// player's own. A null list is skipped and an empty one adds nothing. Main.isBattleGo is set
    /// only after both lists are done.
    /// </summary>
    IEnumerator LoadBattleEventAtlas()
    {
        BattleMgr.GetIns().battleCardList.Clear();
        List<FightingVo> selfList = Manager<FightingMgr>.GetIns().GetlistFighting();
        List<FightingVo> enemyList = Manager<FightingMgr>.GetIns().GetlistEnemy();
        // 加载图集 敌方阵型上英雄头像
        if (enemyList != null)
        {
            for (int i = 0; i < enemyList.Count; i++)
            {
                // The atlas is awaited before its name is recorded, and the enemy loop runs first,
                // so enemy entries come ahead of the player's in battleCardList, each in lineup
                // order.
                yield return StartCoroutine(LoadBattleIconAtlas(enemyList[i].resid));
                AddBattleCardAssetList(enemyList[i].resid);
            }
        }
        if (selfList != null)
        {
            for (int i = 0; i < selfList.Count; i++)
            {
                yield return StartCoroutine(LoadBattleIconAtlas(selfList[i].resid));
                AddBattleCardAssetList(selfList[i].resid);
            }
        }
        Main.isBattleGo = true;
        // A zero-second WaitForSeconds still suspends to a later frame, so ShowIconList listeners
        // run at least one frame after isBattleGo turns true.
        yield return new WaitForSeconds(0f);
        Messenger.Broadcast(EventID.ShowIconList);
    }
    private void AddBattleCardAssetList(int resid)
    {
        // Maps a resid to the bundle name of its bust atlas in three steps: mix data bustID, then
        // IconBaseData atlas name, then LoadConfigData asset name. The resid must have a mix-data
        // row with a bustID, because a null row fails at the indexer. Contains keeps duplicates
        // out, so two units sharing one atlas add a single entry.
        IDictionary mixdata = BaseData.GetInst().GetMixData(resid);
        string bustID = mixdata["bustID"].ToString();
        string iconAtlasName = IconBaseData.GetInst().GetAtlasName(bustID);
        string iconAssetName = LoadConfigData.GetInst().GetAssetName(iconAtlasName);
         if (!BattleMgr.GetIns().battleCardList.Contains(iconAssetName))
         {
             BattleMgr.GetIns().battleCardList.Add(iconAssetName);
         }
    }
    #endregion
    #region 粉碎乾坤
    private void BrokenArray_CallBack()
    {
        StartCoroutine(LoadBrokenArrayAtlas(false));
    }
    private void GetBrokenArrayPrepareInfo_CallBack()
    {
        StartCoroutine(LoadBrokenArrayPrepareAtlas());
    }
    private void GetQuitBrokenArray_CallBack()
    {
        StartCoroutine(LoadQuitBrokenArrayAtlas());
    }
    private void BrokenArrayRefresh_CallBack()
    {
        StartCoroutine(LoadBrokenArrayAtlas(true));
    }
    /// <summary>
    /// Neither branch loads anything. The single zero-second wait only moves the broadcast to a
    /// later frame, and isRefresh picks the refresh event over the open event, which lets both
    /// broken-array handlers share this coroutine.
    /// </summary>
    IEnumerator LoadBrokenArrayAtlas(bool isRefresh)
    {
        yield return new WaitForSeconds(0f);
        if (!isRefresh)
        {
            Messenger.Broadcast(EventID.TOWER_PACKAGE_PRE_OPEN);
        }
        else
        {
            Messenger.Broadcast(EventID.TOWER_PACKAGE_REFRESH);
        }
    }
    IEnumerator LoadBrokenArrayPrepareAtlas()
    {
        // rewardVOList is read without a null check, so DestroysMgr must hold a list when the
        // prepare event fires. With an empty list nothing yields, and the coroutine broadcasts
        // TOWER_PREVIEW_UPDATE during the StartCoroutine call itself, still inside the event
        // handler.
        List<RewardVO> rewardVOList = Manager<DestroysMgr>.GetIns().rewardVOList;
        // 加载图集 奖励名字后面的图标
        for (int i = 0; i < rewardVOList.Count; i++)
        {
            yield return StartCoroutine(LoadIconAtlas(rewardVOList[i].id));
        }
        Messenger.Broadcast(EventID.TOWER_PREVIEW_UPDATE);
    }
    IEnumerator LoadQuitBrokenArrayAtlas()
    {
        // Same walk over the same reward list as the prepare coroutine; only the closing event
        // differs.
        List<RewardVO> rewardVOList = Manager<DestroysMgr>.GetIns().rewardVOList;
        // 加载图集 奖励名字后面的图标
        for (int i = 0; i < rewardVOList.Count; i++)
        {
            yield return StartCoroutine(LoadIconAtlas(rewardVOList[i].id));
        }
        Messenger.Broadcast(EventID.TOWER_COMLETE_UPDATE);
    }
    #endregion
    #region 论剑
    private void GetLunJianLook_CallBack()
    {
        StartCoroutine(LoadLunJianLookAtlas());
    }
    IEnumerator LoadLunJianLookAtlas()
    {
        // Players with a null heads list are skipped, and a head id of 0 is not passed to
        // LoadIconAtlas. The trailing wait puts SWORD_LOOK_SIDE_UPDATE at least a frame later even
        // when there is nothing to wait on.
        List<PlayerInfo> lunJianLookInfo = Manager<SwordfightMgr>.GetIns().GetPlayersInformationList();
        // 加载图集 阵型上英雄头像
        if (lunJianLookInfo != null)
        {
            for (int i = 0; i < lunJianLookInfo.Count; i++)
            {
                if (lunJianLookInfo[i].heads != null)
                {
                    for (int j = 0; j < lunJianLookInfo[i].heads.Count; j++)
                    {
                        if (lunJianLookInfo[i].heads[j] != 0)
                        {
                            yield return StartCoroutine(LoadIconAtlas(lunJianLookInfo[i].heads[j]));
                        }
                    }
                }
            }
        }
        yield return new WaitForSeconds(0f);
        Messenger.Broadcast(EventID.SWORD_LOOK_SIDE_UPDATE);
    }
    #endregion
    #region 征讨BOSS
    private void GetBeatBossView_CallBack()
    {
        StartCoroutine(LoadBeatBossVIewAtlas());
    }
    IEnumerator LoadBeatBossVIewAtlas()
    {
        // For each other player, the follower's icon is awaited first and then one entry per
        // lineup member. Playerlist is indexed without a null check, so every player in a non-null
        // list must carry one.
        List<PlayerInfo> otherSideLineUpList = Manager<FriendsMgr>.GetIns().GetlistOtherPlayers();        // 加载图集 阵型上英雄头像
        // 加载图集 英灵头像
        if (otherSideLineUpList != null)
        {
            for (int i = 0; i < otherSideLineUpList.Count; i++)
            {
                yield return StartCoroutine(LoadIconAtlas(otherSideLineUpList[i].follower));
                for (int j = 0; j < otherSideLineUpList[i].Playerlist.Count; j++)
                {
                    yield return StartCoroutine(LoadIconAtlas(otherSideLineUpList[i].Playerlist[j].resid));
                }
            }
        }
        yield return new WaitForSeconds(0f);
        Messenger.Broadcast(EventID.COMBAT_VIEW_OTHER_INFO);
    }
    #endregion
    #region 斗剑临安
    private void GetSwordFightingView_CallBack()
    {
        StartCoroutine(LoadSwordFightingViewAtlas());
    }
    IEnumerator LoadSwordFightingViewAtlas()
    {
        // Same walk over FriendsMgr's other-player list as LoadBeatBossVIewAtlas; only the final
        // event differs.
        List<PlayerInfo> otherSideLineUpList = Manager<FriendsMgr>.GetIns().GetlistOtherPlayers();        // 加载图集 阵型上英雄头像
        // 加载图集 英灵头像
        if (otherSideLineUpList != null)
        {
            for (int i = 0; i < otherSideLineUpList.Count; i++)
            {
                yield return StartCoroutine(LoadIconAtlas(otherSideLineUpList[i].follower));
                for (int j = 0; j < otherSideLineUpList[i].Playerlist.Count; j++)
                {
                    yield return StartCoroutine(LoadIconAtlas(otherSideLineUpList[i].Playerlist[j].resid));
                }
            }
        }
        yield return new WaitForSeconds(0f);
        Messenger.Broadcast(EventID.SWORD_VIEW_OTHER_INFO);
    }
    #endregion 
    #region 云购BOSS
    private void GetBossCase_CallBack()
    {
        StartCoroutine(LoadBossCaseAtlas());
    }
    IEnumerator LoadBossCaseAtlas()
    {
        // Nothing is loaded here. The wait only defers BOSSINFO_UPDATE to a later frame.
        yield return new WaitForSeconds(0f);
        Messenger.Broadcast(EventID.BOSSINFO_UPDATE);
    }
    private void GetBossRush_CallBack()
    {
        StartCoroutine(LoadBossRewardAtlas());
    }
    IEnumerator LoadBossRewardAtlas()
    {
        // Uses the drop list and its CombatBossresid field, while the ten-draw coroutine below
        // reads the shown-boss list and its resid field.
        List<CombatBossVo> CombatBossdroplist = Manager<CombatBossMgr>.GetIns().GetCombatBossdroplist();        // 加载图集 英灵头像
        if (CombatBossdroplist != null)
        {
            for (int i = 0; i < CombatBossdroplist.Count; i++)
            {
                yield return StartCoroutine(LoadIconAtlas(CombatBossdroplist[i].CombatBossresid));
            }
        }
        yield return new WaitForSeconds(0f);
        Messenger.Broadcast(EventID.BOSS_ITEM_UPDATE);
    }
    private void GetBossRewardTen_CallBack()
    {
        StartCoroutine(LoadBossRewardTenAtlas());
    }
    IEnumerator LoadBossRewardTenAtlas()
    {
        List<CombatBossVo> CombatBossdropTenlist = Manager<CombatBossMgr>.GetIns().GetShowCombatBoss();
        // 加载图集 英灵头像
        if (CombatBossdropTenlist != null)
        {
            for (int i = 0; i < CombatBossdropTenlist.Count; i++)
            {
                yield return StartCoroutine(LoadIconAtlas(CombatBossdropTenlist[i].resid));
            }
        }
        yield return new WaitForSeconds(0f);
        Messenger.Broadcast(EventID.BOSS_RESULT_UPDATE);
    }
    #endregion
    #region 疾行招募
    private void GetFollowerShopRecruit_CallBack()
    {
        StartCoroutine(LoadFollowerShopRecruitAtlas());
    }
    IEnumerator LoadFollowerShopRecruitAtlas()
    {
        // With a non-empty list, only entries whose flag is 1 are awaited: flags [1, 0, 1] give
        // two waits. A null or empty list falls back to the single soulid held by MallMgr. The
        // closing wait keeps the broadcast at least a frame away even when no entry has flag 1.
        List<FollowerVo> soullList = Manager<MallMgr>.GetIns().GetsoullList();
        if (soullList != null && soullList.Count != 0)
        {
            for (int i = 0; i < soullList.Count; i++)
            {
                if (soullList[i].flag == 1)
                {
                    yield return StartCoroutine(LoadIconAtlas(soullList[i].resId));
                }
            }
        }
        else
        {
            yield return StartCoroutine(LoadIconAtlas(Manager<MallMgr>.GetIns().soulid));
        }
        yield return new WaitForSeconds(0f);
        Messenger.Broadcast(EventID.SHOP_UPDATE_FOLLOW);
    }
    #endregion
    #region 章节
    private void GetChapterInfo_CallBack()
    {
        StartCoroutine(LoadResidueAtlas());
    }
    IEnumerator LoadResidueAtlas()
    {
        // There is no trailing wait. With a null or empty chip list, GATE_INFO_UPDATE is broadcast
        // synchronously inside StartCoroutine, still within the NetSkillChipData handler.
        List<SkillChipVo> SkillChipList = Manager<SkillChipMgr>.GetIns().GetList();

        // 加载图集 剩余时间文字信息 控制小技能
        if (SkillChipList != null)
        {
            for (int i = 0; i < SkillChipList.Count; i++)
            {
               yield return StartCoroutine(LoadIconAtlas(SkillChipList[i].skillresid));
            }
        }
        Messenger.Broadcast(EventID.GATE_INFO_UPDATE);
    }
    //奇遇抽奖
    private void GetLuckDrowInfo_CallBack()
    {
        StartCoroutine(LoadAdventureLotteryAtals());
    }
    IEnumerator LoadAdventureLotteryAtals()
    {
        // As with the chip list, a null or empty lottery list makes LUCK_DROW_UPDATE go out in the
        // same call that started the coroutine.
        List<LotteryVo> lotteryList = Manager<LotteryMgr>.GetIns().GetList();
        //加载图集
        if (lotteryList != null)
        {
            for (int i = 0; i < lotteryList.Count; i++)
            {
                yield return StartCoroutine(LoadIconAtlas(lotteryList[i].resid));
            }
        }
        Messenger.Broadcast(EventID.LUCK_DROW_UPDATE);
    }
    #endregion
    #region 踏破系统
    private void Toggle_Rush()
    {
        StartCoroutine(Toggle_RushInfo());
    }
    IEnumerator Toggle_RushInfo()
    {
        // A resid of 0 is not awaited. In that case DROP_UPDATE_INFO is broadcast synchronously
        // from within Toggle_Rush.
        if (Manager<DropMgr>.GetIns().resid != 0)
        {
            yield return StartCoroutine(LoadIconAtlas(Manager<DropMgr>.GetIns().resid));
        }       
        Messenger.Broadcast(EventID.DROP_UPDATE_INFO);
    }
    #endregion
    #region 商城
    private void GetShopPropsInfo_CallBack()
    {
        // No coroutine is involved, so the mall entries are filled and SHOP_UPDATE sent before the
        // handler returns.
        ReadShopXlsx();
        Messenger.Broadcast(EventID.SHOP_UPDATE);  
    }

    public void ReadShopXlsx()
    {
        // Copies each row of BaseData's shop table into a new PackageVo, taking resId from id and
        // type from type, and passes it to MallMgr.AddMall. Both values go through int.Parse, so a
        // row with a missing key or a non-numeric value throws and ends the loop, leaving the rows
        // before it already added.
        Dictionary<int, IDictionary> shop = BaseData.GetInst().GetShopList();
        foreach (KeyValuePair<int, IDictionary> pair in shop)
        {
            IDictionary IMallData = (IDictionary)pair.Value;
            PackageVo mvo = new PackageVo();
            mvo.resId = int.Parse(IMallData["id"].ToString());
            mvo.type = int.Parse(IMallData["type"].ToString());
            Manager<MallMgr>.GetIns().AddMall(mvo);               
        }
    }
    #endregion
    #region 精英副本
    private void GetLevelAward()
    {
        StartCoroutine(LevelAward());
    }
    IEnumerator LevelAward()
    {
        // Waits for the small icon atlas of one fixed prop id, looked up in the prop table, before
        // broadcasting THREE_ELITE_GAINACTIVITYIFNO.
        int propid = 71907;
        yield return StartCoroutine(LoadSinglePropIconAtlas(propid));
        Messenger.Broadcast(EventID.THREE_ELITE_GAINACTIVITYIFNO);
    }
    #endregion
    #region 拍卖行
    private void AddAuction_CallBack()
    {
        // There is nothing to load for this event, so it is relayed straight to AUCTION_UPDATE.
        Messenger.Broadcast(EventID.AUCTION_UPDATE);
    }
    #endregion
    #region 章节战斗
    private void GetCHapterFightInfo_CallBack()
    {
        StartCoroutine(LoadChapterFightIfoAtals());
    }
    IEnumerator LoadChapterFightIfoAtals()
    {
        // Waits on every head id of every listed player, zeros included, unlike the sword lineup
        // walk that skips them. heads must not be null. With a null or empty list,
        // CHAPTER_SHOW_BATTLE_INFO goes out synchronously.
        List<PlayerInfo> skillChipPlayerslist = Manager<SkillChipMgr>.GetIns().GetSkillChipPlayerslist();
        //加载图集
        if (skillChipPlayerslist != null)
        {
            for (int i = 0; i < skillChipPlayerslist.Count; i++)
            {
                for (int j = 0; j < skillChipPlayerslist[i].heads.Count; j++)
                {
                    yield return StartCoroutine(LoadIconAtlas(skillChipPlayerslist[i].heads[j]));
                }
            }
        }
        Messenger.Broadcast(EventID.CHAPTER_SHOW_BATTLE_INFO);
    }
    private void GetChapterRefresh_CallBack()
    {
        StartCoroutine(LoadChapterRefreshAtals());
    }

    IEnumerator LoadChapterRefreshAtals()
    {
        // Same walk as the chapter-fight coroutine over the same SkillChipMgr list; only the
        // broadcast differs, which is the refresh variant of the event.
        List<PlayerInfo> skillChipPlayerslist = Manager<SkillChipMgr>.GetIns().GetSkillChipPlayerslist();
        //加载图集
        if (skillChipPlayerslist != null)
        {
            for (int i = 0; i < skillChipPlayerslist.Count; i++)
            {
                for (int j = 0; j < skillChipPlayerslist[i].heads.Count; j++)
                {
                    yield return StartCoroutine(LoadIconAtlas(skillChipPlayerslist[i].heads[j]));
                }
            }
        }
        Messenger.Broadcast(EventID.CHAPTER_SHOW_BATTLE_INFO_REFRESH);
    }
    #endregion
    IEnumerator LoadSingleSmallIconAtlas(IDictionary baseData)
    {
        // Resolves a data row's SmallIconId to an atlas through IconBaseData. If PrefabMgr does
        // not have that atlas yet, it downloads the bundle from LoadConfigData's path for the
        // atlas and registers it under the atlas's asset name. Each dead end (null row, unknown
        // atlas, no path) still yields one zero-second wait. When the atlas is already present,
        // the coroutine ends without yielding at all.
        if (baseData != null)
        {
            string strIconName = baseData["SmallIconId"].ToString();
            string strAtlasName = IconBaseData.GetInst().GetAtlasName(strIconName);
            if (strAtlasName == null)
            {
                yield return new WaitForSeconds(0f);
            }
            else
            {
                UIAtlas atlas = PrefabMgr.Instance().GetAtlas(strAtlasName);
                // 图集还没有加载
                if (atlas == null)
                {
                    string filepath = LoadConfigData.GetInst().GetPath(strAtlasName);
                    string assetName = LoadConfigData.GetInst().GetAssetName(strAtlasName);
                    if (filepath == null)
                    {
                        yield return new WaitForSeconds(0f);
                    }
                    else if (!lstLoading.ContainsKey(filepath))
                    {
                        // First requester for this path: the WWW is entered in lstLoading before
                        // the yield, so a concurrent request for the same atlas takes the else
                        // branch and waits on it instead of downloading twice. The entry is
                        // removed only after the bundle has been registered.
                        WWW www = new WWW(filepath + ".assetbundle");
                        lstLoading.Add(filepath, www);
                        www.threadPriority = ThreadPriority.Low;
                        yield return www;
                        PrefabMgr.Instance().AddAsset(assetName, www.assetBundle); ;
                        lstLoading.Remove(filepath);
                    }
                    else
                    {
                        // Later requester: it waits on the running download and leaves
                        // registration to the first requester.
                        WWW www = lstLoading[filepath] as WWW;
                        if (www != null)
                        {
                            yield return www;
                        }
                    }
                }
            }
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }
    }

    public void StartLoadFollIconAtlas(List<int> lstResID, GameObject go, string callBack)
    {
        // A List<int> argument binds to the int overload of LoadFollIconAtlas, so the ids are
        // awaited one by one in list order.
        StartCoroutine(LoadFollIconAtlas(lstResID, go, callBack));
    }

    IEnumerator LoadFollIconAtlas(List<FollowerVo> lstFv, GameObject go, string callBack)
    {
        // FollowerVo variant of the walk below: it reads each entry's resId and otherwise behaves
        // the same.
        for (int i = 0; i < lstFv.Count; ++i)
        {
            yield return StartCoroutine(LoadSingleFollIconAtlas(lstFv[i].resId));
        }
        if (go != null && callBack != null && callBack != String.Empty)
        {
            go.SendMessage(callBack);
        }
    }

    IEnumerator LoadFollIconAtlas(List<int> lstResID, GameObject go, string callBack)
    {
        for (int i = 0; i < lstResID.Count; ++i)
        {
            yield return StartCoroutine(LoadSingleFollIconAtlas(lstResID[i]));
        }
        // The message is sent only after every id has been awaited, so the receiver can use the
        // atlases at once. A null target or a null or empty method name sends nothing.
        if (go != null && callBack != null && callBack != String.Empty)
        {
            go.SendMessage(callBack);
        }
    }

    IEnumerator LoadSingleFollIconAtlas(int resID)
    {
        // Same lookup, download and dedupe steps as the small-icon loader, but the icon id comes
        // from the mix-data row's headID. A missing row only costs one frame.
        IDictionary baseData = BaseData.GetInst().GetMixData(resID);
        if (baseData == null)
        {
            yield return new WaitForSeconds(0f);
        }
        else
        {
            string strIconName = baseData["headID"].ToString();
            string strAtlasName = IconBaseData.GetInst().GetAtlasName(strIconName);
            
            if (strAtlasName == null)
            {
                yield return new WaitForSeconds(0f);
            }
            else
            {
                UIAtlas atlas = PrefabMgr.Instance().GetAtlas(strAtlasName);
                // 图集还没有加载
                if (atlas == null)
                {
                    string filepath = LoadConfigData.GetInst().GetPath(strAtlasName);
                    string assetName = LoadConfigData.GetInst().GetAssetName(strAtlasName);
                    if (filepath == null)
                    {
                        yield return new WaitForSeconds(0f);
                    }
                    else if (!lstLoading.ContainsKey(filepath))
                    {
                        WWW www = new WWW(filepath + ".assetbundle");
                        lstLoading.Add(filepath, www);
                        www.threadPriority = ThreadPriority.Low;
                        yield return www;
                        PrefabMgr.Instance().AddAsset(assetName, www.assetBundle); ;
                        lstLoading.Remove(filepath);
                    }
                    else
                    {
                        WWW www = lstLoading[filepath] as WWW;
                        if (www != null)
                        {
                            yield return www;
                        }
                    }
                }
            }
        }
    }

    public IEnumerator LoadBattleIconAtlas(int resID)
    {
        // Public counterpart keyed by the mix-data row's bustID. The battle-card coroutine awaits
        // it before AddBattleCardAssetList reads the same bustID.
        IDictionary baseData = BaseData.GetInst().GetMixData(resID);
        if (baseData != null)
        {
            string strIconName = baseData["bustID"].ToString();
            string strAtlasName = IconBaseData.GetInst().GetAtlasName(strIconName);
            if (strAtlasName == null)
            {
                yield return new WaitForSeconds(0f);
            }
            else
            {
                UIAtlas atlas = PrefabMgr.Instance().GetAtlas(strAtlasName);
                // 图集还没有加载
                if (atlas == null)
                {
                    string filepath = LoadConfigData.GetInst().GetPath(strAtlasName);
                    string assetName = LoadConfigData.GetInst().GetAssetName(strAtlasName);
                    if (filepath == null)
                    {
                        yield return new WaitForSeconds(0f);
                    }
                    else if (!lstLoading.ContainsKey(filepath))
                    {
                        WWW www = new WWW(filepath + ".assetbundle");
                        lstLoading.Add(filepath, www);
                        www.threadPriority = ThreadPriority.Low;
                        yield return www;
                        PrefabMgr.Instance().AddAsset(assetName, www.assetBundle); ;
                        lstLoading.Remove(filepath);
                    }
                    else
                    {
                        WWW www = lstLoading[filepath] as WWW;
                        if (www != null)
                        {
                            yield return www;
                        }
                    }
                }
            }
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }
    }
    #region 战斗场景
    public IEnumerator LoadBattleBG(GameObject go, string callBack)
    {
        // Picks the background bundle. A ToggleID in [140000, 160000) reads its own Background
        // name from mix data, and any other id gets one of nine numbered backgrounds. go must not
        // be null, because SendMessage is called on it without a check.
        if(BattleMgr.GetIns().ToggleID >= 140000 && BattleMgr.GetIns().ToggleID < 160000)
        {
            IDictionary dic = BaseData.GetInst().GetMixData(BattleMgr.GetIns().ToggleID);
            string fileName = dic["Background"].ToString();
            yield return StartCoroutine(LoadAsset(fileName));
            // callBack is sent before battleBGName is set, and SendMessage runs the receiver
            // immediately, so code inside the callback still reads the previous background name.
            go.SendMessage(callBack);
            BattleMgr.GetIns().battleBGName = fileName;
        }
        else
        {
            // Random.Range with int bounds excludes the upper bound, so index runs from 1 to 9;
            // for example, 4 gives BattleBackground4.
            int index = UnityEngine.Random.Range(1,10);
            string fileName = "BattleBackground" + index;
            yield return StartCoroutine(LoadAsset(fileName));
            go.SendMessage(callBack);
            BattleMgr.GetIns().battleBGName = fileName;
        }
    }

    public IEnumerator LoadFXPrefab(GameObject go, string callBack)
    {
        // Builds the effect bundle list for the coming fight: a fixed first entry, then one name
        // for each distinct effect used by any round cell with a nonzero skill id. The bundles
        // load one after another, then callBack is sent and the list is published as
        // BattleMgr.fxNameList.
        List<string> lstFileName = new List<string>();
        List<RoundVo> roundList = Manager<FightingMgr>.GetIns().GetlistRound();
        lstFileName.Add("miao_zhun_fx");
        for (int i = 0; i < roundList.Count; i++)
        {
            for (int j = 0; j < roundList[i].GetRoundlist().Count; j++)
            {
                // Index 3 of the cell is read as the skill id. A value of 0 adds nothing to the
                // list.
                int skillID = roundList[i].GetRoundlist()[j].cell[3];
                if (skillID != 0)
                {
                    IDictionary dic = BaseData.GetInst().GetMixData(skillID);
                    string fontID = dic["FontID"].ToString();
                    // The effect id is the first five characters of FontID, so "123456" gives
                    // 12345. A FontID shorter than five characters throws
                    // ArgumentOutOfRangeException, and a non-numeric prefix fails int.Parse.
                    int fxID = int.Parse(fontID.Substring(0, 5));
                    string name = BattleTools.GetIns().FXName(fxID);
                    // Contains keeps each effect name once even when many skills share it, so no
                    // bundle is requested twice.
                    if (!lstFileName.Contains(name))
                    {
                        lstFileName.Add(name);
                    }
                }
            }
        }
        for (int i = 0; i < lstFileName.Count; i++)
        {
            yield return StartCoroutine(LoadAsset(lstFileName[i]));
        }
        go.SendMessage(callBack);
        // Clear empties the old list object before the new one replaces it, so any code still
        // holding the old reference sees it empty.
        BattleMgr.GetIns().fxNameList.Clear();
        BattleMgr.GetIns().fxNameList = lstFileName;
    }

    #endregion
    IEnumerator LoadSinglePropIconAtlas(int resID)
    {
        // Prop-table counterpart: the small icon comes from the prop row instead of mix data. An
        // unknown prop id only yields a frame.
        IDictionary baseData = BaseData.GetInst().GetPropData(resID);
        if (baseData != null)
        {
            yield return StartCoroutine(LoadSingleSmallIconAtlas(baseData));
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }
    }

    IEnumerator LoadSingleSkillIconAtlas(int resID)
    {
        // Two-step lookup: the skill's mix-data row names an itemid, and that item's prop row
        // supplies the small icon. itemid must parse as an integer.
        IDictionary skillData = BaseData.GetInst().GetMixData(resID);
        if (skillData != null)
        {
            int item = int.Parse(skillData["itemid"].ToString());
            yield return StartCoroutine(LoadSinglePropIconAtlas(item));
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }
    }

    IEnumerator LoadSingleUniqueSkillIconAtlas(int resID)
    {
        // Unlike the skill variant, the mix-data row itself is handed on, so it must carry its own
        // SmallIconId.
        IDictionary uniqueData = BaseData.GetInst().GetMixData(resID);
        if (uniqueData != null)
        {
            yield return StartCoroutine(LoadSingleSmallIconAtlas(uniqueData));
        }
        else
        {
            yield return new WaitForSeconds(0f);
        }
    }
    #region 队伍头像
    public IEnumerator LoadIconAtlas(int resID)
    {
        yield return new WaitForSeconds(0f);
    }
    #endregion

    public IEnumerator LoadConfigBasicData(GameObject go, string callback)
    {
        // Downloads the LoadConfig bundle from the internal path into the shared loader field, so
        // the progress getters follow it. Both the DataStore and the bundle are registered under
        // LoadConfig. The store's first string, parsed as JSON, becomes LoadConfigData's table,
        // which every GetPath and GetAssetName call in this class reads.
        string url = Utility.GetInterPath() + "BaseData/LoadConfig.assetbundle";
        // 启动加载进度条
        loader = new WWW(url);
        loader.threadPriority = ThreadPriority.Low;
        yield return loader;

        DataStore configData = (DataStore)loader.assetBundle.Load("LoadConfig", typeof(DataStore));
        PrefabMgr.Instance().AddPrefab("LoadConfig", configData);

        PrefabMgr.Instance().AddAsset("LoadConfig", loader.assetBundle);
        IDictionary jdTable = LoadConfigData.GetInst().GetJsonTable();
        // Only element 0 of the DataStore array is parsed, and it must be a JSON object for the
        // IDictionary cast to succeed.
        jdTable = (IDictionary)MiniJSON.Json.Deserialize(configData.GetArray()[0]);
        LoadConfigData.GetInst().SetJsonTable(jdTable);

        go.SendMessage(callback);
    }
    public IEnumerator LoadConfigUpdateData(GameObject go, string callback)
    {
        // Merges an optional update config from the external path into the table installed
        // earlier, then passes the resulting version to SessionMgr.SendReSourceUpdate. The bundle
        // is fetched only when the local file that Utility.GetDir derives from the url exists. A
        // failed download is logged and leaves the table unchanged.
        string url = Utility.GetExterPath() + "AssetUpdate/LoadConfig_update.assetbundle";
        string path = Utility.GetDir(url);
        // 更新加载配置文件            
         if (File.Exists(path))
         {
             loader = new WWW(url);
             loader.threadPriority = ThreadPriority.Low;
             yield return loader;
             if (loader.error != null)
             {
                 GDebug.Log5(loader.error);
             }
             else
             {
                 DataStore configData = (DataStore)loader.assetBundle.Load("LoadConfig_update", typeof(DataStore));
                 // newdata keeps every entry, merged or not, because LoadAllPack later scans it
                 // for type 2 packs.
                 newdata = (IDictionary)MiniJSON.Json.Deserialize(configData.GetArray()[0]);
                 IDictionary jdTable = LoadConfigData.GetInst().GetJsonTable();
                 string key = string.Empty;
                 bool diff = true;
                 foreach (DictionaryEntry newitem in newdata)
                 {
                     key = newitem.Key.ToString();
                     diff = true;
                     IDictionary info = (IDictionary)newdata[key];
                     // An entry is merged when isBeforeLoad is true or its type is below 2. Types
                     // 0 and 1 are always merged, and type 2 only while isBeforeLoad holds.
                     if (isBeforeLoad || int.Parse(info["type"].ToString()) < 2)
                     {
                         // Linear scan of the keys: a matching key has its value replaced,
                         // otherwise diff stays true and the key is added. Breaking right after
                         // the write also keeps the enumerator from advancing over a table it has
                         // just changed.
                         foreach (DictionaryEntry item in jdTable)
                         {
                             if (key.Equals(item.Key.ToString()))
                             {
                                 jdTable[key] = newdata[key];
                                 diff = false;
                                 break;
                             }
                         }
                         if (diff)
                         {
                             jdTable.Add(key, newdata[key]);
                         }
                     }
                 }
                 LoadConfigData.GetInst().SetJsonTable(jdTable);
             }
         }
         else
         {
             // yield return 0 resumes on the next frame. The version report below runs in both
             // branches.
             yield return 0;
         }

         // The version is parsed with the invariant culture, so a value like 1.5 reads the same on
         // devices whose locale uses a decimal comma. A missing version entry makes float.Parse
         // throw here.
         GDebug.Log5("Version: " + float.Parse(LoadConfigData.GetInst().GetPath("version"), CultureInfo.InvariantCulture));
         SessionMgr.Instance().SendReSourceUpdate(float.Parse(LoadConfigData.GetInst().GetPath("version"), CultureInfo.InvariantCulture));
    }
    // 加载基础数据，静态数据
    public IEnumerator LoadExcelBaseData(GameObject go, string callBack)
    {
        // An empty configured path falls back to the bundle under the internal path. GetPath must
        // return a non-null string, because Length is read without a check.
        string strPath = LoadConfigData.GetInst().GetPath("ExcelData");
        if (strPath.Length == 0)
        {
            strPath = Utility.GetInterPath() + "BaseData/ExcelData";
        }
        string filepath = strPath + ".assetbundle";
        loader = new WWW(filepath);
        loader.threadPriority = ThreadPriority.Low;
        yield return loader;
        count++;
        // The store is registered as a prefab and its bundle kept under ExcelData before BaseData
        // receives it, and callBack is sent only after that.
        DataStore excelData = (DataStore)loader.assetBundle.Load("ExcelData", typeof(DataStore));
        PrefabMgr.Instance().AddPrefab("ExcelData", excelData);
        PrefabMgr.Instance().AddAsset("ExcelData", loader.assetBundle);

        BaseData.GetInst().SetExcelData(excelData);
        go.SendMessage(callBack);
    }
    // 加载基础数据，静态数据
    public IEnumerator LoadUIBaseData(GameObject go, string callBack)
    {
        // Same fallback and registration steps as the ExcelData loader for the UIData bundle,
        // except that the store's first string is parsed as JSON for UIBaseData and count is not
        // raised.
        string strPath = LoadConfigData.GetInst().GetPath("UIData");
        if (strPath.Length == 0)
        {
            strPath = Utility.GetInterPath() + "BaseData/UIData";
        }
        string filepath = strPath + ".assetbundle";
        // 启动加载进度条
        loader = new WWW(filepath);
        loader.threadPriority = ThreadPriority.Low;
        yield return loader;

        DataStore uiData = (DataStore)loader.assetBundle.Load("UIData", typeof(DataStore));
        PrefabMgr.Instance().AddPrefab("UIData", uiData);

        PrefabMgr.Instance().AddAsset("UIData", loader.assetBundle);
        IDictionary jdTable = (IDictionary)MiniJSON.Json.Deserialize(uiData.GetArray()[0]);
        UIBaseData.GetInst().SetBaseData(jdTable);
        go.SendMessage(callBack);
    }
    // 加载基础数据，静态数据
    public IEnumerator LoadIconBaseData(GameObject go, string callBack)
    {
        // Installs the table that IconBaseData.GetAtlasName reads, so the icon loaders above can
        // resolve atlas names only after this has run.
        string strPath = LoadConfigData.GetInst().GetPath("IconBaseData");
        if (strPath.Length == 0)
        {
            strPath = Utility.GetInterPath() + "BaseData/IconBaseData";
        }
        string filepath = strPath + ".assetbundle";
        // 启动加载进度条
        loader = new WWW(filepath);
        loader.threadPriority = ThreadPriority.Low;
        yield return loader;

        DataStore uiData = (DataStore)loader.assetBundle.Load("IconBaseData", typeof(DataStore));
        PrefabMgr.Instance().AddPrefab("IconBaseData", uiData);

        // The bundle is kept under IconData while the DataStore prefab is kept under IconBaseData,
        // so GetAsset and GetPrefab lookups need different keys.
        PrefabMgr.Instance().AddAsset("IconData", loader.assetBundle);
        IDictionary jdTable = (IDictionary)MiniJSON.Json.Deserialize(uiData.GetArray()[0]);
        IconBaseData.GetInst().SetBaseData(jdTable);
        go.SendMessage(callBack);
    }

    // 加载其它包
    public IEnumerator LoadAllPack(GameObject go, string callBack)
    {
        // Loads the fixed packs one per step. Each call takes the first row still flagged "0",
        // loads it and starts a fresh copy of itself; when no row is left, it sends callBack. A
        // pack named by a type 2 entry's path in newdata comes from the external AssetUpdate
        // folder, and any other goes through LoadAsset. With ten rows there are ten loading steps,
        // then an eleventh that only sends the message.
        string assetName = string.Empty;

        for (int i = 0; i < (packNames.Length / 2); ++i)
        {
            if (packNames[i, 1].Equals("0"))
            {
                assetName = packNames[i, 0];
                break;
            }
        }
        // 如果没有加载的包，结束循环，调用回调函数
        if (assetName.Length == 0)
        {
            go.SendMessage(callBack);
            yield break;
        }

        // isload stays true unless a type 2 update entry names this pack, in which case the update
        // copy replaces the normal download.
        bool isload = true;
        if (newdata != null)
        {
            foreach (DictionaryEntry newitem in newdata)
            {
                string key = newitem.Key.ToString();
                IDictionary info = (IDictionary)newdata[key];
                if (int.Parse(info["type"].ToString()) == 2)
                {
                    if (info["path"].ToString().Equals(assetName))
                    {
                        isload = false;
                        // The update bundle is registered under the bare pack name, so one already
                        // present is not fetched again.
                        UnityEngine.AssetBundle asset = PrefabMgr.Instance().GetAsset(assetName);
                        if (asset != null)
                        {
                            yield return new WaitForSeconds(0f);
                        }
                        else
                        {
                            string filepath = Utility.GetExterPath() + "AssetUpdate/" + assetName;
                            if (!lstLoading.ContainsKey(filepath))
                            {
                                loader = new WWW(filepath + ".assetbundle");
                                lstLoading.Add(filepath, loader);
                                loader.threadPriority = ThreadPriority.Low;
                                yield return loader;
                                PrefabMgr.Instance().AddAsset(assetName, loader.assetBundle);
                                lstLoading.Remove(filepath);
                            }
                            else
                            {
                                WWW www = lstLoading[filepath] as WWW;
                                if (www != null)
                                {
                                    yield return www;
                                }
                            }
                        }

                        // The redirected route bypasses LoadAsset, so the row is flagged here.
                        // Without this, the next step would pick the same pack again without end.
                        for (int i = 0; i < (packNames.Length / 2); ++i)
                        {
                            if (packNames[i, 0].Equals(assetName))
                            {
                                packNames[i, 1] = "1";
                                count++;
                                break;
                            }
                        }
                        // Only the first matching update entry is used for a pack.
                        break;
                    }
                }
            }
        }
        if (isload)
        {
            // LoadAsset flags the row before it tries to download, so even a pack with no
            // configured path is not retried.
            yield return StartCoroutine(LoadAsset(assetName));
        }
        // Started, not yielded, so this coroutine ends here. A caller that yields on LoadAllPack
        // resumes after the first pack only, and completion is signalled solely by callBack.
        StartCoroutine(LoadAllPack(go, callBack));
    }

    // 设置图片
    public void SetSetFollLGSprite(string prefabName, GameObject par, float scale,string layer = "Default",bool isHideEffect = false )
    {        
        // Instantiates the named prefab under par with a uniform scale and the named layer, and
        // hides its child Root when isHideEffect is set. layer must name an existing layer, since
        // NameToLayer returns -1 otherwise. If PrefabMgr lacks the prefab, the work moves to the
        // async variant and the method returns before the child exists.
        if (prefabName == null) //check
        {
            return;
        }
        GameObject prefab = PrefabMgr.Instance().GetPrefab(prefabName);
        if (prefab == null)
        {
            StartCoroutine(SetSetFollLGSpriteAsy(prefabName, par, scale, layer, isHideEffect));
            
        }
        else
        {
            GameObject obj = NGUITools.AddChild(par, prefab);
            if (obj != null)
            {
                obj.transform.localScale = new Vector3(scale, scale, scale);
                NGUITools.SetLayer(obj, LayerMask.NameToLayer(layer));
                if (isHideEffect)
                {
                    Transform child = obj.transform.Find("Root");
                    if (child != null)
                    {
                        NGUITools.SetActive(child.gameObject, false);
                    }
                }
            }
        }
    }
    public IEnumerator SetSetFollLGSpriteAsy(string prefabName, GameObject par, float scale, string layer = "Default", bool isHideEffect = false)
    {
        // Waits for the bundle, then asks PrefabMgr for the prefab again. If it is still missing,
        // nothing is added. Callers can yield on this coroutine to know when the child exists.
        yield return StartCoroutine(LoadFollLGSprite(prefabName));       
        GameObject obj = PrefabMgr.Instance().GetPrefab(prefabName);
        if (obj != null)
        {
            GameObject addObj = NGUITools.AddChild(par, obj);
            if (addObj != null)
            {
                NGUITools.SetLayer(addObj, LayerMask.NameToLayer(layer));
                addObj.transform.localScale = new Vector3(scale, scale, scale);

                if (isHideEffect)
                {
                    Transform child = addObj.transform.Find("Root");
                    if (child != null)
                    {
                        NGUITools.SetActive(child.gameObject, false);
                    }
                }
            }
        }
    }
    private IEnumerator LoadFollLGSprite(string atlasName)
    {
        // loadconfig 文件缺失
        if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string filepath = LoadConfigData.GetInst().GetPath(atlasName);
            if (filepath == null || filepath == String.Empty)
            {
                yield return new WaitForSeconds(0f);
            }
            else
            {
                if (!lstLoading.ContainsKey(filepath))
                {
                    WWW www = new WWW(filepath + ".assetbundle");
                    if (www != null)
                    {
                        lstLoading.Add(filepath, www);
                        www.threadPriority = ThreadPriority.Low;
                        yield return www;
                        count++;
                        PrefabMgr.Instance().AddAsset(atlasName, www.assetBundle);
                        lstLoading.Remove(filepath);
                    }
                }
                else
                {
                    WWW www = lstLoading[filepath] as WWW;
                    if (www != null)
                    {
                        yield return www;
                    }
                }
            }
        }
        yield return new WaitForSeconds(0f);
    }
    // 设置图片
    public void SetImage(UISprite sprt, string atlasName, string imageName, float scale = 1.0f)
    {
        // Both overloads return at once. The image is applied after any needed load, which can be
        // frames later.
        StartCoroutine(SetImageAsy(sprt, atlasName, imageName, scale));
    }
    public void SetImage(UITexture sprt, string atlasName, string imageName, float scale = 1.0f)
    {
        StartCoroutine(SetImageAsy(sprt, atlasName, imageName, scale));
    }
    public IEnumerator SetImageAsy(UISprite sprt, string atlasName, string imageName, float scale = 1.0f)
    {
        // A null sprite is left alone, and a null atlas or image name clears the sprite's atlas.
        // Otherwise the atlas is loaded if PrefabMgr lacks it and GameTools.SetImage applies the
        // image; in the cached case, the zero-second wait still delays the set by a frame.
        if (sprt == null )
        {
            yield return new WaitForSeconds(0f);
        }
        else if (atlasName == null)
        {
            sprt.atlas = null;
            yield return new WaitForSeconds(0f);
        }
        else if (imageName == null)
        {
            sprt.atlas = null;
            yield return new WaitForSeconds(0f);
        }
        else
        {
            UIAtlas atlas = PrefabMgr.Instance().GetAtlas(atlasName);
            if (atlas == null)
            {
                yield return StartCoroutine(LoadAtlas(atlasName));
                GameTools.SetImage(sprt, atlasName, imageName, scale);
            }
            else
            {
                yield return new WaitForSeconds(0f);
                GameTools.SetImage(sprt, atlasName, imageName, scale);
            }
        }
    }
    public IEnumerator SetImageAsy(UITexture sprt, string atlasName, string imageName, float scale = 1.0f)
    {
        // Textures are cached by image name, so imageName drives the lookup and atlasName is only
        // passed through to GameTools.SetImage. After setting, the colour is reset to opaque
        // white, which drops any earlier tint. A null image name leaves the texture unchanged
        // instead of clearing it.
        if (sprt == null)
        {
            yield return new WaitForSeconds(0f);
        }
        else if (imageName == null)
        {
            yield return new WaitForSeconds(0f);
        }
        else
        {
            Texture tex = PrefabMgr.Instance().GetTexture(imageName);
            if (tex == null)
            {
                yield return StartCoroutine(LoadTexture(imageName));
                GameTools.SetImage(sprt, atlasName, imageName, scale);
                sprt.color = new Color32(255, 255, 255, 255);
            }
            else
            {
                yield return new WaitForSeconds(0f);
                GameTools.SetImage(sprt, atlasName, imageName, scale);
                sprt.color = new Color32(255, 255, 255, 255);
            }
        }
    }
    private IEnumerator LoadAtlas(string atlasName)
    {
        // UI Atlas已加载
        if (PrefabMgr.Instance().GetAtlas(atlasName) != null)
        {
            yield return new WaitForSeconds(0f);
        }
        // 参数检查
        else if (atlasName == null)
        {
            yield return new WaitForSeconds(0f);
        }
        // loadconfig 文件缺失
        else if (!LoadConfigData.GetInst().IsNoConfig())
        {

            string assetName = LoadConfigData.GetInst().GetAssetName(atlasName);
            if (assetName == null)
            {
                yield return new WaitForSeconds(0f);
            }
            else
            {
                string filepath = LoadConfigData.GetInst().GetPath(assetName);
                if (filepath == null)
                {
                    yield return new WaitForSeconds(0f);
                }
                else
                {
                    // The WWW is entered before the yield, so a second SetImageAsy for the same
                    // atlas during the download waits on it instead of starting another.
                    if (!lstLoading.ContainsKey(filepath))
                    {
                        WWW www = new WWW(filepath + ".assetbundle");
                        if (www != null)
                        {
                            lstLoading.Add(filepath, www);
                            www.threadPriority = ThreadPriority.Low;
                            yield return www;
                            count++;
                            PrefabMgr.Instance().AddAsset(assetName, www.assetBundle);
                            lstLoading.Remove(filepath);
                        }
                    }
                    else
                    {
                        WWW www = lstLoading[filepath] as WWW;
                        if (www != null)
                        {
                            yield return www;
                        }
                    }
                }
            }
        }
        yield return new WaitForSeconds(0f);
    }
    private IEnumerator LoadTexture(string TextureName)
    {
        // UI Atlas已加载
        if (PrefabMgr.Instance().GetTexture(TextureName) != null)
        {
            yield return new WaitForSeconds(0f);
        }
        // 参数检查
        else if (TextureName == null || TextureName.Length == 0)
        {
            yield return new WaitForSeconds(0f);
        }
        // loadconfig 文件缺失
        else if (!LoadConfigData.GetInst().IsNoConfig())
        {

            string assetName = LoadConfigData.GetInst().GetAssetName(TextureName);
            if (assetName == null || assetName.Length == 0)
            {
                yield return new WaitForSeconds(0f);
            }
            else
            {
                string filepath = LoadConfigData.GetInst().GetPath(assetName);
                if (filepath == null || filepath == string.Empty)
                {
                    yield return new WaitForSeconds(0f);
                }
                else
                {
                    if (!lstLoading.ContainsKey(filepath))
                    {
                        WWW www = new WWW(filepath + ".assetbundle");
                        if (www != null)
                        {
                            lstLoading.Add(filepath, www);
                            www.threadPriority = ThreadPriority.Low;
                            yield return www;
                            count++;
                            PrefabMgr.Instance().AddAsset(assetName, www.assetBundle);
                            lstLoading.Remove(filepath);
                        }
                    }
                    else
                    {
                        WWW www = lstLoading[filepath] as WWW;
                        if (www != null)
                        {
                            yield return www;
                        }
                    }
                }
            }
        }
        yield return new WaitForSeconds(0f);
    }


    public void LoadCertainAtlas(UISprite[] sprt, string fileName, string[] sprtName, float[] scale)
    {
        // sprt, sprtName and scale are parallel arrays read with the same index, so sprtName and
        // scale must be at least as long as sprt.
        StartCoroutine(LoadAndSetAtlas(sprt, fileName, sprtName, scale));
    }

    // 载入资源
    IEnumerator LoadAndSetAtlas(UISprite[] sprt, string fileName, string[] sprtName, float[] scale)
    {
        // Puts one atlas on several sprites at once. Without a configured path, every sprite's
        // atlas is cleared. Otherwise the bundle comes from PrefabMgr or a shared download, the
        // GameObject named fileName is loaded from it, and its UIAtlas is assigned. Sprites whose
        // name the atlas lacks are cleared again.
        string path = LoadConfigData.GetInst().GetPath(fileName);
        if (path == null || path.Length == 0)
        {
            for (int i = 0; i < sprt.Length; i++)
            {
                sprt[i].atlas = null;
            }
            yield return new WaitForSeconds(0f);
        }
        else
        {
            string assetName = LoadConfigData.GetInst().GetAssetName(fileName);
            UnityEngine.AssetBundle asset = PrefabMgr.Instance().GetAsset(assetName);

            if (asset == null)
            {
                string filepath = path + ".assetbundle";
                // lstLoading is keyed by the path before the suffix is added, matching the other
                // loaders, so this shares in-flight downloads with them.
                if (!lstLoading.ContainsKey(path))
                {
                    WWW www = new WWW(filepath);
                    lstLoading.Add(path, www);
                    www.threadPriority = ThreadPriority.Low;
                    yield return www;
                    asset = www.assetBundle;
                    PrefabMgr.Instance().AddAsset(assetName, www.assetBundle);
                    lstLoading.Remove(path);
                }
                else
                {
                    // A request that only waited takes the bundle from the shared download once
                    // the other request has finished it.
                    WWW www = lstLoading[path] as WWW;
                    if (www != null)
                    {
                        yield return www;
                        asset = www.assetBundle;
                    }
                }
            }
            if (fileName != null)
            {
                UIAtlas atlas = null;
                if (asset != null)
                {
                    // The bundle must contain a GameObject named fileName, because a null result
                    // would fail at GetComponent.
                    GameObject obj = (GameObject)asset.Load(fileName, typeof(GameObject));
                    atlas = obj.GetComponent<UIAtlas>() as UIAtlas;
                }
                // 成功载入资源
                if (atlas != null)
                {
                    for (int i = 0; i < sprt.Length; i++)
                    {
                        sprt[i].atlas = atlas;
                        UIAtlas.Sprite Sprite = atlas.GetSprite(sprtName[i]);
                        if (Sprite == null)
                        {
                            sprt[i].atlas = null;
                        }
                        else
                        {
                            sprt[i].spriteName = sprtName[i];
                            // Each sprite is sized to its outer rect times its scale: a 64 by 32
                            // sprite at 0.5 becomes 32 by 16, with depth 1.
                            sprt[i].transform.localScale = new Vector3(Sprite.outer.width * scale[i], Sprite.outer.height * scale[i], 1);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < sprt.Length; i++)
                    {
                        sprt[i].atlas = null;
                    }
                }
            }
        }
    }

    // 载入资源
    public IEnumerator LoadAsset(string resName)
    {
        // Loads a bundle by resource name and registers it under that same name. The packNames row
        // is flagged first, before any check, so LoadAllPack treats it as handled even when the
        // path is missing or the bundle was already there. The download runs in the shared loader
        // field, so the progress getters follow it.
        for (int i = 0; i < (packNames.Length / 2); ++i)
        {
            if (packNames[i, 0].Equals(resName))
            {
                packNames[i, 1] = "1";
                break;
            }
        }
        if (PrefabMgr.Instance().GetAsset(resName) != null)
        {
            yield return new WaitForSeconds(0f);
            // An already registered bundle costs one frame and is never downloaded again.
            yield break;
        }
        else
        {
            string filepath = LoadConfigData.GetInst().GetPath(resName);
            if (filepath == null)
            {
                yield return new WaitForSeconds(0f);
            }
            else if (!lstLoading.ContainsKey(filepath))
            {
                loader = new WWW(filepath + ".assetbundle");
                lstLoading.Add(filepath, loader);
                loader.threadPriority = ThreadPriority.Low;
                yield return loader;
                // count rises only when a bundle was actually downloaded here, not for cached
                // names or names without a path.
                count++;
                PrefabMgr.Instance().AddAsset(resName, loader.assetBundle);
                lstLoading.Remove(filepath);
            }
            else
            {
                WWW www = lstLoading[filepath] as WWW;
                if (www != null)
                {
                    yield return www;
                }
            }
        }
    }

    // 进度有关的函数
    public float GetLoadProgress()
    {
        // The loader field holds whichever WWW was last assigned by the config, data, pack or
        // LoadAsset downloads; atlas, texture and sprite downloads use local WWW objects and never
        // show here. Before any download, progress is 0.
        if (loader != null)
        {
            return loader.progress;
        }
        return .0f;
    }
    /// <summary>
    /// Adds finished downloads to the current one. count is raised by the ExcelData loader,
    /// LoadAsset, LoadAllPack's update packs and the atlas, texture and sprite loaders. totalCount
    /// is the 10 pack rows plus one, so count 3 with the loader at 0.5 gives 3.5 / 11, about 0.32.
    /// When count equals 11, it is pulled back to 10, which caps a finished last download at
    /// exactly 1.0. A count above 11 is not pulled back.
    /// </summary>
    public float GetTotalProgress()
    {
        if (loader != null)
        {
            int totalCount = (packNames.Length / 2)+1;
            if (totalCount <= 0)
            {
                return 0.0f;
            }
            if (count == totalCount)
            {
                count = totalCount - 1;
            }
            return (count + loader.progress) / totalCount;
        }
        return .0f;
    }


    public int GetCount()
    {
        // Returns the raw tally, including any pull-back GetTotalProgress has applied to it.
        return count;
    }
}
