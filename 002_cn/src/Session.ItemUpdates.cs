/*
 * Applies pushed server messages to the client's local caches. Each static handler reads fields
 * from the shared, already-parsed jsonData, builds a value object such as FollowerVo, EquipVo or
 * SkillVo, hands it to the matching Manager<T> singleton, and then raises a Messenger event so
 * listeners can refresh. None of these handlers reads its cmd argument, so jsonData must already
 * hold the current message when a handler runs. Several handlers end by fetching the
 * beginner-guide window and, if it exists, the player's level meets a threshold and that guide
 * step is not yet triggered, start the step. Numbers are parsed with int.Parse on ToString(), so a
 * malformed value throws partway and leaves any entries handled before it already applied.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Session : MonoBehaviour
{
    #region IDiscipleService
    //召唤神将
    static void HandleEventAddSoul(string cmd)
    {
        // The soul arrives as one dictionary under "soul", and only resid and count are copied, so
        // the other FollowerVo fields keep their initial values.
        IDictionary dic = ((IDictionary)jsonData["soul"]);
        FollowerVo soul = new FollowerVo();
        soul.resId = int.Parse(dic["resid"].ToString());
        soul.soulCount = int.Parse(dic["count"].ToString());
        Manager<SoulMgr>.GetIns().AddSoulDic(soul);
        // Listeners get the resource id, because resid is the only identifier this message gives
        // for a soul.
        Messenger.Broadcast<int>(EventID.ADDSOUL, soul.resId);
        //处理引导
        BeginnerGuideWnd wnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        // When GetWnd yields null, the guide check is skipped entirely.
        if (wnd != null)
        {
            // The break guide starts only at player level 22 or higher, and only while IsTriggered
            // reports DiscipleBreak as not yet fired. The soul update handler repeats this same
            // check.
            if (PlayerInfo.GetIns().lv >= 22 && !wnd.IsTriggered(TriggerGuideIndex.DiscipleBreak))
            {
                wnd.BroadcastTriggerGuide_Break();
            }
        }
    }

    /// <summary>
    /// Removes each soul whose resid is listed under "resid". A missing list is tolerated and does
    /// nothing.
    /// </summary>
    static void HandleEventDelSoul(string cmd)
    {
        IList list = (IList)jsonData["resid"];
        if (list != null)
        {
            int soulId = 0;
            // Each id is deleted and then broadcast before the next one, so listeners see one
            // DELSOUL event per id, in list order.
            for (int i = 0; i < list.Count; i++)
            {
                soulId = int.Parse(list[i].ToString());
                Manager<SoulMgr>.GetIns().DelSoul(soulId);
                Messenger.Broadcast<int>(EventID.DELSOUL, soulId);
            }
        }
    }

    /// <summary>
    /// Same flow as adding a soul, but for a batch under "soulList". The guide check runs once
    /// after the loop, even for an empty list.
    /// </summary>
    static void HandleEventUpdateSoul(string cmd)
    {
        IList list = (IList)jsonData["soulList"];
        // "soulList" is cast and counted directly, so this handler expects the key to be present.
        for (int i = 0; i < list.Count; i++)
        {
            FollowerVo updateSoul = new FollowerVo();
            IDictionary dic = ((IDictionary)list[i]);
            updateSoul.resId = int.Parse(dic["resid"].ToString());
            updateSoul.soulCount = int.Parse(dic["count"].ToString());
            Manager<SoulMgr>.GetIns().UpdateSoul(updateSoul);
            Messenger.Broadcast<int>(EventID.UPDATESOUL, updateSoul.resId);
        }

        //处理引导
        BeginnerGuideWnd wnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        if (wnd != null)
        {
            if (PlayerInfo.GetIns().lv >= 22 && !wnd.IsTriggered(TriggerGuideIndex.DiscipleBreak))
            {
                wnd.BroadcastTriggerGuide_Break();
            }
        }
    }
    //添加跟随者（英雄）
    static void HandleEventAddFollower(string cmd)
    {
        // Parsing is delegated to FollowerVo.DicToClass, so the keys that are read are defined
        // there.
        IDictionary dic = ((IDictionary)jsonData["follower"]);
        FollowerVo follower = FollowerVo.DicToClass(dic);
        Manager<FollowerMgr>.GetIns().AddFollowerDic(follower);
        // Followers are announced by instId, whereas souls are announced by resId.
        Messenger.Broadcast<int>(EventID.ADDFOLLOWER, follower.instId);
    }

    static void HandleEventDelFollower(string cmd)
    {
        // Ids under "instid" are instance ids. Each one gets one DelFollower call and one
        // DELFOLLOWER event.
        IList list = (IList)jsonData["instid"];
        if (list != null)
        {
            int instId = 0;
            for (int i = 0; i < list.Count; i++)
            {
                instId = int.Parse(list[i].ToString());
                Manager<FollowerMgr>.GetIns().DelFollower(instId);
                Messenger.Broadcast<int>(EventID.DELFOLLOWER, instId);
            }
        }
    }

    static void HandleEventUpdateFollower(string cmd)
    {
        // Each entry under "followers" is converted and applied separately, so a failure midway
        // leaves the earlier followers already updated.
        IList list = (IList)jsonData["followers"];
        for (int i = 0; i < list.Count; i++)
        {
            IDictionary dic = ((IDictionary)list[i]);
            FollowerVo follower = FollowerVo.DicToClass(dic);
            Manager<FollowerMgr>.GetIns().UpdateFollower(follower);
            Messenger.Broadcast<int>(EventID.UPDATEFOLLOWER, follower.instId);
        }
    }
    #endregion

    #region IEquipService
    //添加装备
    static void HandleEventAddEquip(string cmd)
    {
        IDictionary dic = ((IDictionary)jsonData["equip"]);
        EquipVo equip = new EquipVo();
        equip.instId = int.Parse(dic["instid"].ToString());
        equip.resId = int.Parse(dic["resid"].ToString());
        equip.followerId = int.Parse(dic["follower"].ToString());
        equip.lv = int.Parse(dic["lv"].ToString());
        // Quality is not in the message; it comes from the static prop table entry for resid and
        // decides how many hole keys are read. For example, quality 3 makes a two-element hole
        // array from hole1 and hole2, while quality 4 or 5 reads hole1 to hole3.
        int quality = int.Parse(BaseData.GetInst().GetPropData(equip.resId)["quality"].ToString());
        // Only qualities 2 to 5 create a hole array here. Any other quality leaves equip.hole as
        // EquipVo initialised it, and no hole keys are read.
        if (quality == 2)
        {
            equip.hole = new int[1];
            equip.hole[0] = int.Parse(dic["hole1"].ToString());
        }
        else if (quality == 3)
        {
            equip.hole = new int[2];
            equip.hole[0] = int.Parse(dic["hole1"].ToString());
            equip.hole[1] = int.Parse(dic["hole2"].ToString());
        }
        else if (quality == 4 || quality == 5)
        {
            equip.hole = new int[3];
            equip.hole[0] = int.Parse(dic["hole1"].ToString());
            equip.hole[1] = int.Parse(dic["hole2"].ToString());
            equip.hole[2] = int.Parse(dic["hole3"].ToString());
        }
        equip.propertyValue1 = int.Parse(dic["property1"].ToString());
        equip.propertyValue2 = int.Parse(dic["property2"].ToString());
        equip.price = int.Parse(dic["price"].ToString());
        // cType from the same table picks the category code passed to AddEquipDic: 4 maps to 1, 12
        // to 2, 11 to 3 and 13 to 4.
        int baseType = int.Parse(BaseData.GetInst().GetPropData(equip.resId)["cType"].ToString());
        switch (baseType)
        {
            case 4:
                Manager<EquipMgr>.GetIns().AddEquipDic(equip, 1);
                break;
            case 11:
                Manager<EquipMgr>.GetIns().AddEquipDic(equip, 3);
                break;
            case 12:
                Manager<EquipMgr>.GetIns().AddEquipDic(equip, 2);
                break;
            case 13:
                Manager<EquipMgr>.GetIns().AddEquipDic(equip, 4);
                break;
        }
        // An item with any other cType is not stored, but ADDEQUIP is still broadcast with its
        // instance id.
        Messenger.Broadcast<int>(EventID.ADDEQUIP, equip.instId);

        //处理引导
        BeginnerGuideWnd wnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        if (wnd != null)
        {
            // The inlay guide needs level 20 and is handed the newly built equip object.
            if (PlayerInfo.GetIns().lv >= 20 && !wnd.IsTriggered(TriggerGuideIndex.EquipInlay))
            {
                wnd.BroadcastTriggerGuide_Inlay(equip);
            }
        }
    }

    static void HandleEventDelEquip(string cmd)
    {
        // Each id is passed to DelEquip with 0 as the second argument, whatever category code the
        // item was added with.
        IList list = (IList)jsonData["instid"];
        int instId = 0;
        for (int i = 0; i < list.Count; i++)
        {
            instId = int.Parse(list[i].ToString());
            Manager<EquipMgr>.GetIns().DelEquip(instId, 0);
            Messenger.Broadcast<int>(EventID.DELEQUIP, instId);
        }
    }

    static void HandleEventUpdateEquip(string cmd)
    {
        // Parses the same fields as HandleEventAddEquip, so a change to the message layout has to
        // be made in both handlers.
        IDictionary dic = ((IDictionary)jsonData["equip"]);
        EquipVo equip = new EquipVo();
        equip.instId = int.Parse(dic["instid"].ToString());
        equip.resId = int.Parse(dic["resid"].ToString());
        equip.followerId = int.Parse(dic["follower"].ToString());
        equip.lv = int.Parse(dic["lv"].ToString());
        int quality = int.Parse(BaseData.GetInst().GetPropData(equip.resId)["quality"].ToString());
        // Here any quality of 2 or less reads one hole, so quality 1 also gets a one-element
        // array. Qualities above 5 still leave hole untouched.
        if (quality <= 2)
        {
            equip.hole = new int[1];
            equip.hole[0] = int.Parse(dic["hole1"].ToString());
        }
        else if (quality == 3)
        {
            equip.hole = new int[2];
            equip.hole[0] = int.Parse(dic["hole1"].ToString());
            equip.hole[1] = int.Parse(dic["hole2"].ToString());
        }
        else if (quality == 4 || quality == 5)
        {
            equip.hole = new int[3];
            equip.hole[0] = int.Parse(dic["hole1"].ToString());
            equip.hole[1] = int.Parse(dic["hole2"].ToString());
            equip.hole[2] = int.Parse(dic["hole3"].ToString());
        }
        equip.propertyValue1 = int.Parse(dic["property1"].ToString());
        equip.propertyValue2 = int.Parse(dic["property2"].ToString());
        equip.price = int.Parse(dic["price"].ToString());
        // The update passes the literal 0 as category, without the cType lookup the add handler
        // does, and it announces the change with MODEQUIP.
        Manager<EquipMgr>.GetIns().UpdateEquip(equip, 0);
        Messenger.Broadcast<int>(EventID.MODEQUIP, equip.instId);
    }
    #endregion

    #region IEquipFactoryService
    //升级消息
    static void HandEventEquipFlyup(string cmd)
    {
        // The new flyUp value is stored on the EquipMgr singleton first and then read back for the
        // broadcast, so listeners receive the stored value.
        Manager<EquipMgr>.GetIns().flyUp = int.Parse(jsonData["flyUp"].ToString());
        Messenger.Broadcast<int>(EventID.FLYUP, Manager<EquipMgr>.GetIns().flyUp);
    }
    //添加材料
    static void HandleEventAddMaterial(string cmd)
    {
        // cType is looked up per entry in the static prop table by its resid, and it routes the
        // entry: material and gem types go to MaterialMgr, pattern types go to PatternMgr.
        int cType = 0;
        IList list = (IList)jsonData["material"];
        for (int i = 0; i < list.Count; i++)
        {
            IDictionary dic = ((IDictionary)list[i]);
            cType = int.Parse(BaseData.GetInst().GetPropData(int.Parse(dic["resid"].ToString()))["cType"].ToString());
            // The three checks are independent ifs, so an entry whose cType satisfies more than
            // one predicate is added to each matching store. An entry matching none is skipped
            // without any event.
            if (IsMaterial(cType))
            {
                MaterialVo mVo = new MaterialVo();
                mVo.resId = int.Parse(dic["resid"].ToString());
                mVo.count = int.Parse(dic["count"].ToString());
                Manager<MaterialMgr>.GetIns().Addmaterial(mVo, 0);
                Messenger.Broadcast<int>(EventID.ADDMATERIAL, mVo.resId);
            }
            if (IsPattern(cType))
            {
                PatternVo pattern = new PatternVo();
                pattern.resId = int.Parse(dic["resid"].ToString());
                pattern.count = int.Parse(dic["count"].ToString());
                Manager<PatternMgr>.GetIns().AddPattern(pattern, 0);
                Messenger.Broadcast<int>(EventID.ADDPATTERN, pattern.resId);

                //处理引导  原需求：获得新图纸，播新手引导
                BeginnerGuideWnd wnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
                // The forge guide is checked inside the loop for every pattern entry, at level 14
                // or higher, and the IsTriggered test stops it from restarting once it is
                // recorded.
                if (wnd != null)
                {
                    if (PlayerInfo.GetIns().lv >= 14 && !wnd.IsTriggered(TriggerGuideIndex.EquipForge))
                    {
                        wnd.BroadcastTriggerGuide_Forge();
                    }
                }
            }
            if (IsGem(cType))
            {
                MaterialVo mVo = new MaterialVo();
                mVo.resId = int.Parse(dic["resid"].ToString());
                mVo.count = int.Parse(dic["count"].ToString());
                Manager<MaterialMgr>.GetIns().Addmaterial(mVo, 0);
                Messenger.Broadcast<int>(EventID.ADDMATERIAL, mVo.resId);
            }
        }

        //处理引导
        BeginnerGuideWnd wndt = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        // The compose guide is checked once after the loop, at level 16 or higher, whatever kinds
        // of entries arrived and even when the list is empty.
        if (wndt != null)
        {
            if (PlayerInfo.GetIns().lv >= 16 && !wndt.IsTriggered(TriggerGuideIndex.EquipCompose))
            {
                wndt.BroadcastTriggerGuide_Compose();
            }
        }
    }
    //删除材料
    static void HandleEventDelMaterial(string cmd)
    {
        int cType = 0;
        int resId = 0;
        // The "resid" list holds plain resource ids, and each is classified through the prop table
        // the same way as in HandleEventAddMaterial.
        IList list = (IList)jsonData["resid"];
        for (int i = 0; i < list.Count; i++)
        {
            cType = int.Parse(BaseData.GetInst().GetPropData(int.Parse(list[i].ToString()))["cType"].ToString());
            if (IsMaterial(cType))
            {
                resId = int.Parse(list[i].ToString());
                Manager<MaterialMgr>.GetIns().Delmaterial(resId);
                Messenger.Broadcast<int>(EventID.DELMATERIAL, resId);
            }
            // Pattern removals go to PatternMgr but broadcast DELMATERIAL, the same event used for
            // materials and gems, so the event alone does not tell listeners which kind was
            // removed.
            if (IsPattern(cType))
            {
                resId = int.Parse(list[i].ToString());
                Manager<PatternMgr>.GetIns().DelPattern(resId);
                Messenger.Broadcast<int>(EventID.DELMATERIAL, resId);
            }
            if (IsGem(cType))
            {
                resId = int.Parse(list[i].ToString());
                Manager<MaterialMgr>.GetIns().Delmaterial(resId);
                Messenger.Broadcast<int>(EventID.DELMATERIAL, resId);
            }
        }
    }
    //更改材料
    static void HandleEventUpdateMaterial(string cmd)
    {
        int cType = 0;
        // Mirrors HandleEventAddMaterial with update calls instead: materials and gems raise
        // MODCOUNT, patterns raise UPPATTERN, and no guide step is checked.
        IList list = (IList)jsonData["material"];
        for (int i = 0; i < list.Count; i++)
        {
            IDictionary dic = ((IDictionary)list[i]);
            cType = int.Parse(BaseData.GetInst().GetPropData(int.Parse(dic["resid"].ToString()))["cType"].ToString());
            if (IsMaterial(cType))
            {
                MaterialVo mVo = new MaterialVo();
                mVo.resId = int.Parse(dic["resid"].ToString());
                mVo.count = int.Parse(dic["count"].ToString());
                Manager<MaterialMgr>.GetIns().UpdateMaterial(mVo, 0);
                Messenger.Broadcast<int>(EventID.MODCOUNT, mVo.resId);
            }
            if (IsPattern(cType))
            {
                PatternVo pattern = new PatternVo();
                pattern.resId = int.Parse(dic["resid"].ToString());
                pattern.count = int.Parse(dic["count"].ToString());
                Manager<PatternMgr>.GetIns().UpPattern(pattern, 0);
                Messenger.Broadcast<int>(EventID.UPPATTERN, pattern.resId);
            }
            if (IsGem(cType))
            {
                MaterialVo mVo = new MaterialVo();
                mVo.resId = int.Parse(dic["resid"].ToString());
                mVo.count = int.Parse(dic["count"].ToString());
                Manager<MaterialMgr>.GetIns().UpdateMaterial(mVo, 0);
                Messenger.Broadcast<int>(EventID.MODCOUNT, mVo.resId);
            }
        }
    }
    #endregion

    #region ISkillService
    //添加技能
    static void HandleEventAddSkill(string cmd)
    {
        // The follower key is read as "followerId" here, while the update handler reads
        // "followerid", so each must match the message it parses.
        IDictionary skill = ((IDictionary)jsonData["skill"]);
        SkillVo skillVo = new SkillVo();
        skillVo.instId = int.Parse(skill["instid"].ToString());
        skillVo.resId = int.Parse(skill["resid"].ToString());
        skillVo.followerId = int.Parse(skill["followerId"].ToString());
        // pos is read only when the skill belongs to a follower (followerId not 0). Otherwise pos
        // keeps SkillVo's starting value and no pos key is needed.
        if (skillVo.followerId != 0)
        {
            skillVo.pos = int.Parse(skill["pos"].ToString());
        }
        skillVo.price = int.Parse(skill["worth"].ToString());
        Manager<SkillMgr>.GetIns().AddSkillDic(skillVo);
        // Adding a skill announces it with MODSKILL, keyed by instance id.
        Messenger.Broadcast<int>(EventID.MODSKILL, skillVo.instId);

        //处理引导
        BeginnerGuideWnd wnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        if (wnd != null)
        {
            // The skill guide needs level 5 and is handed the new SkillVo.
            if (PlayerInfo.GetIns().lv >= 5 && !wnd.IsTriggered(TriggerGuideIndex.AddSkill))
            {
                wnd.BroadcastTriggerGuide_Skill(skillVo);
            }
        }
    }

    static void HandleEventDelSkill(string cmd)
    {
        // Deletes each listed instance id through SkillMgr.DelSkill. Unlike the other delete
        // handlers in this class, this one broadcasts no event.
        IList listSkill = (IList)jsonData["skills"];
        int size = listSkill.Count;
        int instId = 0;
        for (int i = 0; i < size; i++)
        {
            instId = int.Parse(listSkill[i].ToString());
            Manager<SkillMgr>.GetIns().DelSkill(instId);
        }
    }

    static void HandleEventUpdateSkill(string cmd)
    {
        IDictionary skill = ((IDictionary)jsonData["skill"]);
        SkillVo skillVo = new SkillVo();
        // exchangeid is read first because a non-zero value replaces resId a few lines below.
        skillVo.exchangeid = int.Parse(skill["exchangeid"].ToString());
        skillVo.resId = int.Parse(skill["resid"].ToString());
        skillVo.instId = int.Parse(skill["instid"].ToString());
        skillVo.followerId = int.Parse(skill["followerid"].ToString());
        if (skillVo.followerId != 0)
        {
            skillVo.pos = int.Parse(skill["pos"].ToString());
        }
        // For example, resid 100 with exchangeid 0 keeps resId 100, but resid 100 with exchangeid
        // 250 stores resId 250.
        if (skillVo.exchangeid != 0)
        {
            skillVo.resId = skillVo.exchangeid;
        }
        skillVo.price = int.Parse(skill["worth"].ToString());
        Manager<SkillMgr>.GetIns().UpdateSkill(skillVo);
        Messenger.Broadcast<int>(EventID.UPDATESKILL, skillVo.instId);
    }
    #endregion

    #region IPackageService
    //添加道具
    static void HandleEventAddProp(string cmd)
    {
        // Each entry under "prop" becomes a PackageVo carrying only resid and count.
        IList list = (IList)jsonData["prop"];
        for (int i = 0; i < list.Count; i++)
        {
            PackageVo prop = new PackageVo();
            IDictionary dic = ((IDictionary)list[i]);
            prop.resId = int.Parse(dic["resid"].ToString());
            prop.count = int.Parse(dic["count"].ToString());
            Manager<PackageMgr>.GetIns().AddProp(prop);
            // ADDPROP has no argument and is raised once per entry, so a batch of three props
            // raises it three times.
            Messenger.Broadcast(EventID.ADDPROP);
        }
    }

    static void HandleEventDelProp(string cmd)
    {
        // Ids under "resid" are resource ids, removed one at a time with a DELPROP broadcast after
        // each.
        IList list = (IList)jsonData["resid"];
        for (int i = 0; i < list.Count; i++)
        {
            Manager<PackageMgr>.GetIns().DelProp(int.Parse(list[i].ToString()));
            Messenger.Broadcast(EventID.DELPROP);
        }
    }

    static void HandleEventUpdateProp(string cmd)
    {
        // bCheckYuFu ends up true if any updated prop has resId 71902 or 71903, and once set it
        // stays true for the rest of the loop.
        bool bCheckYuFu = false;
        IList list = (IList)jsonData["prop"];
        for (int i = 0; i < list.Count; i++)
        {
            PackageVo prop = new PackageVo();
            IDictionary dic = ((IDictionary)list[i]);
            prop.resId = int.Parse(dic["resid"].ToString());
            prop.count = int.Parse(dic["count"].ToString());
            Manager<PackageMgr>.GetIns().UpdateProp(prop);
            Messenger.Broadcast(EventID.MODPROP);
            if (!bCheckYuFu && prop.resId == 71902 || prop.resId == 71903)
            {
                bCheckYuFu = true;
            }
        }

        //处理引导
        BeginnerGuideWnd wnd = (BeginnerGuideWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_BeginnerGuide);
        // At most one guide starts after the loop. The transfer guide starts when bCheckYuFu is
        // set, the level is 20 or more and it has not fired. Otherwise the cultivate guide starts
        // at level 15 or more if it has not fired. For example, a level 18 player updating 71902
        // fails the transfer level test and falls through to cultivate.
        if (bCheckYuFu && wnd != null && PlayerInfo.GetIns().lv >= 20 && !wnd.IsTriggered(TriggerGuideIndex.DiscipleTransfer))
        {
            wnd.BroadcastTriggerGuide_Transfer();
        }
        else if (wnd != null && PlayerInfo.GetIns().lv >= 15 && !wnd.IsTriggered(TriggerGuideIndex.DiscipleCultivate))
        {
            wnd.BroadcastTriggerGuide_Cultivate();
        }
    }

    #endregion

    #region IAuctionService
    //拍卖更新
    static void HandleEventUpdateAuction(string cmd)
    {
        // The auction fields sit directly on jsonData rather than in a nested dictionary.
        AuctionVo auctionVo = new AuctionVo();
        auctionVo.instId = int.Parse(jsonData["instId"].ToString());
        auctionVo.owner = jsonData["owner"].ToString();
        auctionVo.worth = int.Parse(jsonData["worth"].ToString());
        auctionVo.timeOut = int.Parse(jsonData["timeOut"].ToString());
        // state is 1 when the owner string exactly equals the local player's name (case-sensitive)
        // and 0 otherwise.
        if (PlayerInfo.GetIns().name.Equals(jsonData["owner"].ToString()))
        {
            auctionVo.state = 1;
        }
        else
        {
            auctionVo.state = 0;
        }
        // isFirst is 1 whenever any owner is set, and an empty owner yields 0.
        if (auctionVo.owner != null && !auctionVo.owner.Equals(string.Empty))
        {
            auctionVo.isFirst = 1;
        }
        else
        {
            auctionVo.isFirst = 0;
        }
        Manager<AuctionMgr>.GetIns().UpdateAuction(auctionVo);
        Messenger.Broadcast(EventID.GETAUCTION);
    }

    //拍卖记录
    static void HandleGetAuctionRecord(string cmd)
    {
        // The record list is emptied before refilling, so afterwards it holds exactly the entries
        // of this message and nothing from earlier ones.
        Manager<AuctionMgr>.GetIns().GetRecordlist(false).Clear();
        IList list = (IList)jsonData["recordList"];
        for (int i = 0; i < list.Count; i++)
        {
            AuctionVo auctionVo = new AuctionVo();
            IDictionary dic = ((IDictionary)list[i]);
            auctionVo.resid = int.Parse(dic["resid"].ToString());
            auctionVo.count = int.Parse(dic["count"].ToString());
            auctionVo.worth = int.Parse(dic["worth"].ToString());
            auctionVo.owner = dic["owner"].ToString();
            auctionVo.instId = int.Parse(dic["instid"].ToString());
            Manager<AuctionMgr>.GetIns().AddRecord(auctionVo);
        }

        // GETAUCTIONRECORD is broadcast once, after the whole list is rebuilt, even when it is
        // empty.
        Messenger.Broadcast(EventID.GETAUCTIONRECORD);
    }

    #endregion

    #region ISkillChipService
    //名将录添加
    static void HandleEventAddResidue(string cmd)
    {
        // The add message names the skill with "skillId", while the delete and update handlers
        // read "skillid".
        SkillChipVo skillChipVo = new SkillChipVo();
        skillChipVo.skillresid = int.Parse(jsonData["skillId"].ToString());
        skillChipVo.haveCompound = int.Parse(jsonData["haveCompound"].ToString());
        skillChipVo.worth = int.Parse(jsonData["worth"].ToString());
        // Each residue entry becomes its own SkillChipVo with resid and count, appended to the
        // parent's residues list. Since the list is not assigned here, SkillChipVo must create it
        // itself.
        IList list = (IList)jsonData["residue"];
        for (int i = 0; i < list.Count; i++)
        {
            SkillChipVo resiVo = new SkillChipVo();
            IDictionary dic = ((IDictionary)list[i]);
            resiVo.resId = int.Parse(dic["resid"].ToString());
            resiVo.count = int.Parse(dic["count"].ToString());
            skillChipVo.residues.Add(resiVo);
        }
        Manager<SkillChipMgr>.GetIns().AddSkillChip(skillChipVo);
        Messenger.Broadcast<int>(EventID.ADDSKILLCHIP, skillChipVo.skillresid);
    }

    //名将录删除
    static void HandleEventDelResidue(string cmd)
    {
        SkillChipVo skillChipVo = new SkillChipVo();
        // Only the skill resource id is set, so DeleSkill gets an otherwise fresh SkillChipVo.
        skillChipVo.skillresid = int.Parse(jsonData["skillid"].ToString());
        Manager<SkillChipMgr>.GetIns().DeleSkill(skillChipVo);
        Messenger.Broadcast<int>(EventID.DELSKILLCHIP, skillChipVo.skillresid);
    }

    //名将录更新
    static void HandleEventUpdateResidue(string cmd)
    {
        // Builds a full SkillChipVo that also includes ownCount, which the add handler does not
        // read.
        SkillChipVo skillChipVo = new SkillChipVo();
        skillChipVo.skillresid = int.Parse(jsonData["skillid"].ToString());
        skillChipVo.haveCompound = int.Parse(jsonData["haveCompound"].ToString());
        skillChipVo.worth = int.Parse(jsonData["worth"].ToString());
        skillChipVo.ownCount = int.Parse(jsonData["ownCount"].ToString());
        IList list = (IList)jsonData["residue"];
        for (int i = 0; i < list.Count; i++)
        {
            SkillChipVo resiVo = new SkillChipVo();
            IDictionary dic = ((IDictionary)list[i]);
            resiVo.resId = int.Parse(dic["resid"].ToString());
            resiVo.count = int.Parse(dic["count"].ToString());
            skillChipVo.residues.Add(resiVo);
        }
        Manager<SkillChipMgr>.GetIns().UpdateSkill(skillChipVo);
        Messenger.Broadcast<int>(EventID.MODSKILLCHIP, skillChipVo.skillresid);
    }
    #endregion

    #region IFriendsService
    //好友添加
    static void HandleEventAddMan(string cmd)
    {
        // Entries of type 0 are added to the friends list, and every entry, type 0 included, is
        // also passed to AddEnemies.
        IDictionary man = ((IDictionary)jsonData["man"]);
        PlayerInfo playerVo = new PlayerInfo();
        playerVo.name = man["name"].ToString();
        playerVo.lv = int.Parse(man["lv"].ToString());
        playerVo.type = int.Parse(man["type"].ToString());
        if (playerVo.type == 0)
        {
            Manager<FriendsMgr>.GetIns().AddFriends(playerVo);
        }
        Manager<FriendsMgr>.GetIns().AddEnemies(playerVo);
        Messenger.Broadcast(EventID.ADDGENERALSEARCH);
    }

    //好友删除
    static void HandleEventDelMan(string cmd)
    {
        // The friend is removed by the numeric "idx" from the message, not by name.
        Manager<FriendsMgr>.GetIns().DeleFriends(int.Parse(jsonData["idx"].ToString()));
        Messenger.Broadcast(EventID.DELGENERALSEARCH);
    }

    //好友更新
    static void HandleEventUpdateMan(string cmd)
    {
        // No data is read; the handler only tells listeners to refresh.
        Messenger.Broadcast(EventID.UPDATEGENERALSEARCH);
    }
    #endregion

    #region IYouJianService
    //信件添加
    static void HandleEventAddLetter(string cmd)
    {
        // type picks which nested dictionary is parsed and which SendMessageMgr list receives the
        // letter. The same number goes out with ADDREDPOINT, which fires even for a type that
        // matches no case and stores nothing.
        int type = int.Parse(jsonData["type"].ToString());
        switch (type)
        {
            //战报
            case 0:
                IDictionary wardic = ((IDictionary)jsonData["warinfo"]);
                int value = 0;
                BattleInfoVo battleinfoVo = new BattleInfoVo();
                battleinfoVo.messageId = int.Parse(wardic["messageId"].ToString());
                battleinfoVo.name = wardic["name"].ToString();
                value = int.Parse(wardic["value"].ToString());
                if (value != 0)
                {
                    battleinfoVo.silverValue = value;
                }
                else
                {
                    battleinfoVo.silverValue = 0;
                }
                // Timestamps are parsed as long, unlike the int fields around them.
                battleinfoVo.timestamp = long.Parse(wardic["timestamp"].ToString());
                battleinfoVo.fightBack = int.Parse(wardic["fightback"].ToString());
                battleinfoVo.resId = int.Parse(wardic["itemId"].ToString());
                battleinfoVo.isGot = int.Parse(wardic["isGet"].ToString());
                battleinfoVo.type = int.Parse(wardic["type"].ToString());
                // rank, color and slaveName are optional and read only when present. Every other
                // warinfo key is read without a check and must be present.
                if (wardic.Contains("rank"))
                {
                    battleinfoVo.rank = int.Parse(wardic["rank"].ToString());
                }
                if (wardic.Contains("color"))
                {
                    battleinfoVo.color = int.Parse(wardic["color"].ToString());
                }
                if (wardic.Contains("slaveName"))
                {
                    battleinfoVo.slaveName = wardic["slaveName"].ToString();
                }
                // New letters are inserted at index 0, so each list runs newest first.
                Manager<SendMessageMgr>.GetIns().GetBattlelist().Insert(0, battleinfoVo);
                break;
            //拍卖
            case 1:
                IDictionary auctiondic = ((IDictionary)jsonData["auctioninfo"]);
                AuctionInfoVo auctioninfoVo = new AuctionInfoVo();
                auctioninfoVo.messageId = int.Parse(auctiondic["messageId"].ToString());
                // The item id comes from the "prop" key, and the collected flag comes from "get"
                // rather than "isGet" as in battle reports.
                auctioninfoVo.resId = int.Parse(auctiondic["prop"].ToString());
                auctioninfoVo.type = int.Parse(auctiondic["type"].ToString());
                // A missing "value" key gives a gloryValue of 0.
                if (auctiondic.Contains("value"))
                {
                    auctioninfoVo.gloryValue = int.Parse(auctiondic["value"].ToString());
                }
                else
                {
                    auctioninfoVo.gloryValue = 0;
                }
                auctioninfoVo.timestamp = long.Parse(auctiondic["timestamp"].ToString());
                auctioninfoVo.isGot = int.Parse(auctiondic["get"].ToString());
                Manager<SendMessageMgr>.GetIns().GetAuctionlist().Insert(0, auctioninfoVo);
                break;
            //好友
            case 2:
                IDictionary friendsdic = ((IDictionary)jsonData["societyinfo"]);
                SocietyInfoVo societyinfoVo = new SocietyInfoVo();
                societyinfoVo.messageId = int.Parse(friendsdic["messageId"].ToString());
                societyinfoVo.name = friendsdic["name"].ToString();
                societyinfoVo.timestamp = long.Parse(friendsdic["timestamp"].ToString());
                // State is read from the key spelled "statu".
                societyinfoVo.state = int.Parse(friendsdic["statu"].ToString());
                Manager<SendMessageMgr>.GetIns().GetFriendslist().Insert(0, societyinfoVo);
                break;
            //系统
            case 3:
                IDictionary systemdic = ((IDictionary)jsonData["sysinfo"]);
                SysInfoVo sysinfoVo = new SysInfoVo();
                sysinfoVo.messageId = int.Parse(systemdic["messageId"].ToString());
                sysinfoVo.name = systemdic["name"].ToString();
                sysinfoVo.type = int.Parse(systemdic["type"].ToString());
                // In system letters, "prop" fills rewardValue and "value" fills count.
                sysinfoVo.rewardValue = int.Parse(systemdic["prop"].ToString());
                sysinfoVo.count = int.Parse(systemdic["value"].ToString());
                sysinfoVo.timestamp = long.Parse(systemdic["timestamp"].ToString());
                sysinfoVo.isGot = int.Parse(systemdic["get"].ToString());
                if (systemdic.Contains("des"))
                {
                    sysinfoVo.des = systemdic["des"].ToString();
                }
                Manager<SendMessageMgr>.GetIns().GetSystemlist().Insert(0, sysinfoVo);
                break;
        }
        Messenger.Broadcast<int>(EventID.ADDREDPOINT, type);
    }

    //信件更新
    static void HandleEventUpdateLetter(string cmd)
    {
        int type = int.Parse(jsonData["type"].ToString());
        // idx identifies the stored letter to change. Each case builds a partial value object
        // holding only the changed fields and hands it, with type and idx, to UpSendMessage.
        int idx = int.Parse(jsonData["idx"].ToString());
        switch (type)
        {
            //战报
            case 0:
                BattleInfoVo battleinfoVo = new BattleInfoVo();
                battleinfoVo.fightBack = int.Parse(jsonData["fightback"].ToString());
                battleinfoVo.isGot = int.Parse(jsonData["isGet"].ToString());
                Manager<SendMessageMgr>.GetIns().UpSendMessage(type, idx, battleinfoVo);
                break;
            //拍卖
            case 1:
                AuctionInfoVo auctioninfoVo = new AuctionInfoVo();
                auctioninfoVo.isGot = int.Parse(jsonData["get"].ToString());
                Manager<SendMessageMgr>.GetIns().UpSendMessage(type, idx, auctioninfoVo);
                break;
            //好友
            case 2:
                SocietyInfoVo friendssocietyVo = new SocietyInfoVo();
                // Friend letter updates also carry messageId along with the "statu" state.
                friendssocietyVo.messageId = int.Parse(jsonData["messageId"].ToString());
                friendssocietyVo.state = int.Parse(jsonData["statu"].ToString());
                Manager<SendMessageMgr>.GetIns().UpSendMessage(type, idx, friendssocietyVo);
                break;
            //系统
            case 3:
                SysInfoVo sysinfoVo = new SysInfoVo();
                sysinfoVo.isGot = int.Parse(jsonData["get"].ToString());
                Manager<SendMessageMgr>.GetIns().UpSendMessage(type, idx, sysinfoVo);
                break;
        }
        // MODREDPOINT carries both type and idx, and it is broadcast even when type matches no
        // case.
        Messenger.Broadcast<int, int>(EventID.MODREDPOINT, type, idx);
    }
    #endregion

}
