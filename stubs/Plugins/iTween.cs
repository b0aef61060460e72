// Stands in for iTween. Written from the project's calls (Hash arguments "time", "delay", "easetype", "looptype",
// "islocal", "x"/"y"/"z", "position", "scale", "amount", "rotation", "a", "audiosource", "volume",
// "onstart"/"onstarttarget"/"onstartparams", "oncomplete"/"oncompletetarget"/"oncompleteparams").
// Real: each tween is an iTween component on its object, updated by the engine loop with Time.deltaTime; after
// "delay" it runs "time" seconds to its end value, then sends "oncomplete" (with "oncompleteparams") by SendMessage
// to "oncompletetarget" (its own object by default) and removes itself. Shakes and punches end where they began.
// Looping tweens ("looptype" pingPong) run until removed. Colour tweens only time and call back (rendering).
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays tweens by adding one of these components to the target for each launch, with a
/// case-insensitive copy of the argument table. After the delay, the tween reads its start and end
/// values, replaces any running tween of the same type on the object, and sends "onstart". Each
/// frame it applies the eased factor, then removes itself and sends "oncomplete". Looping tweens
/// reverse direction each cycle instead of finishing.
/// </summary>
public class iTween : MonoBehaviour
{
    /// <summary>
    /// Only these curves exist in this stub, while iTween has many more, such as spring, bounce and
    /// the in-out variants of quad and cubic.
    /// </summary>
    public enum EaseType
    {
        easeInQuad, easeOutQuad, easeInCubic, easeOutCubic, easeInQuart, easeOutExpo, linear, easeInBack, easeOutBack,
        easeInOutBack, easeOutElastic, punch
    }

    /// <summary>
    /// The stub has no loop value, while iTween's LoopType also has loop, which restarts the tween
    /// from its start each cycle.
    /// </summary>
    public enum LoopType { none, pingPong }

    enum Kind { Move, MoveFrom, MoveBy, Scale, ScaleFrom, ScaleBy, Rotate, RotateAdd, PunchPosition, PunchRotation, PunchScale, ShakePosition, ShakeRotation, ShakeScale, Color, Audio, AudioFrom }

    public string type = "";
    public float time = 1f;
    public float delay;
    public LoopType loopType = LoopType.none;
    public EaseType easeType = EaseType.easeOutExpo;
    public bool isRunning;
    public bool isPaused;

