/*
 * Empty JiFeng listener; only BaseListener behavior is available to it.
 */
using UnityEngine;

public class AndroidJiFengListener : BaseListener
{	
}
