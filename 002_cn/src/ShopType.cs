/// <summary>
/// Shop kinds. ShopType_prop and ShopType_gift are the type SendShopBuy sends (props are bought
/// with type 1 everywhere else); Gem is the first of MaterialMgr's material lists.
/// </summary>
public enum ShopType
{
    ShopType_prop = 1,  //道具
    ShopType_gift = 2,  //礼包
    Gem = 1,            //宝石
}
