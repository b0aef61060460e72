/*
 * Button handlers for replay and close; both bodies are empty.
 */
using UnityEngine;

public class WinEvent : BaseEvent
{
    public void OnReplayBtnClick()
    {
    }

    public void OnCloseBtnClick()
    {
    }
}
