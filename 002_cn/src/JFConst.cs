/// <summary>
/// Socket index SessionMgr passes to JFSocket.SendMessage(message, type), as JFSocket reads it:
/// -1 gateway (login), 0 boss, 1 game (EX), 2 chat.
/// </summary>
public static class JFConst
{
    public const int LOGIN = -1;
    public const int BOSS = 0;
    public const int EX = 1;
    public const int CHAT = 2;
}
