/*
 * Shows a single reward in a small popup: icon, quality frame, colored name and count.
 * SetRewardItem turns the reward id into an item id, then fills the widgets from prop data. Both
 * confirm buttons are bound to the same handler.
 */
using UnityEngine;
using System.Collections;

public class BreakArrayRewardWnd : SmallPopWndBase
{
    private GameObject rewardMask;
    private UISprite rewardImg;
    private UISprite rewardFrame;
    private UILabel rewardName;
    private UILabel rewardNum;
    
    public override void InitEvent()
    {
        base.InitEvent();
        rewardMask = GameTools.GetGameObject("mask_breakArrayReward", wndObject);
        rewardImg = GameTools.GetComponent<UISprite>("img_breakArrayReward", wndObject);
        rewardFrame = GameTools.GetComponent<UISprite>("frame_breakArrayReward", wndObject);
        rewardName = GameTools.GetComponent<UILabel>("rewardName", wndObject);
        rewardNum = GameTools.GetComponent<UILabel>("rewardNum", wndObject);

        GameTools.EventClick("ConfirmBtn_breakArrayReward", wndObject, wndObject, "OnConfirmBtnClick");
        GameTools.EventClick("ConfirmBtn_breakArrayReward_Close", wndObject, wndObject, "OnConfirmBtnClick");
    }

    public override void Show()
    {
        Show(GameTools.GetGameObject("panel_breakArrayReward", wndObject));
    }

    public override void Close()
    {
        base.delayClose();
    }

    public void SetRewardItem(RewardVO rewardVO)
    {
        int resId;
        // Ids from 60001 to 70000 inclusive are mapped through mix data's itemid; any other id is
        // used as the item id directly. For example, 65000 is replaced by its itemid, while 80000
        // stays 80000.
        if (rewardVO.id >= 60001 && rewardVO.id <= 70000)
        {
            IDictionary data = BaseData.GetInst().GetMixData(rewardVO.id);
            resId = int.Parse(data["itemid"].ToString());
        }
        else
        {
            resId = rewardVO.id;
        }
        GameTools.SetIconSprite(rewardImg, resId);
        IDictionary data1 = BaseData.GetInst().GetPropData(resId);
        // Quality sets both the frame sprite and the name color below.
        int qulityId = int.Parse(data1["quality"].ToString());
        GameTools.SetQualitySprite(rewardFrame, qulityId);

        string color = GameTools.GetColorByQuality(qulityId);
        // This tests the reward id, not resId. Ids of 73001 and up get an extra suffix after [-],
        // which closes the NGUI color tag so the suffix is not colored.
        if(rewardVO.id >= 73001)
        {
            rewardName.text = color + data1["name"].ToString()  + "[-]  魂魄 ";
        }
        else
        {
            rewardName.text = color + data1["name"].ToString();
        }
        rewardNum.text = rewardVO.num.ToString();
    }
}
