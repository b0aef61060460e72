/*
 * Label style on a required UILabel, active in edit mode: calls the base Init, then sets a 26 by
 * 26 scale, opaque white and the MiNiJianLingXin26Spacing_x3 font.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]  
[ExecuteInEditMode]
public class White26Font : CustomBaseLabel
{
    protected override void Init()
    {
        base.Init();
        v3TextScale = new Vector3(26, 26, 1);
        colorText = new Color32(255, 255, 255, 255);
        strFont = "MiNiJianLingXin26Spacing_x3";
    }
}
