using UnityEngine;

/// <summary>
/// One touch reported in three spaces at once: raw screen pixels, the GUI position and the world
/// position.
/// </summary>
public delegate void TouchPadDelegate( ROTD_TouchPad.TOUCH_EVENT touchEvent, Vector2 screenPosition, Vector3 guiPosition, Vector3 worldPosition );

/// <summary>
/// The touch pad whose touches TouchPadDelegate reports; TOUCH_EVENT is the kind of touch.
/// </summary>
public class ROTD_TouchPad
{
    public enum TOUCH_EVENT
    {
    }
}
