/*
 * Post-battle result window that fills itself from the battle results. InitEvent binds the
 * buttons, caches the panels and then calls ShowFollPanel. ShowFollPanel reads the outcome,
 * silver, experience and per-follower gains from DropMgr, and the main lineup from LineUpMgr. The
 * outcome chooses a victory layout or a defeat layout with training shortcuts, and then one row is
 * built for each lineup follower. Because this happens inside InitEvent, DropMgr must already hold
 * the results when the window is created.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightingInformationWnd : PopWndBase
{
    #region  定义变量

    private GameObject skillinfo_panel;
    private GameObject skillinfo_mask;


    private GameObject Enhancedequip;       //增强装备
    private GameObject GoTrain;            //去修炼
    private GameObject PonderSkill;          //钻研技能
    private GameObject Recruitfoll;           //招募英雄
    private GameObject FailureInformation;
    private GameObject DropInformation;
    private GameObject follInformation;


    private GameObject View;       //查看英雄
    private GameObject Replay;     //再来一次


    private GameObject shengliPanel;    //zhandoushengli
    private GameObject shibaiPanel;    //zhandoushibai

    public GameObject zhandoushengliGameObject;

    public List<GameObject> fightingInfoItemList = new List<GameObject>();
    #endregion

    #region WndBase

    public override void InitEvent()
    {
        GameTools.EventClick("FI_btn_Close", wndObject, "closes");
        GameTools.EventClick("FI_btn_Replay", wndObject, "Replay");
        GameTools.EventClick("FI_btn_Enhancedequip", wndObject, "goUpequip");
        GameTools.EventClick("FI_btn_GoTrain", wndObject, "gofoll");
        GameTools.EventClick("FI_btn_PonderSkill", wndObject, "goSkill");
        GameTools.EventClick("FI_btn_Recruitfoll", wndObject, "goMarket");
        GameTools.EventClick("FI_btn_View", wndObject, "goLine_up");
        skillinfo_mask = GameTools.GetGameObject("FightingInformation_mask", wndObject);
        skillinfo_panel = GameTools.GetGameObject("FightingInformation_panel", wndObject);

        FailureInformation = GameTools.GetGameObject("FI_Lb_FailureInformation", wndObject);
        Enhancedequip = GameTools.GetGameObject("FI_btn_Enhancedequip", wndObject);
        GoTrain = GameTools.GetGameObject("FI_btn_GoTrain", wndObject);
        PonderSkill = GameTools.GetGameObject("FI_btn_PonderSkill", wndObject);
        Recruitfoll = GameTools.GetGameObject("FI_btn_Recruitfoll", wndObject);


        shengliPanel = GameTools.GetGameObject("FightingInformation_shengliPanel", wndObject);
        shibaiPanel = GameTools.GetGameObject("FightingInformation_shibaiPanel", wndObject);

        DropInformation = GameTools.GetGameObject("FI_obj_DropInformation", wndObject);
        follInformation = GameTools.GetGameObject("FI_obj_follInformation", wndObject);

        View = GameTools.GetGameObject("FI_btn_View", wndObject);
        Replay = GameTools.GetGameObject("FI_btn_Replay", wndObject);
        // Default Replay position; ShowFollPanel moves it on defeat, so this line must run before
        // that call.
        Replay.transform.localPosition = new Vector3(0, -209, 0);


        zhandoushengliGameObject = GameTools.GetGameObject("zhan_dou_sheng_li_2", wndObject);
        // The content is built once here, during InitEvent, not in Show.
        ShowFollPanel();
    }


    /// <summary>
    /// Stores the flag that GetRepeated returns and hides the Replay button whatever the argument
    /// is.
    /// </summary>
    public void SetRepeated(bool _isRepeated)
    {
        isRepeated = _isRepeated;
        Replay.SetActive(false);
    }

    public bool GetRepeated()
    {
        return isRepeated;
    }

    public override void Show()
    {
        // Opens the panel with an oncomplete callback that names BeginnersGuideBroadcast, with
        // wndObject as the callback target.
        Show(skillinfo_panel, "oncomplete", "BeginnersGuideBroadcast", "oncompletetarget", wndObject);
    }

    public override void Close()
    {
        delayClose();
		// Fades the mask to fully transparent black over 0.2 seconds while the delayed close runs.
		TweenColor.Begin(skillinfo_mask, .2f, new Color(0, 0, 0, 0));
    }
    #endregion

    //Data

    bool isRepeated = false;
    public void ShowFollPanel()
    {


        // Only the main lineup is listed, and its order gives the index x that the loop below uses
        // for followerExp.
        List<FollowerOnLineVo> lineMap = Manager<LineUpMgr>.GetIns().GetList((int)LineUpMgr.LineUpType.Main);

        UILabel Silvernum = GameTools.GetComponent<UILabel>("FI_Lb_Silvernum", wndObject);
        Silvernum.text = Manager<DropMgr>.GetIns().silver.ToString();

        UILabel Honornum = GameTools.GetComponent<UILabel>("FI_Lb_Honornum", wndObject);
        Honornum.text = Manager<DropMgr>.GetIns().exp.ToString();

        int result = Manager<DropMgr>.GetIns().battleResult;
        // Results 0, 1 and 2 take the victory layout and 3 and 4 take the defeat layout. Any other
        // value leaves every object in its prefab state, but the follower rows are still built.
        switch (result)
        {
            case 0:
            case 1://玩家胜利
            case 2:
                FailureInformation.SetActive(false);
                shengliPanel.SetActive(true);
                shibaiPanel.SetActive(false);


                Enhancedequip.SetActive(false);
                GoTrain.SetActive(false);
                PonderSkill.SetActive(false);
                Recruitfoll.SetActive(false);

                // Unity's SendMessage calls a method named playZhanDouShengLi on the components of
                // wndObject.
                wndObject.SendMessage("playZhanDouShengLi");
                break;
            case 3:
            case 4:
                FailureInformation.SetActive(true);
                shengliPanel.SetActive(false);
                shibaiPanel.SetActive(true);

                if (Replay != null)
                {
                    // On defeat Replay moves away from the (0, -209, 0) default set in InitEvent.
                    Replay.transform.localPosition = new Vector3(203, -173, -1);
                }
                Enhancedequip.SetActive(true);
                GoTrain.SetActive(true);
                PonderSkill.SetActive(true);
                Recruitfoll.SetActive(true);

                // The drop and follower areas are hidden on defeat, yet the loop below still adds
                // rows into the hidden follInformation.
                DropInformation.SetActive(false);
                follInformation.SetActive(false);

                View.SetActive(true);
                break;
            default:
                break;
        }



        for (int x = 0; x < lineMap.Count; x++)
        {

            // Each row is a FightingInfoItem prefab added under follInformation at 70% scale and
            // kept in fightingInfoItemList.
            GameObject item = NGUITools.AddChild(follInformation, PrefabMgr.Instance().GetPrefab("FightingInfoItem"));

            item.transform.localScale = new Vector3(.7f, .7f, .7f);

            fightingInfoItemList.Add(item);


            UISprite follPicture = GameTools.GetComponent<UISprite>("FI_Sprite_follPicture", item);
            GameTools.SetFollSMSprite(follPicture, lineMap[x].ResID);

            UISprite follFrame = GameTools.GetComponent<UISprite>("FI_image_follFrame", item);
            // The frame uses the prop table's quality, while the name colour below uses the mix
            // table's CEDuality for the same ResID; both values must parse as integers.
            GameTools.SetQualitySprite(follFrame, int.Parse(BaseData.GetInst().GetPropData(lineMap[x].ResID)["quality"].ToString()));


            UILabel follName = GameTools.GetComponent<UILabel>("FI_Lb_follName", item);
            follName.text = GameTools.GetColorByQuality(int.Parse(BaseData.GetInst().GetMixData(lineMap[x].ResID)["CEDuality"].ToString())) + BaseData.GetInst().GetPropData(lineMap[x].ResID)["name"].ToString();

            UILabel follnum = GameTools.GetComponent<UILabel>("FI_Lb_follnum", item);
            // followerExp is indexed by list position x, while Upgrade below is indexed by the
            // follower's lineup Position, so the two arrays are indexed differently.
            follnum.text = Manager<DropMgr>.GetIns().followerExp[x].ToString();

            UILabel follLvnum = GameTools.GetComponent<UILabel>("FI_Lb_follLvnum", item);
            follLvnum.text = Manager<DropMgr>.GetIns().WhetherUpgrade(Manager<FollowerMgr>.GetIns().GetFollower(lineMap[x].InsID, false)).ToString();




            // A value of 1 in Upgrade shows the upgrade marker; any other value hides it.
            if (Manager<DropMgr>.GetIns().Upgrade[lineMap[x].Position] != 1)
            {
                follLvnum.color = new Color(255, 255, 255);

                GameObject FI_Obj_Upgrade = GameTools.GetGameObject("FI_Obj_Upgrade", item);
                FI_Obj_Upgrade.SetActive(false);
            }
            else
            {
                GameObject FI_Sprite_Upgrade = GameTools.GetGameObject("FI_Sprite_Upgrade", item);
                GameObject FI_Obj_Upgrade = GameTools.GetGameObject("FI_Obj_Upgrade", item);
                FI_Obj_Upgrade.SetActive(true);

                // Moves the upgrade sprite 0.01 on y over 0.25 seconds, looping back and forth as
                // a ping-pong.
                iTween.MoveBy(FI_Sprite_Upgrade, iTween.Hash("y", 0.01, "time", 0.25, "looptype", iTween.LoopType.pingPong));
            }

        }

        // Lays out all the rows added above in the UITable.
        follInformation.GetComponent<UITable>().Reposition();
    }
}
