/*
 * Builds short JSON-style command strings for a game server and hands each one to a shared
 * JFSocket, one public method per request. Every request method follows the same path: a
 * StringBuilder starts with {"cmd":N, appends that request's fields in a fixed order, closes the
 * brace and calls jfsocket.SendMessage with the text and one JFConst tag (LOGIN, EX, CHAT or
 * BOSS). Numeric arguments are written as bare numbers, but most string arguments are pasted in
 * without quotes or escaping, so callers must pass them already in JSON form. The object is
 * normally reached through the lazily created static instance returned by Instance(), and the
 * socket reference is captured once in the constructor. The methods return nothing and do not wait
 * for or read any reply.
 */
using System.Collections.Generic;

public class SessionMgr
{
    /// <summary>
    /// Cached object handed out by Instance(); it stays null until the first Instance() call
    /// creates it.
    /// </summary>
    private static SessionMgr instSessionMgr;
    #region 变量

    /// <summary>
    /// Socket wrapper fetched once in the constructor; every request method in this class sends its
    /// text through this one reference.
    /// </summary>
    private JFSocket jfsocket;

    /// <summary>
    /// Scratch field written only by the four heartbeat methods just before they send it; each call
    /// overwrites it, so it only ever holds the last heartbeat text.
    /// </summary>
    private string cmdStr;

    public int ResponseTime;
    #endregion

    /// <summary>
    /// The constructor is public, so code can create more objects besides the one Instance()
    /// caches; each new object asks JFSocket.GetInstance() for its socket.
    /// </summary>
    public SessionMgr()
    {

        // Capturing the socket here means no request method checks jfsocket for null, so
        // GetInstance() must return a usable object before the first request.
        jfsocket = JFSocket.GetInstance();
    }

    /// <summary>
    /// Lazy accessor: the first call builds a SessionMgr and stores it in instSessionMgr, and every
    /// later call returns that same object without building another.
    /// </summary>
    public static SessionMgr Instance()
    {
        if (instSessionMgr == null)
        {
            instSessionMgr = new SessionMgr();
        }
        return instSessionMgr;
    }
   
	#region 发送登陆，存活，更新信息
	//心跳
	public void SendLiveRQ()
    {
        // Heartbeat body is always {"cmd":100}. The four heartbeat methods build the same text and
        // differ only in the JFConst tag passed to SendMessage, here LOGIN.
        cmdStr = "{\"cmd\":"+100+"}";
        jfsocket.SendMessage(cmdStr, JFConst.LOGIN);
    }

    public void SendLiveExRQ()
    {
        // Same {"cmd":100} heartbeat, tagged EX instead of LOGIN.
        cmdStr = "{\"cmd\":" + 100 + "}";
        jfsocket.SendMessage(cmdStr, JFConst.EX);
    }

    public void SendLiveChatRQ()
   {
       // Same {"cmd":100} heartbeat, tagged CHAT.
       cmdStr = "{\"cmd\":" + 100 + "}";
       jfsocket.SendMessage(cmdStr, JFConst.CHAT);
   }

    public void SendLiveBossRQ()
   {
       // Same {"cmd":100} heartbeat, tagged BOSS.
       cmdStr = "{\"cmd\":" + 100 + "}";
       jfsocket.SendMessage(cmdStr, JFConst.BOSS);
   }
    public void SendReSourceUpdate(float version)
	{
        // Resource-version check, cmd 10000. For a version of 1.2 on Android the text becomes
        // {"cmd":10000,"version":"1.2","platform":android}; the version is quoted, but the
        // platform word is appended without quotes.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // The version float is turned into text by string concatenation, so it uses
        // float.ToString() and lands between the two quote marks that surround it.
        sb.Append("{\"cmd\":" + 10000 + ",\"version\":\"");
        sb.Append(version + "\",\"platform\":");
        // Platform choice: Android gives android and IPhonePlayer gives ios; WindowsEditor and
        // every other runtime platform fall through to windows.
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.WindowsEditor)
        {
            sb.Append("windows");
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            sb.Append("android");
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            sb.Append("ios");
        }
        else
        {
            sb.Append("windows");
        }
        sb.Append("}");

