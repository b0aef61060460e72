/*
 * Model of one nest: a list of DragonHoleVo plus counters derived as holes come in. Every path
 * that stores a hole stamps the nest's quality onto it, so Quality should be set before holes are
 * added; changing it later leaves stored holes unchanged. AddDragonHole also counts Type 1 holes
 * in eliteCount and records the own hole's Position in selfIndex.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 龙窟信息类
/// </summary>
public class DragonNestVo{
    public enum NestLv
    {
        Lv1,
        Lv2,
        Lv3
    }

    private int quality=1;

    private int times = 5;
    private int eliteCount = 0;

    private bool isSelfOccupy = false;//记录自己的占领标志位
    private int selfIndex = -1;

    private bool isLoad = false;

    private System.Collections.Generic.List<DragonHoleVo> lstDragonHole = new List<DragonHoleVo>();

    public DragonNestVo()
    {

    }

    public System.Collections.Generic.List<DragonHoleVo> GetDragonHoleList()
    {
        return lstDragonHole;
    }

    public void AddDragonHole(DragonHoleVo hv)
    {
        if (lstDragonHole==null)
        {
            lstDragonHole = new List<DragonHoleVo>();
        }

        if (hv.Type==1)
        {
            eliteCount++;
        }

        if (hv.IsSelf)
        {
            selfIndex = hv.Position;
            isSelfOccupy = true;
        }
        hv.Quality = quality;
        lstDragonHole.Add(hv);
    }

    /// <summary>
    /// Replaces an existing slot only; an index outside the current list is ignored and nothing is
    /// appended. eliteCount is not adjusted here.
    /// </summary>
    public void SetDragonHole(DragonHoleVo hv,int index)
    {
        if (lstDragonHole == null)
        {
            return;
        }
        if (index<0 || index>=lstDragonHole.Count)
        {
            return;
        }

        if (hv.IsSelf)
        {
            isSelfOccupy = true;
            selfIndex = hv.Position;
        }
        hv.Quality = quality;
        lstDragonHole[index] = hv;
    }

    /// <summary>
    /// A null list leaves the current holes untouched. Otherwise the list is cleared first, which
    /// resets eliteCount, isLoad and isSelfOccupy; the loop then applies quality and the self flag
    /// but neither counts elites nor sets selfIndex.
    /// </summary>
    public void SetDragonHoleList(System.Collections.Generic.List<DragonHoleVo> list)
    {
        if (list==null)
        {
            return;
        }
        ClearDragonHoleList();

        if (lstDragonHole==null)
        {
            lstDragonHole = new List<DragonHoleVo>();
        }

        for (int i = 0; i < list.Count; i++)
        {
            list[i].Quality = quality;
            if (list[i].IsSelf)
            {
                isSelfOccupy = true;
            }
            lstDragonHole.Add(list[i]);
        }
    }

    /// <summary>
    /// selfIndex keeps its old value across a clear.
    /// </summary>
    public void ClearDragonHoleList()
    {
        lstDragonHole.Clear();
        eliteCount = 0;
        isLoad = false;
        isSelfOccupy = false;
    }

    public DragonHoleVo GetHole(int index)
    {
        if (lstDragonHole==null)
        {
            return null;
        }
        if (index<0 || index>=lstDragonHole.Count)
        {
            return null;
        }
        return lstDragonHole[index];
    }

    /// <summary>
    /// Scans the holes on each call instead of reading isSelfOccupy, so it reflects IsSelf changes
    /// made on holes obtained through GetHole or the list getter.
    /// </summary>
    public bool IsSelfOccupy()
    {
        if (lstDragonHole==null)
        {
            return false;
        }

        for (int i = 0; i < lstDragonHole.Count;i++)
        {
            if (lstDragonHole[i].IsSelf==true)
            {
                return true;
            }
        }

        return false;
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

    public int Quality 
    {
        set { quality = value; }
        get { return quality; }
    }

    public int Times 
    {
        get { return times; }
        set { times = value; }
    }

    public int EliteCount 
    {
        get { return eliteCount; }
        set { eliteCount = value; }
    }

    /// <summary>
    /// Qualities 1 to 4 map to their colored label; any other value gets the quality 1 label.
    /// </summary>
    public string DragonQualityToString()
    {
        if (quality==1)
        {
            return GameTools.GetColorByQuality(quality)+"白色矿脉";
        }else if (quality==2)
        {
            return GameTools.GetColorByQuality(quality) + "绿色矿脉";
        }else if (quality==3)
        {
            return GameTools.GetColorByQuality(quality) + "蓝色矿脉";
        }else if (quality==4)
        {
            return GameTools.GetColorByQuality(quality) + "紫色矿脉";
        }

        //默认返回白色
        return GameTools.GetColorByQuality(1) + "白色矿脉";
    }

    /// <summary>
    /// Picks a bracket from the player's level, e.g. lv 60 gives 56-75; levels outside 35 to 100
    /// fall back to the 35-55 bracket.
    /// </summary>
    public string DragonLvToString()
    {
        int lv = PlayerInfo.GetIns().lv;
        if (lv>=35 && lv<=55)
        {
            return GameTools.GetColorByQuality(4)+"35-55级";
        }else if (lv>=56 && lv<=75)
        {
            return GameTools.GetColorByQuality(4)+"56-75级";
        }else if (lv>=76 && lv<=100)
        {
            return GameTools.GetColorByQuality(4)+"76-100级";
        }
        return GameTools.GetColorByQuality(4) + "35-55级";
    }

}
