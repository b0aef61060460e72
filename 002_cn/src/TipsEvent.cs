/*
 * Declares an event class that adds nothing to BaseEvent.
 */
using UnityEngine;

public class TipsEvent:BaseEvent 
{
	
}
