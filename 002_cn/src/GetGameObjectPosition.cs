/*
 * Ticking Play logs this object's world position once as "x,y,z"; without ExecuteInEditMode this
 * happens only in play mode.
 */
using UnityEngine;

public class GetGameObjectPosition : MonoBehaviour {

	public bool Play = false;

	void Update () {
		if (Play)
		{
			Play = false;
			GetPosition();	
		}
	}

	private void GetPosition()
	{
		Debug.Log(gameObject.transform.position.x + "," + gameObject.transform.position.y + "," + gameObject.transform.position.z);
	}
}
