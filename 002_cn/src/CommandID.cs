/// <summary>
/// Login-server message codes, as Session.MessageMap.cs keys fnMap with them: each value is the cmd number the reply carries.
/// </summary>
namespace LoginServerProto
{
    internal enum CommandID
    {
        LS_LIVE = 100,                                      // HandleLive
        C2S_GET_AREALIST = 10010,                           // HandleGetAreaList
        LS_PAY_ANDROID_BYANOTHER = 14000,                   // HandleRechargeByOtherPlatform
    }
}
