/*
 * Shows a treasure-box reward preview: the window asks the server for a box's contents and builds
 * one row per reward when the reply arrives as a REWARD_BOX message. The listener is added in Show
 * and removed in Close, so Show must run before the request's reply comes back. The box id comes
 * either from PlayerPrefs or from the caller.
 */
using System.Collections;

using System.Collections.Generic;
using UnityEngine;

public class LastBossFightRewardWnd : PopWndBase
{
    /// <summary>
    ///Btn,Label,Sprite,3D组件和ngui组件 statrt
    /// </summary>

    private UITable lastBossFightRewardtbl;

    /// <summary>
    /// These row fields hold only the most recently built row; each pass of GetTeasureBoxInfo
    /// overwrites them.
    /// </summary>
    private GameObject lastBossFightRewardItem;

    private UILabel lastBossFightRewardName;

    private UILabel lastBossFightRewardNum;

    private UISprite lastBossFightRewardImg;

    private UISprite lastBossFightRewardFrame;

    public GameObject lastBossFightReward_mask;

    public GameObject lastBossFightReward_Panel;

    public UIPanel lassBossRewardListPanel;


    public override void InitEvent()
    {
        base.InitEvent();
        GameTools.EventClick("LastBossFightReward_Btn_Close", wndObject, "OnClickClose");
        lastBossFightRewardtbl = GameTools.GetComponent<UITable>("LastBossFightReward_Tbl_Reward", wndObject);
        lastBossFightReward_mask = GameTools.GetGameObject("LastBossFightReward_mask", wndObject);
        lastBossFightReward_Panel = GameTools.GetGameObject("LastBossFightReward_Panel", wndObject);
        lassBossRewardListPanel = GameTools.GetComponent<UIPanel>("LastBossFightReward_ListPanel", wndObject);

    }

    public override void Show()
    {
        Show(lastBossFightReward_Panel, lastBossFightReward_mask);
        #region Listener
        // The listener exists only while the window is shown, so replies that arrive before Show
        // or after Close are not drawn here.
        Messenger.AddListener<List<RewardVO>>((int)EventID.REWARD_BOX, GetTeasureBoxInfo);
        #endregion
    }

    public override void Close()
    {
        #region RemveListener
        Messenger.RemoveListener<List<RewardVO>>((int)EventID.REWARD_BOX, GetTeasureBoxInfo);
        #endregion
        base.delayClose();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Toggle()
    {
        base.Toggle();
    }

    public void showLastBossFightRewardPanel()
    {
        // Reads the box id saved under "LastBossFightBoxId"; GetInt gives 0 when the key was never
        // saved.
        int boxId = PlayerPrefs.GetInt("LastBossFightBoxId");
        SessionMgr.Instance().SendTreasureBoxPreview(boxId);
    }

    public bool isSshowBossRewardPanel;
    public void showBossRewardPanel(int boxid)
    {
        // Marks that the preview was opened with an explicit box id; the reply is handled the same
        // way either way.
        isSshowBossRewardPanel = true;
        SessionMgr.Instance().SendTreasureBoxPreview(boxid);
    }

    /// <summary>
    /// Rebuilds the reward table from the server's list, clearing earlier rows first so a repeated
    /// preview does not stack rows.
    /// </summary>
    private void GetTeasureBoxInfo(List<RewardVO> list)
    {
        #region initLastBossFightRewardTbl
        if (lastBossFightRewardtbl.children != null && lastBossFightRewardtbl.children.Count > 0)
            GameTools.DestroyChildren(lastBossFightRewardtbl.transform);

        #endregion
        for (int i = 0; i < list.Count; i++)
        {
            lastBossFightRewardItem = NGUITools.AddChild(lastBossFightRewardtbl.gameObject, PrefabMgr.Instance().GetPrefab("LastBossFightReward_Item_Reward"));

            lastBossFightRewardName = GameTools.GetComponent<UILabel>("LastBossFightReward_Label_Name", lastBossFightRewardItem);
            lastBossFightRewardNum = GameTools.GetComponent<UILabel>("LastBossFightReward_Label_Num", lastBossFightRewardItem);
            lastBossFightRewardImg = GameTools.GetComponent<UISprite>("LastBossFightReward_Sprite_Img", lastBossFightRewardItem);
            lastBossFightRewardFrame = GameTools.GetComponent<UISprite>("LastBossFightReward_Sprite_Frame", lastBossFightRewardItem);

            int id = list[i].id;
            int num = list[i].num;
            // Skill rewards are followed to their item id for name, icon and quality frame.
            if (BaseData.GetInst().GetPropType(id) == PropType.Skill)
            {
                IDictionary skillDic = BaseData.GetInst().GetMixData(id);
                id = int.Parse(skillDic["itemid"].ToString());
            }
			IDictionary wpDic = BaseData.GetInst().GetPropData(id);
			// Without prop data the row stays as the prefab built it, with no name, count or icon.
			if (wpDic!= null)
            {
				lastBossFightRewardName.text = wpDic["name"].ToString();
				lastBossFightRewardNum.text = num.ToString();
                int quality = int.Parse(wpDic["quality"].ToString());
                GameTools.SetQualitySprite(lastBossFightRewardFrame, quality, 1f);
                GameTools.SetIconSprite(lastBossFightRewardImg, id, 1f);
            }
        }
        lastBossFightRewardtbl.Reposition();
    }



}
