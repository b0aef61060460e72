/*
 * Applies preset scale, color, font and optional effect to a UILabel when the component starts, in
 * the editor as well as in play. Start first calls the virtual Init so a subclass can overwrite
 * the default fields, then reads those fields and writes them to the label. The font is fetched as
 * a prefab by name through PrefabMgr, and its UIFont is taken from it. The subclasses differ only
 * in the values their Init assigns.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class CustomBaseLabel : MonoBehaviour {

	/// <summary>
	/// Left null by default; effect settings are written only when a subclass Init creates one.
	/// </summary>
	protected UILabelEffect uiLabelEffect;
	UILabel lbl = null;

	/// <summary>
	/// Written straight to the label's localScale. The presets keep it equal to the number in the
	/// font name, except CustomLabel7, which pairs the 36 font with a scale of 48.
	/// </summary>
	protected Vector3 v3TextScale = new Vector3(24f, 24f, 1f);
	protected Color colorText = Color.white;
	protected string strFont = "MiNiJianLingXin24";

	void Start () {
		// Must run before the fields are read below, or the subclass values would never reach the
		// label.
		Init();
		lbl = this.gameObject.GetComponent<UILabel>();
		lbl.transform.localScale = v3TextScale;
		lbl.color = colorText;
		GameObject lblFont = PrefabMgr.Instance().GetPrefab(strFont);
		// If no prefab has this name, the label keeps the font it already had.
		if (lblFont != null) { lbl.font = lblFont.GetComponent<UIFont>(); }

		if (uiLabelEffect != null) {
			lbl.effectStyle = uiLabelEffect.EffectStyle;
			lbl.effectDistance = uiLabelEffect.EffectDistance;
			lbl.effectColor = uiLabelEffect.EffectColor;
		}

		// In play mode the component turns itself off after this one pass. In the editor it stays
		// enabled and reapplies the preset whenever Start runs again.
		if (Application.isPlaying) {
			this.enabled = false;
		}
	}

	/// <summary>
	/// Empty hook that runs before the fields are applied; overrides set the protected fields here.
	/// </summary>
	protected virtual void Init () {

	}
}

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class CustomLabel1 : CustomBaseLabel
{
	protected override void Init ()
	{
		base.Init ();
		// The font stays "MiNiJianLingXin24" from the base field, and the scale and color match
		// the defaults.
		v3TextScale = new Vector3(24f, 24f, 1f);
		colorText = Color.white;
	}
}

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class CustomLabel10 : CustomBaseLabel {
	
	protected override void Init ()
	{
		base.Init ();
		strFont = "MiNiJianLingXin36";
		v3TextScale = new Vector3(36f,36f,1f);
		colorText = Color.yellow;
	}
}

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class CustomLabel11 : CustomBaseLabel {
	
	protected override void Init ()
	{
		base.Init ();
		strFont = "MiNiJianLingXin32";
		v3TextScale = new Vector3(32f,32f,1f);
		colorText = Color.yellow;
	}
}

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class CustomLabel2 : CustomBaseLabel
{
	protected override void Init ()
	{
		base.Init ();
		v3TextScale = new Vector3(24f, 24f, 1f);
		// Only the color differs from the base defaults.
		colorText = new Color32(238, 186, 74, 255);
	}
}

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class CustomLabel3 : CustomBaseLabel
{
	protected override void Init ()
	{
		base.Init ();
		v3TextScale = new Vector3(24f, 24f, 1f);
		colorText = new Color32(250, 230, 200, 255);
	}
}

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class CustomLabel4 : CustomBaseLabel
{
	protected override void Init ()
	{
		base.Init ();
		v3TextScale = new Vector3(24f, 24f, 1f);
		colorText = Color.white;
	}
}

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class CustomLabel5 : CustomBaseLabel {
	
	protected override void Init ()
	{
		base.Init ();
		strFont = "MiNiJianLingXin28";
		v3TextScale = new Vector3(28f,28f,1f);
		colorText = Color.white;
	}
}

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class CustomLabel6 : CustomBaseLabel {

	protected override void Init ()
	{
		base.Init ();
		strFont = "MiNiJianLingXin36";
		v3TextScale = new Vector3(36f,36f,1f);
		colorText = Color.white;
	}
}

[ExecuteInEditMode]
[RequireComponent(typeof(UILabel))]
public class CustomLabel7 : CustomBaseLabel {
	
	protected override void Init ()
	{
		base.Init ();
		strFont = "MiNiJianLingXin36";
		// Uses the 36 font but a scale of 48, so the text is drawn larger than the font's own
		// size.
		v3TextScale = new Vector3(48f,48f,1f);
		colorText = Color.white;
	}
}

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class CustomLabel8 : CustomBaseLabel {
	
	protected override void Init ()
	{
		base.Init ();
		strFont = "MiNiJianLingXin36";
		v3TextScale = new Vector3(36f,36f,1f);
		colorText = new Color32(255, 228, 100, 255);
	}
}

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class CustomLabel9 : CustomBaseLabel {

	protected override void Init ()
	{
		base.Init ();
		strFont = "MiNiJianLingXin32";
		v3TextScale = new Vector3(32f,32f,1f);
		colorText = Color.white;
	}
}

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class CustomLabelNum1 : CustomBaseLabel {

	protected override void Init ()
	{
		base.Init ();
		strFont = "MiNiJianLingXin24";
		v3TextScale = new Vector3(24f,24f,1f);
		colorText = Color.white;
	}
}
