public enum ServerType
{
   /// <summary>
   /// GateWayServer is zero, the default value of an unset ServerType.
   /// </summary>
   GateWayServer,     //网关服务
   GameServer,        //游戏服务
   BossServer,        //Boss服务器
   ChatServer,        //聊天服务器
}
