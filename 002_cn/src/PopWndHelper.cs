/*
 * Static tweens for pop-up panels and their dimming masks. Each runs for 0.5 s by default, and
 * extra key/value pairs in args override the iTween settings. The show methods offset the panel by
 * 4 world units above or below its position and tween it back, while the mask fades from
 * transparent to opaque black. The close method sends the panel to world y -2 and fades the mask
 * to transparent.
 */
using System.Collections;
using UnityEngine;

public class PopWndHelper
{
	public static void WndShowAnimation_TopIn(GameObject panel, GameObject mask, params object[] args)
	{
		// The target y is read before the offset below, so the tween returns the panel to its
		// start. For example, y 0.5 jumps to 4.5 and eases back to 0.5.
		Hashtable hashtable = iTween.Hash(new object[]
		{
			"y",
			panel.transform.position.y,
			"time",
			0.5f,
			"easetype",
			"easeInQuad"
		});
		// Pairs are read two at a time; an odd trailing element is ignored. A key that is already
		// present is overridden.
		for (int i = 0; i < args.Length - 1; i += 2)
		{
			hashtable[args[i]] = args[i + 1];
		}
		panel.transform.position = new Vector3(panel.transform.position.x, panel.transform.position.y + 4f, panel.transform.position.z);
		iTween.MoveTo(panel, hashtable);
		if (mask != null)
		{
			// Setting alpha to 0 first makes the fade always start from transparent. The mask must
			// carry a UISprite.
			mask.GetComponent<UISprite>().color = new Color(0f, 0f, 0f, 0f);
			TweenColor.Begin(mask, 0.5f, new Color(0f, 0f, 0f, 1f));
		}
	}

	public static void WndShowAnimation_BottomIn(GameObject panel, GameObject mask, params object[] args)
	{
		Hashtable hashtable = iTween.Hash(new object[]
		{
			"y",
			panel.transform.position.y,
			"time",
			0.5f,
			"easetype",
			"easeOutCubic"
		});
		for (int i = 0; i < args.Length - 1; i += 2)
		{
			hashtable[args[i]] = args[i + 1];
		}
		panel.transform.position = new Vector3(panel.transform.position.x, panel.transform.position.y - 4f, panel.transform.position.z);
		iTween.MoveTo(panel, hashtable);
		if (mask != null)
		{
			mask.GetComponent<UISprite>().color = new Color(0f, 0f, 0f, 0f);
			TweenColor.Begin(mask, 0.5f, new Color(0f, 0f, 0f, 1f));
		}
	}

	public static void WndCloseAnimation_BottomOut(GameObject panel, GameObject mask, params object[] args)
	{
		// Panel and mask are each optional here, while the show methods need a non-null panel.
		if (panel != null)
		{
			Hashtable hashtable = iTween.Hash(new object[]
			{
				"y",
				-2f,
				"time",
				0.5f,
				"easetype",
				"easeInCubic"
			});
			for (int i = 0; i < args.Length - 1; i += 2)
			{
				hashtable[args[i]] = args[i + 1];
			}
			iTween.MoveTo(panel, hashtable);
		}
		if (mask != null)
		{
			TweenColor.Begin(mask, 0.5f, new Color(0f, 0f, 0f, 0f));
		}
	}
}
