/*
 * Holds chat entries in one shared list in the order they were added. EmptyList empties that list
 * and returns the same instance, and Clear empties it too.
 */
using System.Collections.Generic;

public class ChatMgr : Manager<ChatMgr>
{
    public List<ChatVo> listChat = new List<ChatVo>();

    public void AddChat(ChatVo Chat)
    {
        listChat.Add(Chat);
    }

    public List<ChatVo> GetList()
    {
        return listChat;
    }

    public List<ChatVo> EmptyList()
    {
        listChat.Clear();
        return listChat;
    }

    public override void Clear()
    {
        base.Clear();
        Utility.ClearList(listChat);
    }
}
