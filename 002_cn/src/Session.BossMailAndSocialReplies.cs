/*
 * Handles server replies for boss fights, the sword tournament, stamina, mail and social actions,
 * items, beginner guides, the shop, fortune, lottery, chat and player updates. Each handler reads
 * fields from the shared jsonData reply and parses them with Int32 or Int64 parsing. It writes the
 * values into a singleton reached through Manager<T>.GetIns(), PlayerInfo.GetIns(),
 * ReceivePhysicalStrengthVo.GetIns() or JFSocket.GetInstance(). List-holding managers are mostly
 * cleared first, then refilled with one value object per reply entry, and many handlers only
 * broadcast. The EventID is raised through Messenger.Broadcast only after the state is written, so
 * listeners see the new values. A parse failure throws before the broadcast and leaves the fields
 * already written in place.
 */
using System.Collections;
using UnityEngine;

public partial class Session : MonoBehaviour 
{
	#region HandleBoosRush
	
	/// <summary>
	/// 处理BOSS挑战
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	static void HandleBossRush(string cmd)
	{
		// HarmCount, AllHarm and ReliveCount come from the keys count, hitboss and revive; a
		// non-integer value throws FormatException and nothing after it runs, including the
		// broadcast.
		Manager<CombatBossMgr>.GetIns().HarmCount = System.Int32.Parse(jsonData["count"].ToString());
		
		Manager<CombatBossMgr>.GetIns().AllHarm = System.Int32.Parse(jsonData["hitboss"].ToString());
		
		Manager<CombatBossMgr>.GetIns().ReliveCount = System.Int32.Parse(jsonData["revive"].ToString());
		
		// The reward entry must be a list of dictionaries; each dictionary becomes one drop
		// record.
		IList arrCombatBossTemp = (IList)jsonData["reward"];
		
		// The drop list is emptied first so that afterwards it holds only this reply's rewards; an
		// empty reward list leaves it empty.
		Manager<CombatBossMgr>.GetIns().GetCombatBossdroplist().Clear();
		
		for(int i = 0; i < arrCombatBossTemp.Count; i++)
		{
			CombatBossVo combatBossVo = new CombatBossVo();
			
			IDictionary combatBossArr = (IDictionary)arrCombatBossTemp[i];
				
			// Example: an entry with resid 2001 and count 3 yields a CombatBossVo with
			// CombatBossresid 2001 and CombatBosscount 3.
			combatBossVo.CombatBossresid = System.Int32.Parse(combatBossArr["resid"].ToString());
			
			combatBossVo.CombatBosscount = System.Int32.Parse(combatBossArr["count"].ToString());
					
			Manager<CombatBossMgr>.GetIns().AddCombatBossdrop(combatBossVo);										
		}		
		
		// Broadcast comes last so listeners read counters and a drop list that are already
		// updated.
		Messenger.Broadcast(EventID.SESSION_GET_BOSS_RUSH);		
	}
	
	#endregion
	
	#region HandEnterBossgame
	
	/// <summary>
	/// 进入BOSS战回调
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	static void HandEnterBossgame(string cmd)
	{
		// Stores nothing from the reply; the handler only signals that the answer arrived, as the
		// other broadcast-only handlers here do.
		Messenger.Broadcast(EventID.SESSION_ENTERBOSSGAME);
	}
	
	#endregion
	
