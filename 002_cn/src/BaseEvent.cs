/*
 * Base for window event scripts. Show, Hide and Toggle act on the attached GameObject, and Close
 * destroys it and then calls CloseCompleted. delayClose hides the object after 0.8 s and closes it
 * one second later, 1.8 s in total, while delayHide only hides.
 */
using UnityEngine;

public class BaseEvent : MonoBehaviour {
    private BaseWnd wnd;

    public void SetWnd(BaseWnd bw)
    {
        wnd = bw;
    }

	public virtual void Toggle()
	{
		gameObject.SetActive(!gameObject.activeSelf);
	}

	public virtual void Close()
	{
        if (gameObject != null)
        {
            gameObject.SetActive(true);
            GameObject.Destroy(gameObject);
            // The destroyed object still exists until the end of the frame when this runs.
            CloseCompleted();
        }
    }

    public virtual void CloseCompleted()
    {
        
    }

    /// <summary>
    /// 延迟重置，子类必须调用基类的delayClose，否则不会进来
    /// </summary>
    public virtual void delayClose()
    {
        Invoke("DeactiveWnd", 0.8f);
    }

    public virtual void delayHide()
    {
        Invoke("DeactiveWndNoClose", 0.8f);
    }

    void DeactiveWnd()
    {
        gameObject.SetActive(false);
        Invoke("Close", 1f);
    }

    void DeactiveWndNoClose()
    {
        gameObject.SetActive(false);
    }

	public virtual void Hide()
	{
		if(gameObject.activeSelf)
		{
            gameObject.SetActive(false);
		}
	}

	public virtual void Show()
	{
	}

    public virtual void ShowCompleted()
    {
    }
}
