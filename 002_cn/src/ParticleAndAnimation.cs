/*
 * Restarts every particle system and animation on this object and its children, including inactive
 * ones. Start plays them once, and the context-menu commands switch between looping and a single
 * play.
 */
using UnityEngine;

public class ParticleAndAnimation : MonoBehaviour {
	void Start ()
	{
		PlayOnce ();
	}
	
	[ContextMenu ("Play Loop")]
	public void PlayLoop ()
	{
		ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>(true);
		foreach (ParticleSystem system in particles)
		{
			// The loop flag is set before Play, so the restart uses the new mode.
			system.loop = true;
			system.Play ();
		}
		Animation[] animations = GetComponentsInChildren<Animation>(true);
		foreach (Animation ani in animations)
		{
			ani.wrapMode = WrapMode.Loop;
			ani.Play ();
		}
	}
	
	[ContextMenu ("Play Once")]
	public void PlayOnce ()
	{
		ParticleSystem[] particles = GetComponentsInChildren<ParticleSystem>(true);
		foreach (ParticleSystem system in particles)
		{
			system.loop = false;
			system.Play ();
		}
		Animation[] animations = GetComponentsInChildren<Animation>(true);
		foreach (Animation ani in animations)
		{
			ani.wrapMode = WrapMode.Once;
			ani.Play ();
		}
	}
}
