/*
 * Runs on Unity's main thread and turns server replies, held in a map keyed by a rising receive
 * id, into client game state. GetDataCircle walks each new id in order. It treats error replies,
 * result-0 replies and a few bulk command ids by plain substring tests, and passes everything else
 * to ReciveData. ReciveData parses the text into the static jsonData, closes waiting indicators
 * and calls the handler that fnMap holds for the reply's cmd. Each static handler reads jsonData
 * rather than its string argument, fills PlayerInfo or a Manager singleton, and then broadcasts a
 * Messenger event. A one-shot resend slot and a timed check of function-open conditions share the
 * same update loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;

public partial class Session : MonoBehaviour
{
    /// <summary>
    /// Maps a reply's cmd value to the handler that ReciveData calls when result is 1; the reply
    /// must have an entry here or the indexer lookup in ReciveData throws.
    /// </summary>
    private   Dictionary<uint, HandleData> fnMap = new Dictionary<uint, HandleData>();
    private static Session instSession;
    /// <summary>
    /// Holds the most recently parsed reply. Handlers read their fields from here, so it has to be
    /// assigned before the handler runs, and the next parse replaces it.
    /// </summary>
    private static System.Collections.IDictionary jsonData;
    private string cmdStr;

    /// <summary>
    /// Holds raw reply strings keyed by receive id. Entries are removed once GetDataCircle has
    /// visited them.
    /// </summary>
    private Dictionary<int, string> reciveDataMap;
    /// <summary>
    /// Holds the last receive id GetDataCircle has consumed. It is static, so it carries across
    /// Session instances, and it only ever moves up to the socket's current id.
    /// </summary>
    private static int currReciveID;

    public Session () {
	}

    /// <summary>
    /// Stores one outgoing message for ReSendMessage. reSendType starts at -1 and is set to -2
    /// after a send, and -2 marks the slot as already used.
    /// </summary>
    private static string reSendMessage = string.Empty;
    private static int reSendType = -1;

	// Use this for initialization
	private void Start () {
        // The map is fetched before polling starts, because GetDataCircle returns at once while
        // reciveDataMap is null.
        reciveDataMap = JFSocket.GetInstance().GetReciveDataMap();
        MapFunction();

        // Both repeating calls run on Unity's main thread. Replies are polled every 0.1 s starting
        // at once, and open conditions are checked every second after a one-second delay.
        InvokeRepeating("GetDataCircle", 0.0f, 0.1f);
        InvokeRepeating("GetOpenConditions", 1.0f, 1.0f);
	}

    private void GetDataCircle() {
        // An empty map ends the tick before the socket's id is read, so currReciveID only advances
        // on ticks where some entry is present.
        if (reciveDataMap == null || reciveDataMap.Count == 0) {
            return;
        }

        int id = JFSocket.GetInstance().GetReciveID();
        if (currReciveID == id) {
            return;
        }

        // The range start is captured before currReciveID moves. Example: currReciveID 5 and
        // socket id 8 give dis 3, and ids 6, 7 and 8 are then visited in that order.
        int start = currReciveID;
        int dis = id - currReciveID;
        // The counter is advanced before the loop runs. If the loop returns early, later ticks
        // begin after id and never go back to the ids that were skipped.
        currReciveID = id;

        for (int i = 0; i < dis ; i ++) {
            int currID = start + i + 1;
            string data;
            // The lookup and the read happen as one step under the lock on the map object, so any
            // other code that locks the same object can't remove the entry between them.
            lock (reciveDataMap) {
                if (!reciveDataMap.ContainsKey(currID)) {
                    // A missing id ends the whole tick, not just this step.
                    GDebug.Log5("GetDataCircle 43__:" + currID);
                    return;
                }
                data = reciveDataMap[currID];
            }
            // An empty string gets no handling, but it still reaches the removal at the end of the
            // loop body.
            if (data.Length > 0) {
                // The checks run in order, and only the first match acts. Any reply that contains
                // errorcode is treated as an error even when it also carries a cmd that a later
                // branch would catch.
                if (data.Contains("errorcode")) {
                    jsonData = (System.Collections.IDictionary)Json.Deserialize(data);
                    // Shows the server's numeric error code as a message event, then closes the
                    // reconnection window and any waiting indicators.
                    int errocode = int.Parse(jsonData["errorcode"].ToString());
                    Messenger.Broadcast<int>(EventID.shownMessage, errocode);
                    WndMgr.Instance().CloseWnd(WndID.WND_ID_Reconnection);
                    GameTools.CloseWaitAll();
                }
                else if (data.Contains("\"result\":0")) { // 当result为0时是服务器的判定数据错误................
                    Debug.Log (" result == 0 !!! ");
                }
                else if (data.Contains("\"cmd\":" + 14017u)) {
                    Manager<FollowerMgr>.GetIns().netFollowerStr = data;
                    Manager<FollowerMgr>.GetIns().Loaded = true;
                    GameTools.CloseWaitAll();
                }
                else if (data.Contains("\"cmd\":" + 14018u)) {
                    Manager<SoulMgr>.GetIns().netSoulStr = data;
                    Manager<SoulMgr>.GetIns().Loaded = true;
                    GameTools.CloseWaitAll();
                }
                else if (data.Contains("\"cmd\":" + 10033u)) {
                    Manager<SkillMgr>.GetIns().netSkillStr = data;
                    Manager<SkillMgr>.GetIns().Loaded = true;
                    GameTools.CloseWaitAll();
                }
                else if (data.Contains("\"cmd\":" + 14023u)) {
                    // The four equipment commands write to different string fields of EquipMgr,
                    // but they all set the same Loaded flag.
                    Manager<EquipMgr>.GetIns().netArmsStr = data;
                    Manager<EquipMgr>.GetIns().Loaded = true;
                    GameTools.CloseWaitAll();
                }
                else if (data.Contains("\"cmd\":" + 14024u)) {
                    Manager<EquipMgr>.GetIns().netClothesStr = data;
                    Manager<EquipMgr>.GetIns().Loaded = true;
                    GameTools.CloseWaitAll();
                }
                else if (data.Contains("\"cmd\":" + 14026u)) {
                    Manager<EquipMgr>.GetIns().netJewelryStr = data;
                    Manager<EquipMgr>.GetIns().Loaded = true;
                    GameTools.CloseWaitAll();
                }
                else if (data.Contains("\"cmd\":" + 14025u)) {
                    Manager<EquipMgr>.GetIns().netBeltStr = data;
                    Manager<EquipMgr>.GetIns().Loaded = true;
                    GameTools.CloseWaitAll();
                }
                else {
                    // Anything not caught above is parsed and routed by ReciveData.
                    ReciveData(data);
                }
            }

            // Every visited id is removed from the map, whatever branch handled it, so the map
            // only keeps ids that have not yet been consumed.
            lock (reciveDataMap) reciveDataMap.Remove(currID);
        }
    }

    public void ReciveData(string data) {
        // The parse result is stored in the static jsonData before dispatch, because the handler
        // called below reads its fields from jsonData. The reply must contain both cmd and result,
        // or parsing them throws.
        jsonData = (System.Collections.IDictionary)Json.Deserialize(data);
        uint cmd = uint.Parse(jsonData["cmd"].ToString());
        int result = int.Parse(jsonData["result"].ToString());
        
        // cmd 100 is the only command that leaves waiting indicators open.
        if(cmd != 100)
            GameTools.CloseWaitAll();

        // result 1 dispatches to the handler, result 0 is only logged, and any other value is
        // handled like an error reply through its errorcode field.
        if (result == 1)
        {
            HandleData fn = fnMap[cmd];
            fn(data);
        }
        else if(result == 0)	// 当result为0时是服务器的判定数据错误................
        {
            Debug.Log (" result == 0 !!! ");
        }
        else
        {
            int errocode = int.Parse(jsonData["errorcode"].ToString());
            Messenger.Broadcast<int>(EventID.shownMessage, errocode);
            WndMgr.Instance().CloseWnd(WndID.WND_ID_Reconnection);
            GameTools.CloseWaitAll();
        }
    }

    /// <summary>
    /// Fills the resend slot. A later call overwrites an earlier one that has not been sent yet.
    /// </summary>
    public void SetReSendMessage(string message, int type) {
        reSendMessage = message;
        reSendType = type;
    }

    public void ReSendMessage()
    {
        GDebug.Log5("reSendMessage:" + reSendMessage + " reSendType:" + reSendType);
        // Sends at most once per SetReSendMessage call. After sending, the message is cleared and
        // the type is set to -2, so repeated calls do nothing. A slot stored with type -2 is never
        // sent.
        if(reSendMessage.Length > 0 && reSendType != -2)
        {
            JFSocket.GetInstance().SendMessage(reSendMessage, reSendType);
            reSendMessage = string.Empty;
            reSendType = -2;
        }
    }

	void GetOpenConditions()
	{
		// Checks open conditions only after a game server address has been set, which HandLogin
		// does, and only while the player's level is 13 or lower.
		if(JFSocket.GetInstance().GameIp != null && PlayerInfo.GetIns().lv <= 13)
		{
			Manager<FunctionMgr>.GetIns().OpenConditions();
		}
	}

    static void HandleLive(string cmd) {
        // The letter count is updated whenever the field is present. The reminder event fires only
        // when the count crosses zero: 0 to 3 fires, 3 to 5 does not, and 5 to 0 fires.
        if(jsonData.Contains("letter")) {
            int nlet = int.Parse(jsonData["letter"].ToString());
            int tmpl = Manager<SendMessageMgr>.GetIns().GetLetterCount();
            Manager<SendMessageMgr>.GetIns().SetLetterCount(nlet);
            if((tmpl == 0 && nlet != 0) || (tmpl != 0 && nlet == 0))
                Messenger.Broadcast(EventID.remindSendMessage);
        }
    }

    /// <summary>
    /// Records the server's resource version and update flag. When an update is needed, it also
    /// collects the bundle files that are newer than the local config's version.
    /// </summary>
    static void HandReSourceUpdate(string cmd) {
        float version = float.Parse(jsonData["version"].ToString());
        bool isupdate = bool.Parse(jsonData["isupdate"].ToString());
        Manager<UpdateVo>.GetIns().version = version;
        Manager<UpdateVo>.GetIns().isupdate = isupdate;
        // Without an update, none of the file lists or lengths are touched, but the check event
        // below is still broadcast.
        if(isupdate) {
            Manager<UpdateVo>.GetIns().filePath = jsonData["address"].ToString();
            IList paths = (IList)jsonData["paths"];
            long length = 0;
            for (int i = 0; i < paths.Count; i ++) {
                string info = paths[i].ToString();
                // Each entry is read as name|version|length|md5, so it needs at least four
                // pipe-separated parts.
                string[] temps = info.Split(new char[]{ '|'});
                // Both versions are parsed with the invariant culture, so a dot decimal reads the
                // same on any device locale. Example: local version 1.2 and entry version 1.3
                // means the entry is kept and its length is added.
                if(float.Parse(temps[1].ToString(), CultureInfo.InvariantCulture) > float.Parse(LoadConfigData.GetInst().GetPath("version"), CultureInfo.InvariantCulture)) {
                    length = length + long.Parse(temps[2].ToString());
                    Dictionary<string, string> infoDic = new Dictionary<string, string>();
                    infoDic.Add("name", temps[0].ToString());
                    infoDic.Add("version", temps[1].ToString());
                    infoDic.Add("length", temps[2].ToString());
					infoDic.Add("md5code", temps[3].ToString());
                    // The config bundle is stored apart from the other files, but its length is
                    // still counted in the total.
                    if(temps[0].ToString().Equals("LoadConfig_update.assetbundle")) {
                        Manager<UpdateVo>.GetIns().config_infos = infoDic;
                    } else {
                        Manager<UpdateVo>.GetIns().fileInfos.Add(infoDic);
                    }
                }
            }
            // The total is the byte count of all kept entries, and the config bundle is included.
            Manager<UpdateVo>.GetIns().length = length;
        }

        Messenger.Broadcast(EventID.CheckingReSourceUpdate);
    }
	
	static void HandIsGotVipPrivilegeAward(string cmd)
	{
		// Adds each received VIP level to the list of claimed awards. The list is not cleared
		// here, so values are appended to whatever it already holds.
		IList awardarray = (IList)jsonData["vipInfo"];
		for (int i = 0; i < awardarray.Count; i ++) 
		{
			int temp = int.Parse(awardarray[i].ToString());
			Manager<VipPriviligeMgr>.GetIns().listIsGotVipAward.Add(temp);
		}
		Manager<VipPriviligeMgr>.GetIns().Loaded = true;
		Messenger.Broadcast(EventID.ONeventRequestvipMessage);
	}
	
	static void HandleGetAreaList(string cmd)
	{
		// Builds a region record for each area entry. areaNum is optional, while id, name and
		// status must be present.
		IList idList = (IList)jsonData["arealist"];
		for (int n = 0; n < idList.Count; n++)
		{
			System.Collections.IDictionary jsonls = (System.Collections.IDictionary)idList[n];
			RegionVo regionVo = new RegionVo();
			regionVo.RegionID = int.Parse(jsonls["id"].ToString());
			regionVo.RegionName = jsonls["name"].ToString();
			regionVo.RegionStatus = int.Parse(jsonls["status"].ToString());
			if(jsonls.Contains("areaNum"))
				regionVo.AreaNum = jsonls["areaNum"].ToString();

			Manager<RegionMgr>.GetIns().AddRegionlist(regionVo);
		}
		
		Messenger.Broadcast(EventID.SelectRegion);
	}
	
	static void HandleGetGameServer(string cmd)
	{
		// The user id is kept in PlayerPrefs so that it outlasts the session.
		PlayerInfo.GetIns().userid = jsonData["userId"].ToString();
		PlayerPrefs.SetString("userid", PlayerInfo.GetIns().userid);
		Messenger.Broadcast(EventID.ChooseAreaEvent);
	}

	static void HandLogin(string cmd) 
	{
		// Stores the game server address and port. A non-null GameIp is also what lets
		// GetOpenConditions run.
		JFSocket.GetInstance().GameIp = jsonData["ip"].ToString();
		JFSocket.GetInstance().GamePort = int.Parse(jsonData["port"].ToString());
		PlayerInfo.GetIns().playerId = long.Parse(jsonData["playerId"].ToString());
		PlayerPrefs.SetString("playerId", PlayerInfo.GetIns().playerId.ToString());
		// islogin stays false unless the reply carries isLogin. It is passed on with the
		// select-player event at the end.
		bool islogin = false;
		if(jsonData.Contains("isLogin")) {
			islogin = bool.Parse(jsonData["isLogin"].ToString());
		}
		
		if(jsonData.Contains("username")) {
			string username = jsonData["username"].ToString();
			PlayerPrefs.SetString(LocalData.Instance().Account, username);
			GlobalData.strAccount = username;
			// Writes the returned account name into the first-login window's input. That window
			// must be available from WndMgr for this to work.
			FirstLoginWnd wnd = (FirstLoginWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FIRSTLOGIN);
			wnd.inputAccount.text = username;
		}
		
		if(jsonData.Contains("userid")) 
		{
			PlayerInfo.GetIns().userid = jsonData["userid"].ToString();
			PlayerPrefs.SetString("userid", PlayerInfo.GetIns().userid);
			
			Debug.Log("Session Get userid");
			Debug.Log(PlayerInfo.GetIns().userid);
		}
		if (jsonData.Contains("access_token"))
		{
			PlayerPrefs.SetString("access_token", jsonData["access_token"].ToString());
		}
		if (jsonData.Contains("refresh_token"))
		{
			PlayerPrefs.SetString("refresh_token", jsonData["refresh_token"].ToString());
		}
		// A code field is handed to the login error handling, and the method still goes on to
		// broadcast the select-player event.
		if (jsonData.Contains("code"))
		{
			OutMgr.HandleLoginErrorCode(int.Parse(jsonData["code"].ToString()));			
	    }
		if (jsonData.Contains("msg"))
		{
			Debug.Log(jsonData["msg"].ToString());
		}
		Messenger.Broadcast<bool>(EventID.EnterSelectPlayerWnd, islogin);
	}

	static void HandModifyPW(string cmd) 
	{
		Messenger.Broadcast(EventID.ModifyPW);
	}

    static void HandleLogin(string cmd) 
	{
        // Fields other than area are required here.
        PlayerInfo.GetIns().day = bool.Parse(jsonData["day"].ToString());
		if(jsonData.Contains("area"))
        	PlayerInfo.GetIns().area = int.Parse(jsonData["area"].ToString());
        PlayerInfo.GetIns().luckcount = int.Parse(jsonData["luckcount"].ToString());
        PlayerInfo.GetIns().continueDay = int.Parse(jsonData["continueDay"].ToString());
        PlayerInfo.GetIns().isFirstLogin = int.Parse(jsonData["isFirstLogin"].ToString());

        // The luck reward list is read only when luckcount is not zero, and each entry is added to
        // the pending reward packages.
        if(PlayerInfo.GetIns().luckcount != 0)
        {
            IList lucklist = (IList)jsonData["lucklist"];
            for (int i = 0; i < lucklist.Count; i ++) {
                PackageVo packageVo = new PackageVo();
                System.Collections.IDictionary jsonls = (System.Collections.IDictionary)lucklist[i];
                packageVo.resId = int.Parse(jsonls["resid"].ToString());
                packageVo.count = int.Parse(jsonls["count"].ToString());
                Manager<ContinuousLandingMgr>.GetIns().AddObtainPackage(packageVo);
            }
        }

        long loginTime = long.Parse(jsonData["loginTime"].ToString());
        System.DateTime netUtcTime = GameTools.GetDateTimeByTimeStamp(loginTime);
        
        // Stores the gap between the local clock and the server's login time. Example: local
        // 10:00:05 against server 10:00:00 gives +5 s.
        GlobalData.deltaSysTime = System.DateTime.Now.Subtract(netUtcTime);

        Messenger.Broadcast(EventID.LoadUserInfo);
    }

    static void HandleSignIn(string cmd) 
	{
        // Clears earlier pending rewards first, so only this sign-in's rewards stay.
        Manager<ContinuousLandingMgr>.GetIns().GetObtainPackagelist().Clear();

        IList cards = (IList)jsonData["card"];
        // The card array must hold at least three values, and the first three fill the player's
        // card slots.
        PlayerInfo.GetIns().card[0] = int.Parse(cards[0].ToString());
        PlayerInfo.GetIns().card[1] = int.Parse(cards[1].ToString());
        PlayerInfo.GetIns().card[2] = int.Parse(cards[2].ToString());
        PlayerInfo.GetIns().luckcount = int.Parse(jsonData["next"].ToString());

        // Here the reward list is read when next is 0. HandleLogin reads it when its count is not
        // zero.
        if (int.Parse(jsonData["next"].ToString()) == 0)
        {
            IList lucklist = (IList)jsonData["lucklist"];
            for (int i = 0; i < lucklist.Count; i ++)
            {
                PackageVo packageVo = new PackageVo();
                System.Collections.IDictionary jsonls = (System.Collections.IDictionary)lucklist[i];
                packageVo.resId = int.Parse(jsonls["resid"].ToString());
                packageVo.count = int.Parse(jsonls["count"].ToString());
                Manager<ContinuousLandingMgr>.GetIns().AddObtainPackage(packageVo);
            }
        }

        Messenger.Broadcast(EventID.SignIn);
    }

    static void HandleGetPlayerInfo(string cmd) 
	{
        System.Collections.IDictionary player = (System.Collections.IDictionary)jsonData["player"];
        long countTime = long.Parse(player["countTime"].ToString());
        // Resets the recovery time to zero and then adds the countTime value after dividing it by
        // 1000. Example: 65000 gives 65 seconds.
        PlayerInfo.GetIns().deltaRecoverTime = new System.TimeSpan(0, 0, 0);   // 基准时初始化....
        PlayerInfo.GetIns().deltaRecoverTime = PlayerInfo.GetIns().deltaRecoverTime.Add(new System.TimeSpan(0, 0, (int)countTime / 1000));    
        PlayerInfo.GetIns().timesBuyEnergy = int.Parse(player["buyEnergyTimes"].ToString());
        PlayerInfo playerInfo = PlayerInfo.GetIns();
        playerInfo.lv = int.Parse(player["lv"].ToString());
        playerInfo.name = player["name"].ToString();
        playerInfo.curexp = int.Parse(player["curexp"].ToString());
        playerInfo.maxexp = int.Parse(player["maxexp"].ToString());
        playerInfo.followernum = int.Parse(player["followernum"].ToString());
        playerInfo.followermaxnum = int.Parse(player["followermaxnum"].ToString());
        playerInfo.gold = int.Parse(player["gold"].ToString());
        playerInfo.silver = int.Parse(player["silver"].ToString());
        playerInfo.glory = int.Parse(player["glory"].ToString());
        playerInfo.curforce = int.Parse(player["curforce"].ToString());
        playerInfo.maxforce = int.Parse(player["maxforce"].ToString());
        playerInfo.viplv = int.Parse(player["viplv"].ToString());
		
        // These fields are required inside player. Only chatFreeTimes and openServerRewardIsShow
        // are optional.
        playerInfo.maxVipLv = int.Parse(player["maxVipLevel"].ToString());
        playerInfo.totalmoney = int.Parse(player["totalmoney"].ToString());
        playerInfo.totalconsume = int.Parse(player["totalconsume"].ToString());
        playerInfo.viplvretaindays = int.Parse(player["remainChargeTime"].ToString());
        playerInfo.luckvalue = int.Parse(player["luckvalue"].ToString());
        if(player.Contains("chatFreeTimes"))
        	PlayerInfo.GetIns().chatFreeTimes = int.Parse(player["chatFreeTimes"].ToString());
        if(player.Contains("openServerRewardIsShow"))
        	playerInfo.openServerRewardIsShow = int.Parse(player["openServerRewardIsShow"].ToString());
        // A server value of 0 marks the player as not yet having made a first recharge.
        if(int.Parse(player["isFirstCharge"].ToString()) == 0) {
            playerInfo.isFirstRecharge = true;	//第一次充值
        }
        else {
            playerInfo.isFirstRecharge = false;
        }
        playerInfo.soulValue = int.Parse(player["goldSoul"].ToString());
        // letters and message are read from the top level of the reply, not from the player
        // object.
        playerInfo.letters = int.Parse(jsonData["letters"].ToString());
        playerInfo.message = int.Parse(jsonData["message"].ToString());
        playerInfo.vipExpireTime = double.Parse(player["vipExpireTime"].ToString());
        IList atlist = (IList)jsonData["atlist"];
        // The line-up is rebuilt only when atlist is present: slot 0 is cleared first and then
        // refilled.
        if(atlist != null) {
            Manager<LineUpMgr>.GetIns().ClearList(0);
            for (int i = 0; i < atlist.Count; i ++) {
                FollowerOnLineVo followerVo = new FollowerOnLineVo();
                System.Collections.IDictionary jsonls = (System.Collections.IDictionary)atlist[i];
                followerVo.InsID = int.Parse(jsonls["instid"].ToString());
                followerVo.ResID = int.Parse(jsonls["resid"].ToString());
                followerVo.Position = int.Parse(jsonls["position"].ToString());

                IList skillIds = (IList)jsonls["skillIds"];
                // A skill's or equipment's position in its list is used as the slot index passed
                // to the update call.
                for (int id = 0; id < skillIds.Count; id ++) {
                    followerVo.UpdateSkill(int.Parse(skillIds[id].ToString()), id);
                }
                IList equipIds = (IList)jsonls["equipIds"];
                for (int id = 0; id < equipIds.Count; id ++) {
                    followerVo.UpdateEquip(int.Parse(equipIds[id].ToString()), id);
                }
                Manager<LineUpMgr>.GetIns().AddFollower(followerVo, 0);
            }
        }

        Messenger.Broadcast(EventID.OnJoinGameSucceedEvent);
    }

    static void HandleGetFollowerInfo(string cmd) 
	{
        // Both managers are marked loaded before parsing starts. followerlist and soullist must
        // both be present.
        Manager<FollowerMgr>.GetIns().Loaded = true;
        Manager<SoulMgr>.GetIns().Loaded = true;
        IList idList = (IList)jsonData["followerlist"];
        for (int i = 0; i < idList.Count; i ++) {
            System.Collections.IDictionary jsonls = (System.Collections.IDictionary)idList[i];
            FollowerVo vo = FollowerVo.DicToClass(jsonls);
            Manager<FollowerMgr>.GetIns().AddFollowerDic(vo);
        }

        IList soulidList = (IList)jsonData["soullist"];
        for (int i = 0; i < soulidList.Count; i ++) {
            // A soul entry reuses FollowerVo and fills only resId and soulCount.
            FollowerVo vo = new FollowerVo();
            System.Collections.IDictionary jsonls = (System.Collections.IDictionary)soulidList[i];
            vo.resId = int.Parse(jsonls["resid"].ToString());
            vo.soulCount = int.Parse(jsonls["count"].ToString());
            Manager<SoulMgr>.GetIns().AddSoulDic(vo);
        }
        Messenger.Broadcast (EventID.NetFollowerData);
    }
    /// <summary>
    /// 加载装备、材料与图纸信息
    /// </summary>
    /// <param name="cmd">Cmd.</param>
    void HandleGetEquipInfo(string cmd) 
	{
        // Unlike the static handlers, this one is an instance method. It marks all three managers
        // as loaded whatever lists arrive.
        Manager<EquipMgr>.GetIns().Loaded = true;
        Manager<MaterialMgr>.GetIns().Loaded = true;
        Manager<PatternMgr>.GetIns().Loaded = true;
        IList idList = (IList)jsonData["equiplist"];
        if (idList != null) {
            for (int i = 0; i < idList.Count; i++) {
                EquipVo vo = new EquipVo();
                System.Collections.IDictionary jsonls = (System.Collections.IDictionary)idList[i];

                vo.instId = int.Parse(jsonls["instid"].ToString());
                vo.resId = int.Parse(jsonls["resid"].ToString());
                vo.lv = int.Parse(jsonls["lv"].ToString());
                vo.followerId = int.Parse(jsonls["follower"].ToString());
                // Hole count follows item quality from the prop table: quality 2 or lower gets one
                // hole, 3 gets two, and 4 or 5 get three. Any other quality leaves hole
                // unassigned.
                int quality = int.Parse(BaseData.GetInst().GetPropData(vo.resId)["quality"].ToString());
                if (quality <= 2) {
                    vo.hole = new int[1];
                    vo.hole[0] = int.Parse(jsonls["hole1"].ToString());
                } else if (quality == 3) {
                    vo.hole = new int[2];
                    vo.hole[0] = int.Parse(jsonls["hole1"].ToString());
                    vo.hole[1] = int.Parse(jsonls["hole2"].ToString());
                } else if (quality == 4 || quality == 5) {
                    vo.hole = new int[3];
                    vo.hole[0] = int.Parse(jsonls["hole1"].ToString());
                    vo.hole[1] = int.Parse(jsonls["hole2"].ToString());
                    vo.hole[2] = int.Parse(jsonls["hole3"].ToString());
                }

                vo.propertyValue1 = int.Parse(jsonls["property1"].ToString());
                vo.propertyValue2 = int.Parse(jsonls["property2"].ToString());
                vo.price = int.Parse(jsonls["price"].ToString());

                // The category is looked up again from the prop table. Codes 4, 11, 12 and 13 go
                // to weapon, armor, girdle and accessory, and any other code is not stored at all.
                int cType = int.Parse(BaseData.GetInst().GetPropData(vo.resId)["cType"].ToString());
                switch (cType) 
				{
					case 4:
                       Manager<EquipMgr>.GetIns().AddEquipDic(vo, (int)EquipMgr.EquipType.Weapon);
                            break;
					case 11:
                        Manager<EquipMgr>.GetIns().AddEquipDic(vo, (int)EquipMgr.EquipType.Armor);
					        break;
					case 12:
					    Manager<EquipMgr>.GetIns().AddEquipDic(vo, (int)EquipMgr.EquipType.Girdle);
					        break;
					case 13:
					    Manager<EquipMgr>.GetIns().AddEquipDic(vo, (int)EquipMgr.EquipType.Accessory);
					        break;
                }
            }
        }

        IList materialist = (IList)jsonData["materialist"];
        if (materialist != null) {
            int cType = 0;
            for (int i = 0; i < materialist.Count; i++) {
                System.Collections.IDictionary jsonls
                   = (System.Collections.IDictionary)materialist[i];
                int resid = int.Parse(jsonls["resid"].ToString());
                cType = int.Parse(BaseData.GetInst().GetPropData(resid)["cType"].ToString());
                // The three category tests are separate ifs, not else-ifs, so each test that
                // matches adds its own record. Gems are stored in MaterialMgr alongside materials.
                if (IsMaterial(cType)) {
                    MaterialVo vo = new MaterialVo();

                    vo.resId = int.Parse(jsonls["resid"].ToString());
                    vo.count = int.Parse(jsonls["count"].ToString());
                    Manager<MaterialMgr>.GetIns().Addmaterial(vo, 0);
                }

                if (IsPattern(cType)) {
                    PatternVo vo = new PatternVo();

                    vo.resId = int.Parse(jsonls["resid"].ToString());
                    vo.count = int.Parse(jsonls["count"].ToString());
                    Manager<PatternMgr>.GetIns().AddPattern(vo, 0);
                }

                if (IsGem(cType)) {
                    MaterialVo vo = new MaterialVo();

                    vo.resId = int.Parse(jsonls["resid"].ToString());
                    vo.count = int.Parse(jsonls["count"].ToString());
                    Manager<MaterialMgr>.GetIns().Addmaterial(vo, 0);
                }
            }
        }
        Messenger.Broadcast(EventID.NetEquipData);
    }

    public static void HandleRechargeListinfo(string cmd)
    {
        // Keeps the raw reward list as it was received. Entries are not parsed here.
        Manager<RechargeVo>.GetIns().rechargeListInfo = (IList)jsonData["rewardGolds"];
        Manager<RechargeVo>.GetIns().resID = int.Parse(jsonData["resId"].ToString());
        Messenger.Broadcast(EventID.RechargeListinfo);
    }

    /// <summary>
    /// Runs the same material, pattern and gem sorting as HandleGetEquipInfo, but it sets no loaded
    /// flags and broadcasts no event.
    /// </summary>
    static void HandleGetMaterialInfo(string cmd) 
	{
        IList materialist = (IList)jsonData["materialist"];
        if (materialist != null) {
            int cType = 0;
            for (int i = 0; i < materialist.Count; i ++) {
                System.Collections.IDictionary jsonls
                   = (System.Collections.IDictionary)materialist[i];
                int resid = int.Parse(jsonls["resid"].ToString());
                cType = int.Parse(BaseData.GetInst().GetPropData(resid)["cType"].ToString());
                if (IsMaterial(cType)) {
                    MaterialVo vo = new MaterialVo();

                    vo.resId = int.Parse(jsonls["resid"].ToString());
                    vo.count = int.Parse(jsonls["count"].ToString());
                    Manager<MaterialMgr>.GetIns().Addmaterial(vo, 0);
                }

                if (IsPattern(cType)) {
                    PatternVo vo = new PatternVo();

                    vo.resId = int.Parse(jsonls["resid"].ToString());
                    vo.count = int.Parse(jsonls["count"].ToString());
                    Manager<PatternMgr>.GetIns().AddPattern(vo, 0);
                }

                if (IsGem(cType)) {
                    MaterialVo vo = new MaterialVo();

                    vo.resId = int.Parse(jsonls["resid"].ToString());
                    vo.count = int.Parse(jsonls["count"].ToString());
                    Manager<MaterialMgr>.GetIns().Addmaterial(vo, 0);
                }
            }
        }
    }

    static void HandleGetSkillInfo(string cmd) 
	{
        Manager<SkillMgr>.GetIns().Loaded = true;
        // Unique skills are cleared here and again through GetList().Clear() before they are
        // refilled.
        Manager<UniqueSkillMgr>.GetIns().ClearList();
        Manager<UniqueSkillMgr>.GetIns().Loaded = true;
        IList idList = (IList)jsonData["skilllist"];
        for (int i = 0; i < idList.Count; i++) {
            SkillVo vo = new SkillVo();
            System.Collections.IDictionary jsonls = (System.Collections.IDictionary)idList[i];

            vo.instId = int.Parse(jsonls["instid"].ToString());
            vo.resId = int.Parse(jsonls["resid"].ToString());
            vo.followerId = int.Parse(jsonls["follower"].ToString());
            // A slot position is read only for skills attached to a follower, meaning followerId
            // is not 0.
            if (vo.followerId != 0) {
                vo.pos = int.Parse(jsonls["pos"].ToString());
            }
            // The server's worth field is stored as the skill's price.
            vo.price = int.Parse(jsonls["worth"].ToString());
            Manager<SkillMgr>.GetIns().AddSkillDic(vo);
        }

        Manager<UniqueSkillMgr>.GetIns().GetList().Clear();
        IList uniquelist = (IList)jsonData["uniqueskilllist"];
        for (int i = 0; i < uniquelist.Count; i ++) {
            UniqueSkillVo vo = new UniqueSkillVo();
            System.Collections.IDictionary jsonls = (System.Collections.IDictionary)uniquelist[i];
            
            vo.resId = int.Parse(jsonls["resid"].ToString());
            vo.currExp = int.Parse(jsonls["curexp"].ToString());
            Manager<UniqueSkillMgr>.GetIns().AddUniqueSkill(vo);
        }
        Messenger.Broadcast(EventID.NetSkillData);
    }

    static void HandleGetToggleInfo(string cmd) 
	{
		// perfectId and chapterStars are parallel lists read by the same index, so chapterStars
		// must be at least as long as perfectId. Stars are cleared and then rebuilt.
		IList perfectId = (IList)jsonData["perfectId"];
		IList chapterStars = (IList)jsonData["chapterStars"];
		Manager<ToggleMgr>.GetIns().ClearStar();
		for (int i = 0; i < perfectId.Count; i ++) 
		{
			Manager<ToggleMgr>.GetIns().AddChpaterStar(int.Parse(perfectId[i].ToString()), int.Parse(chapterStars[i].ToString()));
		}
		
        IList idList = (IList)jsonData["togglelist"];
        int iseat = int.Parse(jsonData["isEat"].ToString());
        int chapterID = int.Parse(jsonData["chapterId"].ToString());
        // The current chapter is set before the toggles are updated, and the eaten flag is set
        // afterward, with isEat 1 meaning true.
        Manager<ToggleMgr>.GetIns().SetCurChapter(chapterID);
        for (int i = 0; i < idList.Count; i++) {
            ToggleVo vo = new ToggleVo();
            System.Collections.IDictionary jsonls = (System.Collections.IDictionary)idList[i];

            vo.resId = int.Parse(jsonls["resid"].ToString());
            vo.count = int.Parse(jsonls["count"].ToString());
            vo.star = int.Parse(jsonls["star"].ToString());
            vo.times = int.Parse(jsonls["times"].ToString());

            Manager<ToggleMgr>.GetIns().UpdateToggle(vo);
        }

        Manager<ToggleMgr>.GetIns().SetEaten(chapterID, iseat == 1 ? true : false);

        Messenger.Broadcast<int>(EventID.NetToggleData, chapterID);
    }

    static void EventUpdateToggle(string cmd) {
        System.Collections.IDictionary jsonls = (System.Collections.IDictionary)jsonData["toggle"];
        int resid = int.Parse(jsonls["resid"].ToString());
        // The toggle's chapter comes from its parentCrossing value in the mix data table.
        int chapterID = int.Parse(BaseData.GetInst().GetMixData(resid)["parentCrossing"].ToString());
        // The passed state is read before the update so that it can be compared with the state
        // after it.
        bool isPass = Manager<ToggleMgr>.GetIns().IsPassed(chapterID);
        ToggleVo vo = new ToggleVo();
        vo.resId = resid;
        vo.count = int.Parse(jsonls["count"].ToString());
        vo.star = int.Parse(jsonls["star"].ToString());
        vo.times = int.Parse(jsonls["times"].ToString());

        Manager<ToggleMgr>.GetIns().UpdateToggle(vo);

        // Passing ends up true only on the update that first makes the chapter passed. Example:
        // not passed before and passed after sets true, and any later update on an already-passed
        // chapter sets false.
        if (isPass) {   // 若之前通过, 则取消
            Manager<ToggleMgr>.GetIns().SetPassing(chapterID, false);
        } else {
            isPass = Manager<ToggleMgr>.GetIns().IsPassed(chapterID);   // 更新后的状态
            if (isPass) {
                Manager<ToggleMgr>.GetIns().SetPassing(chapterID, true);
            } else {
                Manager<ToggleMgr>.GetIns().SetPassing(chapterID, false);
            }
        }
		// Here the star lists are read from the toggle object, not from the top level as in
		// HandleGetToggleInfo.
		IList perfectId = (IList)jsonls["perfectId"];
		IList chapterStars = (IList)jsonls["chapterStars"];
		Manager<ToggleMgr>.GetIns().ClearStar();
		for (int i = 0; i < perfectId.Count; i ++) 
		{
			Manager<ToggleMgr>.GetIns().AddChpaterStar(int.Parse(perfectId[i].ToString()), int.Parse(chapterStars[i].ToString()));
		}
        Messenger.Broadcast<int>(EventID.EventToggleUpdate, vo.resId);
    }

    static void HandleGetBagInfo(string cmd) {
        // The bag is cleared before it is refilled, so it always mirrors the latest reply.
        Manager<PackageMgr>.GetIns().ClearList();
        Manager<PackageMgr>.GetIns().Loaded = true;
        IList idList = (IList)jsonData["proplist"];
        for (int i = 0; i < idList.Count; i ++) {
            PackageVo vo = new PackageVo();
            System.Collections.IDictionary jsonls = (System.Collections.IDictionary)idList[i];

            vo.resId = int.Parse(jsonls["resid"].ToString());
            vo.count = int.Parse(jsonls["count"].ToString());
            Manager<PackageMgr>.GetIns().AddProp(vo);
        }
        Messenger.Broadcast(EventID.NetBagData);
    }

    static void HandleGetMapInfo(string cmd) {
        // The atlas, skill and equipment lists are appended to and not cleared here.
        IList follower = (IList)jsonData["followermap"];
        for (int i = 0; i < follower.Count; i++) {
            AtlasVo vo = new AtlasVo();
            System.Collections.IDictionary jsonls = (System.Collections.IDictionary)follower[i];
            vo.resid = int.Parse(jsonls["resid"].ToString());
            vo.flag = int.Parse(jsonls["flag"].ToString());
            Manager<MapMgr>.GetIns().AddAtlas(vo);
        }

        IList skillid = (IList)jsonData["skillmap"];
        for (int i = 0; i < skillid.Count; i ++) {
            Manager<MapMgr>.GetIns().GetskillList().Add(int.Parse(skillid[i].ToString()));
        }

        IList equipid = (IList)jsonData["equipmap"];
        for (int i = 0; i < equipid.Count; i ++) {
            Manager<MapMgr>.GetIns().GetequipList().Add(int.Parse(equipid[i].ToString()));
        }
        Messenger.Broadcast(EventID.NetMapData);
    }

    static void HandleGetResidueChapterInfo(string cmd) {
        // Skill chips are rebuilt from scratch, and each chip carries its own nested list of
        // residue records.
        Manager<SkillChipMgr>.GetIns().GetList().Clear();
        IList idList = (IList)jsonData["skilllist"];
        for (int i = 0; i < idList.Count; i++) {
            SkillChipVo vo = new SkillChipVo();
            System.Collections.IDictionary jsonls = (System.Collections.IDictionary)idList[i];

            vo.skillresid = int.Parse(jsonls["skillresid"].ToString());
            vo.haveCompound = int.Parse(jsonls["haveCompound"].ToString());
            vo.ownCount = int.Parse(jsonls["ownCount"].ToString());
            vo.worth = int.Parse(jsonls["worth"].ToString());

            IList residuelist = (IList)jsonls["residues"];
            for (int j = 0; j < residuelist.Count; j++) {
                System.Collections.IDictionary jsonls2 = (System.Collections.IDictionary)residuelist[j];
                SkillChipVo resvo = new SkillChipVo();
                resvo.resId = int.Parse(jsonls2["resid"].ToString());
                resvo.count = int.Parse(jsonls2["count"].ToString());
                vo.residues.Add(resvo);
            }
            Manager<SkillChipMgr>.GetIns().AddSkillChip(vo);
        }
        Messenger.Broadcast(EventID.NetSkillChipData);
    }

    static void HandleBrokenArrayInfo(string cmd) {
        // The broken-array data is set up by SetBrokenInfo before its event is broadcast.
        SetBrokenInfo();
        Messenger.Broadcast(EventID.NetBrokenData);
    }
}
