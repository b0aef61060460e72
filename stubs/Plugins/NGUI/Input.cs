// Stands in for NGUI's input side (UICamera, UIEventListener, UIButtonMessage, UIButton, UIImageButton, UICheckbox,
// UISlider, UIInput, UIButtonTween, UIButtonScale). Written from the project's calls.
// Real: clicks arrive as the OnPress/OnClick/... messages the engine delivers by reflection (UICamera.Click sends
// them as a touch would and sets UICamera.currentTouch.current); UIEventListener calls its delegates;
// UIButtonMessage sends its functionName to its target (or its own object); buttons keep isEnabled; checkboxes,
// sliders and inputs keep their values.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public Vector2 pos;
        public Vector2 delta;
        public Vector2 totalDelta;
        public GameObject current;
        public GameObject pressed;
        public float clickTime;
    }

    /// <summary>The touch being handled; its <c>current</c> is the object that is clicked.</summary>
    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static GameObject hoveredObject;
    public static GameObject selectedObject;

    public Camera cachedCamera { get { return GetComponent<Camera>(); } }

    /// <summary>Sends a message to the object, as NGUI does for every input event.</summary>
    public static void Notify(GameObject go, string funcName, object obj)
    {
        if (go == null || !go.activeInHierarchy) return;
        if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
        else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>A tap on the object, as a touch delivers it: hover, press, release, click. For the Player and tests.</summary>
    public static void Click(GameObject go)
    {
        if (go == null) return;
        currentTouch.current = go;
        currentTouch.pressed = go;
        currentTouch.clickTime = Time.time;
        hoveredObject = go;
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
        selectedObject = go;
    }

    internal static void Touching(GameObject go)
    {
        if (currentTouch.current != go) currentTouch.current = go;
    }
}

/// <summary>Keeps delegates and calls them when its object receives the matching NGUI message.</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void FloatDelegate(GameObject go, float delta);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public delegate void StringDelegate(GameObject go, string text);
    public delegate void ObjectDelegate(GameObject go, GameObject draggedObject);

    public object parameter;
    public VoidDelegate onSubmit;
    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onHover;
    public BoolDelegate onPress;
    public BoolDelegate onSelect;
    public FloatDelegate onScroll;
    public VectorDelegate onDrag;
    public ObjectDelegate onDrop;
    public StringDelegate onInput;

    void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }
    void OnClick() { UICamera.Touching(gameObject); if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnHover(bool isOver) { if (onHover != null) onHover(gameObject, isOver); }
    void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
    void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    void OnScroll(float delta) { if (onScroll != null) onScroll(gameObject, delta); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnDrop(GameObject go) { if (onDrop != null) onDrop(gameObject, go); }
    void OnInput(string text) { if (onInput != null) onInput(gameObject, text); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null) listener = go.AddComponent<UIEventListener>();
        return listener;
    }
}

/// <summary>On click (or its trigger) sends functionName, with its own object as argument, to target or its own object.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;
    /// <summary>Project addition (not stock NGUI): kept; clicks are not throttled here.</summary>
    public bool limitPressTime = true;
    /// <summary>Times <see cref="OpenAction"/> was called (project addition; no further effect here).</summary>
    public int openActionCount;

    /// <summary>Project addition (not stock NGUI): recorded only.</summary>
    public void OpenAction() { openActionCount++; }

    void OnHover(bool isOver)
    {
        if (!enabled) return;
        if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut)) Send();
    }

    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Send();
    }

    void OnClick()
    {
        if (!enabled) return;
        UICamera.Touching(gameObject);
        if (trigger == Trigger.OnClick) Send();
    }

    void OnDoubleClick()
    {
        if (enabled && trigger == Trigger.OnDoubleClick) Send();
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject to = target != null ? target : gameObject;
        if (includeChildren)
        {
            List<GameObject> all = new List<GameObject>();
            Collect(to.transform, all);
            foreach (GameObject go in all) go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    static void Collect(Transform t, List<GameObject> into)
    {
        into.Add(t.gameObject);
        foreach (Transform c in t) Collect(c, into);
    }
}

public class UIButton : MonoBehaviour
{
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
    bool mEnabled = true;

    /// <summary>Whether the button takes clicks: kept, and mirrored on its collider when it has one.</summary>
    public bool isEnabled
    {
        get { Collider col = GetComponent<Collider>(); return mEnabled && (col == null || col.enabled); }
        set
        {
            mEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
        }
    }
}

/// <summary>A button that swaps its target sprite's name by state.</summary>
public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public string disabledSprite;

    bool mEnabled = true;

    public bool isEnabled
    {
        get { Collider col = GetComponent<Collider>(); return mEnabled && (col == null || col.enabled); }
        set
        {
            mEnabled = value;
            Collider col = GetComponent<Collider>();
            if (col != null) col.enabled = value;
            UpdateImage();
        }
    }

    void Awake() { if (target == null) target = GetComponentInChildren<UISprite>(); }
    void OnEnable() { UpdateImage(); }

    void UpdateImage()
    {
        if (target == null) return;
        string name = isEnabled ? normalSprite : disabledSprite;
        if (!string.IsNullOrEmpty(name)) target.spriteName = name;
    }

    void OnHover(bool isOver)
    {
        if (isEnabled && target != null)
        {
            string name = isOver ? hoverSprite : normalSprite;
            if (!string.IsNullOrEmpty(name)) target.spriteName = name;
        }
    }

    void OnPress(bool pressed)
    {
        if (isEnabled && target != null)
        {
            string name = pressed ? pressedSprite : normalSprite;
            if (!string.IsNullOrEmpty(name)) target.spriteName = name;
        }
    }
}

