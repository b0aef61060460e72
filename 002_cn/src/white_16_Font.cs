/*
 * UILabel style: after the base Init, Init sets text scale 16, pure white, a named font, and no
 * effect; no effect distance is set.
 */
using UnityEngine;
using Assets.Game.ResFile.UI.GUI.DialogElement;

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class white_16_Font : CustomBaseLabel
{
    protected override void Init()
    {
        base.Init();
        v3TextScale = new Vector3(16f, 16f, 1f);

        colorText = new Color32((byte)255, (byte)255, (byte)255, (byte)255);

        strFont = "MiNiJianLingXin16";

        uiLabelEffect = new UILabelEffect();
        uiLabelEffect.EffectStyle = UILabel.Effect.None;
    }
}
