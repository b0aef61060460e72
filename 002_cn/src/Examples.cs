/*
 * Holds an empty MonoBehaviour and GDebug, a level-gated logger: each LogN writes through
 * Debug.Log only when lv is at least N.
 */
using UnityEngine;

public class Examples : MonoBehaviour {

}

public static class GDebug
{
    /// <summary>
    /// Starts at 0, which silences every LogN until something raises it; for example, lv 3 lets
    /// Log1 to Log3 through.
    /// </summary>
    public static int lv = 0;

    public static void Log1(string msg)
    {
        if (lv >= 1)
        {
            Debug.Log(msg);
        }
    }

    public static void Log2(string msg)
    {
        if (lv >= 2)
        {
            Debug.Log(msg);
        }
    }

    public static void Log3(string msg)
    {
        if (lv >= 3)
        {
            Debug.Log(msg);
        }
    }

    public static void Log4(string msg)
    {
        if (lv >= 4)
        {
            Debug.Log(msg);
        }
    }

    public static void Log5(string msg)
    {
        if (lv >= 5)
        {
            Debug.Log(msg);
        }
    }
}