/// <summary>A checkbox (or radio button when radioButtonRoot is set); a click toggles it.</summary>
public class UICheckbox : MonoBehaviour
{
    public delegate void OnStateChange(bool state);

    public static UICheckbox current;

    public UISprite checkSprite;
    public bool startsChecked = true;
    public Transform radioButtonRoot;
    public bool optionCanBeNone;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    public OnStateChange onStateChange;

    bool mChecked = true;
    bool mStarted;

    public bool isChecked
    {
        get { return mChecked; }
        set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
    }

    void Awake() { mChecked = startsChecked; }

    void Start()
    {
        if (eventReceiver == null) eventReceiver = gameObject;
        mChecked = !startsChecked;
        mStarted = true;
        Set(startsChecked);
    }

    void OnClick()
    {
        UICamera.Touching(gameObject);
        if (enabled) isChecked = !isChecked;
    }

    void Set(bool state)
    {
        if (!mStarted) { mChecked = state; startsChecked = state; return; }
        if (mChecked == state) return;

        if (radioButtonRoot != null && state)
        {
            foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
                if (cb != this && cb.radioButtonRoot == radioButtonRoot && cb.mChecked) cb.Set(false);
        }

        mChecked = state;
        if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;

        current = this;
        if (onStateChange != null) onStateChange(mChecked);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
        current = null;
    }
}

public class UISlider : MonoBehaviour
{
    public delegate void OnValueChange(float val);

    public Transform foreground;
    public Transform thumb;
    public int numberOfSteps;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    public OnValueChange onValueChange;

    float mValue = 1f;

    /// <summary>The value, 0 to 1 (snapped to numberOfSteps when that is over 1).</summary>
    public float sliderValue
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = (float)System.Math.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            if (mValue == v) return;
            mValue = v;
            if (onValueChange != null) onValueChange(mValue);
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>A text input: keeps its text (shown on its label), default text, password flag and selection.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public int maxChars;
    public string defaultText = "";
    public bool isPassword;
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";

    string mText = "";
    bool mSelected;

    void Awake() { if (label == null) label = GetComponentInChildren<UILabel>(); }

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
            if (label != null) label.text = mText.Length == 0 && !mSelected ? defaultText : mText;
        }
    }

    public bool selected
    {
        get { return mSelected; }
        set { mSelected = value; if (label != null) label.text = mText.Length == 0 && !mSelected ? defaultText : mText; }
    }

    void OnClick() { UICamera.Touching(gameObject); }
}

/// <summary>Plays the tweens on tweenTarget (itself by default) forward or back.</summary>
public class UIButtonTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public bool includeChildren;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        foreach (UITweener tw in tweens)
            if (tw.tweenGroup == tweenGroup) tw.Play(forward);
    }
}

/// <summary>Scales its target while hovered or pressed (TweenScale over duration).</summary>
public class UIButtonScale : MonoBehaviour
{
    public Transform tweenTarget;
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public float duration = 0.2f;

    Vector3 mScale;
    bool mStarted;

    void Start()
    {
        if (tweenTarget == null) tweenTarget = transform;
        mScale = tweenTarget.localScale;
        mStarted = true;
    }

    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        if (!mStarted) Start();
        TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? new Vector3(mScale.x * pressed.x, mScale.y * pressed.y, mScale.z * pressed.z) : mScale).method = UITweener.Method.EaseInOut;
    }
}
