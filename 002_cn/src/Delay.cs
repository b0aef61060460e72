using UnityEngine;

// abstract: Delays specific tasks.
public class Delay : MonoBehaviour {
    /// <summary>
    /// Seconds the object and its children stay hidden after Start.
    /// </summary>
    public float delayTime = 1.0f;

    /// <summary>
    /// Deactivating this object does not stop the pending Invoke, so it will still reactivate
    /// itself.
    /// </summary>
    void Start()
    {
        // Hide all childrens
        gameObject.SetActiveRecursively(false);
        // Delay a specific task ( that we want to have delayed ) for delayTime
        Invoke("DelayFunc", delayTime);
    }

    void DelayFunc()
    {
        // Show all childrens we made invisible in Start()
        gameObject.SetActiveRecursively(true);
    }
}
