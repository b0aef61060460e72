/*
 * Chat message record; Compare orders messages by Time ascending, so smaller times come first and
 * equal times compare equal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ChatVo :IComparer<ChatVo>
{

    public string content;
    public string name;
    public string words;
    /// <summary>
    /// Time is the only field Compare reads.
    /// </summary>
    public int Time;
    public int count;
    public int type;//0:user 1:system 2:banner in planet 3:banner in vip
    public long playerId;
    public int vipLevel;
    public int send;

    #region IComparer<ChatVo> 成员

    public int Compare(ChatVo x, ChatVo y)
    {
        if (x.Time > y.Time)
        {
            return 1;
        }
        if (x.Time < y.Time)
        {
            return -1;

        }
        return 0;
    }

    #endregion
}
