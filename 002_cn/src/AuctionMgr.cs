/*
 * Keeps three client-side caches of auction entries, each keyed by instance id: the open auctions,
 * the entries tied to the player, and the records. Updates copy fields onto the stored auction
 * object. When the owner is the player's name, or the id is already in the player's set, that same
 * object is also stored there. The three list getters return new sorted copies of a cache, using
 * an AuctionVo instance as the comparer, and can return them in reversed order. Clear empties all
 * three caches along with the base manager state.
 */
using System.Collections.Generic;

public class AuctionMgr : Manager<AuctionMgr>
{
    public long remainTime;
    private Dictionary<int, AuctionVo> auctionDic = new Dictionary<int, AuctionVo>();
    private Dictionary<int, AuctionVo> myBuyDic = new Dictionary<int, AuctionVo>();
    private Dictionary<int, AuctionVo> recordDic = new Dictionary<int, AuctionVo>();

    public bool CanSlave()
    {
        // Returns true from player level 12 upward; level 11 returns false.
        if (PlayerInfo.GetIns().lv >= 12)
        {
            return true;
        }
        return false;
    }

    public void AddAuction(AuctionVo _av)
    {
        // Indexer assignment replaces any entry with the same instId, so adding a duplicate
        // overwrites it instead of throwing.
        auctionDic[_av.instId] = _av;
    }

    public void UpdateAuction(AuctionVo _av)
    {
        // The indexer throws KeyNotFoundException for an instId that was never added, so
        // AddAuction must run before any update for that id.
        AuctionVo auctionVo = auctionDic[_av.instId];
        auctionVo.owner = _av.owner;
        auctionVo.state = _av.state;
        auctionVo.worth = _av.worth;
        auctionVo.timeOut = _av.timeOut;
        auctionVo.isFirst = _av.isFirst;
        // The object stored in the player's set is the same instance as in auctionDic, so later
        // updates to it show in both caches.
        if (auctionVo.owner.Equals(PlayerInfo.GetIns().name) || myBuyDic.ContainsKey(auctionVo.instId))
        {
            AddOrUpdateMyBuy(auctionVo);
        }
    }

    public void AddOrUpdateMyBuy(AuctionVo _av)
    {
        myBuyDic[_av.instId] = _av;
    }

    public void AddRecord(AuctionVo _av)
    {
        recordDic[_av.instId] = _av;
    }

    public List<AuctionVo> GetAuctionlist(bool _isReverse = false)
    {
        // Copying the values means sorting or reversing the list never touches the dictionary. new
        // AuctionVo() is passed to Sort as the comparer, which decides the order.
        List<AuctionVo> list = new List<AuctionVo>(auctionDic.Values);
        list.Sort(new AuctionVo());
        if (_isReverse)
        {
            list.Reverse();
        }
        return list;
    }

    public List<AuctionVo> GetRecordlist(bool _isReverse = false)
    {
        List<AuctionVo> list = new List<AuctionVo>(recordDic.Values);
        list.Sort(new AuctionVo());
        if (_isReverse)
        {
            list.Reverse();
        }
        return list;
    }

    public List<AuctionVo> GetMyBuylist(bool _isReverse = false)
    {
        List<AuctionVo> list = new List<AuctionVo>(myBuyDic.Values);
        list.Sort(new AuctionVo());
        if (_isReverse)
        {
            list.Reverse();
        }
        return list;
    }

    public AuctionVo GetAuctionByInstId(int _instId)
    {
        // Returns null for an unknown id instead of throwing, unlike UpdateAuction.
        if (auctionDic.ContainsKey(_instId))
        {
            return auctionDic[_instId];
        }
        return null;
    }

    public AuctionVo GetMyBuyByInstId(int _instId)
    {
        if (myBuyDic.ContainsKey(_instId))
        {
            return myBuyDic[_instId];
        }
        return null;
    }

    public AuctionVo GetRecordByInstId(int _instId)
    {
        if (recordDic.ContainsKey(_instId))
        {
            return recordDic[_instId];
        }
        return null;
    }

    public void AuctionClear()
    {
        auctionDic.Clear();
    }

    public void RecordClear()
    {
        recordDic.Clear();
    }

    public void MyBuyClear()
    {
        myBuyDic.Clear();
    }

    public List<AuctionVo> DownList(List<AuctionVo> listFoll)
    {
        // Sorts and reverses the caller's list in place, so the returned list is that same
        // instance and not a copy.
        listFoll.Sort(new AuctionVo());
        listFoll.Reverse();
        return listFoll;
    }

    public List<AuctionVo> UpList(List<AuctionVo> listFoll)
    {
        // Sorts the caller's list in place and returns that same instance.
        listFoll.Sort(new AuctionVo());
        return listFoll;
    }

    public override void Clear()
    {
        base.Clear();
        auctionDic.Clear();
        myBuyDic.Clear();
        recordDic.Clear();
    }
}
