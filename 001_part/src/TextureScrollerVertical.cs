/*
 * Scrolls the main texture vertically each frame, based on elapsed time.
 */
using System;
using UnityEngine;

[Serializable]
public partial class TextureScrollerVertical : MonoBehaviour
{
    public float scrollSpeed;

    void Update()
    {
        // The offset comes from total time, not per-frame delta: speed 2 at 3 s gives V offset -6.
        float time = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(0, -time));
    }
}
