/*
 * Holds a label effect's style, offset and color for CustomBaseLabel to apply.
 */
using UnityEngine;

public class UILabelEffect
{
	public UILabel.Effect EffectStyle { get; set; }
	public Vector2 EffectDistance { get; set; }
	public Color32 EffectColor { get; set; } 
}
