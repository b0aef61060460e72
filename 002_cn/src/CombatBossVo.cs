/*
 * Boss record with drop and fight fields; Compare reads only totalHp, ordering ascending so lower
 * totalHp comes first and equal values compare equal.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CombatBossVo :IComparer<CombatBossVo>
{
    public int resid;
    public int Dropcount;
    public string name;
    public int level ;
    public int dead;
    public int totalHp;
    public int boxId;
    public int result;
    public int count;
    public int beatBlood;
    public int followerId;

    /// <summary>
    /// CombatBossresid and CombatBosscount are separate from resid and count, and Compare ignores
    /// them.
    /// </summary>
    public int CombatBossresid;
    public int CombatBosscount;


    public int Compare(CombatBossVo x ,CombatBossVo y)
    {
        if (x.totalHp>y.totalHp)
        {
            return 1;
        }
        if (x.totalHp<y.totalHp)
        {
            return -1;
        }
        return 0;
        
    }

}
