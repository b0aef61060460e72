/*
 * Shows a battle result popup: the damage and silver from DropMgr, plus one row per follower in
 * the lineup of the given type. Each row has the follower's picture, quality frame, colored name,
 * gained experience, level text and, when flagged, an upgrade effect. The rows read DropMgr's
 * followerExp and Upgrade by the same index as the lineup list, so those arrays must line up with
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SuppressBattleResultWnd : PopWndBase
{
    private GameObject follPanel;
    private UILabel hurtValue;
    private UILabel silverNum;
    

    public override void InitEvent()
    {
        base.InitEvent();
        GameTools.EventClick("SBR_btn_Close", wndObject, "OnCloseBtnClick");
        follPanel = GameTools.GetGameObject("SBR_obj_follInformation", wndObject);
        hurtValue = GameTools.GetComponent<UILabel>("SBR_Lb_HurtValue", wndObject);
        silverNum = GameTools.GetComponent<UILabel>("SBR_Lb_Silvernum", wndObject);
    }
    public override void Show()
    {
        // Passes the panel and its mask to the base PopWndBase Show.
        Show(GameTools.GetGameObject("SuppressBattleResult_panel", wndObject), GameTools.GetGameObject("SuppressBattleResult_mask", wndObject));
    }
    public override void Close()
    {
        base.Close();
    }
    /// <summary>
    /// Builds the rows under follPanel and relayouts the table once after all of them are added.
    /// </summary>
    public void ShowResultPanel(int type)
    {
        hurtValue.text = Manager<DropMgr>.GetIns().hurtValue.ToString();
        silverNum.text = Manager<DropMgr>.GetIns().silver.ToString();

        List<FollowerOnLineVo> lst = Manager<LineUpMgr>.GetIns().GetList(type);
        Debug.Log(" type = "+type);

        for (int i = 0; i < lst.Count; i++)
        {
            GameObject obj = NGUITools.AddChild(follPanel, PrefabMgr.Instance().GetPrefab("SuppressBattleResultItem"));
            // Every row is scaled to 80% in x and y.
            obj.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
            UISprite follPic = GameTools.GetComponent<UISprite>("SBR_Sprite_follPicture", obj);
            GameTools.SetFollSMSprite(follPic, lst[i].ResID);
            UISprite follfram = GameTools.GetComponent<UISprite>("SBR_image_follFrame", obj);
            GameTools.SetQualitySprite(follfram, int.Parse(BaseData.GetInst().GetPropData(lst[i].ResID)["quality"].ToString()));

            UILabel follName = GameTools.GetComponent<UILabel>("SBR_Lb_follName", obj);
            follName.text = GameTools.GetColorByQuality(int.Parse(BaseData.GetInst().GetMixData(lst[i].ResID)["CEDuality"].ToString())) + BaseData.GetInst().GetPropData(lst[i].ResID)["name"].ToString();
            UILabel follExp = GameTools.GetComponent<UILabel>("SBR_Lb_follnum", obj);
            follExp.text = Manager<DropMgr>.GetIns().followerExp[i].ToString();
            UILabel follLvNum = GameTools.GetComponent<UILabel>("SBR_Lb_follLvnum", obj);
            follLvNum.text = Manager<DropMgr>.GetIns().WhetherUpgrade(Manager<FollowerMgr>.GetIns().GetFollower(lst[i].InsID)).ToString();
            // When Upgrade[i] is 1, the upgrade marker bobs up and down in a ping-pong loop, and
            // the effect fades in from alpha 0 to 1 over 0.5 s while moving to local y 50. Any
            // other value hides the upgrade group.
            if (Manager<DropMgr>.GetIns().Upgrade[i] == 1)
            {

                GameObject Upgrade = GameTools.GetGameObject("SBR_Sprite_Upgrade", obj);
                GameObject UpgradeObj = GameTools.GetGameObject("SBR_Obj_Upgrade", obj);
                UpgradeObj.SetActive(true);

                iTween.MoveBy(Upgrade, iTween.Hash("y", 0.010, "time", .25, "looptype", iTween.LoopType.pingPong));

                GameObject gUpgradeFX = GameTools.GetGameObject("SBR_Effect_Upgrade", obj);
                TweenColor tc = TweenColor.Begin(gUpgradeFX, 0.5f, new Color(1, 1, 1, 1));
                tc.from = new Color(1f, 1f, 1f, 0f);

                iTween.MoveTo(gUpgradeFX, iTween.Hash("y", 50f, "time", 0.5f, "islocal", true, "easetype", "easeOutCubic"));
            }
            else 
            {
                follLvNum.color = new Color(255, 255, 255);
                GameObject UpgradeObj = GameTools.GetGameObject("SBR_Obj_Upgrade", obj);
                UpgradeObj.SetActive(false);
            }
            


        }

        follPanel.GetComponent<UITable>().Reposition();

    }
}
