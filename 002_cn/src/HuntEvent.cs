/*
 * Runs a highlight that steps once around a ring of frame sprites gathered from four tables, and
 * routes the exit and package buttons to the encounter windows. Start builds the ring order
 * through AddAllFrame. OnHuntBtnClick starts Roll only when no roll is running, and the rolling
 * flag clears when the loop ends or the object is disabled. A frame is highlighted by appending a
 * suffix to its sprite name and later restoring the saved name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HuntEvent : BaseEvent
{
    string lastName = string.Empty;
    bool rolling = false;
    List<UISlicedSprite> frameList;

	void Start ()
    {
        frameList = new List<UISlicedSprite>();
        AddAllFrame();
	}

    public void OnExitBtnClick()
    {
        WndMgr.Instance().ToggleWnd(WndID.WND_ID_HUNT);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_Encounter);
    }

    public void OnPackageBtnClick()
    {
        WndMgr.Instance().ToggleWnd(WndID.WND_ID_HUNT);
        WndMgr.Instance().ShowWnd(WndID.WND_ID_ENCOUTER_REWARD);
    }

    public void OnHuntBtnClick()
    {
        if (rolling)
        {
            return;
        }
        rolling = true;
        StartCoroutine(Roll());
    }

    void OnDisable()
    {
        rolling = false;
    }

    IEnumerator Roll()
    {
        // Starts at index 5 and stops after lighting index 4, so with N frames each frame is lit
        // once and the roll takes 0.2·N seconds. With 16 frames that is 11 steps up to index 15,
        // then indices 0 to 4, for 3.2 s in total.
        int start = 5;
        int end = 4;
        for (int i = start; ; )
        {   
            yield return new WaitForSeconds(0.1f);
            ShowHighLight(frameList[i]);
            yield return new WaitForSeconds(0.1f);
            CancelHighLight(frameList[i]);
            if (i == end)
            {
                rolling = false;
                break;
            }
            i++;
            // Wraps the index back to 0 after the last frame, which closes the ring.
            i %= frameList.Count;
        }
    }

    /// <summary>
    /// Only one highlight is remembered at a time; OnHuntBtnClick starts no roll while one runs.
    /// </summary>
    void ShowHighLight(UISlicedSprite uisp)
    {
        lastName = uisp.spriteName;
        uisp.spriteName += "HighLight";
    }

    void CancelHighLight(UISlicedSprite uisp)
    {
        // Restores the name saved by the most recent ShowHighLight. Roll always cancels one frame
        // before it lights the next, so the saved name belongs to this sprite.
        uisp.spriteName = lastName;
    }

    void AddAllFrame()
    {
        UITable top = transform.FindChild("Top/Panel").GetComponent<UITable>();
        UITable right = transform.FindChild("Right/Panel").GetComponent<UITable>();
        UITable bottom = transform.FindChild("Bottom/Panel").GetComponent<UITable>();
        UITable left = transform.FindChild("Left/Panel").GetComponent<UITable>();

        for (int i = 0; i < top.children.Count; i++)
        {
            frameList.Add(top.children[i].FindChild("frame").GetComponent<UISlicedSprite>());
        }
        for (int i = 0; i < right.children.Count; i++)
        {
            frameList.Add(right.children[i].FindChild("frame").GetComponent<UISlicedSprite>());
        }
        // The top and right tables are read forward while bottom and left are read in reverse.
        // This makes consecutive indices follow the border in one direction.
        for (int i = bottom.children.Count - 1 ; i >= 0; i--)
        {
            frameList.Add(bottom.children[i].FindChild("frame").GetComponent<UISlicedSprite>());
        }
        for (int i = left.children.Count - 1; i >= 0; i--)
        {
            frameList.Add(left.children[i].FindChild("frame").GetComponent<UISlicedSprite>());
        }
    }
}
