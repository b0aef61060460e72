/*
 * Holds a static mask GameObject; no behavior is defined here.
 */
using UnityEngine;

public class IOSZhiFuBaoListener : MonoBehaviour
{
	public static GameObject mask;
}
