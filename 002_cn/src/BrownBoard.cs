/*
 * Stretches a five-piece board to m_width by m_height, using the child objects named Top, Bottom,
 * Left, Right and Center. Start caches those children and then calls Reset every 0.1 seconds, so
 * size changes show up within a tenth of a second.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BrownBoard : MonoBehaviour 
{
	public float m_width;
	public float m_height;

	private Transform Top;	//上
	private Transform Bottom;//下
	private Transform Left;	//左
	private Transform Right;	//右
	private Transform Center;	//中间
    void Start()
	{
		Top = transform.Find("Top");
		Bottom = transform.Find("Bottom");
		Left = transform.Find("Left");
		Right = transform.Find("Right");
		Center = transform.Find("Center");
		
		Reset();
        InvokeRepeating("GetDataCircle", 0, 0.1f);
	}
	
	
	void Reset()
	{
		// A size counts as set only above 0.1. With both set, every piece is stretched: 300 by 200
		// makes Center 300x200, Top and Bottom 300 wide, and Left and Right 200 tall, while each
		// keeps its thickness.
		if (m_width > 0.1f && m_height > 0.1f)
		{
			Center.localScale = new Vector3(m_width, m_height, 1);
			Top.localScale = new Vector3(m_width, Top.localScale.y, 1);
			Bottom.localScale = new Vector3(m_width, Bottom.localScale.y, 1);
			Left.localScale = new Vector3(Left.localScale.x, m_height, 1);
			Right.localScale = new Vector3(Right.localScale.x, m_height, 1);
		}
		else if (m_width > 0.1f)
		{
			Center.localScale = new Vector3(m_width, Center.localScale.y, 1);
			Top.localScale = new Vector3(m_width, Top.localScale.y, 1);
			Bottom.localScale = new Vector3(m_width, Bottom.localScale.y, 1);
			Left.localScale = new Vector3(Left.localScale.x, Left.localScale.y, 1);
			Right.localScale = new Vector3(Right.localScale.x, Right.localScale.y, 1);
		}
		else if (m_height > 0.1f)
		{
			Center.localScale = new Vector3(Center.localScale.x, m_height, 1);
			Top.localScale = new Vector3(Top.localScale.x, Top.localScale.y, 1);
			Bottom.localScale = new Vector3(Bottom.localScale.x, Bottom.localScale.y, 1);
			Left.localScale = new Vector3(Left.localScale.x, m_height, 1);
			Right.localScale = new Vector3(Right.localScale.x, m_height, 1);
		}

        // This runs even when neither size is set, so each piece still goes through NGUI's
        // pixel-perfect step on every tick.
        NGUITools.MakePixelPerfect(Center);
        NGUITools.MakePixelPerfect(Top);
        NGUITools.MakePixelPerfect(Bottom);
        NGUITools.MakePixelPerfect(Left);
        NGUITools.MakePixelPerfect(Right);
	}

    void GetDataCircle()
    {
        Reset();
    }
}
