/*
 * Holds broadcast notice entries in listChat. AddChat appends to it, GetList hands out the live
 * list, and EmptyList clears that same list and returns it.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoticeInfoMgr : Manager<NoticeInfoMgr>
{

    public int type;
    public string name;

    public int code;
    public int resid;
    public string info;
    public int vip;
    public int minType;

    /// <summary>
    /// 保存广播类型实体
    /// </summary>
    public List<NoticeInfoVo> listChat = new List<NoticeInfoVo>();


    /// <summary>
    /// 添加广播实体
    /// </summary>
    /// <param name="Chat"></param>
    public void AddChat(NoticeInfoVo Chat)
    {
        listChat.Add(Chat);
    }
    /// <summary>
    /// 获得
    /// </summary>
    /// <returns></returns>
    public List<NoticeInfoVo> GetList()
    {
        return listChat;
    }
    public List<NoticeInfoVo> EmptyList()
    {
        listChat.Clear();
        return listChat;
    }
    /// <summary>
    /// Defers entirely to the base manager's Clear. listChat is emptied through EmptyList.
    /// </summary>
    public override void Clear()
    {
        base.Clear();
    }

    public NoticeInfoMgr()
    {
    }

}
