/*
 * Handles the story window. Each click advances the story, and closing resets the 3D UI camera
 * depth to -3. A coroutine polls each frame for a follower texture named by the cardID field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ToggleStoryEvent:BaseEvent
{
	private ToggleStoryWnd wnd;

	public ToggleStoryEvent()
	{
		
	}
	
	void Start()
	{
		wnd=(ToggleStoryWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_ToggleStory);
	}
	
	public override void Close()
	{
		base.Close();
		GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)",-3);
	}
	
	private void OnClick()
	{
		wnd.ShowNextStory();
	}
	
	private void ShowSortFoll(int _resID)
	{
		IDictionary prop=BaseData.GetInst().GetMixData(_resID);
		string strTextureName=prop[(object)"cardID"].ToString();
		StartCoroutine(GetFollImg(strTextureName));

	}
	private IEnumerator GetFollImg(string _strTextureName)
	{
		Texture tex = null;
		if(_strTextureName!=null)
		{
			// The loop yields each frame until the texture is obtained and the sprite's
			// mainTexture is that same texture.
			while (tex == null || wnd.sprtFoll.mainTexture != tex)
			{
		        yield return 0;
				if(tex==null)
				{
		        	tex = PrefabMgr.Instance().GetTexture(_strTextureName);	
				}
			}
		}
		
		// Alpha is set only after the loop has finished.
		wnd.sprtFoll.alpha=255f;
	}
	
}
