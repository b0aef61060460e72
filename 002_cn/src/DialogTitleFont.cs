/*
 * UILabel style: after the base Init, Init sets text scale 28, RGB color (247,247,247), a named
 * font, and a one-pixel outline with color (7,27,52).
 */
using UnityEngine;
using Assets.Game.ResFile.UI.GUI.DialogElement;

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class DialogTitleFont : CustomBaseLabel
{
    protected override void Init()
    {
        base.Init();
        v3TextScale = new Vector3(28f, 28f, 1f);

        colorText = new Color32((byte)247, (byte)247, (byte)247, (byte)255);

        strFont = "MiNiJianLingXin28";

        uiLabelEffect = new UILabelEffect();
        uiLabelEffect.EffectStyle = UILabel.Effect.Outline;
        uiLabelEffect.EffectDistance = new Vector2(1f, 1f);
        uiLabelEffect.EffectColor = new Color32((byte)7, (byte)27, (byte)52, (byte)255);
    }
}
