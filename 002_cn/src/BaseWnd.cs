/*
 * Wraps one Unity window object. Initialize clones a prefab found by path, adds a component named
 * after the window plus "Event", and hands this wrapper to that handler through BaseEvent.SetWnd.
 * Show, Hide, Close, ShowCompleted and the delay methods forward a same-named message to
 * components on the object with SendMessage. Those methods return early when no object has been
 * created yet.
 */
using UnityEngine;

/// <summary>
/// BaseWnd，界面类，在这个类中得到wnd的一些基本的属性
/// </summary>
public class BaseWnd
{
    protected GameObject wndObject;

    /// <summary>
    /// Only stored and returned here; nothing in this class acts on its value.
    /// </summary>
    public int wndType;

    public BaseWnd () {
    }
    //设置窗口类型
    public void SetWndType (int type) {
        wndType = type;
    }

    public int GetWndType () {
        return wndType;
    }

    public bool GetWndToggle () {
        return wndObject.active;
    }

    /// <summary>
    /// 初始化，加载配置，创建界面
    /// </summary>
    public virtual void Initialize (string wndName, string pathName) {
        //获得加载预配置界面信息
        GameObject wnd = PrefabMgr.Instance().GetPrefab(pathName);
        // Instantiate makes a new copy, so each wrapper owns its own window and the cached prefab
        // stays untouched.
        wndObject = GameObject.Instantiate(wnd) as GameObject;
        //按名称添加事件处理器组件
        wndObject.AddComponent(wndName + "Event");
        //将界面设置给处理器
        wndObject.GetComponent<BaseEvent> ().SetWnd (this);
        wnd = null;
        // Runs last, after the handler holds this wrapper, so overrides can look up controls on
        // wndObject.
        InitEvent ();
    }

    /// <summary>
    /// 初始化控件可放在此
    /// </summary>
    public virtual void InitEvent () { 
        
    }

    /// <summary>
    /// 显示控件并播放动画
    /// </summary>
    public virtual void Show () {
        if (wndObject == null) {
            return;
        }
        WndMgr.Instance().SetShowing(false);
        wndObject.SetActive (true);
        // The object is activated first, so the handler components on it that receive Show play
        // the opening animation on a visible window.
        wndObject.SendMessage ("Show");
    }

    /// <summary>
    /// 显示控件，不播放动画
    /// </summary>
    public virtual void ShowNoEffect () {
        if (wndObject == null) {
            return;
        }
        wndObject.SetActive (true);
    }

    /// <summary>
    /// 显示完成,因为流程没有回调，只能动画完成做出对应的显示效果
    /// </summary>
    public virtual void ShowCompleted () {
        // A window hidden before its animation ends gets no ShowCompleted message.
        if (wndObject == null || !wndObject.active) {
            return;
        }
        wndObject.SendMessage ("ShowCompleted");
    }

    /// <summary>
    /// 关闭界面，播放动画
    /// </summary>
    public virtual void Hide () {
        if (wndObject == null || !wndObject.active) {
            return;
        }
        if (wndObject.activeSelf)
            wndObject.SendMessage ("Hide");
    }

    /// <summary>
    /// 界面显示和隐藏切换
    /// </summary>
    public virtual void Toggle () {
        if (wndObject == null) {
            return;
        }
        
        // An active window is hidden with its animation, and an inactive one is shown with its
        // animation.
        if (wndObject.activeSelf) {
            Hide ();
        }
        else {
            Show ();
        }
    }

    /// <summary>
    /// 关闭界面，不播放动画
    /// </summary>
    public virtual void Close () {
        if (wndObject == null || !wndObject.active) {
            return;
        }
        if (wndObject.activeSelf)
            wndObject.SendMessage ("Close");
        else {
            wndObject.SetActive (true);
            wndObject.SendMessage ("Close");
        }
    }

    /// <summary>
    /// No delay happens in this class; the "delayClose" message is passed to the object's
    /// components.
    /// </summary>
    public virtual void delayClose () {
        if (wndObject == null || !wndObject.active) {
            return;
        }
        if (wndObject.active)
            wndObject.SendMessage ("delayClose");
    }

    public virtual void delayHide () {
        if (wndObject == null || !wndObject.active) {
            return;
        }
        if (wndObject.active)
            wndObject.SendMessage ("delayHide");
    }

    /// <summary>
    /// 得到界面对应的gameobject
    /// </summary>
    public GameObject GetWndGameObject () {
        return wndObject;
    }
}
