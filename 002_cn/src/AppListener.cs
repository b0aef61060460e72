/*
 * Holds a static mask GameObject; no behavior is defined here.
 */
using UnityEngine;

public class AppListener : MonoBehaviour
{

	public static GameObject mask;
}
