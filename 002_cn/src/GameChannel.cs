/// <summary>
/// Channel identifiers as integer constants, with iOS values in the 1000s and Android values in the
/// 1100s.
/// </summary>
public struct GameChannel
{
    public const int Game_Channel_IOS = 1000;
    public const int KY_Channel_IOS = 1001;
    public const int PP_Channel_IOS = 1002;
    public const int Nd91_Channel_IOS = 1003;
    public const int DLW_Channel_IOS = 1005;
    public const int TBT_Channel_IOS = 1006;

    /// <summary>
    /// Where a prefix appears on both platforms, the Android value is the iOS value plus 100, as
    /// 1000 and 1100, 1003 and 1103, or 1005 and 1105.
    /// </summary>
    public const int Game_Channel_Android = 1100;
    public const int Nd91_Channel_Android = 1103;
    public const int NUC_Channel_Android = 1104;
    public const int DLW_Channel_Android = 1105;
    public const int NDK_Channel_Android = 1106;
    public const int Android360_Channel_Android = 1107;
    public const int WANDOUJIA_Channel_Android = 1109;
    public const int HUAWEI_Channel_Android = 1110;
    public const int XIAOMI_Channel_Android = 1111;
    public const int JIFENG_Channel_Android = 1112;
    public const int MOPO_Channel_Android = 1113;
    /// <summary>
    /// Because these are const, their values are copied into the code that uses them at build time,
    /// so changing one means rebuilding those callers.
    /// </summary>
    public const int NDUO_Channel_Android=1114;
    public const int YYW_Channel_Android =1115;
    public const int OPPO_Channel_Android = 1116;
}
