/// <summary>
/// The "type" field of the shop recruit request 10061 (SessionMgr.SenddFollowerShopRecruit): which
/// of the three recruit tiers is drawn. The numbers follow the tier order of the 10043 reply
/// arrays (freeCount/timeTemp: 0 ten-year, 1 hundred-year, 2 ten-thousand-year) and of the series
/// recruit index.
/// </summary>
public enum MarketRecruitType : uint
{
    MarketRecruitType_ten = 0,      //十年玄灵
    MarketRecruitType_hundred = 1,  //百年玄影
    MarketRecruitType_thousand = 2  //万年玄龟
}
