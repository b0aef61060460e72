/*
 * When isUpdate is ticked, in the editor or in play, the next Update searches the descendants of
 * this object. It looks for UISprites that use the atlas loaded in Start and the sprite name
 * "System9", adds a sliced "System20" sprite beside each match and logs each match's hierarchy
 * path. Start must have run first, because both the matching and the new sprites use atlasContent.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;

[ExecuteInEditMode]
public class AddGoldFrame : MonoBehaviour {

	private UIAtlas atlasContent;
	public bool isUpdate = false;
	private string _oldMengBanName = "System9";
	
	void Update () {
		if (isUpdate) {
			// The flag is cleared before add() so the work runs once per tick. Ticking it again
			// adds a second frame beside each match, since nothing checks for an existing one.
			isUpdate = false;
			add();
		}
	}
	
	void Start () {
		atlasContent = PrefabMgr.Instance().GetAtlas("BXJG_AtlasFollowerFormation");
	}
	
	private void add()
	{
		// All matches are collected before any frame is added, so the new sibling sprites are not
		// scanned in this pass.
		List<UISprite> uiSpriteList = new List<UISprite>();
		for (int i = 0; i < this.gameObject.transform.childCount; i++)
		{
			getImage(uiSpriteList,this.gameObject.transform.GetChild(i));
		}

		StringBuilder str = new StringBuilder("找到符合条件的UISprite控件:\n");
		foreach (UISprite uiSprite in uiSpriteList)
		{
			addGoldFrame(uiSprite.gameObject);
			str.Append(GSEditorHelper.GetTransformPath(uiSprite.transform) + "\n");
		}
		Debug.Log(str.ToString());
	}

	private void getImage(List<UISprite> uiSpriteList, Transform tf)
	{
		if (tf != null)
		{
			UISprite uiSprite = tf.GetComponent<UISprite>();
			if (uiSprite != null &&
			    uiSprite.atlas != null &&
			    uiSprite.atlas == atlasContent &&
			    uiSprite.spriteName == _oldMengBanName)
			{
				uiSpriteList.Add(uiSprite);
			}
		}
		//查找子物体
		for (int i = 0; i < tf.childCount; i++)
		{
			getImage(uiSpriteList, tf.GetChild(i));
		}
	}

	private void addGoldFrame(GameObject uiSpriteGameObject)
	{
		Transform parent = uiSpriteGameObject.transform.parent;
		UISprite sprite = NGUITools.AddChild<UISprite>(parent.gameObject);
		sprite.name = "goldFrame";
		sprite.gameObject.layer = uiSpriteGameObject.layer;
		sprite.atlas = atlasContent;
		sprite.spriteName = "System20";
		// The frame is 24 units larger on each axis and shares the original's local position, so a
		// sprite scaled (100, 40) gets a frame scaled (124, 64, 1) around it.
		sprite.transform.localScale = new Vector3(uiSpriteGameObject.transform.localScale.x + 24,uiSpriteGameObject.transform.localScale.y + 24,1);
		sprite.transform.localPosition = uiSpriteGameObject.transform.localPosition;
		sprite.type = UISprite.Type.Sliced;
	}
}
