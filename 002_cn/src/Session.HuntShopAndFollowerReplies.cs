/*
 * Handles server replies for the broken array, sword fight ranking, slave hunting and wishes,
 * shop, social lists, letters, auctions, follower recruiting and cultivation, equipment, rush
 * drops and the boss battle. Each handler ignores its cmd argument and reads the shared static
 * jsonData, so jsonData must already hold the current reply when a handler runs. Values are read
 * with ToString and then int.Parse, long.Parse or double.Parse, which throw FormatException on
 * non-numeric text. Results are written into the Manager<T>.GetIns() singletons or passed as event
 * arguments, and a Messenger broadcast then tells listeners to refresh. Most list handlers clear
 * the target list before refilling it so the reply replaces old state, but a few only append.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Session : MonoBehaviour
{
	private static void HandleBrokenArrayPrepareInfo(string cmd)
	{
		// The prepare data is stored before the broadcast, so listeners that react to
		// BrokenArrayPrepareRefresh already see the new values.
		SetBrokenPrepareInfo();
		Messenger.Broadcast(EventID.BrokenArrayPrepareRefresh);
	}

	private static void HandleQuitBrokenArrayInfo(string cmd)
	{
		SetQuitBrokenInfo();
		Messenger.Broadcast(EventID.BrokenArrayQuit);
	}

	private static void HandleDestroyBrokenArrayBrickInfo(string cmd)
	{
		// Uses the same SetRewardInfo as HandleBrokenArrayRush, so both rebuild the DestroysMgr
		// reward list from obtainProp. Only the broadcast event differs.
		SetRewardInfo();
		Messenger.Broadcast(12112);
	}

	private static void HandleGetSwordFightingInfo(string cmd)
	{
		// The rank list is cleared first so that ranklist replaces the previous ranking instead of
		// adding to it. An empty ranklist leaves the list empty, and the event is still broadcast.
		Manager<SwordfightMgr>.GetIns().GetList().Clear();
		Manager<SwordfightMgr>.GetIns().selfrank = int.Parse(jsonData["selfrank"].ToString());
		Manager<SwordfightMgr>.GetIns().FightCount = int.Parse(jsonData["remaincount"].ToString());
		Manager<SwordfightMgr>.GetIns().perSilver = int.Parse(jsonData["perSilver"].ToString());
		IList list = (IList)jsonData["ranklist"];
		for (int i = 0; i < list.Count; i++)
		{
			PlayerInfo playerInfo = new PlayerInfo();
			IDictionary dictionary = (IDictionary)list[i];
			playerInfo.name = dictionary["name"].ToString();
			playerInfo.rtype = int.Parse(dictionary["rtype"].ToString());
			playerInfo.rank = int.Parse(dictionary["rank"].ToString());
			playerInfo.lv = int.Parse(dictionary["lv"].ToString());
			playerInfo.silver = int.Parse(dictionary["silver"].ToString());
			// addition is the only field here parsed as a double. The other numeric fields must be
			// integer text.
			playerInfo.addition = double.Parse(dictionary["addition"].ToString());
			playerInfo.isLuck = int.Parse(dictionary["isLuck"].ToString());
			playerInfo.isTest = int.Parse(dictionary["ifTest"].ToString());
			Manager<SwordfightMgr>.GetIns().AddSwordfight(playerInfo);
		}
		Messenger.Broadcast(10039);
	}

	private static void HandleGetSlaveInfo(string cmd)
	{
		// Reads the same fields in the same way as EventSlaveInfoUpdate. Only the broadcast event
		// differs, so a change to the reply format must be made in both.
		Manager<SlaveMgr>.GetIns().growvalue = int.Parse(jsonData["growvalue"].ToString());
		Manager<SlaveMgr>.GetIns().master = int.Parse(jsonData["master"].ToString());
		Manager<SlaveMgr>.GetIns().hope = int.Parse(jsonData["hope"].ToString());
		Manager<SlaveMgr>.GetIns().masterName = jsonData["masterName"].ToString();
		// hopeTime arrives in milliseconds, and the integer division by 1000 drops the remainder.
		// For example, 90500 becomes 90 seconds, a TimeSpan of 1 min 30 s.
		long num = long.Parse(jsonData["hopeTime"].ToString());
		Manager<SlaveMgr>.GetIns().hopeTime = new TimeSpan(0, 0, 0, (int)(num / 1000));
		// recordTime is the local moment at which this countdown was received, and it is stored
		// with every hopeTime update.
		Manager<SlaveMgr>.GetIns().recordTime = DateTime.Now;
		// Only a wish value of exactly 1 sets isWish. Any other number clears it.
		Manager<SlaveMgr>.GetIns().isWish = (int.Parse(jsonData["wish"].ToString()) == 1);
		Manager<SlaveMgr>.GetIns().ClearSlaveReward();
		// The reward list was cleared just above, so the prop entries replace the previous
		// rewards.
		IList list = (IList)jsonData["prop"];
		for (int i = 0; i < list.Count; i++)
		{
			IDictionary dictionary = (IDictionary)list[i];
			int resId = int.Parse(dictionary["resid"].ToString());
			int count = int.Parse(dictionary["count"].ToString());
			Manager<SlaveMgr>.GetIns().AddSlaveReward(resId, count);
		}
		Manager<SlaveMgr>.GetIns().ClearSlaveCatch();
		IList list2 = (IList)jsonData["slavelist"];
		for (int j = 0; j < list2.Count; j++)
		{
			IDictionary dictionary2 = (IDictionary)list2[j];
			// Every slavelist entry, used or not, results in one AddSlaveCatch call, so empty
			// slots stay in the order the reply gives them.
			int num2 = int.Parse(dictionary2["used"].ToString());
			if (num2 != 0)
			{
				string text = dictionary2["name"].ToString();
				int lv = int.Parse(dictionary2["lv"].ToString());
				int num3 = int.Parse(dictionary2["gain"].ToString());
				int worth = int.Parse(dictionary2["worth"].ToString());
				Manager<SlaveMgr>.GetIns().AddSlaveCatch(num2, text, num3, lv, worth);
			}
			else
			{
				// An unused slot only needs used, so it gets placeholders: empty name, gain 0,
				// level 1 and worth 0.
				Manager<SlaveMgr>.GetIns().AddSlaveCatch(num2, string.Empty, 0, 1, 0);
			}
		}
		Messenger.Broadcast(10040);
	}

	private static void EventSlaveInfoUpdate(string cmd)
	{
		// Same parsing as HandleGetSlaveInfo, but listeners are notified through 10830 instead of
		// 10040.
		Manager<SlaveMgr>.GetIns().growvalue = int.Parse(jsonData["growvalue"].ToString());
		Manager<SlaveMgr>.GetIns().master = int.Parse(jsonData["master"].ToString());
		Manager<SlaveMgr>.GetIns().hope = int.Parse(jsonData["hope"].ToString());
		Manager<SlaveMgr>.GetIns().masterName = jsonData["masterName"].ToString();
		long num = long.Parse(jsonData["hopeTime"].ToString());
		Manager<SlaveMgr>.GetIns().hopeTime = new TimeSpan(0, 0, 0, (int)(num / 1000));
		Manager<SlaveMgr>.GetIns().recordTime = DateTime.Now;
		Manager<SlaveMgr>.GetIns().isWish = (int.Parse(jsonData["wish"].ToString()) == 1);
		Manager<SlaveMgr>.GetIns().ClearSlaveReward();
		IList list = (IList)jsonData["prop"];
		for (int i = 0; i < list.Count; i++)
		{
			IDictionary dictionary = (IDictionary)list[i];
			int resId = int.Parse(dictionary["resid"].ToString());
			int count = int.Parse(dictionary["count"].ToString());
			Manager<SlaveMgr>.GetIns().AddSlaveReward(resId, count);
		}
		Manager<SlaveMgr>.GetIns().ClearSlaveCatch();
		IList list2 = (IList)jsonData["slavelist"];
		for (int j = 0; j < list2.Count; j++)
		{
			IDictionary dictionary2 = (IDictionary)list2[j];
			int num2 = int.Parse(dictionary2["used"].ToString());
			if (num2 != 0)
			{
				string text = dictionary2["name"].ToString();
				int lv = int.Parse(dictionary2["lv"].ToString());
				int num3 = int.Parse(dictionary2["gain"].ToString());
				int worth = int.Parse(dictionary2["worth"].ToString());
				Manager<SlaveMgr>.GetIns().AddSlaveCatch(num2, text, num3, lv, worth);
			}
			else
			{
				Manager<SlaveMgr>.GetIns().AddSlaveCatch(num2, string.Empty, 0, 1, 0);
			}
		}
		Messenger.Broadcast(10830);
	}

	private static void HandleBeginWish(string cmd)
	{
		// Sets isWish directly instead of reading a wish field. It refreshes only the countdown,
		// using the same millisecond-to-second conversion and a new recordTime stamp.
		Manager<SlaveMgr>.GetIns().isWish = true;
		long num = long.Parse(jsonData["hopeTime"].ToString());
		Manager<SlaveMgr>.GetIns().hopeTime = new TimeSpan(0, 0, 0, (int)(num / 1000));
		Manager<SlaveMgr>.GetIns().recordTime = DateTime.Now;
		Messenger.Broadcast(14010);
	}

	private static void HandleRefreshSlaveReward(string cmd)
	{
		// Only the reward list is replaced. The other SlaveMgr fields and the catch list are not
		// touched.
		Manager<SlaveMgr>.GetIns().ClearSlaveReward();
		IList list = (IList)jsonData["prop"];
		for (int i = 0; i < list.Count; i++)
		{
			IDictionary dictionary = (IDictionary)list[i];
			int resId = int.Parse(dictionary["resid"].ToString());
			int count = int.Parse(dictionary["count"].ToString());
			Manager<SlaveMgr>.GetIns().AddSlaveReward(resId, count);
		}
		Messenger.Broadcast(14009);
	}

	private static void HandleHuntSlaveRefresh(string cmd)
	{
		// The player list is cleared, then one PlayerForSlaveVo is built per slavelist entry. Its
		// heads array is converted into a List<int> with one parsed value per element.
		Manager<SlaveMgr>.GetIns().ClearPlayerList();
		IList list = (IList)jsonData["slavelist"];
		for (int i = 0; i < list.Count; i++)
		{
			IDictionary dictionary = (IDictionary)list[i];
			string playerName = dictionary["name"].ToString();
			int lv = int.Parse(dictionary["lv"].ToString());
			int price = int.Parse(dictionary["worth"].ToString());
			IList list2 = (IList)dictionary["heads"];
			List<int> list3 = new List<int>();
			for (int j = 0; j < list2.Count; j++)
			{
				list3.Add(int.Parse(list2[j].ToString()));
			}
			PlayerForSlaveVo vo = new PlayerForSlaveVo(playerName, lv, price, list3);
			Manager<SlaveMgr>.GetIns().AddPlayer(vo);
		}
		Messenger.Broadcast(10310);
	}

	private static void EventHuntSlaveUpdate(string cmd)
	{
		// Same parsing as HandleHuntSlaveRefresh, but it broadcasts 10840 instead of 10310.
		Manager<SlaveMgr>.GetIns().ClearPlayerList();
		IList list = (IList)jsonData["slavelist"];
		for (int i = 0; i < list.Count; i++)
		{
			IDictionary dictionary = (IDictionary)list[i];
			string playerName = dictionary["name"].ToString();
			int lv = int.Parse(dictionary["lv"].ToString());
			int price = int.Parse(dictionary["worth"].ToString());
			IList list2 = (IList)dictionary["heads"];
			List<int> list3 = new List<int>();
			for (int j = 0; j < list2.Count; j++)
			{
				list3.Add(int.Parse(list2[j].ToString()));
			}
			PlayerForSlaveVo vo = new PlayerForSlaveVo(playerName, lv, price, list3);
			Manager<SlaveMgr>.GetIns().AddPlayer(vo);
		}
		Messenger.Broadcast(10840);
	}

	private static void HandHuntSlaveJudge(string cmd)
	{
		// Nothing is stored here. type and name go to listeners only as the arguments of event
		// 10311.
		int num = int.Parse(jsonData["type"].ToString());
		string name = jsonData["name"].ToString();
		Messenger.Broadcast(10311, num, name);
	}

	private static void HandleHuntSlaveRush(string cmd)
	{
		Messenger.Broadcast(10320);
	}

	private static void HandResistSlaveRhsh(string cmd)
	{
		Messenger.Broadcast(10321);
	}

	private static void HandleHuntSlaveGet(string cmd)
	{
		// The obtained props are collected into a local list that travels with event 10330. No
		// manager is updated.
		List<PackageVo> list = new List<PackageVo>();
		IList list2 = (IList)jsonData["obtainProp"];
		for (int i = 0; i < list2.Count; i++)
		{
			PackageVo packageVo = new PackageVo();
			IDictionary dictionary = (IDictionary)list2[i];
			packageVo.resId = int.Parse(dictionary["resid"].ToString());
			packageVo.count = int.Parse(dictionary["count"].ToString());
			list.Add(packageVo);
		}
		Messenger.Broadcast(10330, list);
	}

	private static void HandleGetSlaveReward(string cmd)
	{
		IList list = (IList)jsonData["prop"];
		List<RewardVO> list2 = new List<RewardVO>();
		// The stored slave reward list is cleared before refill, while the local list2 starts
		// empty for each reply.
		Manager<ReceiveAwardMgr>.GetIns().ClearRewardVOListSlave();
		for (int i = 0; i < list.Count; i++)
		{
			IDictionary dictionary = (IDictionary)list[i];
			int id = int.Parse(dictionary["resid"].ToString());
			int num = int.Parse(dictionary["count"].ToString());
			list2.Add(new RewardVO(id, num));
			// A separate RewardVO is built for the manager, so the broadcast list and
			// ReceiveAwardMgr never hold the same instances.
			Manager<ReceiveAwardMgr>.GetIns().AddRewardListSlave(new RewardVO(id, num));
		}
		// The source is set to RA_SLAVE after the list is filled and before listeners are
		// notified.
		Manager<ReceiveAwardMgr>.GetIns().SetRaclass(ReceiveAwardMgr.RACLASS.RA_SLAVE);
		Messenger.Broadcast(14011, list2);
	}

	private static void HandleReleaseSlave(string cmd)
	{
		// The index from the reply removes the entry from SlaveMgr and is also passed on with
		// 14012, so listeners can remove the same position.
		int num = int.Parse(jsonData["index"].ToString());
		Manager<SlaveMgr>.GetIns().DeleteSlaveCatch(num);
		Messenger.Broadcast(14012, num);
	}

	private static void HandleGetTreasureHuntInfo(string cmd)
	{
		List<int> list = new List<int>();
		IList list2 = (IList)jsonData["lucklist"];
		for (int i = 0; i < list2.Count; i++)
		{
			list.Add(int.Parse(list2[i].ToString()));
		}
		Messenger.Broadcast(10041);
	}

	private static void HandleGetShopPropsInfo(string cmd)
	{
		// All resid values are collected into one PackageVo instead of one object per item.
		// MallMgr is not cleared here, so each reply with entries adds one more package.
		PackageVo packageVo = new PackageVo();
		IList list = (IList)jsonData["resid"];
		for (int i = 0; i < list.Count; i++)
		{
			packageVo.resid.Add(int.Parse(list[i].ToString()));
		}
		// One PackageVo gathers every resid and is added to the mall once. An empty list adds
		// nothing.
		if (list.Count > 0)
		{
			Manager<MallMgr>.GetIns().AddMall(packageVo);
		}
		Messenger.Broadcast(EventID.ShopGetProps);
	}

	private static void HandShopBuy(string cmd)
	{
		Messenger.Broadcast(EventID.MarketBuyingRS);
	}

	private static void HandleGetSocietyList(string cmd)
	{
		// FriendsMgr is not cleared here, so friends and enemies from this reply are added to
		// whatever is already held. Friends also carry a list of word strings, while enemies carry
		// only name and lv.
		IList list = (IList)jsonData["friendlist"];
		for (int i = 0; i < list.Count; i++)
		{
			PlayerInfo playerInfo = new PlayerInfo();
			IDictionary dictionary = (IDictionary)list[i];
			playerInfo.name = dictionary["name"].ToString();
			playerInfo.lv = int.Parse(dictionary["lv"].ToString());
			IList list2 = (IList)dictionary["word"];
			for (int j = 0; j < list2.Count; j++)
			{
				playerInfo.word.Add(list2[j].ToString());
			}
			Manager<FriendsMgr>.GetIns().AddFriends(playerInfo);
		}
		IList list3 = (IList)jsonData["enemylist"];
		for (int k = 0; k < list3.Count; k++)
		{
			PlayerInfo playerInfo2 = new PlayerInfo();
			IDictionary dictionary2 = (IDictionary)list3[k];
			playerInfo2.name = dictionary2["name"].ToString();
			playerInfo2.lv = int.Parse(dictionary2["lv"].ToString());
			Manager<FriendsMgr>.GetIns().AddEnemies(playerInfo2);
		}
		Messenger.Broadcast(10044);
	}

	private static void HandleGetPlayerList(string cmd)
	{
		// The player list is appended to without being cleared first.
		IList list = (IList)jsonData["playerlist"];
		for (int i = 0; i < list.Count; i++)
		{
			PlayerInfo playerInfo = new PlayerInfo();
			IDictionary dictionary = (IDictionary)list[i];
			playerInfo.name = dictionary["name"].ToString();
			playerInfo.lv = int.Parse(dictionary["lv"].ToString());
			Manager<FriendsMgr>.GetIns().AddPlayerList(playerInfo);
		}
		Messenger.Broadcast(10045);
	}

	private static void HandleLettersInfo(string cmd)
	{
		// ClearLetter runs once, before all four sections are read. Each message is then added
		// twice: to the combined list through Addlist and to its category list.
		Manager<SendMessageMgr>.GetIns().ClearLetter();
		IList list = (IList)jsonData["warinfo"];
		for (int i = 0; i < list.Count; i++)
		{
			BattleInfoVo battleInfoVo = new BattleInfoVo();
			IDictionary dictionary = (IDictionary)list[i];
			battleInfoVo.messageId = int.Parse(dictionary["messageId"].ToString());
			battleInfoVo.name = dictionary["name"].ToString();
			int num = int.Parse(dictionary["value"].ToString());
			if (num != 0)
			{
				battleInfoVo.silverValue = num;
			}
			else
			{
				battleInfoVo.silverValue = 0;
			}
			battleInfoVo.timestamp = long.Parse(dictionary["timestamp"].ToString());
			battleInfoVo.fightBack = int.Parse(dictionary["fightback"].ToString());
			battleInfoVo.type = int.Parse(dictionary["type"].ToString());
			battleInfoVo.isGot = int.Parse(dictionary["isGet"].ToString());
			battleInfoVo.resId = int.Parse(dictionary["itemId"].ToString());
			// rank, slaveName and color are optional. If a key is absent, the field keeps the
			// value it had when the BattleInfoVo was created.
			if (dictionary.Contains("rank"))
			{
				battleInfoVo.rank = int.Parse(dictionary["rank"].ToString());
			}
			if (dictionary.Contains("slaveName"))
			{
				battleInfoVo.slaveName = dictionary["slaveName"].ToString();
			}
			if (dictionary.Contains("color"))
			{
				battleInfoVo.color = int.Parse(dictionary["color"].ToString());
			}
			Manager<SendMessageMgr>.GetIns().Addlist(battleInfoVo);
			Manager<SendMessageMgr>.GetIns().AddFightinglist(battleInfoVo);
		}
		IList list2 = (IList)jsonData["auctioninfo"];
		for (int j = 0; j < list2.Count; j++)
		{
			AuctionInfoVo auctionInfoVo = new AuctionInfoVo();
			IDictionary dictionary2 = (IDictionary)list2[j];
			auctionInfoVo.messageId = int.Parse(dictionary2["messageId"].ToString());
			// Auction messages take resId from prop and the got flag from get, while battle
			// messages use itemId and isGet.
			auctionInfoVo.resId = int.Parse(dictionary2["prop"].ToString());
			auctionInfoVo.type = int.Parse(dictionary2["type"].ToString());
			// An auction message without value gets a gloryValue of 0.
			if (dictionary2.Contains("value"))
			{
				auctionInfoVo.gloryValue = int.Parse(dictionary2["value"].ToString());
			}
			else
			{
				auctionInfoVo.gloryValue = 0;
			}
			auctionInfoVo.timestamp = long.Parse(dictionary2["timestamp"].ToString());
			auctionInfoVo.isGot = int.Parse(dictionary2["get"].ToString());
			Manager<SendMessageMgr>.GetIns().Addlist(auctionInfoVo);
			Manager<SendMessageMgr>.GetIns().AddAuctionlist(auctionInfoVo);
		}
		IList list3 = (IList)jsonData["societyinfo"];
		for (int k = 0; k < list3.Count; k++)
		{
			SocietyInfoVo societyInfoVo = new SocietyInfoVo();
			IDictionary dictionary3 = (IDictionary)list3[k];
			societyInfoVo.messageId = int.Parse(dictionary3["messageId"].ToString());
			societyInfoVo.name = dictionary3["name"].ToString();
			societyInfoVo.timestamp = long.Parse(dictionary3["timestamp"].ToString());
			societyInfoVo.state = int.Parse(dictionary3["statu"].ToString());
			Manager<SendMessageMgr>.GetIns().Addlist(societyInfoVo);
			Manager<SendMessageMgr>.GetIns().AddFriendslist(societyInfoVo);
		}
		IList list4 = (IList)jsonData["sysinfo"];
		for (int l = 0; l < list4.Count; l++)
		{
			SysInfoVo sysInfoVo = new SysInfoVo();
			IDictionary dictionary4 = (IDictionary)list4[l];
			sysInfoVo.messageId = int.Parse(dictionary4["messageId"].ToString());
			sysInfoVo.name = dictionary4["name"].ToString();
			sysInfoVo.type = int.Parse(dictionary4["type"].ToString());
			// System messages store prop as rewardValue and value as count. des is read only when
			// it is present.
			sysInfoVo.rewardValue = int.Parse(dictionary4["prop"].ToString());
			sysInfoVo.count = int.Parse(dictionary4["value"].ToString());
			sysInfoVo.timestamp = long.Parse(dictionary4["timestamp"].ToString());
			sysInfoVo.isGot = int.Parse(dictionary4["get"].ToString());
			if (dictionary4.Contains("des"))
			{
				sysInfoVo.des = dictionary4["des"].ToString();
			}
			Manager<SendMessageMgr>.GetIns().Addlist(sysInfoVo);
			Manager<SendMessageMgr>.GetIns().AddSystemlist(sysInfoVo);
		}
		Messenger.Broadcast(EventID.INFOR_JUMP);
	}

	private static void HandAuction(string cmd)
	{
		Messenger.Broadcast(10161);
	}

	private static void HandAuctionInfo(string cmd)
	{
		// The auction list is rebuilt from auctionlist. state marks ownership: 1 when owner equals
		// the current player's name and 0 otherwise.
		Manager<AuctionMgr>.GetIns().AuctionClear();
		IList list = (IList)jsonData["auctionlist"];
		for (int i = 0; i < list.Count; i++)
		{
			AuctionVo auctionVo = new AuctionVo();
			IDictionary dictionary = (IDictionary)list[i];
			auctionVo.resid = int.Parse(dictionary["resid"].ToString());
			auctionVo.owner = dictionary["owner"].ToString();
			auctionVo.worth = int.Parse(dictionary["worth"].ToString());
			auctionVo.count = int.Parse(dictionary["count"].ToString());
			auctionVo.instId = int.Parse(dictionary["instid"].ToString());
			// The string.Equals overload used here compares case-sensitively. For example, owner
			// "Ann" and player "Ann" give state 1, while "ann" gives 0.
			if (PlayerInfo.GetIns().name.Equals(dictionary["owner"].ToString()))
			{
				auctionVo.state = 1;
			}
			else
			{
				auctionVo.state = 0;
			}
			auctionVo.isFirst = int.Parse(dictionary["isFirst"].ToString());
			auctionVo.timeOut = int.Parse(dictionary["timeOut"].ToString());
			Manager<AuctionMgr>.GetIns().AddAuction(auctionVo);
		}
		Messenger.Broadcast(EventID.GET_ACUTIONINFO);
	}

	private static void HandMyBuyInfo(string cmd)
	{
		// Only the my-buy list is cleared. Each entry is also passed to AddAuction on the auction
		// list, which is not cleared here, so these entries join whatever HandAuctionInfo last
		// stored.
		Manager<AuctionMgr>.GetIns().MyBuyClear();
		IList list = (IList)jsonData["selflist"];
		for (int i = 0; i < list.Count; i++)
		{
			AuctionVo auctionVo = new AuctionVo();
			IDictionary dictionary = (IDictionary)list[i];
			auctionVo.resid = int.Parse(dictionary["resid"].ToString());
			auctionVo.count = int.Parse(dictionary["count"].ToString());
			auctionVo.worth = int.Parse(dictionary["worth"].ToString());
			auctionVo.owner = dictionary["owner"].ToString();
			auctionVo.instId = int.Parse(dictionary["instid"].ToString());
			if (PlayerInfo.GetIns().name.Equals(dictionary["owner"].ToString()))
			{
				auctionVo.state = 1;
			}
			else
			{
				auctionVo.state = 0;
			}
			auctionVo.isFirst = int.Parse(dictionary["isFirst"].ToString());
			auctionVo.timeOut = int.Parse(dictionary["timeOut"].ToString());
			Manager<AuctionMgr>.GetIns().AddOrUpdateMyBuy(auctionVo);
			Manager<AuctionMgr>.GetIns().AddAuction(auctionVo);
		}
		Messenger.Broadcast(10048);
	}

	private static void HandleFollowerLeap(string cmd)
	{
		Messenger.Broadcast(EventID.FollowerLeap);
	}

	private static void HandleFollowerRecruit(string cmd)
	{
		// GetWnd must return a DiscipleWnd. Otherwise the as-cast yields null and
		// ShowCurFollowersNum throws before event 10060 is broadcast.
		DiscipleWnd discipleWnd = WndMgr.Instance().GetWnd(WndID.WND_ID_DISCILE) as DiscipleWnd;
		discipleWnd.ShowCurFollowersNum();
		Messenger.Broadcast(10060);
	}

	private static void HandFollowerShopRecruit(string cmd)
	{
		// The soul list is cleared and rebuilt from soulList, one resid and flag per entry. The
		// scalar recruit results follow it.
		Manager<MallMgr>.GetIns().GetsoullList().Clear();
		IList list = (IList)jsonData["soulList"];
		for (int i = 0; i < list.Count; i++)
		{
			FollowerVo followerVo = new FollowerVo();
			IDictionary dictionary = (IDictionary)list[i];
			followerVo.resId = int.Parse(dictionary["resid"].ToString());
			followerVo.flag = int.Parse(dictionary["flag"].ToString());
			Manager<MallMgr>.GetIns().Addsoul(followerVo);
		}
		Manager<MallMgr>.GetIns().type = int.Parse(jsonData["type"].ToString());
		Manager<MallMgr>.GetIns().soulid = int.Parse(jsonData["soulid"].ToString());
		Manager<MallMgr>.GetIns().count = int.Parse(jsonData["count"].ToString());
		Manager<MallMgr>.GetIns().showFlag = int.Parse(jsonData["showFlag"].ToString());
		// The reply key followerInstid is stored into the followerInsid field.
		Manager<MallMgr>.GetIns().followerInsid = int.Parse(jsonData["followerInstid"].ToString());
		Messenger.Broadcast(EventID.FollowerShopRecruit);
	}

	private static void HandFollowerSeriesRecruit(string cmd)
	{
		// The follower list is cleared and refilled with resid, type and count per entry.
		Manager<MallMgr>.GetIns().GetFollowerList().Clear();
		IList list = (IList)jsonData["followerList"];
		for (int i = 0; i < list.Count; i++)
		{
			FollowerVo followerVo = new FollowerVo();
			IDictionary dictionary = (IDictionary)list[i];
			followerVo.resId = int.Parse(dictionary["resid"].ToString());
			followerVo.type = int.Parse(dictionary["type"].ToString());
			followerVo.count = int.Parse(dictionary["count"].ToString());
			Manager<MallMgr>.GetIns().AddFollower(followerVo);
		}
		IList list2 = (IList)jsonData["isFirstTime"];
		for (int j = 0; j < list2.Count; j++)
		{
			// isFirstTime is written by index into a collection that is not cleared here. Each
			// index up to the reply's length must already exist, and entries beyond that length
			// are left unchanged.
			Manager<MallMgr>.GetIns().isFirstTime[j] = int.Parse(list2[j].ToString());
		}
		Manager<MallMgr>.GetIns().showFlag = int.Parse(jsonData["showFlag"].ToString());
		Messenger.Broadcast(EventID.FollowerSeriesRecruit);
	}

	private static void HandleFollowerInherit(string cmd)
	{
		Messenger.Broadcast(10070);
	}

	private static void HandleFollowerCultivate(string cmd)
	{
		// The FollowerVo exists only to carry the cultivation result to listeners and is never
		// stored. intellect maps to dexValue and potential to ConsumePotential.
		FollowerVo followerVo = new FollowerVo();
		followerVo.attValue = int.Parse(jsonData["attack"].ToString());
		followerVo.defValue = int.Parse(jsonData["defense"].ToString());
		followerVo.hpValue = int.Parse(jsonData["hp"].ToString());
		followerVo.dexValue = int.Parse(jsonData["intellect"].ToString());
		followerVo.ConsumePotential = int.Parse(jsonData["potential"].ToString());
		Messenger.Broadcast(EventID.FollowerCultivate, followerVo);
	}

	private static void HandleFollowerCultivateInfo(string cmd)
	{
		FollowerVo followerVo = new FollowerVo();
		followerVo.attValue = int.Parse(jsonData["attack"].ToString());
		followerVo.defValue = int.Parse(jsonData["defense"].ToString());
		followerVo.hpValue = int.Parse(jsonData["hp"].ToString());
		followerVo.dexValue = int.Parse(jsonData["intellect"].ToString());
		// potential is optional in this reply. When it is absent, 0 is sent as the second event
		// argument instead of being placed in the FollowerVo.
		int num = 0;
		if (jsonData.Contains("potential"))
		{
			num = int.Parse(jsonData["potential"].ToString());
		}
		Messenger.Broadcast(EventID.GetCultivateInfo, followerVo, num);
	}

	private static void HandleFollowerCultivateAccept(string cmd)
	{
		Messenger.Broadcast(EventID.CultivateAccept);
	}

	private static void HandleFollowerExchange(string cmd)
	{
		Messenger.Broadcast(10090);
	}

	private static void HandleFollowerReplace(string cmd)
	{
		Messenger.Broadcast(10100);
	}

	private static void HandleFollowerDrop(string cmd)
	{
		Messenger.Broadcast(14035);
	}

	private static void FollowerChangeEquip(string cmd)
	{
		Messenger.Broadcast(10101);
	}

	private static void FollowerChangeSkill(string cmd)
	{
		// pos in the reply counts from 1, and UpdateSkill receives pos - 1, so pos 1 updates slot
		// 0.
		int followerId = int.Parse(jsonData["followerid"].ToString());
		int num = int.Parse(jsonData["skillid"].ToString());
		int num2 = int.Parse(jsonData["pos"].ToString());
		// The follower is looked up in LineUpMgr and its skill is updated before 10102 is
		// broadcast.
		FollowerOnLineVo follower = Manager<LineUpMgr>.GetIns().GetFollower(followerId);
		follower.UpdateSkill(num, num2 - 1);
		Messenger.Broadcast(10102);
	}

	private static void HandleEquipEnhance(string cmd)
	{
		Messenger.Broadcast(10110);
	}

	private static void HandleEquipInlay(string cmd)
	{
		Messenger.Broadcast(10120);
	}

	private static void HandleRemoveGem(string cmd)
	{
		Messenger.Broadcast(10130);
	}

	private static void HandleEquipTransform(string cmd)
	{
		Messenger.Broadcast(10140);
	}

	private static void HandleEquipMake(string cmd)
	{
		// The instid of the made equipment is passed straight to GEN_EQUIP listeners.
		Messenger.Broadcast(EventID.GEN_EQUIP, int.Parse(jsonData["instid"].ToString()));
	}

	private static void HandleEquipSale(string cmd)
	{
		Messenger.Broadcast(10160);
	}

	private static void HandleSkillAwaken(string cmd)
	{
		// The awaken type is forwarded as the event argument. Follower awakening uses 10170, and
		// HandSelfSkillAwaken uses 10171.
		int num = int.Parse(jsonData["type"].ToString());
		Messenger.Broadcast(10170, num);
	}

	private static void HandSelfSkillAwaken(string cmd)
	{
		int num = int.Parse(jsonData["type"].ToString());
		Messenger.Broadcast(10171, num);
	}

	private static void HandleUniqueSkillUp(string cmd)
	{
		Messenger.Broadcast(EventID.TruntkSkillUp);
	}

	private static void HandleToggleRush(string cmd)
	{
		// The scalar drop results overwrite the previous values in DropMgr.
		Manager<DropMgr>.GetIns().resid = int.Parse(jsonData["resid"].ToString());
		Manager<DropMgr>.GetIns().count = int.Parse(jsonData["count"].ToString());
		Manager<DropMgr>.GetIns().silver = int.Parse(jsonData["silver"].ToString());
		Manager<DropMgr>.GetIns().exp = int.Parse(jsonData["exp"].ToString());
		// followerExp and Upgrade are filled by index and not cleared here. The reply must not be
		// longer than the existing collections, and entries past its length keep their earlier
		// values.
		IList list = (IList)jsonData["followerExp"];
		for (int i = 0; i < list.Count; i++)
		{
			Manager<DropMgr>.GetIns().followerExp[i] = int.Parse(list[i].ToString());
		}
		IList list2 = (IList)jsonData["isLevelUp"];
		for (int j = 0; j < list2.Count; j++)
		{
			Manager<DropMgr>.GetIns().Upgrade[j] = int.Parse(list2[j].ToString());
		}
		Manager<DropMgr>.GetIns().battleResult = int.Parse(jsonData["battleResult"].ToString());
		Manager<DropMgr>.GetIns().star = int.Parse(jsonData["star"].ToString());
		Manager<DropMgr>.GetIns().totalCount = int.Parse(jsonData["totalCount"].ToString());
		Messenger.Broadcast(EventID.DropRush);
	}

	private static void HandleBrokenArrayRefresh(string cmd)
	{
		SetBrokenInfo();
		Messenger.Broadcast(EventID.DestroysMaganagerRefresh);
	}

	private static void HandleBrokenArrayRush(string cmd)
	{
		SetRewardInfo();
		Messenger.Broadcast(10210);
	}

	private static void SetRewardInfo()
	{
		// Shared by the brick-destroy and rush replies. It clears the DestroysMgr reward list and
		// fills it from obtainProp, so it must be called while jsonData still holds that reply.
		Manager<DestroysMgr>.GetIns().ClearRewardList();
		IList list = (IList)jsonData["obtainProp"];
		for (int i = 0; i < list.Count; i++)
		{
			RewardVO rewardVO = new RewardVO();
			IDictionary dictionary = (IDictionary)list[i];
			rewardVO.id = int.Parse(dictionary["resid"].ToString());
			rewardVO.num = int.Parse(dictionary["count"].ToString());
			Manager<DestroysMgr>.GetIns().AddRewardList(rewardVO);
		}
	}

	private static void HandleBossBattle(string cmd)
	{
		// The battle list is cleared and refilled with the integers in battleList. The count field
		// is stored as PointsSequence.
		Manager<CombatBossMgr>.GetIns().getbattleList().Clear();
		IList list = (IList)jsonData["battleList"];
		for (int i = 0; i < list.Count; i++)
		{
			Manager<CombatBossMgr>.GetIns().getbattleList().Add(int.Parse(list[i].ToString()));
		}
		Manager<CombatBossMgr>.GetIns().PointsSequence = int.Parse(jsonData["count"].ToString());
		Manager<CombatBossMgr>.GetIns().enterTime = long.Parse(jsonData["enterTime"].ToString());
		GDebug.Log5("enterTime :" + GameTools.GetDateTimeByTimeStamp(Manager<CombatBossMgr>.GetIns().enterTime).ToString());
		// EnterBossLocalTime records the local moment this reply arrived, alongside the server's
		// enterTime timestamp.
		Manager<CombatBossMgr>.GetIns().EnterBossLocalTime = DateTime.Now;
		Manager<CombatBossMgr>.GetIns().startTime = long.Parse(jsonData["startTime"].ToString());
		// The boss window ends half an hour after startTime. For example, a start of 20:00 gives
		// an EndBossTime of 20:30.
		Manager<CombatBossMgr>.GetIns().EndBossTime = GameTools.GetDateTimeByTimeStamp(Manager<CombatBossMgr>.GetIns().startTime).AddHours(0.5);
		GDebug.Log5("startTime :" + GameTools.GetDateTimeByTimeStamp(Manager<CombatBossMgr>.GetIns().startTime).ToString());
		Manager<CombatBossMgr>.GetIns().flag = int.Parse(jsonData["flag"].ToString());
		// IsBossDie is reset to false only when the entry time is not after the start time. When
		// enterTime is later than startTime, the flag keeps its current value.
		if (Manager<CombatBossMgr>.GetIns().enterTime <= Manager<CombatBossMgr>.GetIns().startTime)
		{
			BattleMgr.GetIns().IsBossDie = false;
		}
		Messenger.Broadcast(10220);
	}

	private static void HandEventTimeRefresh(string cmd)
	{
		Messenger.Broadcast(11130);
	}
}