    Kind kind;
    Hashtable args;
    bool isLocal;
    float elapsed, delayLeft;
    bool tweenStarted;
    float direction = 1f;
    Vector3 startValue, endValue;
    float startVolume, endVolume;
    AudioSource audioSource;
    /// <summary>
    /// The fixed seed gives the same shake offsets on every run, while iTween draws its shakes from
    /// UnityEngine.Random.
    /// </summary>
    static readonly System.Random shakeRandom = new System.Random(1);

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable(args.Length / 2);
        if (args.Length % 2 != 0)
        {
            Debug.LogError("Tween Error: Hash requires an even number of arguments!");
            return null;
        }
        for (int i = 0; i < args.Length - 1; i += 2) table[args[i]] = args[i + 1];
        return table;
    }

    // ---- launchers ----
    public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
    public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "move"); }
    public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveFrom, "move"); }
    public static void MoveBy(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveBy, "move"); }
    public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, "scale"); }
    public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleFrom, "scale"); }
    public static void ScaleBy(GameObject target, Hashtable args) { Launch(target, args, Kind.ScaleBy, "scale"); }
    public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, "rotate"); }
    public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateAdd, "rotate"); }
    public static void PunchPosition(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchPosition, "punch"); }
    public static void PunchRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchRotation, "punch"); }
    public static void PunchScale(GameObject target, Hashtable args) { Launch(target, args, Kind.PunchScale, "punch"); }
    public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakePosition, "shake"); }
    public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeRotation, "shake"); }
    public static void ShakeScale(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeScale, "shake"); }
    public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, "color"); }
    public static void AudioTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Audio, "audio"); }
    public static void AudioFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.AudioFrom, "audio"); }

    static void Launch(GameObject target, Hashtable args, Kind kind, string type)
    {
        if (target == null || args == null) return;
        Hashtable clean = new Hashtable(StringComparer.OrdinalIgnoreCase);
        foreach (DictionaryEntry e in args) if (e.Key != null) clean[e.Key.ToString()] = e.Value;

        iTween tween = target.AddComponent<iTween>();
        tween.kind = kind;
        tween.type = type;
        tween.args = clean;
        tween.time = clean.ContainsKey("time") ? ToFloat(clean["time"]) : 1f;
        tween.delay = clean.ContainsKey("delay") ? ToFloat(clean["delay"]) : 0f;
        tween.delayLeft = tween.delay;
        tween.isLocal = clean.ContainsKey("islocal") && Convert.ToBoolean(clean["islocal"]);
        if (kind == Kind.PunchPosition || kind == Kind.PunchRotation || kind == Kind.PunchScale) tween.easeType = EaseType.punch;
        else if (clean.ContainsKey("easetype")) tween.easeType = ParseEnum(clean["easetype"], EaseType.easeOutExpo);
        if (clean.ContainsKey("looptype")) tween.loopType = ParseEnum(clean["looptype"], LoopType.none);
        tween.isRunning = false;
    }

    static T ParseEnum<T>(object value, T fallback) where T : struct
    {
        if (value is T t) return t;
        if (value is string s && Enum.TryParse(s, true, out T parsed)) return parsed;
        return fallback;
    }

    static float ToFloat(object o)
    {
        if (o == null) return 0f;
        try { return Convert.ToSingle(o, System.Globalization.CultureInfo.InvariantCulture); } catch { return 0f; }
    }

    // ---- running ----
    void Update()
    {
        if (isPaused) return;
        if (!tweenStarted)
        {
            delayLeft -= Time.deltaTime;
            if (delayLeft > 0f) return;
            TweenStart();
            if (this == null) return;
        }
        elapsed += Time.deltaTime;
        if (time <= 0f || elapsed >= time)
        {
            if (loopType == LoopType.none)
            {
                Apply(1f);
                TweenComplete();
                return;
            }
            elapsed = time > 0f ? elapsed % time : 0f;
            if (loopType == LoopType.pingPong) direction = -direction;
        }
        float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
        Apply(direction > 0f ? t : 1f - t);
    }

    void TweenStart()
    {
        tweenStarted = true;
        isRunning = true;
        // A newer tween of the same kind on the object takes over from one already running.
        foreach (iTween other in GetComponents<iTween>())
            if (other != this && other.tweenStarted && other.type == type && other.isRunning) { other.isRunning = false; Destroy(other); }
        Callback("onstart");
        Transform t = transform;
        switch (kind)
        {
            case Kind.Move: startValue = Pos(); endValue = Target(startValue, "position"); break;
            case Kind.MoveFrom: endValue = Pos(); startValue = Target(endValue, "position"); SetPos(startValue); break;
            case Kind.MoveBy: startValue = t.localPosition; endValue = startValue + Amount(); break;
            case Kind.Scale: startValue = t.localScale; endValue = Target(startValue, "scale"); break;
            case Kind.ScaleFrom: endValue = t.localScale; startValue = Target(endValue, "scale"); t.localScale = startValue; break;
            case Kind.ScaleBy:
                {
                    startValue = t.localScale; Vector3 a = AmountOr(Vector3.one);
                    endValue = new Vector3(startValue.x * a.x, startValue.y * a.y, startValue.z * a.z); break;
                }
            case Kind.Rotate: startValue = Euler(); endValue = Target(startValue, "rotation"); break;
            case Kind.RotateAdd: startValue = Euler(); endValue = startValue + Amount(); break;
            case Kind.PunchPosition: case Kind.ShakePosition: startValue = Pos(); endValue = Amount(); break;
            case Kind.PunchRotation: case Kind.ShakeRotation: startValue = Euler(); endValue = Amount(); break;
            case Kind.PunchScale: case Kind.ShakeScale: startValue = t.localScale; endValue = Amount(); break;
            case Kind.Audio: case Kind.AudioFrom:
                audioSource = args["audiosource"] as AudioSource;
                if (audioSource == null) audioSource = GetComponent<AudioSource>();
                if (audioSource != null)
                {
                    // Only the volume is tweened here; a "pitch" argument is ignored, while
                    // iTween's AudioTo and AudioFrom also tween pitch.
                    float v = args.ContainsKey("volume") ? ToFloat(args["volume"]) : audioSource.volume;
                    if (kind == Kind.Audio) { startVolume = audioSource.volume; endVolume = v; }
                    else { endVolume = audioSource.volume; startVolume = v; audioSource.volume = v; }
                }
                break;
        }
    }

    Vector3 Pos() { return isLocal ? transform.localPosition : transform.position; }
    void SetPos(Vector3 p) { if (isLocal) transform.localPosition = p; else transform.position = p; }
    Vector3 Euler() { return isLocal ? transform.localEulerAngles : transform.eulerAngles; }
    void SetEuler(Vector3 e) { if (isLocal) transform.localEulerAngles = e; else transform.eulerAngles = e; }

    /// <summary>The end value: the whole vector under key (a Vector3 or a Transform), with "x"/"y"/"z" overriding.</summary>
    Vector3 Target(Vector3 current, string key)
    {
        Vector3 v = current;
        object whole = args[key];
        if (whole is Vector3 w) v = w;
        else if (whole is Transform tr) v = key == "position" ? (isLocal ? tr.localPosition : tr.position) : key == "scale" ? tr.localScale : tr.eulerAngles;
        if (args.ContainsKey("x")) v.x = ToFloat(args["x"]);
        if (args.ContainsKey("y")) v.y = ToFloat(args["y"]);
        if (args.ContainsKey("z")) v.z = ToFloat(args["z"]);
        return v;
    }

    Vector3 Amount() { return AmountOr(Vector3.zero); }

    Vector3 AmountOr(Vector3 baseValue)
    {
        Vector3 v = args["amount"] is Vector3 a ? a : baseValue;
        if (args.ContainsKey("x")) v.x = ToFloat(args["x"]);
        if (args.ContainsKey("y")) v.y = ToFloat(args["y"]);
        if (args.ContainsKey("z")) v.z = ToFloat(args["z"]);
        return v;
    }

    void Apply(float t)
    {
        float e = Ease(easeType, t);
        switch (kind)
        {
            case Kind.Move: case Kind.MoveFrom: SetPos(Lerp(startValue, endValue, e)); break;
            case Kind.MoveBy: transform.localPosition = Lerp(startValue, endValue, e); break;
            case Kind.Scale: case Kind.ScaleFrom: case Kind.ScaleBy: transform.localScale = Lerp(startValue, endValue, e); break;
            case Kind.Rotate: case Kind.RotateAdd: SetEuler(Lerp(startValue, endValue, e)); break;
            case Kind.PunchPosition: SetPos(startValue + endValue * Punch(t)); break;
            case Kind.PunchRotation: SetEuler(startValue + endValue * Punch(t)); break;
            case Kind.PunchScale: transform.localScale = startValue + endValue * Punch(t); break;
            case Kind.ShakePosition: SetPos(t >= 1f ? startValue : startValue + Shake(endValue, t)); break;
            case Kind.ShakeRotation: SetEuler(t >= 1f ? startValue : startValue + Shake(endValue, t)); break;
            case Kind.ShakeScale: transform.localScale = t >= 1f ? startValue : startValue + Shake(endValue, t); break;
            case Kind.Audio: case Kind.AudioFrom:
                if (audioSource != null) audioSource.volume = startVolume + (endVolume - startVolume) * e; break;
            // Colour tweens change nothing here and only keep the timing and callbacks, while
            // iTween's ColorTo sets the colour of the object's materials.
            case Kind.Color: break; // rendering only
        }
    }

    static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }

    /// <summary>
    /// The punch shape is a plain sine wave that decays to zero, not iTween's own punch curve, so
    /// punched objects move differently from iTween though they still end where they began.
    /// </summary>
    static float Punch(float t)
    {
        if (t <= 0f || t >= 1f) return 0f;
        return Mathf.Sin(t * Mathf.PI * 6f) * (1f - t);
    }

    static Vector3 Shake(Vector3 amount, float t)
    {
        float k = 1f - t;
        return new Vector3(amount.x * k * (float)(shakeRandom.NextDouble() * 2 - 1),
                           amount.y * k * (float)(shakeRandom.NextDouble() * 2 - 1),
                           amount.z * k * (float)(shakeRandom.NextDouble() * 2 - 1));
    }

    static float Ease(EaseType type, float t)
    {
        switch (type)
        {
            case EaseType.linear: return t;
            case EaseType.easeInQuad: return t * t;
            case EaseType.easeOutQuad: return -t * (t - 2f);
            case EaseType.easeInCubic: return t * t * t;
            case EaseType.easeOutCubic: { float u = t - 1f; return u * u * u + 1f; }
            case EaseType.easeInQuart: return t * t * t * t;
            case EaseType.easeInBack: { const float s = 1.70158f; return t * t * ((s + 1f) * t - s); }
            case EaseType.easeOutBack: { const float s = 1.70158f; float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
            case EaseType.easeInOutBack:
                {
                    const float s = 1.70158f * 1.525f; float u = t * 2f;
                    if (u < 1f) return 0.5f * (u * u * ((s + 1f) * u - s));
                    u -= 2f; return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
                }
            case EaseType.easeOutElastic:
                if (t <= 0f || t >= 1f) return t;
                return Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
            case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
            default:
                return t; // punch: its shape is made by the punch itself
        }
    }

    void Callback(string name)
    {
        object method = args[name];
        if (!(method is string m) || string.IsNullOrEmpty(m)) return;
        GameObject target = args[name + "target"] as GameObject;
        if (target == null) target = gameObject;
        if (args.ContainsKey(name + "params")) target.SendMessage(m, args[name + "params"], SendMessageOptions.DontRequireReceiver);
        else target.SendMessage(m, SendMessageOptions.DontRequireReceiver);
    }

    void TweenComplete()
    {
        isRunning = false;
        Destroy(this);
        Callback("oncomplete");
    }

}
