/*
 * Gives an NGUI button press feedback. Start adds a UIButtonScale that shrinks it to 0.9 while
 * pressed, and OnPress tweens it 2 units down and then back.
 */
using UnityEngine;

public class ButtonActionAnimation : MonoBehaviour
{
    private Vector3 mpos;
    private bool IsOffset;
    Vector3 movePos = new Vector3(0, -2, 0);

    void Start() {
        UIButtonScale btnScale = gameObject.AddComponent<UIButtonScale>();
        btnScale.hover = new Vector3(1f, 1f, 1f);
        btnScale.pressed = new Vector3(0.9f, 0.9f, 0.9f);
        btnScale.duration = 0.15f;
    }

    void OnPress(bool isPressed)
    {
        // The rest position is stored only on the first press, so a press during a running tween
        // never saves a shifted position as home.
        if (isPressed && IsOffset == false) { mpos = gameObject.transform.localPosition; IsOffset = true;  }
        TweenPosition m_tp = TweenPosition.Begin(gameObject, 0.15f, isPressed ? mpos + movePos : mpos);
        m_tp.method = UITweener.Method.EaseInOut;
    }
}