	#region HandleBossStrongRebirth(蓄力重生)
	/// <summary>
	/// 蓄力重生
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	static void HandleBossStrongRebirth(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_STRONGREBIRTH);
	}
	
	#endregion
	
	#region HandleBossRebirth
	
	/// <summary>
	/// 重生返回BOSS挑战主页面
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	static void HandleBossRebirth(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_BOSSREBIRTH);
	}
	
	#endregion
	
	#region HandleResidueChapterRush
	
	/// <summary>
	/// 攻击最上层照妖镜章节
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	static void HandleResidueChapterRush(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_RESIDUECHAPTER_RUSH);
	}
	
	#endregion
	
	#region HandleResidueChapterTransform
	
	/// <summary>
	/// 章节变形
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	static void HandleResidueChapterTransform(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_RESIDUECHAPTERTRANSFORM);
	}
	
	#endregion
	
	#region HandleSwordFightingRush
	
	/// <summary>
	/// 冲击屋顶武林大会
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	static void HandleSwordFightingRush(string cmd)
	{
		
		// obtainSilver and obtainGold are overwritten with this reply's values, not added to the
		// previous ones.
		Manager<SwordfightMgr>.GetIns().obtainSilver = System.Int32.Parse(jsonData["obtainSilver"].ToString());
		
		Manager<SwordfightMgr>.GetIns().obtainGold = System.Int32.Parse(jsonData["obtainGold"].ToString());
		
		//剑征服得奖励(领奖界面)
		Manager<ReceiveAwardMgr>.GetIns().SetRaclass(ReceiveAwardMgr.RACLASS.RA_LunJian);
		
		// The award class was set to RA_LunJian just above, so it is already in place when
		// listeners run.
		Messenger.Broadcast(EventID.SESSION_SWORD_RUSH);
	}
	
	#endregion
	
	#region HandleSwordFightingGet
	
	/// <summary>
	/// 领取剑征服奖励
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	static void HandleSwordFightingGet(string cmd)
	{
		// Only gold is stored, in receiveObtainGold, which is a separate field from the obtainGold
		// set by HandleSwordFightingRush.
		Manager<SwordfightMgr>.GetIns().receiveObtainGold = System.Int32.Parse(jsonData["obtainGold"].ToString());
		Messenger.Broadcast(EventID.SESSION_SWORD_GET);
		
	}
	
	#endregion
	
	#region HandleSwordFightingView 查看爬塔对手情况
	/// <summary>
	/// Rebuilds FriendsMgr's list of other players from atlist: one PlayerInfo per opponent, with
	/// that opponent's cell entries as its Playerlist.
	/// </summary>
	static void HandleSwordFightingView(string cmd)
	{
		//查看爬塔对手情况
		Manager<FriendsMgr>.GetIns().GetlistOtherPlayers().Clear();
		// The other-players list was cleared just above, so it ends up holding only this reply's
		// opponents; vipLevel and isTest are single shared fields, not per opponent.
		Manager<FriendsMgr>.GetIns().vipLevel = System.Int32.Parse(jsonData["vipLevel"].ToString());
		Manager<FriendsMgr>.GetIns().isTest = System.Int32.Parse(jsonData["ifTest"].ToString());//ifTest 0表示正常 1表示测试期
		
		
		IList athotherenemy = (IList)jsonData["atlist"];
		for(int index = 0; index < athotherenemy.Count; index++)
		{
			PlayerInfo otherPlayerInfo = new PlayerInfo();
			
			IDictionary currentFollower = (IDictionary)athotherenemy[index];
			
			// Each atlist entry is a dictionary holding the opponent's own stats plus a cell list
			// of units.
			otherPlayerInfo.follower = System.Int32.Parse(currentFollower["follower"].ToString());
			
			IList playerlist = (IList)currentFollower["cell"];
			
			// An empty cell list leaves Playerlist as constructed; each cell entry adds one
			// PlayerInfo carrying resid and position.
			if(playerlist.Count != 0)
			{
				for(int j = 0; j < playerlist.Count; j++)
				{
					IDictionary currentPlayer = (IDictionary)playerlist[j];
					
					PlayerInfo playerinfo = new PlayerInfo();
					playerinfo.resid = System.Int32.Parse(currentPlayer["resid"].ToString());
					
					// lv is optional in a cell entry; when it is null, Typelv keeps its default
					// value.
					if(currentPlayer["lv"] != null)
					{
						playerinfo.Typelv = System.Int32.Parse(currentPlayer["lv"].ToString());
					}
					
					playerinfo.position = System.Int32.Parse(currentPlayer["position"].ToString());
					otherPlayerInfo.Playerlist.Add(playerinfo);
				}
			}
			otherPlayerInfo.follLv = System.Int32.Parse(currentFollower["lv"].ToString());
			otherPlayerInfo.hp = System.Int32.Parse(currentFollower["hp"].ToString());
			
			otherPlayerInfo.att = System.Int32.Parse(currentFollower["att"].ToString());
			otherPlayerInfo.def = System.Int32.Parse(currentFollower["def"].ToString());
			otherPlayerInfo.agi = System.Int32.Parse(currentFollower["agi"].ToString());
			otherPlayerInfo.maxExp = System.Int32.Parse(currentFollower["maxExp"].ToString());
			otherPlayerInfo.price = System.Int32.Parse(currentFollower["price"].ToString());
			
			// luck is read from the top level of the reply, not from the opponent entry, so every
			// opponent in this reply receives the same luck values.
			IList luckFollower = (IList)jsonData["luck"];
			if(luckFollower != null)
			{
				for(int i = 0; i < luckFollower.Count; i++)
				{
					// Each luck element is unboxed with (int), which requires the stored object to
					// be a boxed int; any other boxed numeric type throws InvalidCastException.
					otherPlayerInfo.luck.Add((int)luckFollower[i]);
				}
			}
			
			Manager<FriendsMgr>.GetIns().AddOtherPlayers(otherPlayerInfo);
		}
		// Raised once after all opponents are added, not once per opponent.
		Messenger.Broadcast(EventID.SESSION_SWORD_VIEW);
	}
	#endregion
	
	#region HandBeatBossView 查看击败BOSS
	
	/// <summary>
	/// Parses atlist the same way as HandleSwordFightingView into the same FriendsMgr list, also
	/// reads breakCount, and raises a different event; each of the two handlers replaces the
	/// other's results.
	/// </summary>
	static void HandBeatBossView(string cmd)
	{
		
		Manager<FriendsMgr>.GetIns().GetlistOtherPlayers().Clear();
		Manager<FriendsMgr>.GetIns().vipLevel = System.Int32.Parse(jsonData["vipLevel"].ToString());
		Manager<FriendsMgr>.GetIns().isTest = System.Int32.Parse(jsonData["ifTest"].ToString());//ifTest 0表示正常 1表示测试期
		
		
		IList athotherenemy = (IList)jsonData["atlist"];
		for(int index = 0; index < athotherenemy.Count; index++)
		{
			PlayerInfo otherPlayerInfo = new PlayerInfo();
			
			IDictionary currentFollower = (IDictionary)athotherenemy[index];
			
			otherPlayerInfo.follower = System.Int32.Parse(currentFollower["follower"].ToString());
			
			IList playerlist = (IList)currentFollower["cell"];
			
			if(playerlist.Count != 0)
			{
				for(int j = 0; j < playerlist.Count; j++)
				{
					IDictionary currentPlayer = (IDictionary)playerlist[j];
					
					PlayerInfo playerinfo = new PlayerInfo();
					playerinfo.resid = System.Int32.Parse(currentPlayer["resid"].ToString());
					
					if(currentPlayer["lv"] != null)
					{
						playerinfo.Typelv = System.Int32.Parse(currentPlayer["lv"].ToString());
					}
					
					playerinfo.position = System.Int32.Parse(currentPlayer["position"].ToString());
					otherPlayerInfo.Playerlist.Add(playerinfo);
				}
			}
			otherPlayerInfo.follLv = System.Int32.Parse(currentFollower["lv"].ToString());
			otherPlayerInfo.hp = System.Int32.Parse(currentFollower["hp"].ToString());
			
			otherPlayerInfo.att = System.Int32.Parse(currentFollower["att"].ToString());
			otherPlayerInfo.def = System.Int32.Parse(currentFollower["def"].ToString());
			otherPlayerInfo.agi = System.Int32.Parse(currentFollower["agi"].ToString());
			otherPlayerInfo.maxExp = System.Int32.Parse(currentFollower["maxExp"].ToString());
			otherPlayerInfo.price = System.Int32.Parse(currentFollower["price"].ToString());
			
			// breakCount is required here: a null value throws on ToString and a non-integer
			// throws on Parse, both before this opponent is added.
			otherPlayerInfo.breakCount = System.Int32.Parse(currentFollower["breakCount"].ToString());
			
			IList luckFollower = (IList)jsonData["luck"];
			if(luckFollower != null)
			{
				for(int i = 0; i < luckFollower.Count; i++)
				{
					otherPlayerInfo.luck.Add((int)luckFollower[i]);
				}
			}
			Manager<FriendsMgr>.GetIns().AddOtherPlayers(otherPlayerInfo);
		}
		Messenger.Broadcast(EventID.SESSION_GET_BOSS_VIEW);
	}
	
	#endregion
	
	#region HandSwordInfoView 查看武道大会排名
	/// <summary>
	/// Builds a fresh PlayerInfo, not the PlayerInfo.GetIns() singleton, from the ranking reply and
	/// hands it to SwordfightMgr.
	/// </summary>
	static void HandSwordInfoView(string cmd)
	{

		PlayerInfo playerInfo = new PlayerInfo();
		playerInfo.perSilver = System.Int32.Parse(jsonData["perSilver"].ToString());
		playerInfo.maxSilver = System.Int32.Parse(jsonData["maxSilver"].ToString());
		playerInfo.worth = System.Int32.Parse(jsonData["worth"].ToString());
		// ifTest is stored on this ranking record, whereas the view handlers store it on
		// FriendsMgr.
		playerInfo.isSwordLookTest = int.Parse(jsonData["ifTest"].ToString());
		
		IList heads = (IList)jsonData["heads"];
		for(int i = 0; i < heads.Count; i++)
		{
			// heads entries go through ToString and Int32.Parse, so they may arrive as numbers or
			// as numeric strings.
			playerInfo.heads.Add(System.Int32.Parse(heads[i].ToString()));
		}
		
		playerInfo.name = jsonData["name"].ToString();
		Manager<SwordfightMgr>.GetIns().AddPlayersInformation(playerInfo);
		Messenger.Broadcast(EventID.SESSION_SWORD_INFORMATION);
	}
	#endregion
	
	#region HandGetExtraSwordTimes 领取额外剑冢斗剑次数
	static void HandGetExtraSwordTimes(string cmd)
	{	
		// count and gold overwrite the previous dispExtraCount and dispExtraGold.
		Manager<SwordfightMgr>.GetIns().dispExtraCount = System.Int32.Parse(jsonData["count"].ToString());
		Manager<SwordfightMgr>.GetIns().dispExtraGold = System.Int32.Parse(jsonData["gold"].ToString());
		Messenger.Broadcast(EventID.SESSION_SWORD_EXTRATIMES);
	}
	#endregion

	#region HandleGetForce
	static void HandleGetForce(string cmd)
	{
		// lunch and dinner are overwritten on the shared ReceivePhysicalStrengthVo;
		// HandGetForceInfo writes the same two fields and differs only in the event it raises.
		ReceivePhysicalStrengthVo.GetIns().lunch = System.Int32.Parse(jsonData["lunch"].ToString());
		ReceivePhysicalStrengthVo.GetIns().dinner = System.Int32.Parse(jsonData["dinner"].ToString());
		
		Messenger.Broadcast(EventID.SESSION_GET_FORCE);
		
	}
	#endregion

	#region HandGetForceInfo 
	static void HandGetForceInfo(string cmd)
	{
		ReceivePhysicalStrengthVo.GetIns().lunch = System.Int32.Parse(jsonData["lunch"].ToString());//调用时间
		ReceivePhysicalStrengthVo.GetIns().dinner = System.Int32.Parse(jsonData["dinner"].ToString());//调用时间
		Messenger.Broadcast(EventID.SESSION_GET_FORCE_INFO);
	}
	#endregion

	#region 领取章节体力HandGetChapterForce
	static void HandGetChapterForce(string cmd)
	{
		// chapter is both the key marked eaten in ToggleMgr and the argument sent with the event,
		// so listeners get the index without reading any manager.
		int index = System.Int32.Parse(jsonData["chapter"].ToString());
		// Marked before the broadcast so listeners already see the chapter as eaten.
		Manager<ToggleMgr>.GetIns().SetEaten(index, true);
		//收集章节体力(领奖界面)
		Manager<ReceiveAwardMgr>.GetIns().SetRaclass(ReceiveAwardMgr.RACLASS.RA_SOCIETY);
		// The award class and chapter ID are both set before the broadcast, so the award data is
		// complete when listeners run.
		Manager<ReceiveAwardMgr>.GetIns().SetSocirtyChapterID(index);
		Messenger.Broadcast<int>(EventID.SESSION_GET_CHAPTER_FORCE,index);
		
	}
	#endregion
	
	#region HandleTreasureHuntRun
	
	static void HandleTreasureHuntRun(string cmd)
	{	
		Messenger.Broadcast(EventID.SESSION_TREASURE_RUN);
	}
	
	#endregion
	
	#region HandleInvite
	
	static void HandleInvite(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_INVITE);
	}
	
	#endregion
	
	#region HandlePay
	
	static void HandlePay(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_PAY);
	}
	
	#endregion

	#region HandEnerygBuy
	static void HandEnerygBuy(string cmd)
	{
		// The buy counter is raised locally by one per reply instead of being read from the
		// server, e.g. 2 becomes 3; each duplicate reply adds one more.
		PlayerInfo.GetIns().timesBuyEnergy++;
		
		// The success tip is shown before the event is raised.
		GameTools.ShowTips(RoleAdventureText.GainSucsess);
		
		Messenger.Broadcast(EventID.SESSION_ENERGY_BUY);
	}
	#endregion
	
	#region HandleLetterRush
	
	static void HandleLetterRush(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_LETTER_RUSH);
	}
	
	#endregion
	
	#region HandleLetterGet
	
	static void HandleLetterGet(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_LETTER_GET);
	}
	
	#endregion
	
	#region HandleLetterRefuseInvite
	
	static void HandleLetterRefuseInvite(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_LETTER_REFUSEINVITE);
	}
	
	#endregion
	
	#region HandleLetterAgreeInvite
	
	static void HandleLetterAgreeInvite(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_LETTER_AGREEINVITE);
	}
	
	#endregion
	
	#region HandleSocietyAddFriend
	
	static void HandleSocietyAddFriend(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_SOCIETY_ADDFRIEND);
	}
	
	#endregion
	
	#region HandleSocietyLeaveWord
	
	static void HandleSocietyLeaveWord(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_SOCIETY_LEAVEWORD);
	}
	
	#endregion
	
	#region HandleSocietyRush
	
	static void HandleSocietyRush(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_SOCIETY_RUSH);
	}
	
	#endregion
		
	#region HandleSocietyFocus
	
	static void HandleSocietyFocus(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_SOCIETY_FOCUS);
	}
	
	#endregion
	
	#region HandleTalk
	static void HandleTalk(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_TALK);
	}
	
	#endregion
	
	#region HandleBugSubmit
	
	static void HandleBugSubmit(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_BUGSUBMIT);
	}
	
	#endregion
	
	#region HandleCDKeyExchange
	
	static void HandleCDKeyExchange(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_CDKEY_EXCHANGE);
	}
	
	#endregion
	
	#region HandleVIPGet
	
	static void HandleVIPGet(string cmd)
	{
		//vip领奖
		Manager<ReceiveAwardMgr>.GetIns().SetRaclass(ReceiveAwardMgr.RACLASS.RA_VIP);
		// RA_VIP is chosen before the broadcast, as in the other award handlers.
		Messenger.Broadcast(EventID.SESSION_VIPGET);
	}
	
	#endregion
	
	#region HandUseProp
	
	static void HandUseProp(string cmd)
	{
		// The obtained-item list is cleared before it is refilled, so it holds only this reply's
		// items; type is stored alongside them.
		Manager<PackageMgr>.GetIns().GetObtainPackagelist().Clear();
		Manager<PackageMgr>.GetIns().type = System.Int32.Parse(jsonData["type"].ToString());
		IList packageobtains = (IList)jsonData["obtainProp"];	
		
		for(int i = 0; i < packageobtains.Count; i++)
		{
			PackageVo packageVo = new PackageVo();
			
			IDictionary packageTemp = (IDictionary)packageobtains[i];
				
			// Each obtainProp entry needs resid and count; e.g. resid 3005 and count 2 gives one
			// PackageVo with resId 3005 and count 2.
			packageVo.resId = System.Int32.Parse(packageTemp["resid"].ToString());
			packageVo.count = System.Int32.Parse(packageTemp["count"].ToString());
					
			Manager<PackageMgr>.GetIns().AddObtainPackage(packageVo);
		}		
		
		Messenger.Broadcast(EventID.SESSION_USEPROP);	
	}
	
	#endregion
	
	#region HandSeriesOpenBox
	
	static void HandSeriesOpenBox(string cmd)
	{
		// Uses a series-open list separate from the one HandUseProp fills, cleared the same way
		// and filled from the propList key.
		Manager<PackageMgr>.GetIns().GetSeriesOpenList().Clear();
		IList packageSeriesObtains = (IList)jsonData["propList"];	
		
		for(int i = 0; i < packageSeriesObtains.Count; i++)
		{
			PackageVo packageVo = new PackageVo();
			
			IDictionary seriesOpenTemp = (IDictionary)packageSeriesObtains[i];
				
			packageVo.resId = System.Int32.Parse(seriesOpenTemp["resid"].ToString());
			packageVo.count = System.Int32.Parse(seriesOpenTemp["count"].ToString());
					
			Manager<PackageMgr>.GetIns().AddSeriesOpenBox(packageVo);
		}
		Messenger.Broadcast(EventID.SESSION_SERIES_OPEN_BOX);	
	}
	
	#endregion
	
	#region HandDeleteSocials
	
	static void HandDeleteSocials(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_SOCIALS_DELETE);	
	}
	#endregion
	#region HandPaperSale
	
	static void HandPaperSale(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_PAPER_SALE);
	}
	#endregion
	
	#region HandRegisterNickname
	
	static void HandRegisterNickname(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_REGISTERNICKNAME);
	}
	
	#endregion
	
		#region HandObtainFollower
	
	static void HandObtainFollower(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_OBTAIN_FOLLOWER);
	}
	#endregion
	
	#region /******* 新手引导引用 **********/

	//登入获取信息之后，新手引导引用
	static void HandNewerGuide(string cmd)
	{
		// guidelist entries are added without clearing anything first, so steps accumulate across
		// calls; guidelist must be present because its Count is read.
		IList guidelist = (IList)jsonData["guidelist"];
		
		if(guidelist.Count > 0)
		{			
			for(int i = 0; i < guidelist.Count; i++)
			{
				GuideVo guideVo = new GuideVo();
				
				IDictionary guideTemp = (IDictionary)guidelist[i];
					
				guideVo.StepID = System.Int32.Parse(guideTemp["id"].ToString());
				guideVo.type = System.Int32.Parse(guideTemp["type"].ToString());
						
				Manager<FunctionMgr>.GetIns().AddGuide(guideVo);
			}			
		}
		
		IList triggerList = (IList)jsonData["list"];
		// When list is null the method returns here: no buttons are read and SESSION_GUIDE is not
		// raised, though the guide steps above were already added.
		if(triggerList == null)
		{
			return;
		}
		
		for(int i = 0; i < triggerList.Count; i++)
		{
			// Trigger entries are parsed from text to int before they are stored.
			Manager<FunctionMgr>.GetIns().AddTriggerGuideStateList(System.Int32.Parse(triggerList[i].ToString()));
		}
		
		IList shownBtnList = (IList)jsonData["buttonList"];
		// A null buttonList likewise returns before the broadcast, after the trigger states were
		// already added.
		if(shownBtnList == null)
		{
			return;
		}
		
		for(int i = 0; i < shownBtnList.Count; i++)
		{
			// Button entries are kept as strings, unlike the integer trigger entries.
			Manager<FunctionMgr>.GetIns().AddShownBtnList(shownBtnList[i].ToString());
		}
		
		Messenger.Broadcast(EventID.SESSION_GUIDE);
	}
	
	/// <summary>
	/// 更新信息服务器交互回调
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	static void HandGuideUpdate(string cmd)
	{
		// Unlike HandNewerGuide, the server table list is cleared first; guide steps, triggers and
		// buttons are then parsed the same way, and the same null returns skip
		// SESSION_GUIDE_UDPATE.
		Manager<FunctionMgr>.GetIns().GetserverTableList().Clear();
		
		IList guidelist = (IList)jsonData["guidelist"];
		if(guidelist.Count > 0)
		{			
			for(int i = 0; i < guidelist.Count; i++)
			{
				GuideVo guideVo = new GuideVo();
				
				IDictionary guideTemp = (IDictionary)guidelist[i];
					
				guideVo.StepID = System.Int32.Parse(guideTemp["id"].ToString());
				
				guideVo.type = System.Int32.Parse(guideTemp["type"].ToString());
						
				Manager<FunctionMgr>.GetIns().AddGuide(guideVo);
			}			
		}
		
		IList triggerList = (IList)jsonData["list"];
		if(triggerList == null)
		{
			return;
		}
		
		for(int i = 0; i < triggerList.Count; i++)
		{
			Manager<FunctionMgr>.GetIns().AddTriggerGuideStateList(System.Int32.Parse(triggerList[i].ToString()));
		}
		
		IList shownBtnList = (IList)jsonData["buttonList"];
		if(shownBtnList == null)
		{
			return;
		}
		
		for(int i = 0; i < shownBtnList.Count; i++)
		{
			Manager<FunctionMgr>.GetIns().AddShownBtnList(shownBtnList[i].ToString());
		}
		
		Messenger.Broadcast(EventID.SESSION_GUIDE_UDPATE);
	}
	
	#endregion
	
	#region HandGetShopRecruitInfo
	static void HandGetShopRecruitInfo(string cmd)
	{
		// Each of the three lists writes into the manager slot of the same index, so element i
		// overwrites slot i and slots past the reply's length keep their old values.
		IList tempTime = (IList)jsonData["timeTemp"];
		
		for(int i = 0; i < tempTime.Count; i++)
		{
			// timeTemp values are parsed as 64-bit, while freeCount and isFirstTime are parsed as
			// 32-bit.
			Manager<MallMgr>.GetIns().timeTemp[i] = System.Int64.Parse(tempTime[i].ToString());
		}
		
		IList tempFree = (IList)jsonData["freeCount"];
		
		for(int i = 0; i < tempFree.Count; i++)
		{
			Manager<MallMgr>.GetIns().freeCount[i] = System.Int32.Parse(tempFree[i].ToString());
		}
		
		IList tempFirstTime = (IList)jsonData["isFirstTime"];
		
		for(int i = 0; i < tempFirstTime.Count; i++)
		{
			Manager<MallMgr>.GetIns().isFirstTime[i] = System.Int32.Parse(tempFirstTime[i].ToString());
		}
		
		Manager<MallMgr>.GetIns().remainPurpleCount = System.Int32.Parse(jsonData["remainPurpleCount"].ToString());
		
		Messenger.Broadcast(EventID.SESSION_RECRUIT);
	}
	
	#endregion
	
	#region HandGetFoptuneInfo 财神摇钱
	/// <summary>
	/// Fills GodOfWealthVo from the same seven keys HandGetFortune reads, without gold, and then
	/// raises the info event.
	/// </summary>
	public void HandGetFoptuneInfo(string cmd)
	{
		Manager<GodOfWealthVo>.GetIns().conunt = System.Int32.Parse(jsonData["count"].ToString());
		Manager<GodOfWealthVo>.GetIns().getmoney = System.Int32.Parse(jsonData["getmoney"].ToString());
		// timetamp is parsed as 64-bit and integer-divided by 1000, which drops the remainder:
		// 65999 becomes 65.
		Manager<GodOfWealthVo>.GetIns().timetamp = long.Parse(jsonData["timetamp"].ToString()) / 1000L;
		Manager<GodOfWealthVo>.GetIns().type = System.Int32.Parse(jsonData["type"].ToString());
		Manager<GodOfWealthVo>.GetIns().needmoney = System.Int32.Parse(jsonData["needmoney"].ToString());
		// nextObtain is parsed as 32-bit before the division, so the raw value must fit in an int;
		// 65999 becomes 65.
		Manager<GodOfWealthVo>.GetIns().nextObtain = System.Int32.Parse(jsonData["nextObtain"].ToString()) / 1000;
		Manager<GodOfWealthVo>.GetIns().nowmoney = System.Int32.Parse(jsonData["nowmoney"].ToString());
		Messenger.Broadcast(EventID.SESSION_GODOFWEALTH_INFO);
	}
	
	#endregion

	#region HandGetFortune 查询招财的协议
	public void HandGetFortune(string cmd)
	{
		Manager<GodOfWealthVo>.GetIns().gold = System.Int32.Parse(jsonData["gold"].ToString());//金币
		Manager<GodOfWealthVo>.GetIns().conunt = System.Int32.Parse(jsonData["count"].ToString());//招财次数
		Manager<GodOfWealthVo>.GetIns().nextObtain  = System.Int32.Parse(jsonData["nextObtain"].ToString()) / 1000;//下次获得银两倒计时(单层)
		Manager<GodOfWealthVo>.GetIns().getmoney  = System.Int32.Parse(jsonData["getmoney"].ToString());//上次摇钱获得银两
		Manager<GodOfWealthVo>.GetIns().timetamp  = long.Parse(jsonData["timetamp"].ToString()) / 1000L;//招财时间
		Manager<GodOfWealthVo>.GetIns().nowmoney  = System.Int32.Parse(jsonData["nowmoney"].ToString());//当前银两
		Manager<GodOfWealthVo>.GetIns().type  = System.Int32.Parse(jsonData["type"].ToString());//招财类型
		Manager<GodOfWealthVo>.GetIns().needmoney  = System.Int32.Parse(jsonData["needmoney"].ToString());//摇钱消耗金币
		
		Messenger.Broadcast(EventID.SESSION_GODOFWEALTH);
	}
	#endregion
	
	#region HandBossCase
	public void HandBossCase(string cmd)
	{
		// lastBattleBossID is set before the boss list is rebuilt.
		Manager<CombatBossMgr>.GetIns().lastBattleBossID = System.Int32.Parse(jsonData["bossid"].ToString());
		
		IList bosscases = (IList)jsonData["bossCase"];
		// The list is cleared after bossCase is fetched but before it is checked, so an empty
		// bossCase leaves the list empty.
		Manager<CombatBossMgr>.GetIns().GetList().Clear();
		if(bosscases.Count > 0)
		{
			for(int i = 0; i < bosscases.Count; i++)
			{
				CombatBossVo bossVo = new CombatBossVo();
				
				IDictionary bossCaseTemp = (IDictionary)bosscases[i];
				
				// Each entry needs name, level, dead, totalHp and boxid; a missing one throws and
				// leaves the list partly filled.
				bossVo.name = bossCaseTemp["name"].ToString();
				
				bossVo.level = System.Int32.Parse(bossCaseTemp["level"].ToString());
						
				bossVo.dead = System.Int32.Parse(bossCaseTemp["dead"].ToString());
				
				bossVo.totalHp = System.Int32.Parse(bossCaseTemp["totalHp"].ToString());
				
				bossVo.boxId = System.Int32.Parse(bossCaseTemp["boxid"].ToString());
						
				Manager<CombatBossMgr>.GetIns().AddCombatBoss(bossVo);
			}			
		}
		
		Messenger.Broadcast(EventID.SESSION_BOSSCASE);
	}
	#endregion
	
	#region HandGetLuckDrowInfo
	public void HandGetLuckDrowInfo(string cmd)
	{
		// Clears the lottery list and reads isDraw before the items; HandGetLuckDrow does the same
		// parsing and differs only in its event.
		Manager<LotteryMgr>.GetIns().GetList().Clear();
		Manager<LotteryMgr>.GetIns().isDraw = System.Int32.Parse(jsonData["isDraw"].ToString());
		IList items = (IList)jsonData["itemList"];
		if(items.Count > 0)
		{
			for(int i = 0; i < items.Count; i++)
			{
				LotteryVo vo = new LotteryVo();
				IDictionary ditem = (IDictionary)items[i];
				
				vo.resid = System.Int32.Parse(ditem["resid"].ToString());
				vo.count = System.Int32.Parse(ditem["count"].ToString());
				// get is parsed for each item along with resid and count.
				vo.get = System.Int32.Parse(ditem["get"].ToString());
				Manager<LotteryMgr>.GetIns().AddLottery(vo);
			}
		}
		
		Messenger.Broadcast(EventID.SESSION_GET_GETLUCKDROW_INFO);
	}
	#endregion
	
	#region HandGetLuckDrow
	public void HandGetLuckDrow(string cmd)
	{
		Manager<LotteryMgr>.GetIns().GetList().Clear();
		Manager<LotteryMgr>.GetIns().isDraw = System.Int32.Parse(jsonData["isDraw"].ToString());
		IList items = (IList)jsonData["itemList"];
		if(items.Count > 0)
		{
			for(int i = 0; i < items.Count; i++)
			{
				LotteryVo vo = new LotteryVo();
				IDictionary ditem = (IDictionary)items[i];
				
				vo.resid = System.Int32.Parse(ditem["resid"].ToString());
				vo.count = System.Int32.Parse(ditem["count"].ToString());
				vo.get = System.Int32.Parse(ditem["get"].ToString());
				Manager<LotteryMgr>.GetIns().AddLottery(vo);
			}
		}
		
		Messenger.Broadcast(EventID.SESSION_GET_GETLUCKDROW);
	}
	#endregion
	
	#region HandEnterBattleField
	public void HandEnterBattleField(string cmd)
	{
		// The boss server address and port are stored on the socket singleton before the event, so
		// listeners read the new endpoint.
		JFSocket.GetInstance().bossIp = jsonData["ip"].ToString().ToString();
		JFSocket.GetInstance().bossPort = System.Int32.Parse(jsonData["port"].ToString());
		Messenger.Broadcast(EventID.SESSION_BATTLE_FIELD);
	}
	#endregion
	
	#region HanddventureType
	public void HanddventureType(string cmd)
	{
		// funture, levelReward and luckReward overwrite the AdventureVo singleton's fields before
		// the event.
		Manager<AdventureVo>.GetIns().funture = System.Int32.Parse(jsonData["funture"].ToString());
		Manager<AdventureVo>.GetIns().levelReward = System.Int32.Parse(jsonData["levelReward"].ToString());
		Manager<AdventureVo>.GetIns().luckReward = System.Int32.Parse(jsonData["luckReward"].ToString());
		
		Messenger.Broadcast(EventID.SESSION_ADVENTURE);
	}
	#endregion
	
	#region HandGloryExchange(冲击荣誉兑换)
	/// <summary>
	/// 兑换物品
	/// </summary>
	/// <param name="cmd"></param>
	static void HandGloryExchange(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_GLORY_EXCHANGE);
		
	}
	#endregion
	
	#region HandGetLrvelAwareInfo
	/// <summary>
	/// 获取等级礼包信息
	/// </summary>
	/// <param name="cmd">Cmd.</param>
	static void HandGetLrvelAwareInfo(string cmd)
	{
		// ClearAward empties the award list before the reply's IDs are appended, so the list
		// mirrors this reply.
		Manager<GradeMgr>.GetIns().ClearAward();
		IList awards = (IList)jsonData["award"];
		for(int i = 0; i < awards.Count; i++)
		{
			Manager<GradeMgr>.GetIns().award.Add(System.Int32.Parse(awards[i].ToString()));
		}
		
		Messenger.Broadcast(EventID.SESSION_GET_SYS_GRADE_INFO);
	}
	#endregion
	
	#region HandGetLevelAward
	/// <summary>
	/// 领取等级礼包
	/// </summary>
	/// <param name="cmd"></param>
	public void HandGetLevelAward(string cmd)
	{
		// gold is stored first; the award list is then rebuilt as in HandGetLrvelAwareInfo.
		Manager<GradeMgr>.GetIns().gold = System.Int32.Parse(jsonData["gold"].ToString());
		Manager<GradeMgr>.GetIns().ClearAward();
		IList awards = (IList)jsonData["award"];
		for(int i = 0; i < awards.Count; i++)
		{
			Manager<GradeMgr>.GetIns().award.Add(System.Int32.Parse(awards[i].ToString()));
		}
		
		Messenger.Broadcast(EventID.SESSION_GET_SYS_GRADE);
	}
	#endregion
	
	#region HandEnterChatService
	public void HandEnterChatService(string cmd)
	{
		// The chat endpoint is kept in ChatIp and ChatPort, separate from the boss endpoint set by
		// HandEnterBattleField.
		JFSocket.GetInstance().ChatIp = jsonData["ip"].ToString();
		JFSocket.GetInstance().ChatPort = System.Int32.Parse(jsonData["port"].ToString());
		Messenger.Broadcast(EventID.SESSION_SOCKET_CONNECT);
	}
	#endregion
	
	#region HandREquestHorn
	public void HandREquestHorn(string cmd)
	{
		// The horn count travels only as the event's ChatVo argument and is not stored in ChatMgr.
		ChatVo vo = new ChatVo();
		vo.count = System.Int32.Parse(jsonData["count"].ToString());
		Messenger.Broadcast<ChatVo>(EventID.SESSION_REQUEST_HORN,vo);
	}
	#endregion
	
	#region HandMessageBroadcast
	public void HandMessageBroadcast(string cmd)
	{
		ChatVo vo = new ChatVo();
		vo.type = System.Int32.Parse(jsonData["type"].ToString());
		vo.playerId = System.Int64.Parse(jsonData["playerId"].ToString());
		vo.name = jsonData["name"].ToString();
		vo.vipLevel = System.Int32.Parse(jsonData["vipLevel"].ToString());
		vo.content = jsonData["content"].ToString();
		// The message is added to ChatMgr before the broadcast; HandChatContent parses the same
		// keys and raises SESSION_CHAT_CONTENT instead.
		Manager<ChatMgr>.GetIns().AddChat(vo);
		Messenger.Broadcast(EventID.SESSION_MSG_BROADCAST);
	}
	#endregion
	
	#region HandRcheckHorn
	public void HandRcheckHorn(string cmd)
	{
		ChatVo vo = new ChatVo();
		// send and count reach listeners only through the ChatVo passed with the event.
		vo.send = System.Int32.Parse(jsonData["send"].ToString());
		vo.count = System.Int32.Parse(jsonData["count"].ToString());
		Messenger.Broadcast<ChatVo>(EventID.SESSION_CHECK_HORN,vo);
	}
	#endregion
	
	#region HandExitChat
	public void HandExitChat(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_EXIT_CAHT);
	}
	#endregion
	
	#region HandChatContent
	public void HandChatContent(string cmd)
	{
		ChatVo vo = new ChatVo();
		vo.type = System.Int32.Parse(jsonData["type"].ToString());
		vo.playerId = System.Int64.Parse(jsonData["playerId"].ToString());
		vo.name = jsonData["name"].ToString();
		vo.vipLevel = System.Int32.Parse(jsonData["vipLevel"].ToString());
		vo.content = jsonData["content"].ToString();
		Manager<ChatMgr>.GetIns().AddChat(vo);
		Messenger.Broadcast(EventID.SESSION_CHAT_CONTENT);
	}
	#endregion
	
	#region HandConnectChatServer
	public void HandConnectChatServer(string cmd)
	{
		Messenger.Broadcast(EventID.SESSION_CHAT_SERVER);
	}
	#endregion
	
	#region Handle怪物走了进来服务器更新玩家数据
	/// <summary>
	/// Copies the player record and lineup from the reply into PlayerInfo and LineUpMgr, grants
	/// skills on single-level steps, raises SESSION_UPDATE_USER_INFO, and may then fire the
	/// beginner upgrade guide.
	/// </summary>
	private static void HandleEventUpdateUserInfo(string cmd) 
	{
		// The level before this update is kept so the skill grants and the upgrade guide can
		// compare old and new levels.
		int oldLv = PlayerInfo.GetIns().lv;
		IDictionary o = (IDictionary)jsonData["player"];
					
		// When player is null the whole block is skipped and only the lineup is processed.
		if (o != null)
		{
			PlayerInfo.GetIns().lv = System.Int32.Parse(o["lv"].ToString());
						
			PlayerInfo.GetIns().curexp = System.Int32.Parse(o["curexp"].ToString());
			
			PlayerInfo.GetIns().maxexp = System.Int32.Parse(o["maxexp"].ToString());
			
			PlayerInfo.GetIns().followernum = System.Int32.Parse(o["followernum"].ToString());
			
			PlayerInfo.GetIns().followermaxnum = System.Int32.Parse(o["followermaxnum"].ToString());
			
			PlayerInfo.GetIns().gold = System.Int32.Parse(o["gold"].ToString());
			
			PlayerInfo.GetIns().silver = System.Int32.Parse(o["silver"].ToString());
			
			PlayerInfo.GetIns().glory = System.Int32.Parse(o["glory"].ToString());
			
			PlayerInfo.GetIns().soulValue = System.Int32.Parse(o["goldSoul"].ToString());
			
			// chatFreeTimes and curforce are optional; when they are absent, their PlayerInfo
			// values stay unchanged.
			if(o.Contains("chatFreeTimes"))
			{
				PlayerInfo.GetIns().chatFreeTimes = int.Parse(o["chatFreeTimes"].ToString());
			}

			if (o.Contains("curforce"))
			{
				PlayerInfo.GetIns().curforce = System.Int32.Parse(o["curforce"]
				                                                  .ToString());
				
			}else
			{

			}

			// countTime is optional, and whether it is present decides isRestartRecover.
			if(o.Contains("countTime"))
			{
				long time = System.Int64.Parse(o["countTime"].ToString());
				// The span is reset to zero before the seconds are added, so it holds only this
				// reply's time.
				PlayerInfo.GetIns().deltaRecoverTime = new System.TimeSpan(0,0,0);
				// The cast binds before the division: (int)time is taken first and then divided by
				// 1000, so 90500 gives 90 seconds.
				PlayerInfo.GetIns().deltaRecoverTime = PlayerInfo.GetIns().deltaRecoverTime.Add(new System.TimeSpan(0,0,(int)time/1000));
				PlayerInfo.GetIns().isRestartRecover = true;
			}else
			{
							
				// Without countTime the flag is cleared, but deltaRecoverTime keeps its last
				// value.
				PlayerInfo.GetIns().isRestartRecover = false;
			}
			
			PlayerInfo.GetIns().maxforce = System.Int32.Parse(o["maxforce"].ToString());
			PlayerInfo.GetIns().viplv = System.Int32.Parse(o["viplv"].ToString());
			
			PlayerInfo.GetIns().maxVipLv = System.Int32.Parse(o["maxVipLevel"].ToString());
			
			PlayerInfo.GetIns().totalmoney = System.Int32.Parse(o["totalmoney"].ToString());
			PlayerInfo.GetIns().totalconsume = System.Int32.Parse(o["totalconsume"].ToString());
			
			/***VIP等级相关***/
			PlayerInfo.GetIns().viplvretaindays = System.Int32.Parse(o["remainChargeTime"].ToString());
			PlayerInfo.GetIns().vipExpireTime = System.Double.Parse(o["vipExpireTime"].ToString());
			
			
			/** 幸运经验值相关*/
			PlayerInfo.GetIns().luckvalue = System.Int32.Parse(o["luckvalue"].ToString());
			/** 初次充值 */
			int state = System.Int32.Parse(o["isFirstCharge"].ToString());
			// isFirstCharge 0 maps to isFirstRecharge true; any other value, e.g. 1, maps to
			// false.
			if(state == 0)
			{
				PlayerInfo.GetIns().isFirstRecharge = true;
			}
			else
			{
				PlayerInfo.GetIns().isFirstRecharge = false;
			}
			

			// letters and message come from the top level of the reply, not from the player
			// record.
			PlayerInfo.GetIns().letters = System.Int32.Parse(jsonData["letters"].ToString());
			PlayerInfo.GetIns().message = System.Int32.Parse(jsonData["message"].ToString());
			
			//等级9
			if (PlayerInfo.GetIns().lv == 9 && oldLv + 1 == System.Int32.Parse(o["lv"].ToString()))
			{
				// A skill is granted only when the new level equals the threshold and is exactly
				// one above the old level: 8 to 9 adds resId 10001, while 7 to 9 or a repeated
				// level-9 reply adds none.
				UniqueSkillVo vo = new UniqueSkillVo();
				vo.resId = 10001;
				vo.currExp = 0;
				Manager<UniqueSkillMgr>.GetIns().AddUniqueSkill(vo);
			}
			//等级25
			else if(PlayerInfo.GetIns().lv == 25 && oldLv + 1 == System.Int32.Parse(o["lv"].ToString()))
			{
				// Level 25 grants 10201 under the same one-step rule; at most one of the four
				// branches runs per reply.
				UniqueSkillVo vo1 = new UniqueSkillVo();
				vo1.resId = 10201;
				vo1.currExp = 0;
				Manager<UniqueSkillMgr>.GetIns().AddUniqueSkill(vo1);
			}
			//等级15
			else if(PlayerInfo.GetIns().lv == 15 && oldLv + 1 == System.Int32.Parse(o["lv"].ToString()))
			{
				// Level 15 grants 10401 under the same one-step rule.
				UniqueSkillVo vo2 = new UniqueSkillVo();
				vo2.resId = 10401;
				vo2.currExp = 0;
				Manager<UniqueSkillMgr>.GetIns().AddUniqueSkill(vo2);
			}
			//等级20
			else if(PlayerInfo.GetIns().lv == 20 && oldLv + 1 == System.Int32.Parse(o["lv"].ToString()))
			{
				// Level 20 grants 10601 under the same one-step rule.
				UniqueSkillVo vo3 = new UniqueSkillVo();
				vo3.resId = 10601;
				vo3.currExp = 0;
				Manager<UniqueSkillMgr>.GetIns().AddUniqueSkill(vo3);
			}
		}
		
		//玩家主将信息
		IList lineupFollowers = (IList)jsonData["atlist"];
		// A missing atlist leaves the lineup untouched; a present one, even an empty one, first
		// clears LineUpMgr list 0, the same index AddFollower uses below.
		if(lineupFollowers != null)
		{
			Manager<LineUpMgr>.GetIns().ClearList(0);
			
			for(int i = 0; i < lineupFollowers.Count; i++)
			{
				FollowerOnLineVo vo = new FollowerOnLineVo();
				
				IDictionary follower = (IDictionary)lineupFollowers[i];
				
				// Each follower needs instid, resid and position, and its skillIds and equipIds
				// must be lists.
				vo.InsID = System.Int32.Parse(follower["instid"].ToString());
				vo.ResID = System.Int32.Parse(follower["resid"].ToString());
				vo.Position = System.Int32.Parse(follower["position"].ToString());
				
				IList skills = (IList)follower["skillIds"];
				for(int j = 0; j < skills.Count; j++)
				{
					// The position j in skillIds and equipIds is passed as the slot index, so the
					// order in the reply decides the slot.
					vo.UpdateSkill(System.Int32.Parse(skills[j].ToString()), j);
				}
				
				IList equips = (IList)follower["equipIds"];
				for(int j = 0; j < equips.Count; j++)
				{
					vo.UpdateEquip(System.Int32.Parse(equips[j].ToString()), j);
				}
				
				Manager<LineUpMgr>.GetIns().AddFollower(vo, 0);
			}
		}
		
		// Raised after PlayerInfo and the lineup are both updated and before the beginner-guide
		// check.
		Messenger.Broadcast(EventID.SESSION_UPDATE_USER_INFO);
		
		// o != null is tested first, so the level lookups are skipped when player is absent. The
		// guide fires when the level rose and the new level is below 15: 3 to 5 fires, but 14 to
		// 15 and 5 to 5 do not.
		if(o != null && System.Int32.Parse(o["lv"].ToString()) > oldLv && System.Int32.Parse(o["lv"].ToString()) < 15)
		{
			BeginnersGuideMessenger.Broadcast((int)BeginnerGuideWnd.GuideBroadcastType.Upgrade);
		}
	}
	#endregion
}
