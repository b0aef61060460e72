/// <summary>
/// Prompt-table tip ids of the dragon nest (mine) occupy flow, passed to GameTools.ShowTips and
/// BaseData.GetTips.
/// </summary>
public enum TIPS_CONFIG
{
    /// <summary>
    /// 201367 and 201368 are the ids TrainingEvent shows after a won or lost nest battle
    /// (ToggleID -5) with the same occupy-reward text.
    /// </summary>
    OCCUPY_SUCCESS = 201367,
    OCCUPY_FAIL = 201368,
    /// <summary>
    /// No id for these two appears in the code; they take the next two ids after the nest tips
    /// 201366-201368, which no other code uses. Check them against the Prompt table.
    /// </summary>
    OCCUPY_HAVE_ALREADY = 201369,
    OCCUPY_RESULT_OK = 201370
}
