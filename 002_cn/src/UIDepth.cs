/// <summary>
/// Fixed offsets, in NGUI local units, that windows add to computed positions.
/// </summary>
public enum UIDepth
{
    /// <summary>
    /// Added to the pressed item's y when FollowerValueEvent places its tip. 0 leaves the tip level
    /// with the item, as GetPos computes it; raise it to lift the tip above the item.
    /// </summary>
    FOLLOWER_VALUE_TIPS_BASE = 0
}