        // The version check goes out with the LOGIN tag, the same tag used by the account and
        // login requests below.
        jfsocket.SendMessage(sb.ToString(), JFConst.LOGIN);
	}

    public void SendGetAreaListRQ()
	{
        // Area list request, cmd 10010, with no fields; it is built as a plain string rather than
        // with a StringBuilder.
        string cmd = "{\"cmd\":" + 10010 + "}";
        jfsocket.SendMessage(cmd, JFConst.LOGIN);
	}

    public void SendGetGameServerRQ(string userId, string password, uint channel, uint platform)
	{
        // Game-server request, cmd 10020. userId and password are appended as given, with no
        // quotes added, so a caller passing the text test must pass it as "test" including the
        // quote marks for the value to be a JSON string.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("{\"cmd\":" + 10020 + ",\"userId\":");
        sb.Append(userId);

        sb.Append(",\"password\":");
        sb.Append(password);
        sb.Append(",\"channel\":");
        // channel and platform are uints, so they are always written as bare non-negative numbers.
        sb.Append(channel);
        sb.Append(",\"platform\":");
        sb.Append(platform);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.LOGIN);
	}

    public void SendLogin(string userId, string password) 
    {
        
        // Account login, cmd 10021. The channel is not a parameter: it is read from
        // Main.platformChannel at the moment of the call, so that value must be set before
        // SendLogin is used.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//{"cmd":10021,"userId":"test","password":"123456"}
        sb.Append("{\"cmd\":" + 10021 + ",\"userId\":");
        // As in the game-server request, userId and password go in unquoted, which is why the
        // example above shows them already wrapped in quotes.
        sb.Append(userId);
        sb.Append(",\"password\":");
        sb.Append(password);
        sb.Append(",\"channel\":");
        sb.Append(Main.platformChannel);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.LOGIN);
    }

    public void SendGetUserName(System.Collections.IDictionary dic)
    {
        // Cmd 14061 with a body made entirely from the dictionary: getStringByDictionary supplies
        // every field after cmd, so an empty dictionary sends just {"cmd":14061}.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("{\"cmd\":" + 14061);
        sb.Append(getStringByDictionary(dic));
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.LOGIN);
    }

    /// <summary>
    /// Turns each dictionary entry into a ,"key":value fragment, each beginning with a comma
    /// because it follows the cmd field. Keys are wrapped in quotes, but values are written through
    /// string.Format as their plain text, so a string value must already carry its own quotes.
    /// Entries appear in the dictionary's own enumeration order.
    /// </summary>
    System.Text.StringBuilder getStringByDictionary(System.Collections.IDictionary dic)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (var _enum in dic.Keys)
        {
            // Example: an entry with key token and value 5 produces ,"token":5; an entry with key
            // userId and value "a" (quotes included) produces ,"userId":"a".
            sb.Append(string.Format(",\"{0}\":{1}", _enum, dic[_enum]));
        }
        return sb;
    }

    public void SendPlatformLogin(System.Collections.IDictionary dic)
	{
        // Writes a line to the Unity console before building the request.
        UnityEngine.Debug.Log("Call Sessionmgr SendPlatformLogin");
	    System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Same cmd 10021 as SendLogin, but every field comes from the dictionary, so the channel
        // is only included if the caller puts it there.
        sb.Append("{\"cmd\":" + 10021);
        sb.Append(getStringByDictionary(dic));
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.LOGIN);
	}

    public void SendModifyPw(string userId, string oldPw, string newPw, string cp)
	{
        // Password change, cmd 10023. All four strings are appended raw, so each must already be a
        // JSON value such as a quoted string; the field names in the text are oldPassword,
        // newPassword and confirmPassword.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("{\"cmd\":" + 10023 + ",\"userId\":");
        sb.Append(userId);
        sb.Append(",\"oldPassword\":");
        sb.Append(oldPw);
        sb.Append(",\"newPassword\":");
        sb.Append(newPw);
        sb.Append(",\"confirmPassword\":");
        sb.Append(cp);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.LOGIN);

	}

    public void SendLoginRQ(long playerId, string userID, uint platform, int channel, uint area)
    {
        // Game login, cmd 10027, sent with the EX tag rather than LOGIN. Fields are written in the
        // order playerId, userId, platform, channel, area, uuid.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // playerId is a long. platform and area are uints; channel is Main.platformChannel.
        sb.Append("{\"cmd\":" + 10027 + ",\"playerId\":");
        sb.Append(playerId);
        sb.Append(",\"userId\":");
        // userID is inserted without quotes, like the other login strings.
        sb.Append(userID);
        sb.Append(",\"platform\":");
        sb.Append(platform);
        sb.Append(",\"channel\":");
        sb.Append(channel);
        sb.Append(",\"area\":");
        sb.Append(area);
        sb.Append(",\"uuid\":");
		// The uuid value is taken from Utility.idfa at call time and appended as its plain text,
		// with no quotes added.
		sb.Append(Utility.idfa);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }


    public void SendSignInRQ(uint index)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10028 with one index field; index is a uint, so it cannot be negative.
        sb.Append("{\"cmd\":" + 10028 + ",\"index\":");
        sb.Append(index);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
	#endregion
    #region 武将信息
	public void SendGetPlayerInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10030 carries no fields. This and the following no-argument requests all share one
        // shape: {"cmd":N} sent with EX.
        sb.Append("{\"cmd\":" + 10030 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
	
    public void SendGetFollowerInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10031, no fields.
        sb.Append("{\"cmd\":" + 10031 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendObtainFormationFollowerInfo()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//{"cmd":14015}
        // Cmd 14015, no fields.
        sb.Append("{\"cmd\":" + 14015 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendObtainFollowerInfo()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//{"cmd":14017}
        // Cmd 14017, no fields.
        sb.Append("{\"cmd\":" + 14017 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendObtainSoulInfo()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//14018
        // Cmd 14018, no fields.
        sb.Append("{\"cmd\":" + 14018 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    #endregion
    #region 道具信息
    /// <summary>
    /// 请求所有装备列表信息
    /// </summary>
    public void SendGetEquipInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10032, no fields.
        sb.Append("{\"cmd\":" + 10032 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //发送打开装备道具箱
    public void SendGetEquipCountRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14031, no fields.
        sb.Append("{\"cmd\":" + 14031 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    /// <summary>
    /// 请求武器道具列表信息
    /// </summary>
    public void SendGetWeaponInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//{"cmd":14023}
        // Cmd 14023, no fields; cmds 14024 to 14027 below are built the same way.
        sb.Append("{\"cmd\":" + 14023 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    /// <summary>
    /// 请求衣服道具列表信息
    /// </summary>
    public void SendGetClothesInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//{"cmd":14024}
        sb.Append("{\"cmd\":" + 14024 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    /// <summary>
    /// 请求腰带工具列表信息
    /// </summary>
    public void SendGetBeltInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//{"cmd":14025}
        sb.Append("{\"cmd\":" + 14025 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    /// <summary>
    /// 请求饰品道具列表信息
    /// </summary>
    public void SendGetOrnamentInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//cmd":14026
        sb.Append("{\"cmd\":" + 14026 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

	/// <summary>
    /// 请求材料道具列表信息
    /// </summary>
    public void SendGetMaterialInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//cmd":14027
        sb.Append("{\"cmd\":" + 14027 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    #endregion
    #region 技能信息
    public void SendGetSkillInfo()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10033, no fields.
        sb.Append("{\"cmd\":" + 10033 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    #endregion
    #region  关卡信息
    public void SendGetToggleInfoRQ(uint chapterId)
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // The chapterId field is wrapped in quotes, so the uint is sent as a JSON string:
        // chapterId 3 gives {"cmd":10034,"chapterId":"3"}. Most other numeric fields in this class
        // are sent unquoted.
        sb.Append("{\"cmd\":" + 10034 + ",\"chapterId\":\"");
        sb.Append(chapterId);
        sb.Append("\"}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendGetBagInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10035, no fields.
        sb.Append("{\"cmd\":" + 10035 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendGetMapInfoRQ()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10036, no fields.
        sb.Append("{\"cmd\":" + 10036 + "}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	
    public void SendGetResidueChapterInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10037, no fields.
        sb.Append("{\"cmd\":" + 10037 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendGetBrokenArrayInfoRQ(int index)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10038. index is an int here, so a negative value is sent as a negative number, for
        // example {"cmd":10038,"index":-1}.
        sb.Append("{\"cmd\":" + 10038 + ",\"index\":");
		sb.Append(index);
		sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    /// /// <summary>
    /// 发送阵图准备请求
    /// /// </summary>
    public void SendGetBrokenArrayPrepareInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 12110, no fields.
        sb.Append("{\"cmd\":" + 12110 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    //通知服务器退出阵图
    public void SendQuitBrokenArrayInfoRQ()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 12111, no fields.
        sb.Append("{\"cmd\":" + 12111 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    /// <summary>
    /// 申请去掉一块阵图
    /// </summary>
    /// <param name="index">第几块</param>
    public void SendDestroyBrokenArrayBrickRQ(uint index)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 12112 with a uint index, for example index 4 gives {"cmd":12112,"index":4}.
        sb.Append("{\"cmd\":" + 12112 + ",\"index\":");
        sb.Append(index);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

	public void SendGetSwordFightingInfo()
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmds 10039, 10040, 10041 and 10042 in the next four methods are all bare {"cmd":N}
        // requests sent with EX.
        sb.Append("{\"cmd\":" + 10039 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendGetSlaveInfo()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("{\"cmd\":" + 10040 + "}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendGetTreasureHuntInfo()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("{\"cmd\":" + 10041 + "}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendGetShopPropsInfo()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("{\"cmd\":" + 10042 + "}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendGetSocietyList()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10044, no fields.
        sb.Append("{\"cmd\":" + 10044 + "}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	
	public void SendGetPlayerList(string condition)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Player search, cmd 10045. Unlike most string parameters in this class, condition gets
        // its quote marks here, so callers pass plain text.
        sb.Append("{\"cmd\":" + 10045 + ",\"condition\":\"");

		// condition is placed between literal quotes, so it is sent as a JSON string. Quotes and
		// backslashes inside it are escaped.
		sb.Append(condition == null ? null : condition.Replace("\\", "\\\\").Replace("\"", "\\\""));
		// A null condition reaches StringBuilder.Append as a null string, which adds nothing, so
		// the text sent is {"cmd":10045,"condition":""}.
		sb.Append("\"}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendGetLettersInfo()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10046, no fields.
        sb.Append("{\"cmd\":" + 10046 + "}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void Auction()
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Named without the Send prefix, but it sends cmd 10047 with EX like the other requests.
        sb.Append("{\"cmd\":" + 10047 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendMyBuyAuction()
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10048, no fields.
        sb.Append("{\"cmd\":" + 10048 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void AuctionRecord()
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10681, no fields.
        sb.Append("{\"cmd\":" + 10681 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	#endregion
	#region 系统功能
    //带进阶的
    public void SendFollowerLeap(uint instid)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//10050
        // Cmd 10050 with the instid field, for example instid 7 gives {"cmd":10050,"instid":7}.
        sb.Append("{\"cmd\":" + 10050 + ",\"instid\":");
        sb.Append(instid);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }


    public void SendFollowerRecruit(uint resid)//10060
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//{"cmd":10060,"resid":12}
        // Cmd 10060 with a single resid field, matching the example in the comment on the line
        // above.
        sb.Append("{\"cmd\":" + 10060 + ",\"resid\":");
        sb.Append(resid);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SenddFollowerShopRecruit(uint type)//10061
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//{"cmd":10061,"type':12}
        // Cmd 10061 with a single type field; the sample in the comment above uses a single quote,
        // but the code writes a proper double-quoted "type".
        sb.Append("{\"cmd\":" + 10061 + ",\"type\":");
        sb.Append(type);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendFollowerSeriesRecruit(uint index)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14013 with one index field.
        sb.Append("{\"cmd\":" + 14013 + ",\"index\":");
        sb.Append(index);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendFollowerInherit(uint srcid, uint targetid, int prop)//10070
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//{"cmd":10070,"srcid":1,"targetid":2,"prop":3_}
        // Cmd 10070 with three fields in the order srcid, targetid, prop; prop is an int, so it
        // can go out negative, unlike the two uint ids.
        sb.Append("{\"cmd\":" + 10070 + ",\"srcid\":");
        sb.Append(srcid);
        sb.Append(",\"targetid\":");
        sb.Append(targetid);
        sb.Append(",\"prop\":");
        sb.Append(prop);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendFollowerCultivate(uint type, uint instid)//10080
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//{"cmd":10080,"instid":2,"type":2}
        // Cmd 10080. The parameters come in as (type, instid), but the text is written instid
        // first, then type: type 2 and instid 5 give {"cmd":10080,"instid":5,"type":2}.
        sb.Append("{\"cmd\":" + 10080 + ",\"instid\":");
        sb.Append(instid);
        sb.Append(",\"type\":");
        sb.Append(type);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendFollowerCultivateInfo(uint instid)//10075
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10075 with one instid field.
        sb.Append("{\"cmd\":" + 10075 + ",\"instid\":");
        sb.Append(instid);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendFollowerCultivateAccept(uint instid)//10081
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10081 with one instid field.
        sb.Append("{\"cmd\":" + 10081 + ",\"instid\":");
        sb.Append(instid);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendFollowerExchange(uint srcid, uint targetid, uint type, uint positon)//10090
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10090 with four uints in the order srcid, targetid, type, position; the parameter
        // spelled positon is written under the field name position.
        sb.Append("{\"cmd\":" + 10090 + ",\"srcid\":");
        sb.Append(srcid);
        sb.Append(",\"targetid\":");
        sb.Append(targetid);
        sb.Append(",\"type\":");
        sb.Append(type);
        sb.Append(",\"position\":");
        sb.Append(positon);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendFollowerReplace(uint srcid, uint targetid, uint ty = 0, uint pos = 0)//10100
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10100 with the same four fields as 10090. type and position default to 0, so a
        // two-argument call such as (3, 8) sends
        // {"cmd":10100,"srcid":3,"targetid":8,"type":0,"position":0}.
        sb.Append("{\"cmd\":" + 10100 + ",\"srcid\":");
        sb.Append(srcid);
        sb.Append(",\"targetid\":");
        sb.Append(targetid);
        sb.Append(",\"type\":");
        sb.Append(ty);
        sb.Append(",\"position\":");
        sb.Append(pos);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendEquipEnhance(uint instid)//10110
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10110 with one instid field.
        sb.Append("{\"cmd\":" + 10110 + ",\"instid\":");
        sb.Append(instid);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendEquipInlay(uint instid, uint[] gemid)//发送镶嵌请求10120
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10120. Exactly the first three elements of gemid are written; an array shorter than
        // three throws IndexOutOfRangeException before anything is sent, and any elements past
        // index 2 are left out. Example: instid 4 with gems {11,0,12} gives
        // {"cmd":10120,"instid":4,"gemid":[11,0,12]}.
        sb.Append("{\"cmd\":" + 10120 + ",\"instid\":");
        sb.Append(instid);
        sb.Append(",\"gemid\":[");
        sb.Append(gemid[0]);
        sb.Append(",");
        sb.Append(gemid[1]);
        sb.Append(",");
        sb.Append(gemid[2]);        
        sb.Append("]}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendEquipRemoveGem(uint instid, uint hole)//发送取出卡牌 10130
    {
        // Debug log through GDebug.Log5 before the request is built.
        GDebug.Log5("~~~~Remove");
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10130 with instid and the hole to clear.
        sb.Append("{\"cmd\":" + 10130 + ",\"instid\":");
        sb.Append(instid);
        sb.Append(",\"hole\":");
        sb.Append(hole);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendEquipTransform(uint resid, uint count)//发送碎片转换10140
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10140 with resid and count, both uints.
        sb.Append("{\"cmd\":" + 10140 + ",\"resid\":");
        sb.Append(resid);
        sb.Append(",\"count\":");
        sb.Append(count);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendEquipMake(uint resid, uint equipID)//发送合成请求10150
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10150; the equipID parameter is written under the field name equipId.
        sb.Append("{\"cmd\":" + 10150 + ",\"resid\":");
        sb.Append(resid);
        sb.Append(",\"equipId\":");
        sb.Append(equipID);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    public void SendEquipSale(int[] instid)//发送请求出售10160
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10160. Each id is followed by a comma and the last character is removed afterwards:
        // ids {3,7} build 3,7, which becomes 3,7 after the removal, giving
        // {"cmd":10160,"instid":[3,7]}.
        sb.Append("{\"cmd\":" + 10160 + ",\"instid\":[");
        for (int i = 0; i < instid.Length; ++i)
        {
            sb.Append(instid[i]);
            sb.Append(",");
        }
        sb.Remove(sb.Length - 1, 1);
        sb.Append("]}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);

    }

    //发送散件出售
    public void SendPaperSale(uint resid, uint count)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10163 with resid and count.
        sb.Append("{\"cmd\":" + 10163 + ",\"resid\":");
        sb.Append(resid);
        sb.Append(",\"count\":");
        sb.Append(count);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
	
    public void SendSkillAwaken(int[] subids, uint targetid)//10170
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10170 uses the same trailing-comma pattern as the sale request, but the array goes
        // under srcid and targetid is appended after the closing bracket: subids {2,5} with target
        // 9 give {"cmd":10170,"srcid":[2,5],"targetid":9}.
        sb.Append("{\"cmd\":" + 10170 + ",\"srcid\":[");
        for (int i = 0; i < subids.Length; ++i)
        {
            sb.Append(subids[i]);
            sb.Append(",");
        }
        sb.Remove(sb.Length - 1, 1);

        sb.Append("],\"targetid\":");
        sb.Append(targetid);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendSelfSkillAwaken(int[] subids, uint followerId)//10171
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10171 builds the same array as 10170 but ends with followerId instead of targetid.
        sb.Append("{\"cmd\":" + 10171 + ",\"srcid\":[");
        for (int i = 0; i < subids.Length; ++i)
        {
            sb.Append(subids[i]);
            sb.Append(",");
        }
        sb.Remove(sb.Length - 1, 1);

        sb.Append("],\"followerId\":");
        sb.Append(followerId);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    /// <summary>
    /// 发送请求绝技升级10180
    /// </summary>
    /// <param name="targetid"></param>
    /// <param name="srcfollowerlist"></param>
    /// <param name="srcsoullist"></param>
    public void SendUniqueSkillUp(uint targetid,List<uint> srcfollowerlist,Dictionary<uint,int> srcsoullist)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10180. Both collections may be null or empty: the trailing-comma removal only runs
        // when at least one item was written, so a missing list yields []. Example: target 9,
        // followers [4,5] and souls {101:2} give
        // {"cmd":10180,"srcfollowerlist":[4,5],"srcsoullist":[{"resid":101,"count":2}],"targetid":9}.
        sb.Append("{\"cmd\":" + 10180 + ",\"srcfollowerlist\":[");
        if (srcfollowerlist != null&&srcfollowerlist.Count>0)
        {
            for (int i = 0; i < srcfollowerlist.Count; ++i)
            {
                sb.Append(srcfollowerlist[i]);
                sb.Append(",");
            }
            sb.Remove(sb.Length - 1, 1);
        }

        sb.Append("],\"srcsoullist\":[");
        if (srcsoullist != null)
        {
            // The keys are copied into a list so they can be walked by index; each key's count is
            // then read back from the dictionary, and the objects follow the dictionary's key
            // order.
            List<uint> keyList = new List<uint>(srcsoullist.Keys);
            if (keyList.Count > 0)
            {
                for (int i = 0; i < keyList.Count; ++i)
                {
                    sb.Append("{\"resid\":");
                    sb.Append(keyList[i]);
                    sb.Append(",\"count\":");
                    sb.Append(srcsoullist[keyList[i]]);
                    sb.Append("}");
                    sb.Append(",");
                }
                // Removes the comma after the last {"resid":..,"count":..} object so the array
                // closes cleanly.
                sb.Remove(sb.Length - 1, 1);
            }
        }

        sb.Append("],\"targetid\":");
        sb.Append(targetid);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendToggleRush(uint toggleid, uint _hardState)//10190
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10190 with toggleid and hardState.
        sb.Append("{\"cmd\":" + 10190 + ",\"toggleid\":");
        sb.Append(toggleid);
        sb.Append(",\"hardState\":");
        sb.Append(_hardState);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    /// <summary>
    /// 重复副本开始战斗
    /// </summary>
    /// <param name="toggleid"></param>
    /// <param name="_hardState"></param>
    /// <param name="_count"></param>
    public void SendRepeatedToggleRush(uint toggleid, uint _hardState, uint _count)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10191 extends 10190 with a count field written last: toggleid 12, hardState 1, count
        // 5 give {"cmd":10191,"toggleid":12,"hardState":1,"count":5}.
        sb.Append("{\"cmd\":" + 10191 + ",\"toggleid\":");
        sb.Append(toggleid);
        sb.Append(",\"hardState\":");
        sb.Append(_hardState);
        sb.Append(",\"count\":");
        sb.Append(_count);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendClearToggleTime()//14049
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14049, no fields.
        sb.Append("{\"cmd\":" + 14049 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendBrokenArrayRefresh()//10200
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10200, no fields.
        sb.Append("{\"cmd\":" + 10200 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendBrokenArrayRush(uint boxidx)//10210
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10210 with one boxidx field.
        sb.Append("{\"cmd\":" + 10210 + ",\"boxidx\":");
		sb.Append(boxidx);
		sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendBossBattle()//10220
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10220 is sent with EX, while the next three boss requests use the BOSS tag.
        sb.Append("{\"cmd\":" + 10220 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

     public void SendBossRush()//10230
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10230, no fields, tagged BOSS.
        sb.Append("{\"cmd\":" + 10230 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.BOSS);
    }

     public void SendBossStrongRebirth()//10240
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10240, no fields, tagged BOSS.
        sb.Append("{\"cmd\":" + 10240 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.BOSS);
    }

     public void SendBossRebirth()//10250
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10250, no fields, tagged BOSS.
        sb.Append("{\"cmd\":" + 10250 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.BOSS);
    }

     public void SendResidueChapterRush(uint idx, uint residue)//10260
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10260 with idx and residue in that order.
        sb.Append("{\"cmd\":" + 10260 + ",\"idx\":");
        sb.Append(idx);
        sb.Append(",\"residue\":");
        sb.Append(residue);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendResidueChapterTransform(uint resid)//10270
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10270 with one resid field.
        sb.Append("{\"cmd\":" + 10270 + ",\"resid\":");
        sb.Append(resid);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
	
	public void SendSwordFightingRush(uint idx)//10280
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10280 with one idx field.
        sb.Append("{\"cmd\":" + 10280 + ",\"idx\":");
        sb.Append(idx);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendSwordFightingGet()//10290
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10290, no fields.
        sb.Append("{\"cmd\":" + 10290 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendSwordFightingView(uint idx)//10291
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10291 with one idx field.
        sb.Append("{\"cmd\":" + 10291 + ",\"idx\":");
        sb.Append(idx);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendSwordInfoView(uint idx)//10292
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // This overload, with an idx, sends cmd 10292; the overload without arguments below sends
        // a different command, 10293.
        sb.Append("{\"cmd\":" + 10292 + ",\"idx\":");
        sb.Append(idx);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendSwordInfoView()//10293
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10293, no fields.
        sb.Append("{\"cmd\":" + 10293 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendGetForce(uint chapter)//10300
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // With a chapter argument this sends cmd 10300; the overload without arguments sends
        // 10301, so the choice of overload picks the command.
        sb.Append("{\"cmd\":" + 10300 + ",\"chapter\":");
        sb.Append(chapter);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendGetForce()//10301
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10301, no fields.
        sb.Append("{\"cmd\":" + 10301 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendGetForceInfo()//10302
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10302, no fields.
        sb.Append("{\"cmd\":" + 10302 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    /// <summary>
    /// 围剿强盗刷新
    /// </summary>
    /// <param name="type"></param>
    public void SendHuntSlaveRefresh(uint type)//10310
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();//{"cmd":10310,"type":0}
        // Cmd 10310 with one type field, matching the example in the comment on the line above.
        sb.Append("{\"cmd\":" + 10310 + ",\"type\":");
        sb.Append(type);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    /// <summary>
    /// 围剿强盗
    /// </summary>
    /// <param name="idx"></param>
    public void SendHuntSlaveJudge(uint idx, uint slaveIdx)//10311
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 10311. The first parameter, idx, is written under the field name slaveIdx, and the
		// second, slaveIdx, under the field name idx.
		sb.Append("{\"cmd\":" + 10311 + ",\"slaveIdx\":");
		sb.Append(idx);
		sb.Append(",\"idx\":");
		sb.Append(slaveIdx);
		sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendHuntSlaveRush(uint idx, uint slaveIdx)//10320
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 10320 maps its parameters to fields the same way as 10311: idx goes under slaveIdx
		// and slaveIdx goes under idx.
		sb.Append("{\"cmd\":" + 10320 + ",\"slaveIdx\":");
		sb.Append(idx);
		sb.Append(",\"idx\":");
		sb.Append(slaveIdx);
		sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendResistSlaveRhsh()//10321
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10321, no fields.
        sb.Append("{\"cmd\":" + 10321 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendHuntSlaveGet()//10330
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10330, no fields.
        sb.Append("{\"cmd\":" + 10330 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

	public void SendTreasureHuntRun()//10340
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10340, no fields.
        sb.Append("{\"cmd\":" + 10340 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

	public void SendInvite(uint idx)//10350
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10350 with one idx field.
        sb.Append("{\"cmd\":" + 10350 + ",\"idx\":");
		sb.Append(idx);
		sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

	public void SendPay(uint cost)//10360
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 10360 with a uint cost, for example cost 60 gives {"cmd":10360,"cost":60}.
		sb.Append("{\"cmd\":" + 10360 + ",\"cost\":");
		sb.Append(cost);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendShopBuy(int resid,int type,int count)//10365
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 10365. All three values are ints written in the order resid, type, count, so
		// negative numbers are passed through as they are.
		sb.Append("{\"cmd\":" + 10365 + ",\"resid\":");
		sb.Append(resid);
		sb.Append(",\"type\":");
		sb.Append(type);
		sb.Append(",\"count\":");
		sb.Append(count);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendEnerygBuy()//10370
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 10370, no fields.
		sb.Append("{\"cmd\":" + 10370 + "}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	
    public void SendLetterRush(uint idx, uint type)//10380
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10380 with idx then type.
        sb.Append("{\"cmd\":" + 10380 + ",\"idx\":");
		sb.Append(idx);
        sb.Append(",\"type\":");
        sb.Append(type);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendLetterGet(uint idx,uint type)//10390
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10390 with idx then type.
        sb.Append("{\"cmd\":" + 10390 + ",\"idx\":");
        sb.Append(idx);
        sb.Append(",\"type\":");
        sb.Append(type);
        sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendLetterRefuseInvite(uint idx)//10400
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10400 with one idx field.
        sb.Append("{\"cmd\":" + 10400 + ",\"idx\":");
		sb.Append(idx);
		sb.Append("}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendLetterAgreeInvite(uint idx)//10410
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10410 with one idx field.
        sb.Append("{\"cmd\":" + 10410 + ",\"idx\":");
		sb.Append(idx);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendSocietyAddFriend(uint idx)//10420
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10420 with one idx field.
        sb.Append("{\"cmd\":" + 10420 + ",\"idx\":");
		sb.Append(idx);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendSocietyLeaveWord(uint idx, string words)//10430
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10430. words is appended without quotes or escaping, so the caller must pass a ready
        // JSON value, for example "hi" including its quote marks.
        sb.Append("{\"cmd\":" + 10430 + ",\"idx\":");
		sb.Append(idx);
        sb.Append(",\"words\":");
		sb.Append(words);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendSocietyRush(uint idx)//10440
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10440 with one idx field.
        sb.Append("{\"cmd\":" + 10440 + ",\"idx\":");
		sb.Append(idx);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendSocietyFocus(uint idx)//10450
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10450 with one idx field.
        sb.Append("{\"cmd\":" + 10450 + ",\"idx\":");
		sb.Append(idx);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	#endregion


    /// <summary>
    /// 社交查看
    /// </summary>
    /// <param name="idx"></param>
    public void SendSocietyView(uint idx)//10451
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10451 with one idx field.
        sb.Append("{\"cmd\":" + 10451 + ",\"idx\":");
        sb.Append(idx);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }







	#region 其他功能

	public void SendTalk(uint words)//10460
	{
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10460. The words field here is a uint, so only a number is sent, never text.
        sb.Append("{\"cmd\":" + 10460 + ",\"words\":");
		sb.Append(words);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendBugSubmit(string bug)//10470
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("{\"cmd\":" + 10470 + ",\"bug\":");
        // bug is appended as-is, so it must already be a quoted JSON string.
        sb.Append(bug);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendCDKeyExchange(string cdkey)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10480. cdkey is appended raw, so it needs its own quote marks, as with the bug text
        // above.
        sb.Append("{\"cmd\":" + 10480 + ",\"cdkey\":");
        sb.Append(cdkey);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendVIPGet(uint vipIndex)//10490
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10490; the vipIndex parameter is written under the field name index.
        sb.Append("{\"cmd\":" + 10490 + ",\"index\":");
        sb.Append(vipIndex);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

	public void SendFollowerChangeEquip(uint followerid, uint equipid, uint pos)//10101
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 10101 with followerid, equipid and pos in that order.
		sb.Append("{\"cmd\":" + 10101 + ",\"followerid\":");
		sb.Append(followerid);
		sb.Append(",\"equipid\":");
		sb.Append(equipid);
		sb.Append(",\"pos\":");
		sb.Append(pos);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendFollowerChangeSkill(uint followerid, uint skillid, uint pos)//10102
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 10102 with followerid, skillid and pos, the same layout as 10101.
		sb.Append("{\"cmd\":" + 10102 + ",\"followerid\":");
		sb.Append(followerid);
		sb.Append(",\"skillid\":");
		sb.Append(skillid);
		sb.Append(",\"pos\":");
		sb.Append(pos);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    public void SendUseProp(uint resid)//10491
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10491 with one resid field.
        sb.Append("{\"cmd\":" + 10491 + ",\"resid\":");
        sb.Append(resid);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    //{"cmd":14014,"resid":5004009}
    public void SeriesOpenBox(uint resid)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Named without the Send prefix, but it sends cmd 14014 with a resid field in the shape
        // shown in the comment above.
        sb.Append("{\"cmd\":" + 14014 + ",\"resid\":");
        sb.Append(resid);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    public void SendDeleteSocial(uint idx)//10910
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10910 with one idx field.
        sb.Append("{\"cmd\":" + 10910 + ",\"idx\":");
        sb.Append(idx);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
	#endregion

    #region 新手指引 

    public void SendGetNewerGuide()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 11100, no fields.
        sb.Append("{\"cmd\":" + 11100 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }


    /// <summary>
    /// 新手指引进度更新
    /// </summary>
    /// <param name="id">新手进度编号</param>
    /// <param name="type"> 是否完成 0完成， 1 未完成</param>
    ///  <param name="index">所处第几关 默认为-1</param>
    ///  <param name="btnName">点击的按钮名称 默认为空</param>
    public void SendGuideUpdate(int id, int type, int index = -1,string btnName="\"\"")
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 11101 with id, type, index and guideButton in that order; index defaults to -1, so a
        // two-argument call sends "index":-1.
        sb.Append("{\"cmd\":" + 11101 + ",\"id\":");
        sb.Append(id);
        sb.Append(",\"type\":");
        sb.Append(type);
        sb.Append(",\"index\":");
        sb.Append(index);
        sb.Append(",\"guideButton\":");
        // btnName goes in raw. Its default is the two-character text "", so when it is omitted the
        // field is an empty JSON string; any value passed in must carry its own quote marks.
        sb.Append(btnName);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendGetFoptuneInfo()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 11110, no fields.
        sb.Append("{\"cmd\":" + 11110 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendGetFortune()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 11120, no fields.
        sb.Append("{\"cmd\":" + 11120 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendRegisterNickname(string nickname)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 11140. nickname is appended without quotes, so it must already be a quoted JSON
        // string.
        sb.Append("{\"cmd\":" + 11140 + ",\"nickname\":");
        sb.Append(nickname);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendObtainFollower(int index)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 11150 with an int index.
        sb.Append("{\"cmd\":" + 11150+",\"index\":");
        sb.Append(index);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(),JFConst.EX);
    }
	#endregion

    #region 大乱斗

    public void SendBossCase()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10251, no fields, sent with EX.
        sb.Append("{\"cmd\":" + 10251+"}");
        
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    /// <summary>
    /// 进入战场
    /// </summary>
    public void SendEnterBattleField()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10221, no fields.
        sb.Append("{\"cmd\":" + 10221 + "}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendEnterBossgame(long playerId,int area)
    {
        // Debug log through GDebug.Log5 before the request is built.
        GDebug.Log5("登陆进boss战场");
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        //{"cmd":10222,"playerId":1,"areaId":1}
        sb.Append("{\"cmd\":" + 10222 + ",\"playerId\":");
        sb.Append(playerId);
        sb.Append(",\"areaId\":");
        sb.Append(area);
        sb.Append("}");

        // Unlike 10221, this entry request, cmd 10222, is sent with the BOSS tag; the area value
        // is written under the field name areaId.
        jfsocket.SendMessage(sb.ToString(), JFConst.BOSS);
    }

    /// <summary>
    /// 竞技场勋章兑换荣耀
    /// </summary>
    public void SendGloryExchange(int glory)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10162 with one int glory field.
        sb.Append("{\"cmd\":" + 10162 + ",\"glory\":");
        sb.Append(glory);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    /// <summary>
    /// 拍卖装备
    /// </summary>
    public void SendAuction(int instid, int worth)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10161 with instid then worth, both ints.
        sb.Append("{\"cmd\":"+10161+",\"instid\":");
        sb.Append(instid);
        sb.Append(",\"worth\":");
        sb.Append(worth);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(),JFConst.EX);
    }

    //查看大乱斗打boss战况
    public void SendBeatBossView(int idx)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10253 with one idx field.
        sb.Append("{\"cmd\":" + 10253 + ",\"idx\":");
        sb.Append(idx);
        sb.Append("}");

        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //发送列出商店战将
    public void SendGetShopRecruitInfo()//10043
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10043, no fields.
        sb.Append("{\"cmd\":" + 10043 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

	#endregion

	#region 大地图功能
    public void SendResidueChapterRefresh(int resid)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10255 with one resid field.
        sb.Append("{\"cmd\":" + 10255 + ",\"resid\":");
        sb.Append(resid);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //发送请求战斗10256
    public void SendGetChapterFightInfo(int resid)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10256 with one resid field, the same layout as 10255.
        sb.Append("{\"cmd\":" + 10256 + ",\"resid\":");
        sb.Append(resid);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
	#endregion

	//获取等级礼包信息11210
	public void SendGetLrvelAwareInfo()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 11210, no fields.
		sb.Append("{\"cmd\":" + 11210 + "}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	//领取等级礼包11220
	public void SendGetLevelAward(int index)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		//{"cmd":11220,"index":1}
		sb.Append("{\"cmd\":" + 11220 + ",\"index\":");
		// Cmd 11220 with an int index, as in the sample in the comment above.
		sb.Append(index);
		sb.Append("}");

		jfsocket.SendMessage(sb.ToString(),JFConst.EX);
	}

	#region 聊天功能

	public void SendEnterChatService()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 12000 is sent with the EX tag, while leaving chat and sending chat text use the CHAT
		// tag.
		sb.Append("{\"cmd\":" + 12000 + "}");
		jfsocket.SendMessage(sb.ToString(),JFConst.EX);
	}

	public void SendREquestHorn()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 12001, no fields, sent with EX.
		sb.Append("{\"cmd\":" + 12001 + "}");
		jfsocket.SendMessage(sb.ToString(),JFConst.EX);
	}
	public void SendRcheckHorn()
	{
		// Debug log through GDebug.Log5 before the request is built.
		GDebug.Log5("验证喇叭数量是否够");
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 12003, no fields, sent with EX.
		sb.Append("{\"cmd\":" + 12003 + "}");
		jfsocket.SendMessage(sb.ToString(),JFConst.EX);
	}

	public void SendExitChat()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		sb.Append("{\"cmd\":" + 12004 + "}");
		// Cmd 12004, no fields, sent with CHAT.
		jfsocket.SendMessage(sb.ToString(),JFConst.CHAT);
	}
	//发送聊天信息
	public void SendChatContent(string Information)
	{
		// Debug log through GDebug.Log5 before the request is built.
		GDebug.Log5("客户端在聊天服发送聊天信息");
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Chat message, cmd 12005, sent with the CHAT tag; a null Information appends nothing
		// between the padded quotes.
		sb.Append("{\"cmd\":" + 12005 + ",\"content\":" );
		// The quotes are written with a space on each side, so the content value reaching the chat
		// server is the text with one space before and one space after it. Quotes and backslashes
		// in Information are escaped so they stay part of the string.
		sb.Append(" \" ");
		sb.Append(Information == null ? null : Information.Replace("\\", "\\\\").Replace("\"", "\\\""));
		sb.Append(" \" ");
		sb.Append("}");
		jfsocket.SendMessage(sb.ToString(), JFConst.CHAT);
	}
	//链接聊天服后向服务器发送的消息
	public void SendConnectChatServer(long playerId,uint areaId,string name,uint vipLevel)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 12006, sent with CHAT. Fields go in the order playerId, areaId, name, vipLevel, and
		// name is appended without quotes, so it must already be a quoted JSON string.
		sb.Append("{\"cmd\":" + 12006 + ",\"playerId\":");
		sb.Append(playerId);
		sb.Append(",\"areaId\":");
		sb.Append(areaId);
		sb.Append(",\"name\":");
		sb.Append(name);
		sb.Append(",\"vipLevel\":");
		sb.Append(vipLevel);
		sb.Append("}");
		jfsocket.SendMessage(sb.ToString(), JFConst.CHAT);
		// GameTools.CloseWaitChat is called only after SendMessage has been called, so the send
		// always happens before it.
		GameTools.CloseWaitChat();

	}
	#endregion

	#region 冒险类型
	/// <summary>
	/// 冒险类型
	/// </summary>
	public void SendAdventureType()
	{
		System.Text.StringBuilder sb =new System.Text.StringBuilder();
		// Cmd 12100, no fields.
		sb.Append("{\"cmd\":"+12100+"}");
		jfsocket.SendMessage(sb.ToString(),JFConst.EX);
	}
	#endregion

	#region 幸运转盘
	/// <summary>
	/// 获取幸运转盘信息
	/// </summary>
	public void SendGetLuckDrowInfo()
	{
		System.Text.StringBuilder sb =new System.Text.StringBuilder();
		// Cmd 12008, no fields.
		sb.Append("{\"cmd\":"+12008+"}");
		jfsocket.SendMessage(sb.ToString(),JFConst.EX);
	}
	//抽奖
	public void SendLuckDrow(int index)
	{

		System.Text.StringBuilder sb =new System.Text.StringBuilder();
		// Cmd 12009. The whole text is built in a single concatenation: index 3 gives
		// {"cmd":12009,"index":3}.
		sb.Append("{\"cmd\":"+12009+",\"index\":"+index+"}");
		jfsocket.SendMessage(sb.ToString(),JFConst.EX);
	}

	#endregion
	/// <summary>
	/// 获取VIP1是否已经领取
	/// </summary>
	public void SendIsGotVipPrivilegeAward()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14002, no fields.
		sb.Append("{\"cmd\":" + 14002 + "}");
		jfsocket.SendMessage(sb.ToString(),JFConst.EX);
	}

	/// <summary>
	/// 充值
	/// </summary>
	public void SendRecharge(string resid,string index)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14029. resid and index are strings appended raw, so numeric text such as 6 comes out
		// as a bare number, "resid":6, and any other text must carry its own quote marks.
		sb.Append("{\"cmd\":" + 14029);
		sb.Append(",\"resid\":");
		sb.Append(resid);
		sb.Append(",\"index\":");
		sb.Append(index);
		sb.Append("}");
        // Logs to the Unity console just before sending.
        UnityEngine.Debug.Log("SendRecharge");
		jfsocket.SendMessage(sb.ToString(),JFConst.EX);
	}

    public void SendRechargeByOtherPlatform(System.Collections.IDictionary dic)
    {
        UnityEngine.Debug.Log("call sessionmgr SendRechargeByOtherPlatform");
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14000 with all further fields taken from the dictionary through
        // getStringByDictionary, as in the platform login.
        sb.Append("{\"cmd\":" + 14000);
        sb.Append(getStringByDictionary(dic));
        sb.Append("}");
        UnityEngine.Debug.Log("SendRecharge");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

	/// <summary>
	/// 日常更新
	/// </summary>
	public void SendDayUpdate()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14003, no fields.
		sb.Append("{\"cmd\":" + 14003 + "}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	//势力详情
	public void SendGetPowerInfoRQ()//14007
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14007, no fields.
		sb.Append("{\"cmd\":" + 14007 + "}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	/// <summary>
	/// 刷新奴隶的悬赏令
	/// </summary>
	public void SendRefreshSlaveReward()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14009, no fields.
		sb.Append("{\"cmd\":" + 14009 + "}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	//许愿   14010
	public void SendBeginWish()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14010, no fields.
		sb.Append("{\"cmd\":" + 14010 + "}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	public void SendGetSlaveReward()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14011, no fields.
		sb.Append("{\"cmd\":" + 14011 + "}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	//释放强盗
	public void SendReleaseSlave(int index)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14012 with an int index.
		sb.Append("{\"cmd\":" + 14012+",\"index\":");
		sb.Append(index);
		sb.Append("}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}



	//武将进阶系统
	public void SendFollowerAdvanced(uint instid)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		//{"cmd":14016,"instId":10077}
		sb.Append("{\"cmd\":" + 14016 + ",\"instId\":");
		sb.Append(instid);
		sb.Append("}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	//大乱斗
	public void SendCartoonBattle()
	{
		//{"cmd":14019}
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14019, no fields.
		sb.Append("{\"cmd\":" + 14019 + "}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}


	//14037 获取奖池信息
	public void SendJackPotInfo()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14037, no fields.
		sb.Append("{\"cmd\":" + 14037 + "}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	//14039
	public void SendPoolSingInfo(int index, int type)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14039 with index then type.
		sb.Append("{\"cmd\":" + 14039);
		sb.Append(",\"index\":");
		sb.Append(index);
		sb.Append(",\"type\":");
		sb.Append(type);
		sb.Append("}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	//14038 获取卡池排行榜信息
	public void SendGetPoolRankInfo()
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14038, no fields.
		sb.Append("{\"cmd\":" + 14038 + "}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
    //允许布阵协命（仙人布阵）14028
    public void SendGetExtraLineUpInfo(uint ty)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14028; the ty parameter is written under the field name type.
        sb.Append("{\"cmd\":" + 14028 + ",\"type\":");
        sb.Append(ty);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //14042.获取强敌来袭信息(获取强敌来袭信息)
    public void SendGetSuppressInfo(int type)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14042 with one int type field.
        sb.Append("{\"cmd\":" + 14042 + ",\"type\":");
        sb.Append(type);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }
    
    //14035,下阵{"cmd":14035,"instId":2}
    public void SendDropFollower(uint instId)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14035 with the capital-I instId field shown in the comment above.
        sb.Append("{\"cmd\":" + 14035 + ",\"instId\":");
        sb.Append(instId);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //14045.查看新阵容(查看强敌来袭玩家阵型)
    public void SendGetSuppressViewFormation(long playerId,int type)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14045 with a long playerId then an int type.
        sb.Append("{\"cmd\":" + 14045 + ",\"playerId\":");
        sb.Append(playerId);
        sb.Append(",\"type\":");
        sb.Append(type);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //14044 挑战强敌来袭
	public void SendSuppressBattle(int type)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14044 with one type field.
        sb.Append("{\"cmd\":" + 14044 + ",\"type\":");
        sb.Append(type);
        sb.Append("}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    //14046.领取强敌来袭奖励(领取强敌来袭奖励)
    public void SendSuppressBattleResult()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14046, no fields.
        sb.Append("{\"cmd\":" + 14046 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //14020 获取霸位信息
    public void SendGetDragonAreaInfo(int quality)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14020 with one quality field.
        sb.Append("{\"cmd\":" + 14020 + ",\"quality\":");
        sb.Append(quality);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //14021 讨伐霸主
    public void SendGetDragonAreaPlayerInfo(int quality, int index)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmds 14021, 14022 and 14048 all send quality then index; only the cmd number differs
        // between them.
        sb.Append("{\"cmd\":" + 14021 + ",\"quality\":");
        sb.Append(quality);
        sb.Append(",\"index\":");
        sb.Append(index);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //14022 占领霸位
    public void SendOccupyDragonArea(int quality, int index)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14022 with quality then index.
        sb.Append("{\"cmd\":" + 14022 + ",\"quality\":");
        sb.Append(quality);
        sb.Append(",\"index\":");
        sb.Append(index);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //14048 放弃霸位
    public void SendGiveUpDragonArea(int quality, int index)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14048 with quality then index.
        sb.Append("{\"cmd\":" + 14048 + ",\"quality\":");
        sb.Append(quality);
        sb.Append(",\"index\":");
        sb.Append(index);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //14051 刷新章节时间
    public void SendRefreshToggleTime(int _toggleId)
    {
        // _toggleId:章节ID
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14051; the _toggleId parameter is written under the field name toggleId.
        sb.Append("{\"cmd\":" + 14051 + ",\"toggleId\":");
        sb.Append(_toggleId);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //出售将魂
    public void SendSaleSoul(int _soulId, int _count)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14053; the soul id is written under the field name resid, followed by count.
        sb.Append("{\"cmd\":" + 14053 + ",\"resid\":");
        sb.Append(_soulId);
        sb.Append(",\"count\":");
        sb.Append(_count);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //神秘商店
    //获取神秘商店道具列表
    public void SendMysteriousShopInfo()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14054, no fields.
        sb.Append("{\"cmd\":" + 14054 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //刷新神秘商店
    public void SendRefreshMysteriousShopInfo()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14056, no fields.
        sb.Append("{\"cmd\":" + 14056 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //兑换道具
    public void SendMysteriousShopExchange(int resid)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14057 with one resid field.
        sb.Append("{\"cmd\":" + 14057 + ",\"resid\":");
        sb.Append(resid);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //强敌来袭倒计时
    public void SendSuppressCountDown()//14047
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14047, no fields.
        sb.Append("{\"cmd\":" + 14047 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //获取充值列表
    public void SendGetRechargeList()
    {
        UnityEngine.Debug.Log("SendGetRechargeList");
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14059 with a numeric platform field: Android sends 2, and iPhone or any other
        // platform sends 1, so an editor run gives {"cmd":14059,"platform":1}.
        sb.Append("{\"cmd\":" + 14059);
        sb.Append(",\"platform\":");
        if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.Android)
        {
            sb.Append(2);
        }
        else if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer)
        {
            sb.Append(1);
        }
        else
        {
            sb.Append(1);
        }
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //给角色起名字
    public void SendReName(string name)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14060. name is appended raw, so the caller must supply the quote marks.
        sb.Append("{\"cmd\":" + 14060 + ",\"name\":");
        sb.Append(name);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

	/// <summary>
	/// 进行武将替换
	/// </summary>
	/// <param name="_follId">点击武将ID</param>
	public void SendChangeFollower(int _follId)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14062; _follId is written under the field name instid.
		sb.Append("{\"cmd\":" + 14062 + ",\"instid\":");
		sb.Append(_follId);
		sb.Append("}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

	/// <summary>
	/// 进行武将装备替换
	/// </summary>
	/// <param name="_follId">武将ID</param>
	/// <param name="_equipIds">四个装备栏上装备的ID</param>
	public void SendChangeEquip(int _follId, int[] _equipIds)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 14063. Exactly the first four entries of _equipIds are written; a shorter array
		// throws IndexOutOfRangeException before sending, and any extra entries are ignored.
		// Example: follower 2 with {5,0,0,9} gives
		// {"cmd":14063,"followerId":2,"equipIds":[5,0,0,9]}.
		sb.Append("{\"cmd\":" + 14063 + ",\"followerId\":");
		sb.Append(_follId);
		sb.Append(",\"equipIds\":[");
		sb.Append(_equipIds[0]);
		sb.Append(",");
		sb.Append(_equipIds[1]);
		sb.Append(",");
		sb.Append(_equipIds[2]);
		sb.Append(",");
		sb.Append(_equipIds[3]);
		sb.Append("]}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}

    //开服奖励
    //获取开服奖励信息
    public void SendGetOpenServerReward()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14103, no fields.
        sb.Append("{\"cmd\":" + 14103 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //开服奖励
    //领取奖励
    public void SendOpenServerReward()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14104, no fields.
        sb.Append("{\"cmd\":" + 14104 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //每日签到
    //获取签到信息
    public void SendGetDaySignInfo()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14107, no fields.
        sb.Append("{\"cmd\":" + 14107 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //每日签到
    //领取奖励
    public void SendGetDaySignReward(int _type, int _day)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 14108. The parameters come in as (_type, _day), but the text is written day first,
        // then type: type 1 and day 3 give {"cmd":14108,"day":3,"type":1}.
        sb.Append("{\"cmd\":" + 14108 + ",\"day\":");
        sb.Append(_day);
        sb.Append(",\"type\":");
        sb.Append(_type);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //获取返利信息{"cmd":10226,"type":1}
    public void SendGetRebateInfo(int _type)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10226 with one type field, as shown in the comment above.
        sb.Append("{\"cmd\":" + 10226 + ",\"type\":");
        sb.Append(_type);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    //领取返利{"cmd":10227,"instid":2,"type":1}
    public void SendGetRebate(int _instid, int _type)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10227 with instid then type, matching the example in the comment above.
        sb.Append("{\"cmd\":" + 10227 + ",\"instid\":");
        sb.Append(_instid);
        sb.Append(",\"type\":");
        sb.Append(_type);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendRebateIsOpen()
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Cmd 10225, no fields.
        sb.Append("{\"cmd\":" + 10225 + "}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

    public void SendReconnect(long playerId,int areaId)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        //{"cmd":10228,"playerId":1,"areaId":5}
        sb.Append("{\"cmd\":" + 10228 + ",\"playerId\":");
        // Cmd 10228 is sent with EX and carries the same two fields as the BOSS entry request
        // 10222, playerId and areaId.
        sb.Append(playerId);
        sb.Append(",\"areaId\":");
        sb.Append(areaId);
        sb.Append("}");
        jfsocket.SendMessage(sb.ToString(), JFConst.EX);
    }

	/// <summary>
	/// 阵图预览
	/// </summary>
	public void SendTreasureBoxPreview(int resID)
	{
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		// Cmd 10229; the resID parameter is written under the lowercase field name resid.
		sb.Append("{\"cmd\":" + 10229 + ",\"resid\":");
		sb.Append(resID);
		sb.Append("}");
		jfsocket.SendMessage(sb.ToString(), JFConst.EX);
	}
	
}
