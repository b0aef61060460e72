/*
 * Lineup of FollowerOnLineVo tagged by a quality value, capped at MAXFOLLNUM (8) when followers
 * are added through AddFollower. Followers are found by InsID or by their Position field, which is
 * separate from their index in the list; UpdateFollower with a pos argument is the one member that
 * indexes the list directly.
 */
using UnityEngine;
using System.Collections.Generic;


public class LineUpListVo {
    public readonly int MAXFOLLNUM = 8;
    private int quality;    //队列标志
    private System.Collections.Generic.List<FollowerOnLineVo> lstLine = new List<FollowerOnLineVo>();

    private bool isLoad = false;

    public LineUpListVo()
    {

    }
    public LineUpListVo(int _quality)
    {
        quality = _quality;
    }
    /// <summary>
    /// Stores the caller's list as is; the cap of 8 is not checked on this path.
    /// </summary>
    public LineUpListVo(int _quality, System.Collections.Generic.List<FollowerOnLineVo> list)
    {
        quality = _quality;
        lstLine = list;
    }

    public bool IsLoad
    {
        get
        {
            return isLoad;
        }
        set
        {
            isLoad = value;
        }
    }

    public void AddFollower(FollowerOnLineVo fv)
    {
        if (lstLine==null)
        {
            lstLine = new List<FollowerOnLineVo>();
        }
        // At 8 entries the new follower is dropped and a log line is written.
        if (Count()>=MAXFOLLNUM)
        {
            GDebug.Log5("Fail in add follower : the LineUp list achieve max");
            return;
        }
        lstLine.Add(fv);
    }

    /// <summary>
    /// Matches by InsID and copies only InsID and ResID, so the Position, skills and equips of the
    /// stored entry stay as they were.
    /// </summary>
    public void UpdateFollower(FollowerOnLineVo fv)
    {
        if (fv==null)
        {
           return;
        }
        FollowerOnLineVo foll = GetFollower(fv.InsID);
        if (foll==null)
        {
            GDebug.Log5("Fail in updating lineup follower : not exist the follower");
        }
        else
        {
            foll.InsID = fv.InsID;
            foll.ResID = fv.ResID;
        }
    }

    public void UpdateFollower(FollowerOnLineVo fv,int pos)
    {
        if (fv==null)
        {
            return ;
        }

        if (lstLine==null)
        {
            GDebug.Log5("Fail in updating lineup follower : the lineup list is null");
            return;
        }

        // pos is a list index checked against Count, e.g. with 3 entries pos 3 is refused.
        if (pos>= Count())
        {
            GDebug.Log5("Fail in updating lineup follower : the index is out of list's count");
            return;        
        }
        FollowerOnLineVo foll = lstLine[pos];
        if (foll==null)
        {
            foll = fv;
        }
        else
        {
            foll.InsID = fv.InsID;
            foll.ResID = fv.ResID;
        }
    }

    /// <summary>
    /// Removes the first entry with this InsID; an unknown id does nothing.
    /// </summary>
    public void RemoveFollower(int insID)
    {
        FollowerOnLineVo fv = GetFollower(insID);
        if (fv==null)
        {
            return;
        }

        RemoveFollower(fv);

    }

    public void RemoveFollower(FollowerOnLineVo fv)
    {
        if (fv==null)
        {
            return;
        }

        if (lstLine==null)
        {
            return;
        }
        lstLine.Remove(fv);
    }

    public void ClearList()
    {
        lstLine.Clear();
    }

    public int Count()
    {
        if (lstLine==null)
        {
            return 0;
        }
        return lstLine.Count;
    }

    public System.Collections.Generic.List<FollowerOnLineVo> GetList()
    {
        return lstLine;
    }

    /// <summary>
    /// Linear search that returns the first entry with a matching InsID, or null.
    /// </summary>
    public FollowerOnLineVo GetFollower(int insID)
    {
        if (lstLine==null)
        {
            return null;
        }
        for(int i = 0;i<lstLine.Count;i++)
        {
            if (lstLine[i].InsID ==insID)
            {
                return lstLine[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Searches by the Position field rather than the list index; a negative position returns null
    /// without a scan.
    /// </summary>
    public FollowerOnLineVo GetFollowerByPos(int pos)
    {
        if (lstLine==null)
        {
            return null;
        }
        if (pos<0)
        {
            return null;
        }

        for (int i = 0;i<lstLine.Count;i++)
        {
            if (lstLine[i].Position == pos)
            {
                return lstLine[i];
            }
        }

        return null;
    }

    public int GetQuality()
    {
        return quality;
    }

    public void SetQuality(int q)
    {
        quality = q;
    }



}
