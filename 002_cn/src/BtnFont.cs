/*
 * Each class is a preset for CustomBaseLabel. Its Init override calls the base and then sets the
 * scale, color and font prefab name, and some presets also set an outline effect. The base Start
 * applies all of these to the UILabel as soon as Init returns.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class BtnFont2 : CustomBaseLabel {

	protected override void Init()
	{
		base.Init ();

		v3TextScale = new Vector3(24f, 24f, 1f);
		colorText = new Color32(255, 255, 255, 255);
		strFont = "MiNiJianLingXin24";

		// Creating the effect object makes the base Start copy these three effect values onto the
		// label.
		uiLabelEffect = new UILabelEffect();
		uiLabelEffect.EffectStyle = UILabel.Effect.Outline;
		uiLabelEffect.EffectDistance = new Vector2(1f, 1f);
		uiLabelEffect.EffectColor = new Color32(102, 27, 21, 255);
	}

}

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class BtnFont3 : CustomBaseLabel {

	protected override void Init()
	{
		base.Init ();
		
		v3TextScale = new Vector3(28f, 28f, 1f);
		colorText = new Color32(255, 255, 255, 255);
		strFont = "MiNiJianLingXin28";
		
		uiLabelEffect = new UILabelEffect();
		// With style None the label draws no effect, although this distance and color are still
		// copied onto it.
		uiLabelEffect.EffectStyle = UILabel.Effect.None;
		uiLabelEffect.EffectDistance = new Vector2(1f, 1f);
		uiLabelEffect.EffectColor = new Color32(72, 20, 6, 255);
	}

}

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class BtnFont4 : CustomBaseLabel {

	protected override void Init()
	{
		base.Init ();

		// No uiLabelEffect is created here, so the base Start leaves the label's existing effect
		// settings untouched.
		v3TextScale = new Vector3(26f, 26f, 1f);
		colorText = new Color32(36, 168, 213, 255);
		strFont = "MiNiJianLingXin26";
	}

}

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class BtnFont5 : CustomBaseLabel {

	protected override void Init()
	{
		base.Init ();
		
		v3TextScale = new Vector3(24f, 24f, 1f);
		colorText = new Color32(192, 0, 192, 255);
		// Same font and scale as BtnFont2, with a different color and no effect.
		strFont = "MiNiJianLingXin24";
	}

}

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class BtnFont_DialogCloseBtn : CustomBaseLabel {

	protected override void Init()
	{
		base.Init ();

		v3TextScale = new Vector3(36f, 36f, 1f);
		colorText = new Color32(255, 255, 255, 255);
		strFont = "MiNiJianLingXin36";

		uiLabelEffect = new UILabelEffect();
		uiLabelEffect.EffectStyle = UILabel.Effect.Outline;
		uiLabelEffect.EffectDistance = new Vector2(1f, 1f);
		uiLabelEffect.EffectColor = new Color32(0, 75, 83, 255);
	}
}
