/*
 * Keeps one untyped object on a GameObject for other code to store and read back.
 */
using UnityEngine;

/// <summary>
/// UI重连时找回数据
/// </summary>
public class UIData: MonoBehaviour {
    private object data;

    public object Data {
        get { return data; }

        set { data = value; }
    }
}
