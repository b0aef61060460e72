/*
 * Holds the PlayerPrefs key names for locally saved values, reached through one lazily created
 * instance; ResetData_NewUser writes starting values under three of those keys.
 */
using UnityEngine;

public class LocalData
{
    #region 数据成员
    /// <summary>
    /// 上次退出秘籍，返回时间
    /// </summary>
    public readonly string TimeCatchSlave = "BXJG_TimeCatchSlave";
    /// <summary>
    /// 秘籍状态，0，1
    /// </summary>
    public readonly string Status = "BXJG_Status";
    /// <summary>
    /// 加速次数
    /// </summary>
    public readonly string SpeedUpTimes = "BXJG_PlayerSpeed";
    /// <summary>
    /// 上次登录账号
    /// </summary>
    public readonly string Account = "BXJG_Account";
    /// <summary>
    /// 上次登录密码
    /// </summary>
    public readonly string Password = "BXJG_Password";
    /// <summary>
    /// 第一次启动
    /// </summary>
    public readonly string FirstInstall = "BXJG_FirstInstall";
    /// <summary>
    /// 上次登录服名
    /// </summary>
    public readonly string ChooseSeverName = "BXJG_ChooseSeverName";
    /// <summary>
    /// 上次登录服务器
    /// </summary>
    public readonly string ChooseSeverId = "BXJG_ChooseSeverId";
    /// <summary>
    /// 服务器状态
    /// </summary>
    public readonly string ChooseSeverStatus = "BXJG_ChooseSeverStatus";
    #endregion

    #region 单例模式
    private static LocalData ins = null;

    private LocalData()
    {        
    }

    /// <summary>
    /// Creates the instance on the first call and returns that same object afterwards; the private
    /// constructor keeps other code from making more.
    /// </summary>
    public static LocalData Instance()
    {
        if (ins == null)
        {
            ins = new LocalData();
        }
        return ins;
    }
    #endregion

    public void ResetData_NewUser()
    {
        // TimeCatchSlave is stored as the string "0", while Status and SpeedUpTimes are stored as
        // ints, so each key must be read with the matching PlayerPrefs getter.
        PlayerPrefs.SetString(TimeCatchSlave, "0");
        PlayerPrefs.SetInt(Status, 0);
        PlayerPrefs.SetInt(SpeedUpTimes, 1);
    }
}
