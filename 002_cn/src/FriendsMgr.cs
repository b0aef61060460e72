/*
 * Holds the friend, enemy, other-player and player lists as plain in-memory lists of PlayerInfo,
 * filled by the Add methods and cleared together by Clear. The getters return the live lists, so
 * callers see and can change the stored contents. Two helpers sort a list in place with PlayerInfo
 * as the comparer.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class FriendsMgr : Manager<FriendsMgr>
{
    public int vipLevel;


    public int isTest;


    List<PlayerInfo> listFriends = new List<PlayerInfo>();

    List<PlayerInfo> listEnemies = new List<PlayerInfo>();

    List<PlayerInfo> listOtherPlayers = new List<PlayerInfo>();

    List<PlayerInfo> PlayerList = new List<PlayerInfo>();
   /// <summary>
   /// A separate list filled only through Addatlist and read through Getatlist. Duplicates are
   /// allowed.
   /// </summary>
   List<PlayerInfo> atlist = new List<PlayerInfo>();
   public void Addatlist(PlayerInfo atlists)
   {
       atlist.Add(atlists);
   }

    public FriendsMgr()
    {



    }

    public override void Clear()
    {
        base.Clear();

        Utility.ClearList(listFriends);
        Utility.ClearList(listEnemies);
        Utility.ClearList(listOtherPlayers);
        Utility.ClearList(PlayerList);
        Utility.ClearList(atlist);
    }

    public List<PlayerInfo> Getatlist()
    {
        return atlist;
    }
    public void AddOtherPlayers(PlayerInfo OtherPlayers)
    {
        listOtherPlayers.Add(OtherPlayers);
    }
    public void AddPlayerList(PlayerInfo OtherPlayers)
    {
        PlayerList.Add(OtherPlayers);
    }

    public void AddFriends(PlayerInfo Player)
    {
        listFriends.Add(Player);
    }
    public void AddEnemies(PlayerInfo Player)
    {
        listEnemies.Add(Player);
    }
    /// <summary>
    /// RemoveAt throws ArgumentOutOfRangeException when idx is not a valid position.
    /// </summary>
    public void DeleFriends(int idx)
    {
        listFriends.RemoveAt(idx);
    }

    /// <summary>
    /// Returns the number of stored friends, not a count of who is online.
    /// </summary>
    public int GetFriends_On_Line()
    {
        return listFriends.Count;
    }
    /// <summary>
    /// Maps the player's VIP level to a cap: 50 for levels 1 and 2, then 5 more per level up to 100
    /// at level 12. Any other level gives 0.
    /// </summary>
    private int Friends_On_Line()
    {
        int vipGrade = PlayerInfo.GetIns().viplv;
        switch (vipGrade)
        {
            case 1:
                return 50;
            case 2:
                return 50;
            case 3:
                return 55;
            case 4:
                return 60;
            case 5:
                return 65;
            case 6:
                return 70;
            case 7:
                return 75;
            case 8:
                return 80;
            case 9:
                return 85;
            case 10:
                return 90;
            case 11:
                return 95;
            case 12:
                return 100;

        }
        return 0;
    }
    public List<PlayerInfo> GetlistOtherPlayers()
    {
        return listOtherPlayers;
    }
    public List<PlayerInfo> GetFriendsList()
    {
        return listFriends;
    }
    public List<PlayerInfo> GetEnemiesList()
    {
        return listEnemies;
    }
    public List<PlayerInfo> GetPlayerList()
    {
        return PlayerList;
    }

    //降序
    public List<PlayerInfo> DownList(List<PlayerInfo> listFoll)
    {
        listFoll.Sort(new PlayerInfo());

        listFoll.Reverse();
        return listFoll;
    }
    //升序
    public List<PlayerInfo> UpList(List<PlayerInfo> listFoll)
    {
        listFoll.Sort(new PlayerInfo());

        return listFoll;
    }
}
