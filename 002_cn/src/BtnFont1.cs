/*
 * Styles the required label as a 36-unit white font with a one-unit dark outline, applied on top
 * of the base label's Init.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class BtnFont1 : CustomBaseLabel 
{
	protected override  void Init()
	{
		base.Init();
		v3TextScale = new Vector3(36,36,1);
		colorText = new Color32(255,255,255,255);
		strFont = "MiNiJianLingXin36";
        uiLabelEffect = new UILabelEffect();
        uiLabelEffect.EffectStyle = UILabel.Effect.Outline;
        uiLabelEffect.EffectDistance = new Vector2(1, 1);
        uiLabelEffect.EffectColor = new Color32(0, 40, 53, 255);
	}
}
