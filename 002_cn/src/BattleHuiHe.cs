/*
 * Plays a one-shot overlay animation: the panel slides in to its recorded position, the background
 * grows back to its recorded height, each label child pops in one after another, and then the
 * whole object slides out and deactivates itself. Each step is an iTween tween. Its completion
 * message names the next private method and targets gameObject. maskData captures the resting
 * transforms before Play disturbs them, and lableIndex carries the current label position between
 * the chained calls.
 */
using UnityEngine;

public class BattleHuiHe : MonoBehaviour {
	
	private const string oncomplete = "oncomplete";
	private const string oncompletetarget = "oncompletetarget";
	
	private const float lableTime = 0.25f;
	private const float inoutTime = 0.3f;
	
	public GameObject Panel;
	public GameObject BG;
	public GameObject LabelPanel;
	
	/// <summary>
	/// Inspector toggle: Update clears it and calls Play, so the animation can be triggered from
	/// the editor.
	/// </summary>
	public bool Test;

	private int lableIndex;
	private bool _isMask;
	

	private Vector3 _panel_OldPosition = Vector3.zero;
	private Vector3 _bg_OldLocalScale = Vector3.zero;
	private Vector3[] _lable_OldLocalScale;
	
	void Update()
	{
		if( Test )
		{
			Test = false;
			Play();
		}
	}

	/// <summary>
	/// Records the panel position, background scale and label scales once, and records them again
	/// only when the label array is missing or the label child count has changed. For example,
	/// adding a fourth label to three recorded ones forces a new snapshot. It runs before Play
	/// shrinks anything, so the recorded values are the resting ones.
	/// </summary>
	void maskData()
	{
		if( _lable_OldLocalScale == null
		   || (LabelPanel != null && LabelPanel.transform.childCount != _lable_OldLocalScale.Length ) )
		{
			_isMask = false;
		}
		if (!_isMask) 
		{
			_isMask = true;
			_panel_OldPosition = Panel.transform.position;
			_bg_OldLocalScale = BG.transform.localScale;
			_lable_OldLocalScale = getLabelOldLocalScales();
		}
	}
	
	/// <summary>
	/// 播放动画
	/// </summary>
	public void Play()
	{
		if( !checkGameObject() )
		{
			Debug.Log ( "BattleHuiHe类 播放动画错误,数据不完整" );
			return;
		}
		
		maskData();
		// Parks the panel at world x -1.5 and flattens the background's y scale to 0, so both can
		// tween back to the recorded values.
		Panel.transform.position = new Vector3( -1.5f,Panel.transform.position.y , Panel.transform.position.z );
		BG.transform.localScale = new Vector3( BG.transform.localScale.x , 0 , BG.transform.localScale.z );
		setLablesActive( false );
		gameObject.SetActive( true );
		
		// Resetting the index makes every Play start from the first label.
		lableIndex = 0;
		play_in();
	}

	private void play_in()
	{
		
		float time = inoutTime;
		iTween.MoveTo(
			Panel,
			iTween.Hash (
			"position",_panel_OldPosition,
			"time" , time,
			oncomplete , "play_BG",
			oncompletetarget , gameObject
		)
		);
	}
	
	private void play_BG()
	{
		float time = 0.2f;

		iTween.ScaleTo (
			BG,
			iTween.Hash( "scale" , _bg_OldLocalScale ,
			            "time",  time ,
			            oncomplete , "play_Lable" ,
			            oncompletetarget , gameObject
			)
			);
	}
	
	private void play_Lable()
	{
		
		// Ends the label chain once every recorded scale has been used. With three labels this
		// branch is reached on the fourth call. With no labels it is reached straight after the
		// background step.
		if( lableIndex >= _lable_OldLocalScale.Length )
		{
			lableIndex = 0;
			play_out();
			return;
		}
		else
		{
			float time = lableTime;
			GameObject go = getLabel( lableIndex );
			// Each label starts at zero x and y scale, keeping its z, and grows to its recorded
			// scale.
			go.transform.localScale = getLableLocalScaleBeforePlay( go );
			go.SetActive( true );
			

			iTween.ScaleTo (
				go,
				iTween.Hash (
				"scale" , _lable_OldLocalScale[ lableIndex ],
				"time" , time,
				oncomplete , "play_Lable",
				oncompletetarget , gameObject,
				"easetype","linear"
			)
			);
			
			// The index is incremented after the tween is scheduled, so the completion callback
			// works on the next label.
			lableIndex ++;
		}
	}
	
	private void play_out()
	{
		// The target takes x 1.5, mirroring the -1.5 start in Play, and keeps the panel's current
		// y and z. The tween moves this object, not Panel.
		Vector3 distance = new Vector3( 1.5f, Panel.transform.position.y , Panel.transform.position.z );
		float time = inoutTime;
		iTween.MoveTo(
			gameObject,
			iTween.Hash (
			"position",distance,
			"time" , time,
			oncomplete , "hideGameObject",
			oncompletetarget , gameObject
		)
		);
	}

	private void hideGameObject()
	{
		gameObject.SetActive( false );
	}
	
	private Vector3 getLableLocalScaleBeforePlay( GameObject lable )
	{
		Vector3 scale =  new Vector3( 0 , 0 , lable.transform.localScale.z );
		return scale;
	}
	private GameObject getLabel( int index )
	{
		Transform lableTf = LabelPanel.transform.GetChild( index );
		return lableTf.gameObject;
	}
	private Vector3[] getLabelOldLocalScales()
	{
		Vector3[] scales = new Vector3[ LabelPanel.transform.childCount ];
		for( int i = 0; i < scales.Length; i++ )
		{
			Transform lableTf = LabelPanel.transform.GetChild( i );
			scales[ i ] = lableTf.localScale;
		}
		return scales;
	}

	private void setLablesActive( bool active )
	{
		for( int i = 0;i < LabelPanel.transform.childCount; i++ )
		{
			Transform lableTf = LabelPanel.transform.GetChild( i );
			lableTf.gameObject.SetActive( active );
		}
	}
	
	private bool checkGameObject()
	{
		return Panel != null && BG != null && LabelPanel != null;
	}


}
