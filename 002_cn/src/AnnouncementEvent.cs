/*
 * BaseEvent subclass whose only handler, OnClick, has an empty body and does nothing.
 */
using UnityEngine;

public class AnnouncementEvent : BaseEvent
{
    public void OnClick()
    {
    }
}
