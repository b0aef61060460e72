/*
 * Story dialogue window that steps through a chapter's ToggleStorySo entries, one per click on the
 * collision area. SetChapter loads the list, resets the cursor and shows the first entry. Each
 * later click calls ShowNextStory, which shows either a narrator line or a speaker with a portrait
 * whose layout depends on Position and sexType. After the last entry the window closes itself and,
 * if IsBroadBattleFinish is set, broadcasts message 9999.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ToggleStoryWnd : BaseWnd
{
    private GameObject objFollPanel;
    private GameObject objFollPanel2;
    private GameObject objContentPanel;
    private GameObject objNamePanel;
    public UITexture sprtFoll;
    public UITexture sprtFoll2;
    private UILabel lblName;
    private UILabel lblDialogue;
    private GameObject linePanel1;
    private GameObject linePanel2;
    private List<ToggleStoryMgr.ToggleStorySo> lstToggleStory;
    /// <summary>
    /// The index of the entry on screen; -1 means nothing has been shown yet, so the first
    /// increment lands on entry 0.
    /// </summary>
    private int iStoryIndex = -1;
    private bool isBroadBattleFinish = false;
    private bool isInit = false;
    public ToggleStoryWnd()
    {
    }

    public override void InitEvent()
    {
        base.InitEvent();
        Init();
    }

    /// <summary>
    /// The isInit guard lets both SetChapter and InitEvent call this, while the lookups and the
    /// camera depth change run only once.
    /// </summary>
    private void Init()
    {
        if (isInit)
        {
            return;
        }
        objFollPanel = GameTools.GetGameObject("ToggleStory_Obj_Foll", wndObject);
        objFollPanel2 = GameTools.GetGameObject("ToggleStory_Obj_Foll2", wndObject);
        objContentPanel = GameTools.GetGameObject("ToggleStory_Obj_Content", wndObject);
        objNamePanel = GameTools.GetGameObject("ToggleStory_Obj_NamePanel", wndObject);
        linePanel1 = GameTools.GetGameObject("ToggleStory_linePanel1", wndObject);
        linePanel2 = GameTools.GetGameObject("ToggleStory_linePanel2", wndObject);
        sprtFoll = GameTools.GetComponent<UITexture>("ToggleStory_Sprt_Foll", wndObject);
        sprtFoll2 = GameTools.GetComponent<UITexture>("ToggleStory_Sprt_Foll2", wndObject);
        lblName = GameTools.GetComponent<UILabel>("ToggleStory_Lbl_Name", wndObject);
        lblDialogue = GameTools.GetComponent<UILabel>("ToggleStory_Lbl_Dialogue", wndObject);
        isInit = true;

        GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)",4);
    }

    public override void Show()
    {
        base.Show();

    }

    public override void Close()
    {
        base.Close();
    }

    public override void ShowCompleted()
    {
        base.ShowCompleted();
    }

    public bool IsBroadBattleFinish
    {
        get
        {
            return isBroadBattleFinish;
        }
        set
        {
            isBroadBattleFinish = value;
        }
    }

    /// <summary>
    /// Must be called before any click, because ShowNextStory reads lstToggleStory and throws if it
    /// is null.
    /// </summary>
    public void SetChapter(int chapterID)
    {
        Init();
        lstToggleStory = Manager<ToggleStoryMgr>.GetIns().GetStoryList(chapterID);
        iStoryIndex = -1;
        ShowNextStory();
        // The click handler is registered after the first entry is shown, and a new registration
        // is made on every SetChapter call.
        GameTools.EventClick("ToggleStory_Collosion", wndObject, "OnClick");
        UIButtonMessage _UIButtonMessage = GameTools.GetComponent<UIButtonMessage>("ToggleStory_Collosion", wndObject);
        _UIButtonMessage.limitPressTime = false;
    }

    public void ShowNextStory()
    {
        // The portrait is hidden before each step, so a narrator line or the end of the list does
        // not leave the previous speaker visible.
        sprtFoll.alpha = 0;
        iStoryIndex++;
        if (iStoryIndex < 0)
        {
            return;
        }
        // Past the last entry: for a 3-entry list, the fourth call sees index 3, closes the window
        // and shows nothing more.
        if (iStoryIndex >= lstToggleStory.Count)
        {
            //全部都播完了
            WndMgr.Instance().CloseWnd(WndID.WND_ID_ToggleStory);
            if (IsBroadBattleFinish)
            {
                Messenger.Broadcast(9999);
            }
        }
        else
        {
            ToggleStoryMgr.ToggleStorySo _ToggleStorySo = lstToggleStory[iStoryIndex];
            string STR_Dialogue = _ToggleStorySo.Dialogue;
            int int_ResID = _ToggleStorySo.ResID;
            int int_Position = _ToggleStorySo.Position;

            lblDialogue.text = STR_Dialogue;
            // A ResID of 0 marks a narrator line: the portrait and name are hidden, and the text
            // moves to x=-120. The line panels keep their previous state.
            if (int_ResID == 0)
            {
                //此时是旁白
                NGUITools.SetActive(objFollPanel, false);
                NGUITools.SetActive(objNamePanel, false);
                objContentPanel.transform.localPosition = new Vector3(-120, 0, 0);
            }
            else
            {
                // sexType defaults to 1 when the mix data or its key is missing. The name lookup
                // below, however, indexes the data without a null check.
                int int_SexType = 1;
                System.Collections.IDictionary _Dic = BaseData.GetInst().GetMixData(int_ResID);
                if (_Dic != null && _Dic.Contains("sexType"))
                {
                    int_SexType = int.Parse(_Dic["sexType"].ToString());
                }
                NGUITools.SetActive(objFollPanel, true);
                NGUITools.SetActive(objNamePanel, true);
                lblName.text = BaseData.GetInst().GetMixData(int_ResID)["name"].ToString();
                
                // Position 1 and Position 2 mirror the text box and line panels. A Position other
                // than these keeps whatever positions the previous entry set.
                if (int_Position == 1)
                {
                    objContentPanel.transform.localPosition = new Vector3(-27, 0, 0);
                    linePanel1.SetActive(false);
                    linePanel2.SetActive(true);
                    if (int_SexType == 1)
                    {
                        sprtFoll.transform.localPosition = new Vector3(-700, -127, -10);
                    }
                    else
                    {
                        // Portraits with a sexType other than 1 use a different offset and a z of
                        // 20000 instead of -10.
                        sprtFoll.transform.localPosition = new Vector3(-487, -138, 20000);
                    }
                }
                else if (int_Position == 2)
                {
                    objContentPanel.transform.localPosition = new Vector3(-285, 0, 0);
                    linePanel1.SetActive(true);
                    linePanel2.SetActive(false);
                    if (int_SexType == 1)
                    {
                        sprtFoll.transform.localPosition = new Vector3(-325, -127, -10);
                    }
                    else
                    {
                        sprtFoll.transform.localPosition = new Vector3(-87, -138, 20000);
                    }
                }

                GameTools.SetFollLGSprite(sprtFoll, int_ResID, 0.8f, "Default", false);

                Vector3 po = sprtFoll.transform.localPosition;

                // The sprite is set again so that sexType 1 stays on the "Default" layer and other
                // values use "Camera_L1+(3D)". That camera's depth was set in Init.
                if (int_SexType == 1)
                {
                    GameTools.SetFollLGSprite(sprtFoll, int_ResID, 0.8f, "Default",false);
                }
                else
                {
                    GameTools.SetFollLGSprite(sprtFoll, int_ResID, 0.8f, "Camera_L1+(3D)", false);
                }
            }
        }
    }
}
