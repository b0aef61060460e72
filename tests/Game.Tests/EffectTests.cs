/*
 * Runs two effect scripts through the engine loop in half-second steps after a reset, then checks
 * elapsed time, texture offset and whether the object still exists.
 */
using UnityEngine;
using Xunit;

/// <summary>The effect scripts of the first part, run by the engine loop.</summary>
public class EffectTests
{
    [Fact]
    public void TextureScrollerVerticalScrollsWithTime()
    {
        Engine.Reset();
        GameObject go = new GameObject("Scroller");
        go.AddComponent<Renderer>();
        go.AddComponent<TextureScrollerVertical>().scrollSpeed = 0.5f;

        for (int i = 0; i < 8; i++) Engine.Step(0.5f);

        Assert.Equal(4f, Time.time);
        // Eight steps of 0.5 s give 4 s; at speed 0.5 that is an offset of -2 on the vertical
        // axis.
        Assert.Equal(new Vector2(0, -2), go.renderer.material.GetTextureOffset("_MainTex"));
    }

    [Fact]
    public void DeadTimeDestroysItsObjectAfterDeadTime()
    {
        Engine.Reset();
        GameObject go = new GameObject("Effect");
        go.SetActive(false);
        go.AddComponent<TALDAVIO_DeadTime>().deadTime = 2f;
        go.SetActive(true);

        for (int i = 0; i < 3; i++) Engine.Step(0.5f);
        Assert.True(go != null);
        // The fourth step brings the time to 2 s, the set deadTime, so the object is gone only
        // after it.
        Engine.Step(0.5f);
        Assert.True(go == null);
    }
}
