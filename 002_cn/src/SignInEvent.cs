/*
 * Exposes a public OnClick handler whose body is empty, so a click has no effect.
 */
using UnityEngine;

public class SignInEvent : BaseEvent
{
    public void OnClick()
    {
    }
}
