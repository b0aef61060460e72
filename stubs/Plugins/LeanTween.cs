// Stands in for LeanTween. Written from the project's calls: only delayedCall(GameObject, float, string), which
// after the delay (on the engine loop, Time.deltaTime) sends the named message to the object.
using UnityEngine;

public static class LeanTween
{
    public static LTDescr delayedCall(GameObject gameObject, float delayTime, string callback)
    {
        LeanTweenDelayedCall call = gameObject.AddComponent<LeanTweenDelayedCall>();
        call.left = delayTime;
        call.callback = callback;
        return new LTDescr();
    }
}

/// <summary>What delayedCall gives back (the callers don't read it).</summary>
public class LTDescr
{
}

/// <summary>The pending call of LeanTween.delayedCall, on the object it calls.</summary>
public class LeanTweenDelayedCall : MonoBehaviour
{
    internal float left;
    internal string callback;

    void Update()
    {
        left -= Time.deltaTime;
        if (left > 0f) return;
        Destroy(this);
        enabled = false;
        gameObject.SendMessage(callback, SendMessageOptions.DontRequireReceiver);
    }
}
