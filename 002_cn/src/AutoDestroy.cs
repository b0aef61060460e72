/*
 * Destroys its game object once a set delay has passed since Start or the last SetDestroyTime
 * call.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    private float DestroyTime = 0;

    private float StartTime = 0;

    public void SetDestroyTime(float time)
    {
        DestroyTime = time;
        StartTime = Time.time;
    }

    void Start()
    {
        StartTime = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        // A zero delay turns destruction off.
        if (DestroyTime != 0 && (Time.time - StartTime) > DestroyTime)
        {
            NGUITools.Destroy(this.gameObject);
        }
    }
}
