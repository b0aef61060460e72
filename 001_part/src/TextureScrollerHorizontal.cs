/*
 * Scrolls the main texture horizontally each frame, based on elapsed time.
 */
using System;
using UnityEngine;

[Serializable]
public partial class TextureScrollerHorizontal : MonoBehaviour
{
    public float scrollSpeed;

    void Update()
    {
        // The offset comes from total time, not per-frame delta: speed 0.5 at 4 s gives U offset
        // -2.
        float time = Time.time * scrollSpeed;
        renderer.material.SetTextureOffset("_MainTex", new Vector2(-time, 0));
    }
}
