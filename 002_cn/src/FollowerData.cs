/// <summary>
/// Follower record: identity and art strings, a skill and effect, four integer base stats with
/// matching float growth rates, three flyup blocks, eight achievements, choice, synthesis and
/// product fields.
/// </summary>
public struct FollowerData : IDataInterface
{
    public int id;
    
    public string name;

    public int sexType;

    public string cardID;

    public string headID;

    public string bustID;

    public int religion;

    public string CEDes;

    public int CEDuality;
    
    public int skillInitiative;

    public int effectID;

    public int forceValue;

    public int intellectValue;

    public int hpValue;

    public int defenseValue;

    public int summon;

    /// <summary>
    /// Each flyupSynthesis field heads a block of ten flyup values: 1 to 10 here, then 11 to 20,
    /// then 21 to 30.
    /// </summary>
    public int flyupSynthesis;

    public int flyup1;

    public int flyup2;

    public int flyup3;

    public int flyup4;

    public int flyup5;

    public int flyup6;

    public int flyup7;

    public int flyup8;

    public int flyup9;

    public int flyup10;

    public int flyupSynthesis2;

    public int flyup11;

    public int flyup12;

    public int flyup13;

    public int flyup14;

    public int flyup15;

    public int flyup16;

    public int flyup17;

    public int flyup18;

    public int flyup19;

    public int flyup20;

    public int flyupSynthesis3;

    public int flyup21;

    public int flyup22;

    public int flyup23;

    public int flyup24;

    public int flyup25;

    public int flyup26;

    public int flyup27;

    public int flyup28;

    public int flyup29;

    public int flyup30;

    public int achievement1;

    public int achievement2;

    public int achievement3;

    public int achievement4;

    public int achievement5;

    public int achievement6;

    public int achievement7;

    public int achievement8;

    public int collection;

    /// <summary>
    /// choose and pick come in numbered pairs from 1 to 3, and Synthesis and Number below pair the
    /// same way.
    /// </summary>
    public int choose1;

    public int pick1;

    public int choose2;

    public int pick2;

    public int choose3;

    public int pick3;

    public int Synthesis1;

    public int Number1;

    public int Synthesis2;

    public int Number2;

    public int Synthesis3;

    public int Number3;

    public int Product;

    /// <summary>
    /// The growth rates are floats, while the base values they sit beside are integers.
    /// </summary>
    public float forceGrowth;

    public float defGrowth;

    public float hpGrowth;

    public float intGrowth;

    public int transid;
}
