/// <summary>
/// Share message kind passed as the type argument of Main.CallShare. Every other share call
/// passes 2.
/// </summary>
public enum MessageID
{
    TYPE_SHARE_NOTICE_PUT = 2,
}
