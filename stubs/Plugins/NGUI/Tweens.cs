// Stands in for NGUI's tweens (UITweener, TweenAlpha, TweenColor, TweenPosition, TweenScale). Written from the
// project's calls. Real: a tween is a MonoBehaviour updated by the engine loop; it moves from `from` to `to` over
// `duration` (after `delay`) using Time.deltaTime, then disables itself and calls onFinished and
// eventReceiver.callWhenFinished. Begin(go, duration, value) starts from the current value; duration 0 applies at once.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseInOut }

    public delegate void OnFinished(UITweener tween);

    public OnFinished onFinished;
    public Method method = Method.Linear;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public GameObject eventReceiver;
    public string callWhenFinished;

    float mAmountPerDelta = 1f;
    float mFactor;
    float mStartTime = -1f;

    public float amountPerDelta
    {
        get { float d = duration > 0f ? 1f / duration : 1000f; mAmountPerDelta = Mathf.Abs(d) * (mAmountPerDelta < 0f ? -1f : 1f); return mAmountPerDelta; }
    }

    void Update()
    {
        float time = Time.time;
        if (mStartTime < 0f) mStartTime = time + delay;
        if (time < mStartTime) return;

        mFactor += amountPerDelta * Time.deltaTime;

        if (mFactor > 1f || mFactor < 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            Finish();
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    void Finish()
    {
        enabled = false;
        if (onFinished != null) onFinished(this);
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
    }

    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
        OnUpdate(val, isFinished);
    }

    /// <summary>Plays forward (toward `to`) or back (toward `from`) from where it is.</summary>
    public void Play(bool forward)
    {
        float d = amountPerDelta;
        mAmountPerDelta = forward ? Mathf.Abs(d) : -Mathf.Abs(d);
        mStartTime = -1f;
        if (!forward && mFactor <= 0f) mFactor = 1f;
        if (forward && mFactor >= 1f) mFactor = 0f;
        enabled = true;
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Gets or adds the tween on the object and starts it over duration seconds.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStartTime = -1f;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.mAmountPerDelta);
        comp.method = Method.Linear;
        comp.delay = 0f;
        comp.onFinished = null;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }

    /// <summary>A zero duration applies the end value now and stops, as the callers expect of Begin(go, 0, v).</summary>
    protected void ApplyIfInstant()
    {
        if (duration <= 0f)
        {
            Sample(1f, true);
            enabled = false;
        }
    }
}

/// <summary>Fades the widgets of its object (or, when it has none, the widgets below it).</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIWidget[] Widgets()
    {
        UIWidget[] w = GetComponents<UIWidget>();
        if (w.Length == 0) w = GetComponentsInChildren<UIWidget>(true);
        return w;
    }

    public float alpha
    {
        get { UIWidget[] w = Widgets(); return w.Length > 0 ? w[0].alpha : 0f; }
        set { foreach (UIWidget w in Widgets()) w.alpha = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        comp.ApplyIfInstant();
        return comp;
    }
}

/// <summary>Tweens the colour of the widgets of its object (or, when it has none, of its renderer's material).</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    Color mColor = Color.white;

    public Color color
    {
        get { UIWidget w = GetComponent<UIWidget>(); return w != null ? w.color : mColor; }
        set { mColor = value; foreach (UIWidget w in GetComponents<UIWidget>()) w.color = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        color = new Color(Mathf.Lerp(from.r, to.r, factor), Mathf.Lerp(from.g, to.g, factor),
                          Mathf.Lerp(from.b, to.b, factor), Mathf.Lerp(from.a, to.a, factor));
    }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.color;
        comp.to = color;
        comp.ApplyIfInstant();
        return comp;
    }
}

/// <summary>Tweens the local position.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { position = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.position;
        comp.to = pos;
        comp.ApplyIfInstant();
        return comp;
    }
}

/// <summary>Tweens the local scale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 scale { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float factor, bool isFinished) { scale = from * (1f - factor) + to * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.scale;
        comp.to = scale;
        comp.ApplyIfInstant();
        return comp;
    }
}
