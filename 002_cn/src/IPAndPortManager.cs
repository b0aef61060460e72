/*
 * Builds an IPAndPort endpoint for the chosen server type. The one-argument overload uses Default,
 * which reads the address from the gate-server JSON. Every other type returns a fixed test
 * endpoint and ignores jsonData. IPAndPort itself only holds a display name, an address and a
 * port.
 */
using System.Collections.Generic;

public class IPAndPortManager
{
    public static IPAndPort GetIP(System.Collections.IDictionary jsonData)
    {
        return GetIP(IPAndPort.IPAndPortType.Default, jsonData);
    }

    public static IPAndPort GetIP(IPAndPort.IPAndPortType type, System.Collections.IDictionary jsonData)
    {
        switch (type)
        {
            case IPAndPort.IPAndPortType.Test_ObdeRio:
                return new IPAndPort() { Name = "测试甲",IP = "192.168.1.117", Port = 8102 };
            case IPAndPort.IPAndPortType.Test_DalbeVex:
                return new IPAndPort() { Name = "测试乙", IP = "192.168.1.122", Port = 8102 };
            case IPAndPort.IPAndPortType.Test_EvmeFen:
                return new IPAndPort() { Name = "测试丙", IP = "192.168.1.130", Port = 8002 };
            case IPAndPort.IPAndPortType.Test_WaiWang67:
                return new IPAndPort() { Name = "删档测试服务器", IP = "203.0.113.12", Port = 8002 };
            case IPAndPort.IPAndPortType.Test_WaiWang26_8302:
                return new IPAndPort() { Name = ".3 外网测试", IP = "203.0.113.13", Port = 8302 };
            case IPAndPort.IPAndPortType.Test_WaiWang26_8102:
                return new IPAndPort() { Name = "SDK手机测试", IP = "203.0.113.13", Port = 8102 };
			default:
                // The port value is converted with ToString and int.Parse, so it must be numeric
                // text or int.Parse throws.
                return new IPAndPort() { Name="服务器",IP = jsonData["ip"].ToString(), Port = int.Parse(jsonData["port"].ToString()) };
        }
    }
}

public class IPAndPort
{
    public enum IPAndPortType
    {
        /// <summary>
        /// Default (0) is the only type that takes its address from the JSON; each other value has
        /// its own fixed case in GetIP.
        /// </summary>
        Default = 0,
        //内网测试服务器
        Test_ObdeRio,
        Test_DalbeVex,
        //内网测试
        Test_EvmeFen,
        Test_WaiWang67,
        Test_WaiWang26_8302,
        Test_WaiWang26_8102
    }

    public string Name { get; set; }
    public string IP { get; set; }
    public int Port { get; set; }
}
