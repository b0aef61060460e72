using UnityEngine;

/// <summary>
/// Steps a material's texture through a grid of frames on a sprite sheet by changing offset and
/// scale.
/// </summary>
public class UvAnimator : MonoBehaviour
{
	public float tileX = 24; // set the total columns number of atlas textures here
	public float tileY = 1; // set the total rows number of atlas textures here
	public float fps = 10; // set the play speed (frame pre second)
	
	void Update()
	{
		// Example: time 3.25 s at 10 fps with a 24x1 grid gives frame 32, which wraps to frame 8
		// at u offset 8/24.
		int index = (int)(Time.time * fps);
		index = index % (int)(tileX*tileY);
		
		// Size of every tile
		Vector2 size = new Vector2 (1.0f / tileX, 1.0f / tileY);
		int uIndex = (int)(index % tileX);
		// Rows are counted from the bottom of the texture, because UV v grows upward.
		int vIndex = (int)(index / tileX);
		
		// split into horizontal and vertical index
		// build offset
		Vector2 offset = new Vector2(uIndex * size.x, vIndex * size.y);
		renderer.material.SetTextureOffset ("_MainTex", offset);
		renderer.material.SetTextureScale ("_MainTex", size);
	}
}
