/*
 * Turns server messages about battles, boss fights, rankings, notices and related features into
 * client state. Each handler reads fields from the static jsonData, not from its cmd argument. It
 * parses them with Int32, Int64 or double parsing or direct casts, stores them in singleton
 * managers reached through GetIns(), and broadcasts through Messenger once the data is stored, so
 * listeners see the new state. Some handlers clear a manager list before refilling it and others
 * only append, so repeated messages behave differently. A missing key, a non-list value or an
 * unparsable number throws partway through, leaving the fields already assigned updated.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class Session : MonoBehaviour {

	//一般战斗
	private static void HandleEventBattles(string cmd)
	{
		// The top-level "type" becomes the battle result; each round in "turns" has its own
		// separate "type".
		Manager<FightingMgr>.GetIns().BattleResult = Int32.Parse(jsonData["type"].ToString());
		
		Manager<FightingMgr>.GetIns().selfArray = jsonData["selfArray"].ToString();
		Manager<FightingMgr>.GetIns().enemyArray = jsonData["enemyArray"].ToString();
		Manager<FightingMgr>.GetIns().enemyLV = Int32.Parse(jsonData["enemyLevel"].ToString());
		
		// Clear empties the old list objects before ParseList replaces them, so any other
		// reference to the old lists also sees them empty.
		Manager<FightingMgr>.GetIns().enemyResIDLis.Clear();
		Manager<FightingMgr>.GetIns().selfResIDLis.Clear();
	
		Manager<FightingMgr>.GetIns().enemyResIDLis = BattleTools.GetIns().ParseList(jsonData["enemyArray"].ToString());
		Manager<FightingMgr>.GetIns().selfResIDLis = BattleTools.GetIns().ParseList(jsonData["selfArray"].ToString());
		
		// The roster is rebuilt from "self" on every battle; without this clear, followers from
		// the previous fight would remain.
		Manager<FightingMgr>.GetIns().GetlistFighting().Clear();
		IList followerlist = (jsonData["self"] as IList);
		for(int i = 0; i <followerlist.Count;++i)
		{
			FightingVo vo = new FightingVo();
			IDictionary followerdata = (followerlist[i] as IDictionary);
			vo.resid = Int32.Parse(followerdata["resid"].ToString());
			vo.totalHp = Int32.Parse(followerdata["totalHp"].ToString());
			IList skillist = (followerdata["skill"] as IList);
			// An empty skill list leaves vo.skill as constructed. A value that is not a list gives
			// null from the as cast, and the Count read then throws.
			if(skillist.Count!=0)
			{
				for(int l =0;l <skillist.Count;++l)
				{
					vo.skill.Add(Int32.Parse(skillist[l].ToString()));
				}
			}
			Manager<FightingMgr>.GetIns().AddFighting(vo);
		}
		
		Manager<FightingMgr>.GetIns().GetlistEnemy().Clear();
		IList enemylist = (jsonData["enemy"] as IList);
		for(int j = 0; j <enemylist.Count;++j)
		{
			FightingVo vo = new FightingVo();
			IDictionary enemydata = (enemylist[j] as IDictionary);
			vo.resid = Int32.Parse(enemydata["resid"].ToString());
			vo.totalHp = Int32.Parse(enemydata["totalHp"].ToString());
			IList skillist = (enemydata["skill"] as IList);
			if(skillist.Count!=0)
			{
				for(int l =0;l <skillist.Count;++l)
				{
					vo.skill.Add(Int32.Parse(skillist[l].ToString()));
				}
			}
			Manager<FightingMgr>.GetIns().AddEnemy(vo);
		}
		
		// Agility is stored on the FightingVo singleton, not on FightingMgr. It is parsed as a
		// float and truncated toward zero, so "12.7" becomes 12.
		Manager<FightingVo>.GetIns().selfAgile = (int)float.Parse(jsonData["selfAgile"].ToString());
		Manager<FightingVo>.GetIns().enemyAgile = (int)float.Parse(jsonData["enemyAgile"].ToString());
		
		//获取每一个回合数战斗信息
		Manager<FightingMgr>.GetIns().GetlistRound().Clear();
		// Rounds are added in the order the server sends them, so curRoundNum is stored but never
		// used to sort them.
		IList turnlist = (jsonData["turns"] as IList);
		for(int t =0;t <turnlist.Count;++t)
		{
			RoundVo rvo = new RoundVo();
			IDictionary rounddata = (turnlist[t] as IDictionary);
			//每回合战斗
			rvo.type = Int32.Parse(rounddata["type"].ToString());
			rvo.curRoundNum = Int32.Parse(rounddata["curRoundNum"].ToString());
			
			rvo.isLevelUp = Int32.Parse(rounddata["isLevelUp"].ToString());
			
			//每回合敌人掉血数值
			IList enemyhplist = (rounddata["enemyhp"] as IList);
			// The enemyhp and selfhp lists are copied whole with no length check, so they may
			// differ in length from each other and from "turn".
			for(int k =0;k <enemyhplist.Count;++k)
			{
				rvo.enemyhp.Add(Int32.Parse(enemyhplist[k].ToString()));
			}
			
			//每回合自身掉血数值
			IList selfhplist = (rounddata["selfhp"] as IList);
			for(int k =0;k <selfhplist.Count;++k)
			{
				rvo.selfhp.Add(Int32.Parse(selfhplist[k].ToString()));
			}
			

			
			//每回合双方出招
			IList turnsofone = (rounddata["turn"] as IList);
			for(int k =0;k <turnsofone.Count;++k)
			{
				turnVo tu = new turnVo();
				IDictionary turnvo = (turnsofone[k] as IDictionary);
				
				// "cell" must hold at least nine entries. Entries past index 8 are ignored, and
				// fewer than nine make the indexer fail.
				IList sss = (turnvo["cell"] as IList);
				tu.cell = new int[9];
				tu.cell[0] = Int32.Parse(sss[0].ToString());
				tu.cell[1] = Int32.Parse(sss[1].ToString());
				tu.cell[2] = Int32.Parse(sss[2].ToString());
				tu.cell[3] = Int32.Parse(sss[3].ToString());
				tu.cell[4] = Int32.Parse(sss[4].ToString());
				tu.cell[5] = Int32.Parse(sss[5].ToString());
				tu.cell[6] = Int32.Parse(sss[6].ToString());
				tu.cell[7] = Int32.Parse(sss[7].ToString());
				tu.cell[8] = Int32.Parse(sss[8].ToString());
				
				IList hp = (turnvo["groupHp"] as IList);
				
				// groupHp is allocated only when the server sends values; an empty list leaves the
				// turnVo field as constructed. A non-empty list must have at least eight entries.
				if(hp.Count >0)
				{
					tu.groupHp = new int[8];
					tu.groupHp[0] = Int32.Parse(hp[0].ToString());
					tu.groupHp[1] = Int32.Parse(hp[1].ToString());
					tu.groupHp[2] = Int32.Parse(hp[2].ToString());
					tu.groupHp[3] = Int32.Parse(hp[3].ToString());
					tu.groupHp[4] = Int32.Parse(hp[4].ToString());
					tu.groupHp[5] = Int32.Parse(hp[5].ToString());
					tu.groupHp[6] = Int32.Parse(hp[6].ToString());
					tu.groupHp[7] = Int32.Parse(hp[7].ToString());
				}
				
				// Same rule as groupHp: an empty list leaves groupDead untouched, and otherwise
				// exactly the first eight entries are read.
				IList dead = (turnvo["groupDead"] as IList);
				
				if(dead.Count >0)
				{
					tu.groupDead = new int[8];
					tu.groupDead[0] = Int32.Parse(dead[0].ToString());
					tu.groupDead[1] = Int32.Parse(dead[1].ToString());
					tu.groupDead[2] = Int32.Parse(dead[2].ToString());
					tu.groupDead[3] = Int32.Parse(dead[3].ToString());
					tu.groupDead[4] = Int32.Parse(dead[4].ToString());
					tu.groupDead[5] = Int32.Parse(dead[5].ToString());
					tu.groupDead[6] = Int32.Parse(dead[6].ToString());
					tu.groupDead[7] = Int32.Parse(dead[7].ToString());
				}
				
				
				
				// overCome follows the same all-or-nothing pattern: either eight values are read,
				// or the field keeps its default.
				IList result = (turnvo["overCome"] as IList);
				
				if(result.Count >0)
				{
					tu.overCome = new int[8];
					tu.overCome[0] = Int32.Parse(result[0].ToString());
					tu.overCome[1] = Int32.Parse(result[1].ToString());
					tu.overCome[2] = Int32.Parse(result[2].ToString());
					tu.overCome[3] = Int32.Parse(result[3].ToString());
					tu.overCome[4] = Int32.Parse(result[4].ToString());
					tu.overCome[5] = Int32.Parse(result[5].ToString());
					tu.overCome[6] = Int32.Parse(result[6].ToString());
					tu.overCome[7] = Int32.Parse(result[7].ToString());
				}
				
				
				// When "rateshoot" is non-empty, every key from "1" to "8" must map to a list.
				// Empty lists are skipped, so a position in listRandom is not its key. For
				// example, if "1" is empty and "2" is [3,5], listRandom[0] is [3,5].
				IDictionary shootRand = turnvo["rateshoot"] as IDictionary;
				if(shootRand.Count > 0)
				{
					IList spriteRandSkillShoot = shootRand["1"] as IList;
					if(spriteRandSkillShoot.Count > 0)
					{
						List<int> rands1 = new List<int>();
						for(int ishoot = 0;ishoot< spriteRandSkillShoot.Count;++ishoot)
						{
							rands1.Add(Int32.Parse(spriteRandSkillShoot[ishoot].ToString()));
						}
						tu.listRandom.Add(rands1);
					}
					
					IList spriteRandSkillShoot2 = shootRand["2"] as IList;
					if(spriteRandSkillShoot2.Count > 0)
					{
						List<int> rands2 = new List<int>();
						for(int ishoot = 0;ishoot< spriteRandSkillShoot2.Count;++ishoot)
						{
							rands2.Add(Int32.Parse(spriteRandSkillShoot2[ishoot].ToString()));
						}
						tu.listRandom.Add(rands2);
					}
					
					IList spriteRandSkillShoot3 = shootRand["3"] as IList;
					if(spriteRandSkillShoot3.Count > 0)
					{
						List<int> rands3 = new List<int>();
						for(int ishoot = 0;ishoot< spriteRandSkillShoot3.Count;++ishoot)
						{
							rands3.Add(Int32.Parse(spriteRandSkillShoot3[ishoot].ToString()));
						}
						tu.listRandom.Add(rands3);
					}
					
					IList spriteRandSkillShoot4 = shootRand["4"] as IList;
					if(spriteRandSkillShoot4.Count > 0)
					{
						List<int> rands4 = new List<int>();
						for(int ishoot = 0;ishoot< spriteRandSkillShoot4.Count;++ishoot)
						{
							rands4.Add(Int32.Parse(spriteRandSkillShoot4[ishoot].ToString()));
						}
						tu.listRandom.Add(rands4);
					}
					
					IList spriteRandSkillShoot5 = shootRand["5"] as IList;
					if(spriteRandSkillShoot5.Count > 0)
					{
						List<int> rands5 = new List<int>();
						for(int ishoot = 0;ishoot< spriteRandSkillShoot5.Count;++ishoot)
						{
							rands5.Add(Int32.Parse(spriteRandSkillShoot5[ishoot].ToString()));
						}
						tu.listRandom.Add(rands5);
					}
					
					IList spriteRandSkillShoot6 = shootRand["6"] as IList;
					if(spriteRandSkillShoot6.Count > 0)
					{
						List<int> rands6 = new List<int>();
						for(int ishoot = 0;ishoot< spriteRandSkillShoot6.Count;++ishoot)
						{
							rands6.Add(Int32.Parse(spriteRandSkillShoot6[ishoot].ToString()));
						}
						tu.listRandom.Add(rands6);
					}
					
					IList spriteRandSkillShoot7 = shootRand["7"] as IList;
					if(spriteRandSkillShoot7.Count>0)
					{
						List<int> rands7 = new List<int>();
						for(int i7 = 0;i7< spriteRandSkillShoot7.Count;++i7)
						{
							rands7.Add(Int32.Parse(spriteRandSkillShoot7[i7].ToString()));
						}
						tu.listRandom.Add(rands7);
					}
					
					IList spriteRandSkillShoot8 = shootRand["8"] as IList;
					if(spriteRandSkillShoot8.Count>0)
					{
						List<int> rands8 = new List<int>();
						for(int i8 = 0;i8< spriteRandSkillShoot8.Count;++i8)
						{
							rands8.Add(Int32.Parse(spriteRandSkillShoot8[i8].ToString()));
						}
						tu.listRandom.Add(rands8);
					}
				}
				
				// The turn is added to its round only after all its arrays are filled, so a failed
				// parse leaves the partial turn out of the round.
				rvo.GetRoundlist().Add(tu);
			}
			
			// A round is added to FightingMgr only after all its turns have been parsed.
			Manager<FightingMgr>.GetIns().AddlistRound(rvo);
		}
		// The broadcast comes after self, enemy and all rounds are stored, so listeners can replay
		// the whole fight at once.
		Messenger.Broadcast(EventID.ID_GETBATTLEVO);
	}
	
	
	
	
	
	/// <summary>
	/// Builds one result object for a finished battle and appends it to FightingMgr; nothing is
	/// cleared beforehand.
	/// </summary>
	private static void HandleEventEndBattle(string cmd)
	{
		FightingVo vo = new FightingVo();
		
		
		vo.glory = Int32.Parse(jsonData["glory"].ToString());
		vo.silver = Int32.Parse(jsonData["silver"].ToString());
		vo.turn = Int32.Parse(jsonData["turn"].ToString());
		
		// Each follower entry records the follower's level and experience after the battle, keyed
		// by "resid".
		IList followerlist = (jsonData["followers"] as IList);
		for(int i =0 ;i<followerlist.Count;++i)
		{
			IDictionary followerdata = (followerlist[i] as IDictionary);
			FollowerVo followervo = new FollowerVo();
			followervo.resId = Int32.Parse(followerdata["resid"].ToString());
			followervo.lv = Int32.Parse(followerdata["lv"].ToString());
			followervo.exp = Int32.Parse(followerdata["exp"].ToString());
			vo.foll.Add(followervo);
			
		}
		
		Manager<FightingMgr>.GetIns().AddResult(vo);
		Messenger.Broadcast(EventID.ID_GETINCREMENTINFO);
	}
	
	/// <summary>
	/// Stores the skill's experience update in UniqueSkillMgr, then announces it with a single id.
	/// </summary>
	private static void EventUpdateUinqueSkill(string cmd)
	{
		IDictionary uniqueSkill = jsonData["skill"] as IDictionary;
		UniqueSkillVo vo = new UniqueSkillVo();
		vo.resId = Int32.Parse(uniqueSkill["resid"].ToString());
		vo.currExp = Int32.Parse(uniqueSkill["currexp"].ToString());
		vo.exchangeid = Int32.Parse(uniqueSkill["exchangeid"].ToString());
		Manager<UniqueSkillMgr>.GetIns().UpdateUniqueSkill(vo);
		// A nonzero exchangeid takes precedence in the broadcast. With exchangeid 0 and resid 5,
		// listeners receive 5; with exchangeid 9, they receive 9.
		if(vo.exchangeid != 0)
			Messenger.Broadcast<Int32>(EventID.ID_SKILLENTRY,vo.exchangeid);
		else
			Messenger.Broadcast<Int32>(EventID.ID_SKILLENTRY,vo.resId);
	}
	
	
	//社交界面
	private static void HandSocietyView(string cmd)
	{
		// Nothing here clears FriendsMgr's list, so each message appends its players to those
		// already held.
		IList players = (jsonData["atlist"] as IList);
		for(int i = 0;i<players.Count;++i)
		{
			PlayerInfo info = new PlayerInfo();
			IDictionary player = (players[i] as IDictionary);
			// These direct casts unbox, so they succeed only when the parsed value is boxed as
			// exactly int. A long or double would throw InvalidCastException.
			info.follower = (int)player["follower"];
			// "cell" is read from the top-level message, not from the player. If that list is
			// empty, resid, follLv and position stay unset for every player.
			IList cells = (jsonData["cell"] as IList);
			if(cells.Count != 0)
			{
				info.resid = Int32.Parse(player["resid"].ToString());
				// "lv" is optional; when it is null, follLv keeps its default.
				if(player["lv"]!=null)
					info.follLv = Int32.Parse(player["lv"].ToString());
				info.position = Int32.Parse(player["position"].ToString());
			}
			info.hp = (int)(player["hp"]);
			info.att = (int)(player["att"]);
			info.def = (int)(player["def"]);
			info.agi = (int)(player["agi"]);
			info.maxExp = (int)(player["maxExp"]);
			info.price = (int)player["price"];
			IList lucks = player["lucklist"] as IList;
			
			
			// A missing or non-list "lucklist" leaves info.luck empty instead of failing.
			if(lucks != null)
			{
				for(int j = 0;j < lucks.Count;++j)
				{
					info.luck.Add(Int32.Parse(lucks[j].ToString()));
				}
			 }
			
			Manager<FriendsMgr>.GetIns().AddOtherPlayers(info);
		}
		Messenger.Broadcast(EventID.ID_SENDSCIETYVIEW);
	}
	
	
	//残章掠夺更新
	private static void EventResidueChapterUptate(string cmd)
	{
		// Appends players to SkillChipMgr without clearing it, unlike the refresh handler below,
		// so update messages add to the current list.
		IList players = jsonData["playerlist"] as IList;
		for(int i =0;i< players.Count; ++i)
		{
			IDictionary player = (players[i] as IDictionary);
			PlayerInfo info = new PlayerInfo();
			info.name = player["name"].ToString();
			info.lv = Int32.Parse(player["lv"].ToString());
			info.price = Int32.Parse(player["worth"].ToString());
			
			IList headInfo = (player["heads"] as IList);
			for(int j = 0; j<headInfo.Count; ++j)
			{
				info.heads.Add(Int32.Parse(headInfo[j].ToString()));
			}
			Manager<SkillChipMgr>.GetIns().AddSkillChipPlayers(info);
		}
		
		Messenger.Broadcast(EventID.ID_CHAPTERBROADCAST);
	}




	/// <summary>
	/// Same parsing as the update handler, but it clears the list first, so afterwards SkillChipMgr
	/// holds only this message's players.
	/// </summary>
	private static void EventResidueChapterRefresh(string cmd)
	{
		Manager<SkillChipMgr>.GetIns().GetSkillChipPlayerslist().Clear();
		IList players = jsonData["playerlist"] as IList;
		
		for(int i =0;i< players.Count; ++i)
		{
			IDictionary player = (players[i] as IDictionary);
			PlayerInfo info = new PlayerInfo();
			info.name = player["name"].ToString();
			info.lv = Int32.Parse(player["lv"].ToString());
			info.price = Int32.Parse(player["worth"].ToString());
			
			IList headInfo = (player["heads"] as IList);
			for(int j = 0; j<headInfo.Count; ++j)
			{
				info.heads.Add(Int32.Parse(headInfo[j].ToString()));
			}
			Manager<SkillChipMgr>.GetIns().AddSkillChipPlayers(info);
		}
		Messenger.Broadcast(EventID.ID_REFRESHCHAPTERLIST);
	}
	
	/// <summary>
	/// Also appends without clearing. It differs from the update handler only in the event it
	/// broadcasts, ID_CHAPTERFIGHT.
	/// </summary>
	private static void EventGetChapterFightInfo(string cmd)
	{
		IList players = jsonData["playerlist"] as IList;
		for(int i =0;i< players.Count; ++i)
		{
			IDictionary player = (players[i] as IDictionary);
			PlayerInfo info = new PlayerInfo();
			info.name = player["name"].ToString();
			info.lv = Int32.Parse(player["lv"].ToString());
			info.price = Int32.Parse(player["worth"].ToString());
			
			IList headInfo = (player["heads"] as IList);
			for(int j = 0; j<headInfo.Count; ++j)
			{
				info.heads.Add(Int32.Parse(headInfo[j].ToString()));
			}
			Manager<SkillChipMgr>.GetIns().AddSkillChipPlayers(info);
		}
		
		Messenger.Broadcast(EventID.ID_CHAPTERFIGHT);
	}
	
	
	
	
	
	/// <summary>
	/// Replaces both boss lists each time. Attackers come from "beatList", and the heat ranking
	/// comes from "heatRank".
	/// </summary>
	private static void EventBeatBossBrodcast(string cmd)
	{
		IList players = jsonData["beatList"] as IList;
		Manager<CombatBossMgr>.GetIns().GetFightingBossStatuslist().Clear();
		for(int i =0 ;i< players.Count;++i)
		{
			CombatBossVo Bossvo = new CombatBossVo();
			IDictionary data = (players[i] as IDictionary);
			Bossvo.name = data["name"].ToString();
			Bossvo.count = Int32.Parse(data["count"].ToString());
			Bossvo.beatBlood = Int32.Parse(data["beatBlood"].ToString());
			// The attacker's "resid" is stored as followerId.
			Bossvo.followerId = Int32.Parse(data["resid"].ToString());
			Manager<CombatBossMgr>.GetIns().AddFightingBossStatus(Bossvo);
		}
		
		IList top10 = jsonData["heatRank"] as IList;
		
		Manager<CombatBossMgr>.GetIns().Gettop10Statuslist().Clear();
		for(int i =0 ;i< top10.Count;++i)
		{
			CombatBossVo BossRankvo = new CombatBossVo();
			IDictionary data = (top10[i] as IDictionary);
			BossRankvo.name = data["name"].ToString();
			BossRankvo.level = Int32.Parse(data["level"].ToString());
			// The ranking's "totalHeat" is stored in totalHp, so in this list totalHp holds heat,
			// not health.
			BossRankvo.totalHp = Int32.Parse(data["totalHeat"].ToString());
			Manager<CombatBossMgr>.GetIns().Addtop10Status(BossRankvo);
		}
		
		// Boss totals are written after both lists, so listeners of ID_BOSSBRODCAST see lists and
		// totals from the same message.
		Manager<CombatBossMgr>.GetIns().totalBossBlood = Int32.Parse(jsonData["totalBossBlood"].ToString());
		Manager<CombatBossMgr>.GetIns().bossBlood= Int32.Parse(jsonData["bossBlood"].ToString());

		
		Messenger.Broadcast(EventID.ID_BOSSBRODCAST);
	}
	
	/// <summary>
	/// Replaces the shown reward list with "reward" and records the flag and rank.
	/// </summary>
	private static void EventBeatBossTopBroadcast(string cmd)
	{
		IList RewardList = jsonData["reward"] as IList;
		Manager<CombatBossMgr>.GetIns().GetShowCombatBoss().Clear();
		for(int i = 0; i < RewardList.Count;++i)
		{
			IDictionary dataOne = (RewardList[i] as IDictionary);
			CombatBossVo Rebossvo = new CombatBossVo();
			Rebossvo.resid = Int32.Parse(dataOne["resid"].ToString());
			Rebossvo.Dropcount = Int32.Parse(dataOne["count"].ToString());
			Manager<CombatBossMgr>.GetIns().AddShowCombatBoss(Rebossvo);
		}
		Manager<CombatBossMgr>.GetIns().flag = Int32.Parse(jsonData["flag"].ToString());
		Manager<CombatBossMgr>.GetIns().rank= Int32.Parse(jsonData["rank"].ToString());
		// IsTopTen is set before the broadcast. This handler raises ID_BOSSBROADCAST, a different
		// id from ID_BOSSBRODCAST above.
		Manager<CombatBossMgr>.GetIns().IsTopTen = true;
		Messenger.Broadcast(EventID.ID_BOSSBROADCAST);
	}
	
	/// <summary>
	/// Writes the notice twice: once into NoticeInfoMgr's single current-notice fields, overwritten
	/// every time, and once as a NoticeInfoVo appended through AddChat.
	/// </summary>
	private static void EventNoticeInfoBroadcast(string cmd)
	{
		Manager<NoticeInfoMgr>.GetIns().type = Int32.Parse(jsonData["type"].ToString());
		Manager<NoticeInfoMgr>.GetIns().name = (jsonData["name"].ToString());
		Manager<NoticeInfoMgr>.GetIns().resid = Int32.Parse(jsonData["resid"].ToString());
		Manager<NoticeInfoMgr>.GetIns().code = Int32.Parse(jsonData["code"].ToString());
		Manager<NoticeInfoMgr>.GetIns().info = (jsonData["info"].ToString());
		// Only type 3 carries "minType"; for other types the previous minType value stays in the
		// manager.
		if(Manager<NoticeInfoMgr>.GetIns().type == 3)
		{
			Manager<NoticeInfoMgr>.GetIns().minType = Int32.Parse(jsonData["minType"].ToString());
		}
		
		NoticeInfoVo info = new NoticeInfoVo();
		
		info.type = Int32.Parse(jsonData["type"].ToString());
		info.name = (jsonData["name"].ToString());
		info.resid = Int32.Parse(jsonData["resid"].ToString());
info.code = Int32.Parse(jsonData["code"].ToString());
info.info = (jsonData["info"].ToString());
// "vip" is read for every notice, although the manager's own fields above do not store it.
info.vip = Int32.Parse(jsonData["vip"].ToString());
		if(info.type == 3)
		{
			info.minType = Int32.Parse(jsonData["minType"].ToString());
		}
		// Type 6 notices also carry a rank and a second name; other types leave those fields
		// unset.
		if(info.type == 6)
		{
			info.rank = Int32.Parse(jsonData["rank"].ToString());
			info.otherName = (jsonData["otherName"].ToString());
		}
		
		
		Manager<NoticeInfoMgr>.GetIns().AddChat(info);
		Messenger.Broadcast(EventID.ID_NOTICEINFO);
		
		// Type 7 notices are also copied into ChatMgr, with "info" as the chat content.
		// ID_NOTICEINFO fires first, then SESSION_MSG_BROADCAST.
		if(Int32.Parse(jsonData["type"].ToString()) == 7)
		{
			ChatVo vo = new ChatVo();
			vo.type = Int32.Parse(jsonData["type"].ToString());
			vo.name = (jsonData["name"].ToString());
			vo.vipLevel = Int32.Parse(jsonData["vip"].ToString());
			vo.content = (jsonData["info"].ToString());
			Manager<ChatMgr>.GetIns().AddChat(vo);
			Messenger.Broadcast(EventID.SESSION_MSG_BROADCAST);
		}
	}
	
	
	
	
	private static void EventEventUpdateSwordInfo(string cmd)
	{

		// The ranking list is cleared before the player's own values are read, so a parse failure
		// after this point leaves it empty.
		Manager<SwordfightMgr>.GetIns().GetList().Clear();
		Manager<SwordfightMgr>.GetIns().selfrank = Int32.Parse(jsonData["selfrank"].ToString());
		// "remaincount" is stored as FightCount.
		Manager<SwordfightMgr>.GetIns().FightCount = Int32.Parse(jsonData["remaincount"].ToString());
		Manager<SwordfightMgr>.GetIns().perSilver = Int32.Parse(jsonData["perSilver"].ToString());
		IList players = jsonData["ranklist"] as IList;
		for(int i = 0; i< players.Count ;++i)
		{
			PlayerInfo vo = new PlayerInfo();
			IDictionary one = (players[i] as IDictionary);
			vo.name  = one["name"].ToString();
			vo.rtype  = Int32.Parse(one["rtype"].ToString());
			vo.rank  = Int32.Parse(one["rank"].ToString());
			vo.lv = Int32.Parse(one["lv"].ToString());
			vo.silver  = Int32.Parse(one["silver"].ToString());
			// "addition" is the only field here parsed as double; the rest are integers.
			vo.addition  = double.Parse(one["addition"].ToString());
			vo.isLuck  = Int32.Parse(one["isLuck"].ToString());
			// The server key is "ifTest", stored in isTest.
			vo.isTest  = Int32.Parse(one["ifTest"].ToString());
			Manager<SwordfightMgr>.GetIns().AddSwordfight(vo);
		}
		Messenger.Broadcast(EventID.SwordFight_ID);
	}
	
	
	private static void EventBossOver(string cmd)
	{
		// Only a flag on BattleMgr is set; listeners of BOSSOVER read it from there.
		BattleMgr.GetIns().IsBossDie = true;
		Messenger.Broadcast(EventID.BOSSOVER);
	}
	
	private static void EventBossTimeOver(string cmd)
	{
		// Both timestamps are kept as Int64. EnterBossLocalTime records the local clock at the
		// moment this message is handled.
		Manager<CombatBossMgr>.GetIns().enterTime = Int64.Parse(jsonData["enterTime"].ToString());
		Manager<CombatBossMgr>.GetIns().EnterBossLocalTime = System.DateTime.Now;
		Manager<CombatBossMgr>.GetIns().startTime = Int64.Parse(jsonData["startTime"].ToString());
		// The end time is the converted start time plus half an hour. A start that converts to
		// 20:00 ends at 20:30.
		Manager<CombatBossMgr>.GetIns().EndBossTime = GameTools.GetDateTimeByTimeStamp(Manager<CombatBossMgr>.GetIns().startTime).AddHours(0.5);
		Messenger.Broadcast(EventID.ID_ENTERBOSSTIME);
	}
	
	
	
	private static void EventEnforceOffline(string cmd)
	{
		Messenger.Broadcast(EventID.ID_OFFLINE);
	}

	
	private static void EventAuctionFinishTime(string cmd)
	{
		// remainTime is stored as sent, with no local clock recorded alongside it.
		Manager<AuctionMgr>.GetIns().remainTime = Int64.Parse(jsonData["remainTime"].ToString());
		Messenger.Broadcast(EventID.AutionTime_ID);
	}
	
	private static void EventEventLevelUp(string cmd)
	{
		// WhetherUpgrade is set before the other fields and the broadcast, so ID_SETUP listeners
		// can tell this came from a level-up.
		PlayerInfo.GetIns().WhetherUpgrade = true;
		// These five values are stored as the raw strings from the message, not parsed to numbers.
		PlayerInfo.GetIns().level = (jsonData["level"].ToString());
		PlayerInfo.GetIns().fightFollowerNum = (jsonData["fightFollowerNum"].ToString());
		PlayerInfo.GetIns().followerMaxLevel = (jsonData["followerMaxLevel"].ToString());
		PlayerInfo.GetIns().equipMax = (jsonData["equipMax"].ToString());
		PlayerInfo.GetIns().swordMaxSilver = (jsonData["swordMaxSilver"].ToString());
		
		PlayerInfo.GetIns().golds = Int32.Parse(jsonData["gold"].ToString());
		PlayerInfo.GetIns().silverss = Int32.Parse(jsonData["silver"].ToString());
		
		// "addForce" is optional; when it is absent, pointss keeps its previous value.
		if(jsonData.Contains("addForce"))
			PlayerInfo.GetIns().pointss = Int32.Parse(jsonData["addForce"].ToString());
		Messenger.Broadcast(EventID.ID_SETUP);
	}
	
	/// <summary>
	/// Types 14, 15 and 16 count as material.
	/// </summary>
	private static bool IsMaterial(int type)
	{
		if(type == 14 || type == 15 || type == 16)
			return true;
		return false;
	}
	
	/// <summary>
	/// Types 17 to 20 inclusive count as pattern.
	/// </summary>
	private static bool IsPattern(int type)
	{
		if(type == 17 || type == 18 || type == 19 || type == 20)
			return true;
		return false;
	}
	
	/// <summary>
	/// Types 7 and 24 to 28 count as gem.
	/// </summary>
	private static bool IsGem(int type)
	{
		if(type == 7 || type == 25 || type == 26 || type == 27 || type == 28 || type == 24)
			return true;
		return false;
	}
	
	
	
	
	/// <summary>
	/// Resets DestroysMgr's reward list to this message's "boxList" and records the remaining
	/// times, the box flag and the stage. It broadcasts nothing.
	/// </summary>
	public static void SetBrokenPrepareInfo() {
		Manager<DestroysMgr>.GetIns().rewardVOList.Clear();
		Manager<DestroysMgr>.GetIns().remainFightTimes2 = Int32.Parse(jsonData["remainTimes"].ToString());
		Manager<DestroysMgr>.GetIns().isBox = Int32.Parse(jsonData["isBox"].ToString());
		Manager<DestroysMgr>.GetIns().curRound = Int32.Parse(jsonData["brokenStage"].ToString());
		
		IList boxlist = (jsonData["boxList"] as IList);
		for(int i =0 ;i<boxlist.Count;++i) {
			IDictionary followerdata = (boxlist[i] as IDictionary);
			RewardVO vo = new RewardVO();
			vo.id = Int32.Parse(followerdata["resid"].ToString());
			vo.num = Int32.Parse(followerdata["count"].ToString());
			Manager<DestroysMgr>.GetIns().rewardVOList.Add(vo);
		}

	}
	
	/// <summary>
	/// Same steps as SetBrokenPrepareInfo. It also writes remainFightTimes2, which is separate from
	/// the remainFightTimes set in SetBrokenInfo.
	/// </summary>
	private static void SetQuitBrokenInfo() {
		Manager<DestroysMgr>.GetIns().rewardVOList.Clear();
		Manager<DestroysMgr>.GetIns().remainFightTimes2 = Int32.Parse(jsonData["remainTimes"].ToString());
		Manager<DestroysMgr>.GetIns().isBox = Int32.Parse(jsonData["isBox"].ToString());
		Manager<DestroysMgr>.GetIns().curRound = Int32.Parse(jsonData["brokenStage"].ToString());
		
		IList boxlist = (jsonData["boxList"] as IList);
		for(int i =0 ;i<boxlist.Count;++i) {
			IDictionary followerdata = (boxlist[i] as IDictionary);
			RewardVO vo = new RewardVO();
			vo.id = Int32.Parse(followerdata["resid"].ToString());
			vo.num = Int32.Parse(followerdata["count"].ToString());
			Manager<DestroysMgr>.GetIns().rewardVOList.Add(vo);
		}
	}
	
	/// <summary>
	/// Passes each "boxList" entry to SetLineUp in order, without clearing anything first.
	/// </summary>
	private static void SetBrokenInfo()
	{
		Manager<DestroysMgr>.GetIns().remainFightTimes = Int32.Parse(jsonData["remainFightTimes"].ToString());
		Manager<DestroysMgr>.GetIns().remainRefreshTimes = Int32.Parse(jsonData["remainRefreshTimes"].ToString());
		
		IList boxlist = (jsonData["boxList"] as IList);
		for(int i =0;i<boxlist.Count;++i)
		{
			LineUpVo vo = new LineUpVo();
			IDictionary followerdata = (boxlist[i] as IDictionary);
			vo.type = Int32.Parse(followerdata["type"].ToString());
			// Types 0, 2 and any unknown type carry only the type. Type 1 reads a single integer
			// from the entry's own "boxList". Types 3 to 5 read a name and followers.
			switch(vo.type)
			{
			case 0:break;
			case 1:
				vo.boxs = Int32.Parse(followerdata["boxList"].ToString());
				break;
			case 2:break;
			case 3:
			case 4:
			case 5:
				vo.name = followerdata["name"].ToString();
				IList follist = (followerdata["followers"] as IList);
				for(int j = 0; j<follist.Count; ++j)
				{
					IDictionary foll = (follist[j] as IDictionary);
					FollowerVo follow = new FollowerVo();
					follow.lv = Int32.Parse(foll["lv"].ToString());
					// Here the follower key is "resId", with a capital I, unlike the "resid" read
					// elsewhere.
					follow.resId = Int32.Parse(foll["resId"].ToString());
					vo.folls.Add(follow);
				}
				break;
			default:break;
			}
			Manager<DestroysMgr>.GetIns().SetLineUp(vo);
		}
	}
	
	/// <summary>
	/// Stores nothing; it only raises the daily-update event.
	/// </summary>
	private static void HandDayUpdatePlayer(string cmd)
	{
		Messenger.Broadcast(EventID.ID_HANDAYDAYUPDATE);
	}



	/// <summary>
	/// Reuses the normal battle parsing, so ID_GETBATTLEVO fires first and ID_CARTOOLBATTLELIST
	/// second, after the same data is stored.
	/// </summary>
	void HandleGetCartoonBattle(string cmd)
	{
		HandleEventBattles(cmd);
		Messenger.Broadcast(EventID.ID_CARTOOLBATTLELIST);
	}

	void HandleGetSupressRewardInfo(string cmd)
	{
		// The message's "rank" is stored as lastWeekRank.
		Manager<SuppressMgr>.GetIns().lastWeekRank = Int32.Parse(jsonData["rank"].ToString());
		Manager<SuppressMgr>.GetIns().totalHurtValue = Int32.Parse(jsonData["totalHurtValue"].ToString());
		Manager<SuppressMgr>.GetIns().ClearRewardVOList();
		IList reList = (jsonData["reward"] as IList);
		for(int i = 0; i < reList.Count; ++i)
		{
			RewardVO reVO = new RewardVO();
			IDictionary data = (reList[i] as IDictionary);
			reVO.id = Int32.Parse(data["resid"].ToString());
			reVO.num = Int32.Parse(data["count"].ToString());
			Manager<SuppressMgr>.GetIns().AddRewardList(reVO);
		}

		// The award class is set before the broadcast, so ID_AWARDNOTIFYRESULT listeners can tell
		// these rewards belong to the suppress feature.
		Manager<ReceiveAwardMgr>.GetIns().SetRaclass(ReceiveAwardMgr.RACLASS.RA_SUPPRESS);
		Messenger.Broadcast(EventID.ID_AWARDNOTIFYRESULT);
	}


}
