/// <summary>
/// Auction message record whose constructor sets the inherited messageType to MessageType.Auction.
/// </summary>
public class AuctionInfoVo : SendMessageVo
{
	public int resId;
	public int type;
	public int gloryValue;
	public int isGot;

	public AuctionInfoVo()	
	{
		messageType = SendMessageVo.MessageType.Auction;
	}
}
