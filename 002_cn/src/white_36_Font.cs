/*
 * UILabel style: after the base Init, Init sets text scale 36, pure white, a named font, no
 * effect, and an effect distance of one pixel.
 */
using UnityEngine;
using Assets.Game.ResFile.UI.GUI.DialogElement;

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class white_36_Font : CustomBaseLabel
{
    protected override void Init()
    {
        base.Init();
        v3TextScale = new Vector3(36f, 36f, 1f);

        colorText = new Color32((byte)255, (byte)255, (byte)255, (byte)255);

        strFont = "MiNiJianLingXin36";

        uiLabelEffect = new UILabelEffect();
        uiLabelEffect.EffectStyle = UILabel.Effect.None;
        uiLabelEffect.EffectDistance = new Vector2(1f, 1f);
    }
}
