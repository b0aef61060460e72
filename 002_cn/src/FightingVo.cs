/*
 * Fight data holder deriving from Manager<FightingVo>; its foll and skill lists start empty rather
 * than null.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightingVo : Manager<FightingVo>
{
    public int resid;
    public List<FollowerVo> foll = new List<FollowerVo>();
    public int selfAgile;
    public int enemyAgile;
    public int totalHp;
    public List<int> skill = new List<int>();
    public int glory;
    public int silver;
    public int turn;
}
