/*
 * Battle message payload; its constructor marks the inherited messageType as Battle, so it travels
 * as a SendMessageVo.
 */
using UnityEngine;

public class BattleInfoVo : SendMessageVo
{
    public string name;
    public string slaveName = string.Empty;
    public int silverValue;
    public int fightBack;
    public int resId;
    public int isGot;
    public int type;
    public int rank;
    public int color;

    public BattleInfoVo()
    {
        messageType = SendMessageVo.MessageType.Battle;
    }
}
