/// <summary>
/// Monster row: identity and art strings, quality, float combat stats from attack through linkage,
/// four martial ids, a status and a religion.
/// </summary>
public struct MonsterData : IDataInterface
{
    public int id;

    public int Lv;
    
    public string name;

    public int sexType;

    public string cardID;

    public string headID;

    public string bustID;
    
    public int effectID;

    public int quality;

    /// <summary>
    /// The combat stats here are floats, unlike the integer base values in FollowerData.
    /// </summary>
    public float attack;

    public float defense;
    
    public float hp;
    
    public float quick;

    public float Hit;

    public float miss;
 
    public float critOdds;

    public float crit;

    public float Riot;
 
    public float damageReduction;

    public float Ignore;

    public float linkage;
  

    public int martial1;

    public int martial2;

    public int martial3;

    public int martial4;

    public int status;

    public int religion;
}
