/*
 * Label style on a required UILabel, active in edit mode: calls the base Init, then sets a 22 by
 * 22 scale, colour 51, 239, 255 at full alpha, and the MiNiJianLingXin22 font.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]  
[ExecuteInEditMode]
public class blue_43e0ff_22 : CustomBaseLabel
{
    protected override void Init()
    {
        base.Init();
        v3TextScale = new Vector3(22, 22, 1);
        colorText = new Color32(51, 239, 255, 255);
        strFont = "MiNiJianLingXin22";
    }
}
