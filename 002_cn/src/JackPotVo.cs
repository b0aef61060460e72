/*
 * Jackpot state holder deriving from Manager<JackPotVo>; its arrays have fixed lengths of five
 * timeStamp, four percent and five signType entries, all starting at zero.
 */
using System;
using UnityEngine;

public class JackPotVo : Manager<JackPotVo>
{
    public int currentGold;
    public int rank;
    public long currentTime;
    public int isAuction;
    public int choice;
    public int luckType;
    public int RewardGold;
    public long[] timeStamp = new long[5];
    public int[] percent = new int[4];
    public int[] signType = new int[5];
    public string name;

    /// <summary>
    /// 客户端与服务端的时间差
    /// </summary>
    public System.TimeSpan deltaTimeServer = new System.TimeSpan(0, 0, 0);
}
