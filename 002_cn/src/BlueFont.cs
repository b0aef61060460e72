/*
 * Styles the required label with a 24-unit scale, a fixed blue colour and a named font.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
[ExecuteInEditMode]
public class BlueFont : CustomBaseLabel 
{
	protected override  void Init()
	{
		base.Init();
		v3TextScale = new Vector3(24,24,1);
		colorText = new Color32(60,142,202,255);
		strFont = "MiNiJianLingXin24";
	}
	
}
