/*
 * UILabel style: after the base Init, Init sets text scale 28, pure white, a named font, and the
 * outline effect, with no distance or color set.
 */
using UnityEngine;
using Assets.Game.ResFile.UI.GUI.DialogElement;

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class white_28_Font : CustomBaseLabel
{
    protected override void Init()
    {
        base.Init();
        v3TextScale = new Vector3(28f, 28f, 1f);

        colorText = new Color32((byte)255, (byte)255, (byte)255, (byte)255);

        strFont = "MiNiJianLingXin28";

        uiLabelEffect = new UILabelEffect();
        uiLabelEffect.EffectStyle = UILabel.Effect.Outline;
    }
}
