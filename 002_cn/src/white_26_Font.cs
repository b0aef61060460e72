/*
 * UILabel style: after the base Init, Init sets text scale 26, pure white, a named font, and a
 * one-pixel outline with color (7,27,52).
 */
using UnityEngine;
using Assets.Game.ResFile.UI.GUI.DialogElement;

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class white_26_Font : CustomBaseLabel
{
    protected override void Init()
    {
        base.Init();
        v3TextScale = new Vector3(26f, 26f, 1f);

        colorText = new Color32((byte)255, (byte)255, (byte)255, (byte)255);

        strFont = "MiNiJianLingXin26";

        uiLabelEffect = new UILabelEffect();
        uiLabelEffect.EffectStyle = UILabel.Effect.Outline;
        uiLabelEffect.EffectDistance = new Vector2(1f,1f);
        uiLabelEffect.EffectColor = new Color32((byte)7, (byte)27, (byte)52, (byte)255);
    }
}
