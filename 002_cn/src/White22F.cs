/*
 * Label style on a required UILabel, active in edit mode: calls the base Init, then sets a 22 by
 * 22 text scale, opaque white and the MiNiJianLingXin22 font.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]  
[ExecuteInEditMode]
public class White22F : CustomBaseLabel
{
    protected override void Init()
    {
        base.Init();
        v3TextScale = new Vector3(22, 22, 1);
        colorText = new Color32(255, 255, 255, 255);
        strFont = "MiNiJianLingXin22";
    }
}
