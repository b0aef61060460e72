/*
 * Shows a splash texture on a UITexture and then loads the "main" scene additively. Awake shows
 * the first texture. While UpdateEnd is true, Update calls SwitchLogo after three seconds, or at
 * once when LogoNumber is 1 or the second logo is up. SwitchLogo either swaps in the second
 * texture or starts the load and sets LogoFinish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LogoSwitch : MonoBehaviour {

	public UITexture logo;
	public UnityEngine.Texture Logo1Texture;
	public UnityEngine.Texture Logo2Texture;
	
	/// <summary>
	/// logo1 starts at 1, so the int value is the count of logos shown and compares directly with
	/// LogoNumber.
	/// </summary>
	private enum 		LogoType{logo1=1,logo2};
	private LogoType 	logoindx 		= LogoType.logo1;
	private bool 		LogoFinish;
	private float 		timeUpdate;
	private float 		timeInterval 	= 3f;
	private int 		level 			= 1; 
	public int 			LogoNumber 		= 2;
	private bool 		UpdateEnd 		= true;
	
	void Awake(){
		logoindx 			= LogoType.logo1;
		timeUpdate	 		= 0;
		logo.mainTexture 	= Logo1Texture;
	} 

	// Update is called once per frame
	void Update () 
	{
		timeUpdate += Time.deltaTime;
		if(UpdateEnd)
		{
			if((timeUpdate > timeInterval&&!LogoFinish) || ((LogoNumber==1||logoindx==LogoType.logo2)&&!LogoFinish))
			{
				SwitchLogo();
			}
		}
	}
	
	private void SwitchLogo()
	{
		if((int)logoindx<LogoNumber&&Logo2Texture!=null)
		{
			logoindx 			= (LogoType)((int)logoindx+1); 
			timeUpdate 			= 0;
			logo.mainTexture 	= Logo2Texture; 
		}
		else
		{
			StartCoroutine(LoadLevel()); 
			LogoFinish = true;
		}
	}
	
	private IEnumerator LoadLevel()
	{
		AsyncOperation async = Application.LoadLevelAdditiveAsync("main");  
		yield return async;
	}
	
	private void PauseGame91WaitUpdate(string str)
	{
		UpdateEnd = false;
	}
	
	private void PauseGame91Startgame(string str)
	{
		UpdateEnd = true;
	}
}
