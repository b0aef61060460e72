/*
 * Handles server replies by reading the already-parsed reply in the shared static jsonData,
 * converting each field with int.Parse, long.Parse or ToString, and writing the results into
 * singleton managers reached through Manager<T>.GetIns() or PlayerInfo.GetIns(). In most handlers
 * a Messenger event is broadcast at the end, so listeners that read those managers see the whole
 * update at once. The cmd argument is never read in these bodies. A missing or non-numeric field
 * makes a parse throw partway through, so fields assigned before that point stay changed and no
 * event is sent. The replies cover suppression battles, stamina, recharge, formation and equipment
 * data, the jackpot, extra lineups, repeated rush, dragon nests, the mysterious shop, sign-in,
 * rebates and treasure box previews.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class Session : MonoBehaviour
{
    //----------------------------------------
    // 打压服
    //----------------------------------------
    // 查询打压数据
    private void HandleGetSupressInfo(string cmd)
    {
        // These four counters are overwritten, not added to, so each reply replaces the totals the
        // previous one left.
        Manager<SuppressMgr>.GetIns().totalHurtValue = int.Parse(jsonData["hurtRecord"].ToString());
        Manager<SuppressMgr>.GetIns().totalTimes = int.Parse(jsonData["totalTime"].ToString());
        Manager<SuppressMgr>.GetIns().usableTimes = int.Parse(jsonData["usableTime"].ToString());
        Manager<SuppressMgr>.GetIns().delayTime = long.Parse(jsonData["delayTime"].ToString());
        // The rank list is emptied before the rebuild, even when the reply has no ranklist, so a
        // repeated query never duplicates rows and an absent list leaves the rankings empty.
        Manager<SuppressMgr>.GetIns().ClearRankVOList();
        // Casting a null value to IList gives null, which the check below catches; a value that is
        // present but not a list would throw InvalidCastException instead.
        IList ranklist = (IList)jsonData["ranklist"];
        if (ranklist != null)
        {
            for (int i = 0; i < ranklist.Count; i++)
            {
                // Server keys map onto fields as follows: areaId to aeraID, colorCode to color
                // (kept as a string, not parsed), and hurtValue to damageValue.
                IDictionary itemInfo = (IDictionary)ranklist[i];
                SuppressRankVO item = new SuppressRankVO();
                item.rank = int.Parse(itemInfo["rank"].ToString());
                item.aeraID = int.Parse(itemInfo["areaId"].ToString());
                item.color = (itemInfo["colorCode"].ToString());
                item.damageValue = int.Parse(itemInfo["hurtValue"].ToString());
                item.playerID = long.Parse(itemInfo["playerId"].ToString());
                item.name = itemInfo["name"].ToString();
                // Rows are appended in the order the server sent them; the rank number is copied
                // from the data and not recomputed from position.
                Manager<SuppressMgr>.GetIns().AddRankList(item);
            }
        }
        // The broadcast comes after the loop, so listeners never see a half-filled rank list.
        Messenger.Broadcast(14042 /*EventDefine.EVENT_GET_SUPPRESS_INFO*/);
    }

    // 查看他人打压排行榜
    private void HandleGetSupressRanklist(string cmd)
    {

    }

    // 查看他人打压阵容
    private void HandleGetSupressViewFormationInfo(string cmd)
    {
        IList atlist = (IList)jsonData["atlist"];
        // An empty atlist means the viewed formation has no deployed disciples. A tip is shown,
        // FriendsMgr is left as it was, and no event is broadcast.
        if (atlist.Count == 0)
        {
            UnityEngine.Debug.Log("对应的阵型无出阵弟子");
            GameTools.ShowTips(201258);
        }
        else
        {
            // The other-player list is cleared before the rebuild, so afterwards it holds only the
            // slots from this reply.
            Manager<FriendsMgr>.GetIns().GetlistOtherPlayers().Clear();

            Manager<FriendsMgr>.GetIns().vipLevel = int.Parse(jsonData["vipLevel"].ToString());
            // The ifTest flag is stored as an int in isTest; it is not converted to a bool.
            Manager<FriendsMgr>.GetIns().isTest = int.Parse(jsonData["ifTest"].ToString());

            IList platformlist = (IList)jsonData["atlist"];

            for (int i = 0; i < platformlist.Count; i++)
            {
                // Each atlist entry becomes one PlayerInfo. Its cell parts become child PlayerInfo
                // objects in Playerlist.
                PlayerInfo playerinfo = new PlayerInfo();
                IDictionary itemInfo = (IDictionary)platformlist[i];

                playerinfo.follower = int.Parse(itemInfo["follower"].ToString());
                // An empty cell list skips the inner loop, so that slot ends up with no children
                // in Playerlist.
                IList partlist = (IList)itemInfo["cell"];
                if (partlist.Count != 0)
                {
                    for (int j = 0; j < partlist.Count; j++)
                    {
                        IDictionary itemInfo1 = (IDictionary)partlist[j];
                        PlayerInfo p = new PlayerInfo();
                        p.resid = int.Parse(itemInfo1["resid"].ToString());
                        // lv is optional on cell entries; when it is absent, Typelv keeps whatever
                        // default PlayerInfo gives it.
                        if (itemInfo1["lv"] != null)
                        {
                            p.Typelv = int.Parse(itemInfo1["lv"].ToString());
                        }
                        p.position = int.Parse(itemInfo1["position"].ToString());
                        playerinfo.Playerlist.Add(p);
                    }
                }

                // The slot's own level and stats are parsed after its cells; a bad stat value
                // throws after the cells have already been attached.
                playerinfo.follLv = int.Parse(itemInfo["lv"].ToString());
                playerinfo.hp = int.Parse(itemInfo["hp"].ToString());
                playerinfo.att = int.Parse(itemInfo["att"].ToString());
                playerinfo.def = int.Parse(itemInfo["def"].ToString());
                playerinfo.agi = int.Parse(itemInfo["agi"].ToString());
                playerinfo.maxExp = int.Parse(itemInfo["maxExp"].ToString());
                playerinfo.price = int.Parse(itemInfo["price"].ToString());
                playerinfo.breakCount = int.Parse(itemInfo["breakCount"].ToString());

                IList luckitems = (IList)jsonData["luck"];

                if (luckitems != null)
                {
                    for (int k = 0; k < luckitems.Count; k++)
                    {
                        // The (int) cast unboxes, so each element must be a boxed Int32; a long or
                        // string element would throw InvalidCastException instead of being
                        // converted.
                        playerinfo.luck.Add((int)luckitems[k]);
                    }
                }
                // Slots are appended in server order, and the event further down fires only once
                // every slot has been added.
                Manager<FriendsMgr>.GetIns().AddOtherPlayers(playerinfo);

            }
            Messenger.Broadcast(14045 /*EventDefine.EVENT_GET_SUPPRESS_OTHERS_FORMATION*/);
        }
    }

    // 查看打压返回信息
    private void HandleGetSupressBattleResult(string cmd)
    {
        // silver and hurtValue are overwritten on DropMgr, replacing the values from any earlier
        // battle.
        Manager<DropMgr>.GetIns().silver = int.Parse(jsonData["silver"].ToString());
        Manager<DropMgr>.GetIns().hurtValue = int.Parse(jsonData["hurtValue"].ToString());

        IList followerExp = (IList)jsonData["followerExp"];
        // Entries are written by index into an array DropMgr already holds; the list must not be
        // longer than that array, or an IndexOutOfRangeException is thrown.
        for (int i = 0; i < followerExp.Count; i++)
        {
            Manager<DropMgr>.GetIns().followerExp[i] = int.Parse(followerExp[i].ToString());
        }

        IList isLevelUp = (IList)jsonData["isLevelUp"];
        for (int i = 0; i < isLevelUp.Count; i++)
        {
            // Upgrade is filled index for index from isLevelUp, under the same length rule as
            // followerExp.
            Manager<DropMgr>.GetIns().Upgrade[i] = int.Parse(isLevelUp[i].ToString());
        }
        Messenger.Broadcast(14046 /*EventDefine.EVENT_GET_SUPPRESS_BATTLE_RESULT*/);
    }

    // 查看打压战报
    private void HandleGetSupressBattleInfo(string cmd)
    {
        // Nothing from the reply is stored here; the handler only sends the event.
        Messenger.Broadcast(14044 /*EventDefine.EVENT_GET_SUPPRESS_BATTLE_INFO*/);
    }

    // 打压倒计时
    private void HandleSuppressCountDown(string cmd)
    {
        // Both countdown values are stored raw as longs, with no unit conversion, so readers must
        // know the server's unit.
        Manager<SuppressMgr>.GetIns().StartCountDown = long.Parse(jsonData["startCountdown"].ToString());
        Manager<SuppressMgr>.GetIns().EndCountDown = long.Parse(jsonData["endCountdown"].ToString());
        Messenger.Broadcast(14047 /*EventDefine.EVENT_GET_SUPPRESS_COUNT_DOWN*/);
    }

    //----------------------------------------
    // 体力相关
    //----------------------------------------
    /// <summary>
    /// 服务器推送体力信息
    /// </summary>
    /// <param name="cmd"></param>
    private static void HandleGetPowerInfo(string cmd)
    {
        // countTime is treated as milliseconds; it is cast to int and divided by 1000, so 90500
        // becomes a 90-second span because integer division drops the remainder.
        long recoverTime = long.Parse(jsonData["countTime"].ToString());
        // The span is reset to zero before the Add, so the result equals the new countdown alone
        // and nothing is carried over from an earlier push.
        PlayerInfo.GetIns().deltaRecoverTime = new TimeSpan(0, 0, 0);
        PlayerInfo.GetIns().deltaRecoverTime = PlayerInfo.GetIns().deltaRecoverTime.Add(new TimeSpan(0, 0, (int)(recoverTime) / 1000));
        // This flag is raised together with the new span and the current stamina, before the event
        // fires.
        PlayerInfo.GetIns().isRestartRecover = true;

        // The current stamina is replaced by the server's value, not adjusted.
        PlayerInfo.GetIns().curforce = int.Parse(jsonData["curforce"].ToString());

        Messenger.Broadcast(EventID.CLIENT_Power);
    }

    //----------------------------------------
    // 进阶徽章
    //----------------------------------------
    /// <summary>
    /// 服务器推送进阶信息
    /// </summary>
    /// <param name="cmd"></param>
    private static void HandleAdvancedInfo(string cmd)
    {
        // The resId is stored before the broadcast, so listeners read the new value from
        // FollowerMgr.
        Manager<FollowerMgr>.GetIns().resId = int.Parse(jsonData["resId"].ToString());
        Messenger.Broadcast(14016);
    }

    //----------------------------------------
    // 充值相关
    //----------------------------------------

    private static void HandleRechargeByOtherPlatform(string cmd)
    {
        // orderId, money and gold are kept as strings, so no numeric parse can fail for them here.
        Manager<RechargeVo>.GetIns().orderId = jsonData["orderId"].ToString();
        Manager<RechargeVo>.GetIns().money = jsonData["money"].ToString();
        Manager<RechargeVo>.GetIns().gold = jsonData["gold"].ToString();
        // notifyuri is optional; when it is absent, the value left by an earlier recharge reply
        // stays in place.
        if (jsonData.Contains("notifyuri"))
        {
            Manager<RechargeVo>.GetIns().notifyuri = jsonData["notifyuri"].ToString();
        }
        Messenger.Broadcast(14000 /*EventDefine.EVENT_GET_RECHARGE_INFO*/);
    }

    /// <summary>
    /// Unlike the handler above, this reply only refreshes the optional notifyuri and the identify
    /// value, which is read from the key spelled "indetify".
    /// </summary>
    private static void HandleRecharge(string cmd)
    {
        if (jsonData.Contains("notifyuri"))
        {
            Manager<RechargeVo>.GetIns().notifyuri = jsonData["notifyuri"].ToString();
        }
        Manager<RechargeVo>.GetIns().identify = jsonData["indetify"].ToString();
        Messenger.Broadcast(14029 /*EventDefine.EVENT_GET_RECHARGE*/);
    }

    //----------------------------------------
    //阵型弟子武将信息
    //----------------------------------------
    private static void HandleObtainFormationFollowerInfo(string cmd)
    {
        // The follower list is not null-checked and nothing is cleared first; each entry is
        // converted by FollowerVo.DicToClass and passed to AddFollowerDic.
        IList followerlist = (IList)jsonData["followerlist"];
        for (int i = 0; i < followerlist.Count; i++)
        {
        	IDictionary itemInfo = (IDictionary)followerlist[i];
            FollowerVo item = FollowerVo.DicToClass(itemInfo);
            Manager<FollowerMgr>.GetIns().AddFollowerDic(item);
        }

        // Of the three lists in this reply, only the equipment list is allowed to be absent.
        IList equiplist = (IList)jsonData["equiplist"];
        if (equiplist != null)
        {
            for (int i = 0; i < equiplist.Count; i++)
            {
                EquipVo item = new EquipVo();
                IDictionary itemInfo = (IDictionary)equiplist[i];
                item.instId = int.Parse(itemInfo["instid"].ToString());
                item.resId = int.Parse(itemInfo["resid"].ToString());
                item.lv = int.Parse(itemInfo["lv"].ToString());
                item.followerId = int.Parse(itemInfo["follower"].ToString());
                // The item's quality comes from the static prop table by resId and decides how
                // many hole fields are read. For example, BLUE reads hole1 and hole2 into a
                // two-slot array. Any quality other than green, blue, purple or orange leaves hole
                // unassigned.
                int quality = int.Parse(BaseData.GetInst().GetPropData(item.resId)["quality"].ToString());
                if (quality == (int)(ItemQualityType.GREEN))
                {
                    item.hole = new int[1];
                    item.hole[0] = int.Parse(itemInfo["hole1"].ToString());
                }
                else if (quality == (int)(ItemQualityType.BLUE))
                {
                    item.hole = new int[2];
                    item.hole[0] = int.Parse(itemInfo["hole1"].ToString());
                    item.hole[1] = int.Parse(itemInfo["hole2"].ToString());
                }
                else if (quality == (int)(ItemQualityType.PURPLE) || quality == (int)(ItemQualityType.ORANGE))
                {
                    item.hole = new int[3];
                    item.hole[0] = int.Parse(itemInfo["hole1"].ToString());
                    item.hole[1] = int.Parse(itemInfo["hole2"].ToString());
                    item.hole[2] = int.Parse(itemInfo["hole3"].ToString());
                }
                item.propertyValue1 = int.Parse(itemInfo["property1"].ToString());
                item.propertyValue2 = int.Parse(itemInfo["property2"].ToString());
                item.price = int.Parse(itemInfo["price"].ToString());
                // cType from the same table picks the slot number passed to AddEquipDic: ARM 1,
                // HELMET 2, SADDLE 3, FACEMASK 4. Any other cType is parsed but the item is not
                // added.
                int cType = int.Parse(BaseData.GetInst().GetPropData(item.resId)["cType"].ToString());
                switch (cType)
                {
                    case 4 /*EQUIP_CTYPE.ARM*/:
                        Manager<EquipMgr>.GetIns().AddEquipDic(item, 1);
                        break;
                    case 11 /*EQUIP_CTYPE.SADDLE*/:
                        Manager<EquipMgr>.GetIns().AddEquipDic(item, 3);
                        break;
                    case 12 /*EQUIP_CTYPE.HELMET*/:
                        Manager<EquipMgr>.GetIns().AddEquipDic(item, 2);
                        break;
                    case 13 /*EQUIP_CTYPE.FACEMASK*/:
                        Manager<EquipMgr>.GetIns().AddEquipDic(item, 4);
                        break;
                }
            }
        }

        IList skilllist = (IList)jsonData["skilllist"];
        for (int i = 0; i < skilllist.Count; i++)
        {
            SkillVo item = new SkillVo();
            IDictionary itemInfo = (IDictionary)skilllist[i];
            item.instId = int.Parse(itemInfo["instid"].ToString());
            item.resId = int.Parse(itemInfo["resid"].ToString());
            item.followerId = int.Parse(itemInfo["follower"].ToString());
            // pos is read only for a skill assigned to a follower (followerId not 0); an
            // unassigned skill keeps its default pos, and the key may be absent.
            if (item.followerId != 0)
            {
                item.pos = int.Parse(itemInfo["pos"].ToString());
            }
            // The skill's price is taken from the key "worth".
            item.price = int.Parse(itemInfo["worth"].ToString());
            Manager<SkillMgr>.GetIns().AddSkillDic(item);
        }

        // 派发事件
        Messenger.Broadcast(EventID.GetGMImation);
    }

    //------------------------------------------------------
    // 服务器推送装备数量
    //------------------------------------------------------
    private static void HandleGetEquipCount(string cmd)
    {
        // Only the count is stored; no event is broadcast, so listeners pick it up on their next
        // read.
        Manager<EquipMgr>.GetIns().count = int.Parse(jsonData["equipCount"].ToString());
    }

    //------------------------------------------------------
    // 奖池副本信息
    //------------------------------------------------------
    private static void HandleGetJackPotInfo(string cmd)
    {
        Manager<JackPotVo>.GetIns().currentGold = int.Parse(jsonData["currentGold"].ToString());
        // The JSON key "percent" feeds the rank field, while the "rank" array below feeds the
        // percent array.
        Manager<JackPotVo>.GetIns().rank = int.Parse(jsonData["percent"].ToString());
        Manager<JackPotVo>.GetIns().currentTime = long.Parse(jsonData["currentTime"].ToString());
        // deltaTimeServer is derived from currentTime, so it must come after the assignment above.
        Manager<JackPotVo>.GetIns().deltaTimeServer = GameTools.GetTimeDelta(Manager<JackPotVo>.GetIns().currentTime);
        Manager<JackPotVo>.GetIns().isAuction = int.Parse(jsonData["isAuction"].ToString());
        Manager<JackPotVo>.GetIns().choice = int.Parse(jsonData["choice"].ToString());
        Manager<JackPotVo>.GetIns().luckType = int.Parse(jsonData["luckType"].ToString());

        IList rank = (IList)jsonData["rank"];
        for (int i = 0; i < rank.Count; i++)
        {
            // Entries are written by index into arrays JackPotVo already holds; each array must be
            // at least as long as the list that fills it.
            Manager<JackPotVo>.GetIns().percent[i] = int.Parse(rank[i].ToString());
        }
        IList signType = (IList)jsonData["signType"];
        for (int i = 0; i < rank.Count; i++)
        {
            Manager<JackPotVo>.GetIns().signType[i] = int.Parse(signType[i].ToString());
        }
        IList timeStamp = (IList)jsonData["timeStamp"];
        for (int i = 0; i < timeStamp.Count; i++)
        {
            // Timestamps are parsed as longs, unlike the other jackpot arrays, which hold ints.
            Manager<JackPotVo>.GetIns().timeStamp[i] = long.Parse(timeStamp[i].ToString());
        }
        Messenger.Broadcast(14037 /*EventDefine.EVENT_GET_JACK_POT_INFO*/);
    }

    //------------------------------------------------------
    // 奖池副本信息更新
    //------------------------------------------------------
    private static void HandleUpdateJackPotInfo(string cmd)
    {
        // This update mirrors the info handler above but does not read luckType, so the previous
        // luckType stays, and it sends its own update event.
        Manager<JackPotVo>.GetIns().currentGold = int.Parse(jsonData["currentGold"].ToString());
        Manager<JackPotVo>.GetIns().rank = int.Parse(jsonData["percent"].ToString());
        Manager<JackPotVo>.GetIns().currentTime = long.Parse(jsonData["currentTime"].ToString());
        Manager<JackPotVo>.GetIns().deltaTimeServer = GameTools.GetTimeDelta(Manager<JackPotVo>.GetIns().currentTime);
        Manager<JackPotVo>.GetIns().isAuction = int.Parse(jsonData["isAuction"].ToString());
        Manager<JackPotVo>.GetIns().choice = int.Parse(jsonData["choice"].ToString());

        IList rank = (IList)jsonData["rank"];
        for (int i = 0; i < rank.Count; i++)
        {
            Manager<JackPotVo>.GetIns().percent[i] = int.Parse(rank[i].ToString());
        }
        IList signType = (IList)jsonData["signType"];
        for (int i = 0; i < rank.Count; i++)
        {
            Manager<JackPotVo>.GetIns().signType[i] = int.Parse(signType[i].ToString());
        }
        IList timeStamp = (IList)jsonData["timeStamp"];
        for (int i = 0; i < timeStamp.Count; i++)
        {
            Manager<JackPotVo>.GetIns().timeStamp[i] = long.Parse(timeStamp[i].ToString());
        }

        Messenger.Broadcast(14040 /*EventDefine.EVENT_UPDATE_JACK_POT_INFO*/);
    }

    //------------------------------------------------------
    // 奖池报名信息
    //------------------------------------------------------
    private static void HandlePoolSingInfo(string cmd)
    {
        Messenger.Broadcast(14039 /*EventDefine.EVENT_GET_POOL_SIGN_INFO*/);
    }
    //------------------------------------------------------
    // 获取奖池排名前三信息
    //------------------------------------------------------
    private static void HandleGetPoolTop3Info(string cmd)
    {
        // The reward list is always cleared, so an empty info array leaves no top-three entries.
        Manager<JackPotMgr>.GetIns().GetList().Clear();
        IList infoitems = (IList)jsonData["info"];
        if (infoitems.Count > 0)
        {
            for (int i = 0; i < infoitems.Count; i++)
            {
                JackPotVo t = new JackPotVo();
                IDictionary itemInfo = (IDictionary)infoitems[i];
                t.name = itemInfo["name"].ToString();
                t.RewardGold = int.Parse(itemInfo["reward"].ToString());
                Manager<JackPotMgr>.GetIns().AddRewardGold(t);
            }
        }
        IList rankitems = (IList)jsonData["rank"];
        // The rank list is cleared only when new ranks arrive, so an empty rank array keeps the
        // previous ranks.
        if (rankitems.Count > 0)
        {
            Manager<JackPotMgr>.GetIns().GetJackRank().Clear();
            for (int i = 0; i < rankitems.Count; i++)
            {
                Manager<JackPotMgr>.GetIns().AddJackRank(int.Parse(rankitems[i].ToString()));
            }
        }
        // luckType and reward go through setters, after both lists, and before the broadcast.
        Manager<JackPotMgr>.GetIns().SetLuckType(int.Parse(jsonData["luckType"].ToString()));
        Manager<JackPotMgr>.GetIns().SetReward(int.Parse(jsonData["reward"].ToString()));
        Messenger.Broadcast(14038 /*EventDefine.EVENT_GET_POOL_TOP3_INFO*/);
    }

    //------------------------------------------------------
    // 主界面副线阵型
    //------------------------------------------------------
    private static void HandleExtraLineUpInfo(string cmd)
    {
        // type selects which extra lineup this reply fills; LineUpMgr keys its load flag and
        // follower lists by it.
        int type = int.Parse(jsonData["type"].ToString());
        IList followerlist = (IList)jsonData["arrayList"];

        // The lineup is marked loaded even when arrayList is absent, so a reply with no list still
        // counts as a completed load.
        Manager<LineUpMgr>.GetIns().SetIsLoad(type, true);

        if (followerlist != null)
        {
            //清空该阵型
            Manager<LineUpMgr>.GetIns().ClearList(type);

            for (int i = 0; i < followerlist.Count; i++)
            {
                FollowerOnLineVo followerVo = new FollowerOnLineVo();
                IDictionary itemInfo = (IDictionary)followerlist[i];
                followerVo.InsID = int.Parse(itemInfo["instid"].ToString());
                followerVo.ResID = int.Parse(itemInfo["resid"].ToString());
                followerVo.Position = int.Parse(itemInfo["position"].ToString());

                IList skillIds = (IList)itemInfo["skillIds"];
                for (int j = 0; j < skillIds.Count; j++)
                {
                    // The skill id at array index j goes to slot j, so the server's array order
                    // decides the slot order; equipment below follows the same rule.
                    followerVo.UpdateSkill(int.Parse(skillIds[j].ToString()), j);
                }

                IList equipIds = (IList)itemInfo["equipIds"];
                for (int j = 0; j < equipIds.Count; j++)
                {
                    followerVo.UpdateEquip(int.Parse(equipIds[j].ToString()), j);
                }

                Manager<LineUpMgr>.GetIns().AddFollower(followerVo, type);

            }
        }
        // The type is sent with the event, so listeners can tell which lineup changed.
        Messenger.Broadcast<int>(14028 /*EventDefine.EVENT_INIT_EXTRA_LINE_UP*/, type);
    }

    //------------------------------------------------------
    // 主界面副线阵型更新
    //------------------------------------------------------
    private static void EventUpdateExtraLineUpInfo(string cmd)
    {
        // This rebuilds the lineup the same way as the init handler but does not set the load
        // flag, and it broadcasts a different event.
        int type = int.Parse(jsonData["type"].ToString());
        IList followerlist = (IList)jsonData["arrayList"];
        if (followerlist != null)
        {
            //清空该阵型
            Manager<LineUpMgr>.GetIns().ClearList(type);

            for (int i = 0; i < followerlist.Count; i++)
            {
                FollowerOnLineVo followerVo = new FollowerOnLineVo();
                IDictionary itemInfo = (IDictionary)followerlist[i];
                followerVo.InsID = int.Parse(itemInfo["instid"].ToString());
                followerVo.ResID = int.Parse(itemInfo["resid"].ToString());
                followerVo.Position = int.Parse(itemInfo["position"].ToString());

                IList skillIds = (IList)itemInfo["skillIds"];
                for (int j = 0; j < skillIds.Count; j++)
                {
                    followerVo.UpdateSkill(int.Parse(skillIds[j].ToString()), j);
                }

                IList equipIds = (IList)itemInfo["equipIds"];
                for (int j = 0; j < equipIds.Count; j++)
                {
                    followerVo.UpdateEquip(int.Parse(equipIds[j].ToString()), j);
                }

                Manager<LineUpMgr>.GetIns().AddFollower(followerVo, type);

            }
        }
        Messenger.Broadcast<int>(14030, type);
    }

    //----------------------------------------
    // 循环秒杀
    //----------------------------------------
    public void HandleRepeatedToggleRush(string cmd)
    {
        // The reward list is stored as the IList taken from jsonData, not as a copy.
        Manager<DropMgr>.GetIns().rewards = (IList)jsonData["reward"];
        Manager<DropMgr>.GetIns().silver = int.Parse(jsonData["silver"].ToString());
        Manager<DropMgr>.GetIns().exp = int.Parse(jsonData["exp"].ToString());

        IList followerExp = (IList)jsonData["followerExp"];
        for (int i = 0; i < followerExp.Count; i++)
        {
            // followerExp and Upgrade are filled by index, as in the suppression battle result,
            // and must fit the arrays DropMgr holds.
            Manager<DropMgr>.GetIns().followerExp[i] = int.Parse(followerExp[i].ToString());
        }

        IList isLevelUp = (IList)jsonData["isLevelUp"];
        for (int i = 0; i < isLevelUp.Count; i++)
        {
            Manager<DropMgr>.GetIns().Upgrade[i] = int.Parse(isLevelUp[i].ToString());
        }

        // The battle result is set to REPEATED before the broadcast, so listeners reading DropMgr
        // see it together with the rewards.
        Manager<DropMgr>.GetIns().battleResult = (int)EBattleResult.REPEATED;

        Messenger.Broadcast(10191 /*EventDefine.EVENT_BATTLE_LATER_CONTROL*/);
    }

    /// <summary>
    /// 龙穴相关协议
    /// </summary>
    /// <param name="cmd"></param>
    private static void HandleGetDragonAreaInfo(string cmd)
    {
        // quality keys the nest; the remaining time and hole list are stored under it, and the
        // nest is marked loaded before its holes are rebuilt.
        int quality = int.Parse(jsonData["quality"].ToString());
        int time = int.Parse(jsonData["remainTime"].ToString());

        Manager<DragonVeinMgr>.GetIns().SetNestLoaded(quality, true);
        Manager<DragonVeinMgr>.GetIns().SetDragonNest(quality, time);
        // The holes are cleared first, so the rebuilt list matches the position array exactly.
        Manager<DragonVeinMgr>.GetIns().ClearDragonHoleList(quality);
        IList infoitems = (IList)jsonData["position"];
        for (int i = 0; i < infoitems.Count; i++)
        {
            IDictionary itemInfo = (IDictionary)infoitems[i];
            int resId = int.Parse(itemInfo["resid"].ToString());
            long serverTime = long.Parse(itemInfo["timeStamp"].ToString());
            int type = int.Parse(itemInfo["type"].ToString());
            int isSelf = int.Parse(itemInfo["isSelf"].ToString());
            string name = itemInfo["name"].ToString();
            // The loop index i goes into each hole, matching the list position the "index" field
            // in later replies looks up through GetDragHole.
            DragonHoleVo holeVo = new DragonHoleVo(resId, type, serverTime, isSelf, i, name);
            Manager<DragonVeinMgr>.GetIns().AddDragonHole(quality, holeVo);
        }
        Messenger.Broadcast<int>(14020 /*EventDefine.EVENT_GET_DRAGON_NEST_INFO*/, quality);
    }

    private static void HandleGetDragonAreaPlayerInfo(string cmd)
    {
        int idx = int.Parse(jsonData["index"].ToString());
        int quality = int.Parse(jsonData["quality"].ToString());
        long time = long.Parse(jsonData["timeStamp"].ToString());
        string name = jsonData["name"].ToString();
        int remainTime = int.Parse(jsonData["remainTime"].ToString());
        int isSelf = int.Parse(jsonData["isSelf"].ToString());
        IList followers = (IList)jsonData["followers"];
        DragonHoleVo holeVo = Manager<DragonVeinMgr>.GetIns().GetDragHole(quality, idx);
        // If no hole exists at this quality and index, nothing is updated, but the event is still
        // broadcast with both values.
        if (holeVo != null)
        {
            holeVo.IsLoad = true;
            holeVo.SetTimeStamp(time);
            holeVo.Occupant = name;
            holeVo.RemainTime = remainTime;
            // The nest's Times is given the same remainTime as the hole.
            Manager<DragonVeinMgr>.GetIns().GetDragNest(quality).Times = remainTime;
            // Only the value 1 marks the hole as the player's own; any other number gives false.
            holeVo.IsSelf = isSelf == 1 ? true : false;
            holeVo.Quality = quality;
            holeVo.ClearFollowerHeadList();
            // ResID is set to the first follower, or to 0 when there are none; the head list then
            // receives every follower. For example, followers [301, 305] give ResID 301 and heads
            // 301 and 305.
            if (followers == null || followers.Count == 0)
            {
                holeVo.ResID = 0;
            }
            else
            {
                holeVo.ResID = int.Parse(followers[0].ToString());
            }
            if (followers != null)
            {
                for (int i = 0; i < followers.Count; i++)
                {
                    holeVo.AddFollowerHead(int.Parse(followers[i].ToString()));
                }
            }
        }
        Messenger.Broadcast<int, int>(14021 /*EventDefine.EVENT_GET_DRAGON_NEST_PLAYER_INFO*/, quality, idx);
    }

    private static void HandleOccupyDragonArea(string cmd)
    {
        IList result = (IList)jsonData["obtainProp"];
        // The occupation rewards are cleared and then refilled as resid and count pairs, so they
        // hold only this reply's drops.
        Manager<DragonVeinMgr>.GetIns().ClearRewardOccupy();
        for (int i = 0; i < result.Count; i++)
        {
            IDictionary itemInfo = (IDictionary)result[i];
            int resid = int.Parse(itemInfo["resid"].ToString());
            int count = int.Parse(itemInfo["count"].ToString());
            Manager<DragonVeinMgr>.GetIns().AddRewardOccupy(resid, count);
        }
        int idx = int.Parse(jsonData["index"].ToString());
        int quality = int.Parse(jsonData["quality"].ToString());
        // This reply uses the key "remainTimes", not the "remainTime" read by the nest handlers
        // above.
        int time = int.Parse(jsonData["remainTimes"].ToString());
        DragonHoleVo holeVo = Manager<DragonVeinMgr>.GetIns().GetDragHole(quality, idx);
        if (holeVo != null)
        {
            holeVo.RemainTime = time;
            Manager<DragonVeinMgr>.GetIns().GetDragNest(quality).Times = time;
        }
        Messenger.Broadcast<int>(14022 /*EventDefine.EVENT_OCCUPY_DRAGON_NEST*/, quality);
    }

    private static void HandleGiveUpDragonArea(string cmd)
    {
        // Nothing is stored on give-up; listeners handle the change from the event alone.
        Messenger.Broadcast(14048 /*EventDefine.EVENT_GIVEUP_DRAGON_NEST*/);
    }

    //循环秒杀时间刷新
    private static void HandelGetToggleColdDownTime(string cmd)
    {
        // The endTime value is stored as-is into remainTime.
        Manager<ToggleMgr>.GetIns().remainTime = long.Parse(jsonData["endTime"].ToString());
    }

    //清理循环秒杀冷却
    private static void HandelClearToggleTime(string cmd)
    {
        // Clearing the cooldown sets remainTime to 0 before listeners are notified.
        Manager<ToggleMgr>.GetIns().remainTime = 0;
        Messenger.Broadcast(14049 /*EventDefine.EVENT_CLEAR_TOGGLE_TIME*/);
    }
    //刷新循环秒杀时间
    private static void HandelRefreshToggleTime(string cmd)
    {
        Messenger.Broadcast(14051 /*EventDefine.EVENT_REFRESH_TOGGLE_TIME*/);
    }

    private static void HandleRecordPaySuccess(string cmd)
    {
        string message = jsonData["message"].ToString();
        // The server text is shown directly as the tip; it is not a message id.
        GameTools.ShowTips(message);
        Messenger.Broadcast(14033 /*EventDefine.RECORD_PAY_SUCCESS*/);
    }

    private static void HandleSaleSoul(string cmd)
    {
        int soulValue = int.Parse(jsonData["soulValue"].ToString());
        // The soul value is added to the running total, not assigned, and the same amount is sent
        // with the event.
        PlayerInfo.GetIns().soulValue += soulValue;
        Messenger.Broadcast<int>(14053 /*EventDefine.SALE_SOUL*/, soulValue);
    }
    private static void HandleMysteriousShopInfo(string cmd)
    {

        // The item list is cleared before the rebuild. The time stamp is stored on the
        // MysteriousShopVo singleton, while the refresh count goes to MysteriousShopMgr.
        Manager<MysteriousShopMgr>.GetIns().GetList().Clear();
        long lefttime = long.Parse(jsonData["timeStamp"].ToString());
        Manager<MysteriousShopVo>.GetIns().leftTime = lefttime;

        // Here the server's refresh count replaces the local one; the refresh handler below
        // increments it instead.
        int flushnum = int.Parse(jsonData["refreshCount"].ToString());
        Manager<MysteriousShopMgr>.GetIns().SetRefreshTimes(flushnum);
        IList list = (IList)jsonData["items"];
        // An empty items array leaves the shop list empty but still sends the event.
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                MysteriousShopVo t = new MysteriousShopVo();
                IDictionary itemInfo = (IDictionary)list[i];
                t.resid = int.Parse(itemInfo["resId"].ToString());
                t.count = int.Parse(itemInfo["count"].ToString());
                t.isDrawed = int.Parse(itemInfo["isDrawed"].ToString());
                Manager<MysteriousShopMgr>.GetIns().AddMysteriousShop(t);
            }
        }
        Messenger.Broadcast(14054 /*EventDefine.EVENT_GET_MYSTERIOUSSHOP_INFO*/);
    }

    private static void HandleRefreshMysteriousShopInfo(string cmd)
    {
        Manager<MysteriousShopMgr>.GetIns().GetList().Clear();
        long lefttime = long.Parse(jsonData["timeStamp"].ToString());
        // The refresh reply carries no refresh count, so the count is increased locally.
        Manager<MysteriousShopVo>.GetIns().leftTime = lefttime;
        IList list = (IList)jsonData["items"];
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                MysteriousShopVo t = new MysteriousShopVo();
                IDictionary itemInfo = (IDictionary)list[i];
                t.resid = int.Parse(itemInfo["resId"].ToString());
                t.count = int.Parse(itemInfo["count"].ToString());
                //表示是否已领取
                t.isDrawed = int.Parse(itemInfo["isDrawed"].ToString());
                Manager<MysteriousShopMgr>.GetIns().AddMysteriousShop(t);
            }
        }
        int timescount = Manager<MysteriousShopMgr>.GetIns().GetRefreshTimes();
        // The count is raised by one per refresh reply, so 2 becomes 3; it is set back to the
        // server's value on the next full info reply.
        Manager<MysteriousShopMgr>.GetIns().SetRefreshTimes(timescount + 1);
        Messenger.Broadcast(14056 /*EventDefine.REFRESH_MYSTERIOUSSHOP*/);
    }

    public static void HandleMysteriousShopExchange(string cmd)
    {
        Messenger.Broadcast(14057 /*EventDefine.EVENT_MYSTERIOUSSHOP_EXCHANGE*/);
    }
    public static void HandleMysteriousShopExchangeEvent(string cmd)
    {
        // Exchange entries use the keys "resid" and "num", unlike "resId" and "count" in the shop
        // info replies.
        IList list = (IList)jsonData["Exchangeitem"];
        if (list.Count > 0)
        {
            for (int i = 0; i < list.Count; i++)
            {
                MysteriousShopVo t = new MysteriousShopVo();
                IDictionary itemInfo = (IDictionary)list[i];
                t.resid = int.Parse(itemInfo["resid"].ToString());
                t.count = int.Parse(itemInfo["num"].ToString());
                t.isDrawed = int.Parse(itemInfo["isDrawed"].ToString());
                Manager<MysteriousShopMgr>.GetIns().UpdateMysteriousShop(t);
                // An event is broadcast for each exchanged item with its resid, so two items send
                // two events.
                Messenger.Broadcast<int>(14058 /*EventDefine.MYSTERIOUSSHOP_EXCHANGE_EVENT*/, t.resid);
            }
        }
    }

    public static void HandleReNameEvent(string cmd)
    {
        Messenger.Broadcast(14060 /*EventDefine.EVENT_RENAME_RETURN*/);
        // The log line is written after the event has been sent.
        Debug.Log("HandleReNameEvent");
    }
    private static void HandlePlatformName(string cmd)
    {
        // The name is stored only when "username" is present; otherwise nothing changes and no
        // event is sent.
        if (jsonData.Contains("username"))
        {
            string username = jsonData["username"].ToString();
            GameTools.SetFirstLoginUserName(username);
        }
    }

    private static void HandleGetOpenServerReward(string cmd)
    {
        // The payload order is fixed: index 0 is "get" and index 1 is "day".
        int[] data = new int[2] { int.Parse(jsonData["get"].ToString()), int.Parse(jsonData["day"].ToString()) };
        Messenger.Broadcast<int[]>(14103 /*EventDefine.EVENT_GET_OPEN_SERVER_REWARD*/, data);
    }

    private static void HandleOpenServerReward(string cmd)
    {
        // This uses the same two-value payload layout as the handler above, but sends a separate
        // event.
        int[] data = new int[2] { int.Parse(jsonData["get"].ToString()), int.Parse(jsonData["day"].ToString()) };
        Messenger.Broadcast<int[]>(14104 /*EventDefine.EVENT_OPEN_SERVER_REWARD*/, data);
    }

    private static void HandleGetDaySignInfo(string cmd)
    {
        // Both lists are cleared before they are refilled, so each reply fully replaces the
        // sign-in and need-count data.
        Manager<LandingAwardMgr>.GetIns().timeStamp = long.Parse(jsonData["timeStamp"].ToString());
        IList recordList = (IList)jsonData["signInfo"];
        Manager<LandingAwardMgr>.GetIns().ClearSignInfoList();
        for (int i = 0; i < recordList.Count; i++)
        {
            Manager<LandingAwardMgr>.GetIns().AddSignInfo(int.Parse(recordList[i].ToString()));
        }

        IList needCountList = (IList)jsonData["needCount"];
        Manager<LandingAwardMgr>.GetIns().ClearNeedCountList();
        for (int i = 0; i < needCountList.Count; i++)
        {
            Manager<LandingAwardMgr>.GetIns().AddNeedCount(int.Parse(needCountList[i].ToString()));
        }

        Messenger.Broadcast(14107 /*EventDefine.EVENT_GET_DAY_SIGN_INFO*/);
    }

    private static void HandleGetDaySignReward(string cmd)
    {
        // resid and count overwrite the previous sign-in reward.
        Manager<LandingAwardMgr>.GetIns().resid = int.Parse(jsonData["resid"].ToString());
        Manager<LandingAwardMgr>.GetIns().count = int.Parse(jsonData["count"].ToString());
        Messenger.Broadcast(14108 /*EventDefine.EVENT_GET_DAY_SIGN_REWARD*/);
    }

    private static void HandleRebateIsOpen(string cmd)
    {
        // All five activity fields are overwritten together before listeners are notified.
        Manager<LandingAwardMgr>.GetIns().type = int.Parse(jsonData["type"].ToString());
        Manager<LandingAwardMgr>.GetIns().endTime = long.Parse(jsonData["endTime"].ToString());
        Manager<LandingAwardMgr>.GetIns().DaySignRewardType = int.Parse(jsonData["DaySignRewardType"].ToString());
        Manager<LandingAwardMgr>.GetIns().openServerRewardType = int.Parse(jsonData["openServerRewardType"].ToString());
        Manager<LandingAwardMgr>.GetIns().chargeType = int.Parse(jsonData["chargeType"].ToString());
        Messenger.Broadcast(10225 /*EventDefine.EVENT_REBATE_IS_OPEN*/);
    }

    private static void HandleGetRebateInfo(string cmd)
    {
        Manager<LandingAwardMgr>.GetIns().consume = int.Parse(jsonData["consume"].ToString());
        // The item info is stored as the IList from jsonData without being parsed into objects.
        Manager<LandingAwardMgr>.GetIns().infos = (IList)jsonData["itemInfo"];
        Messenger.Broadcast(10226 /*EventDefine.EVENT_GET_REBATE_INFO*/);
    }

    private static void HandleGetRebate(string cmd)
    {
        // The instid is passed only as the event payload; nothing is written to a manager.
        Messenger.Broadcast<int>(10227 /*EventDefine.EVENT_GET_REBATE*/, int.Parse(jsonData["instid"].ToString()));
    }

    private static void HandleReconnect(string cmd)
    {
        // No state is touched; the reconnect event is only sent on.
        Messenger.Broadcast(10228 /*EventDefine.EVENT_RECONNECT*/);
    }

    private static void HandleGetTreasureBoxPreview(string cmd)
    {
        IList itemList = (IList)jsonData["itemList"];
        // A new list is built on each call and passed as the event payload, not stored in a
        // manager, so listeners must keep it if they need it.
        List<RewardVO> rewardList = new List<RewardVO>();
        for (int i = 0; i < itemList.Count; i++)
        {
            IDictionary itemInfo = (IDictionary)itemList[i];
            int itemID = int.Parse(itemInfo["itemId"].ToString());
            int itemCount = int.Parse(itemInfo["itemCount"].ToString());
            // Each preview entry becomes a RewardVO made from itemId and itemCount.
            RewardVO rewardVO = new RewardVO(itemID, itemCount);
            rewardList.Add(rewardVO);
        }
        Messenger.Broadcast<List<RewardVO>>(10229 /*EventDefine.EVENT_GET_TREASURE_BOX_REWARD_PREVIEW*/, rewardList);
    }
}
