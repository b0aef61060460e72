/*
 * Guide state holder deriving from Manager<GuideVo>, with two plain fields.
 */
using UnityEngine;

public class GuideVo : Manager<GuideVo>
{
    public int StepID;  //引导步骤
    public int type;  //引导类型
}
