/// <summary>
/// The "index" field of the series recruit request 14013 (SessionMgr.SendFollowerSeriesRecruit).
/// The numbers are the ones SeriesRecruitEvent sends for the same tiers: 90 gold sends 0, 900
/// sends 1, 1800 sends 2.
/// </summary>
public enum MarketSeriesRecruitType : uint
{
    MarketSeriesRecruitType_ten = 0,      //十年玄灵
    MarketSeriesRecruitType_hundred = 1,  //百年玄影
    MarketSeriesRecruitType_one = 2       //万年玄龟
}
