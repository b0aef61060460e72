/*
 * UILabel style: after the base Init, Init sets text scale 28, RGB color (67,224,255), a named
 * font, no effect, and an effect distance of one pixel.
 */
using UnityEngine;
using Assets.Game.ResFile.UI.GUI.DialogElement;

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class blue_28_Font : CustomBaseLabel
{
    protected override void Init()
    {
        base.Init();
        v3TextScale = new Vector3(28f, 28f, 1f);

        colorText = new Color32((byte)67, (byte)224, (byte)255, (byte)255);

        strFont = "MiNiJianLingXin28";

        uiLabelEffect = new UILabelEffect();
        uiLabelEffect.EffectStyle = UILabel.Effect.None;
        uiLabelEffect.EffectDistance = new Vector2(1f, 1f);
    }
}
