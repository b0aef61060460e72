/*
 * Holds the current player's account, currency, VIP and follower-related fields as plain public
 * members. One shared instance is reached through the static GetIns. The type also orders
 * PlayerInfo objects by level, so a list such as Playerlist can be sorted with an instance as the
 * comparer.
 */
using System;
using System.Collections.Generic;


/// <summary>
/// 玩家信息类
/// </summary>
public class PlayerInfo : IComparer<PlayerInfo>
{
    /// <summary>
    /// Fixed at three elements when the object is created.
    /// </summary>
    public int[] card = new int[3];//101
    public int area;
    public String userid;//101
    public float ver;//101
    public int luckcount;//101
    public int continueDay;
    /// <summary>
    /// Starts at zero length.
    /// </summary>
    public TimeSpan deltaRecoverTime = new TimeSpan(0, 0, 0);
    public int isFirstLogin;
    public bool isRestartRecover = true;
    public bool day;


    public String name;
    public int lv;
    public int curexp;
    public int maxexp;
    public int followernum;
    public int followermaxnum;
    public int gold;
    public int silver;
    public int glory;
    public int curforce;
    public int maxforce; 
    public int viplv;
    public int totalmoney;
    public int totalconsume;
    public int maxVipLv;
    public int viplvretaindays;
    public int luckvalue;
    public int letters;
    public List<string> word = new List<string>();
    public List<PlayerInfo> Playerlist = new List<PlayerInfo>();
    public List<int> luck = new List<int>();
    public List<int> heads = new List<int>();
    public int type;
    public int message;
    public int timesBuyEnergy;
    public long playerId;
    public bool isFirstRecharge;
    public double vipExpireTime;

    public int follower;
    public int resid;
    public int Typelv;
    public int position;//职位
    public int hp;
    public int att;
    public int def;
    public int agi;
    public int follLv;
    public int maxExp;
    public int breakCount;
    public int price;
    public int growvalue;//资质
    public int master;
    public int hope;
    public int used;
    public int gain;
    public string masterName;
    public int rtype;
    public int rank;
    public int silvers;
    public double addition;//加成
    public int isLuck;
    public int isTest;
    public int perSilver;
    public int maxSilver;
    public int worth;
    public int isSwordLookTest;
    public string level;
    public string fightFollowerNum;
    public string followerMaxLevel;
    public string equipMax;
    public string swordMaxSilver;
    public bool WhetherUpgrade;
    public int golds;
    public int silverss;
    public int pointss;
    public int soulValue;

    public int countryType;//0 魏国 1 蜀国 2 吴国
    public int openServerRewardIsShow;//开服礼节领取状态 =1 已领取 =2未领取

    public int chatFreeTimes;//当次免费次数
   public PlayerInfo() { }
    /// <summary>
    /// Orders by lv in ascending order: a lower level sorts first, and equal levels compare as 0,
    /// so List.Sort leaves their relative order unspecified. Both arguments must be non-null,
    /// because lv is read from each one directly.
    /// </summary>
    public int Compare(PlayerInfo x, PlayerInfo y)//sort 按照等级排序
    {
        if (x.lv > y.lv)
        {
            return 1;
        }
        else if (x.lv < y.lv)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Created once during type initialization. Any other new PlayerInfo() is a separate object
    /// that GetIns never returns.
    /// </summary>
    private static PlayerInfo instPlayerInfo = new PlayerInfo();
    public static PlayerInfo GetIns()
    {
        return instPlayerInfo;
    }
}
