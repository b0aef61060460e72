// Stands in for NGUI's input side (UICamera, UIButtonMessage, UIButton, UIImageButton, UICheckbox, UISlider,
// UIInput, UIButtonTween, UIButtonScale). Written from the project's calls.
// Real: clicks arrive as the OnPress/OnClick messages the engine delivers by reflection (the host's tap sets
// UICamera.currentTouch.current and sends them as a touch would); UIButtonMessage sends its functionName to its
// target (or its own object); image buttons keep isEnabled; checkboxes, sliders and inputs keep their values.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public class MouseOrTouch
    {
        public GameObject current;
    }

    /// <summary>The touch being handled; its <c>current</c> is the object that is clicked.</summary>
    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static GameObject hoveredObject;
}

/// <summary>On click (or its trigger) sends functionName, with its own object as argument, to target or its own object.</summary>
public class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnPress, OnRelease }

    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;
    /// <summary>Project addition (not stock NGUI): kept; clicks are not throttled here.</summary>
    public bool limitPressTime = true;

    /// <summary>Project addition (not stock NGUI): no effect here.</summary>
    public void OpenAction() { }

    void OnPress(bool isPressed)
    {
        if (!enabled) return;
        if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease)) Send();
    }

    void OnClick()
    {
        if (!enabled) return;
        if (trigger == Trigger.OnClick) Send();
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

/// <summary>The project only looks it up as a component.</summary>
public class UIButton : MonoBehaviour
{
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

    // A button of missing art (a placeholder) has no sprite child: GetComponent gives it a blank sprite of its own.
    void Awake() { if (target == null) target = GetComponentInChildren<UISprite>() ?? GetComponent<UISprite>(); }
    void OnEnable() { UpdateImage(); }

    void UpdateImage()
    {
        if (target == null) return;
        string name = isEnabled ? normalSprite : disabledSprite;
        if (!string.IsNullOrEmpty(name)) target.spriteName = name;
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

        if (onStateChange != null) onStateChange(mChecked);
        if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
    }
}

public class UISlider : MonoBehaviour
{
    public delegate void OnValueChange(float val);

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

    string mText = "";
    bool mSelected;

    /// <summary>The label that shows the text: found among the children when first needed, as NGUI's input does.</summary>
    UILabel Label { get { if (label == null) label = GetComponentInChildren<UILabel>(); return label; } }

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            if (maxChars > 0 && mText.Length > maxChars) mText = mText.Substring(0, maxChars);
            if (Label != null) label.text = mText.Length == 0 && !mSelected ? defaultText : mText;
        }
    }

    public bool selected
    {
        get { return mSelected; }
        set { mSelected = value; if (Label != null) label.text = mText.Length == 0 && !mSelected ? defaultText : mText; }
    }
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
