/*
 * Popup showing another player's details in a sword-fight view. InitEvent caches the labels, the
 * worth panel, and three follower icon, frame and container objects. Show passes this window's
 * panel and mask to the inherited Show(panel, mask). ShowLunJianLookPanel reads the player list
 * from SwordfightMgr and writes each entry into the same widgets, so with several entries the last
 * one is what remains on screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LunJiangLookDialogWnd : SmallPopWndBase
{
    private UILabel perGetMoney;
    private UILabel maxGetMoney;
    private ZhanLiPanel shenJiaNum;
    private UILabel playerName;

    private UISprite follImage1;
    private UISprite follImage2;
    private UISprite follImage3;

    private UISprite follFrame1;
    private UISprite follFrame2;
    private UISprite follFrame3;

    private UILabel LunJianJiaCheng1;
    private UILabel LunJianJiaCheng2;

    private GameObject obj1;
    private GameObject obj2;
    private GameObject obj3;

    /// <summary>
    /// Public ids of the followers last shown per slot; they are only written when a positive id is
    /// shown, so an empty slot keeps the previous value.
    /// </summary>
    public  int follId1;
    public int follId2;
    public int follId3;

    public LunJiangLookDialogWnd()
        : base()
    {


    }

    public override void InitEvent()
    {
        base.InitEvent();

        GameTools.EventClick("LunJiangLookDialog_Btn_Close", wndObject, "OnCloseClick");
        GameTools.EventClick("LunJiangLookDialog_Btn_Close1", wndObject, "OnCloseClick");
        perGetMoney = GameTools.GetComponent<UILabel>("LunJiangLookDialog_lbl_GetMoney", wndObject);
        maxGetMoney = GameTools.GetComponent<UILabel>("LunJiangLookDialog_lbl_MaxMoney", wndObject);
        shenJiaNum = GameTools.GetComponent<ZhanLiPanel>("LunJiangLookDialog_lbl_ShenjiaNum", wndObject);
        playerName = GameTools.GetComponent<UILabel>("LunJiangLookDialog_lbl_PlayerName", wndObject);

        follImage1 = GameTools.GetComponent<UISprite>("LunJiangLookDialog_Sprite_FollImage1", wndObject);
        follImage2 = GameTools.GetComponent<UISprite>("LunJiangLookDialog_Sprite_FollImage2", wndObject);
        follImage3 = GameTools.GetComponent<UISprite>("LunJiangLookDialog_Sprite_FollImage3", wndObject);

        follFrame1 = GameTools.GetComponent<UISprite>("LunJiangLookDialog_Sprite_FollFrame1", wndObject);
        follFrame2 = GameTools.GetComponent<UISprite>("LunJiangLookDialog_Sprite_FollFrame2", wndObject);
        follFrame3 = GameTools.GetComponent<UISprite>("LunJiangLookDialog_Sprite_FollFrame3", wndObject);

        LunJianJiaCheng1 = GameTools.GetComponent<UILabel>("LunJiangLookDialog_Label_JiaCheng1", wndObject);
        LunJianJiaCheng2 = GameTools.GetComponent<UILabel>("LunJiangLookDialog_Label_JiaCheng2", wndObject);

        obj1 = GameTools.GetGameObject("LunJiangLookDialog_obj_FollFrame1", wndObject);
        obj2 = GameTools.GetGameObject("LunJiangLookDialog_obj_FollFrame2", wndObject);
        obj3 = GameTools.GetGameObject("LunJiangLookDialog_obj_FollFrame3", wndObject);


    }

    public override void Show()
    {
        Show(GameTools.GetGameObject("LunJiangLookDialog_panel", wndObject), GameTools.GetGameObject("LunJiangLookDialog_mask", wndObject));
    }

    public override void Close()
    {

        base.delayClose();
    }


    /// <summary>
    /// Silver amounts and the bonus percentage are prefixed with an EncodeColor code for RGB (255,
    /// 228, 100).
    /// </summary>
    public void ShowLunJianLookPanel()//显示查看界面信息
    {
        List<PlayerInfo> infolist=Manager<SwordfightMgr>.GetIns().GetPlayersInformationList();
        for (int i = 0; i < infolist.Count; i++)
        {
            perGetMoney.text = GameTools.EncodeColor(new Color32((255), (228), (100), 255)) + infolist[i].perSilver;//每分钟盗取银币
            maxGetMoney.text = GameTools.EncodeColor(new Color32((255), (228), (100), 255)) + infolist[i].maxSilver;//最大可获取银币值

            // A flag of 1 hides the worth as "???"; any other value shows it.
            if (infolist[i].isSwordLookTest == 1)
            {
                shenJiaNum.text = "???";
            }
            else
            {
                shenJiaNum.text = infolist[i].worth.ToString();
            }
            playerName.text = infolist[i].name;//玩家姓名


            // lunJianAddition is shown times 100 with a percent sign, e.g. 0.15 becomes 15%; both
            // labels get the same text.
            LunJianJiaCheng1.text = "(排名加成:" + GameTools.EncodeColor(new Color32((255), (228), (100), 255)) + (TrainingEvent.lunJianAddition*100) + "%)";
            LunJianJiaCheng2.text = "(排名加成:" + GameTools.EncodeColor(new Color32((255), (228), (100), 255)) + (TrainingEvent.lunJianAddition*100) + "%)";


            // With null heads the follower frames are left exactly as the previous call set them.
            if (infolist[i].heads != null)//如果该玩家出战了随从，偷的为出战随从
            {
                // Hiding runs before the show checks below, so a positive id can bring a hidden
                // frame back. Example heads [5, 0, 7]: frames 2 and 3 are hidden, then frame 1
                // shows id 5 and frame 3 is activated again for id 7. Frame 1 is never hidden
                // here.
                if (infolist[i].heads.Count >= 2 && infolist[i].heads[1] == 0)
                {
                    NGUITools.SetActive(obj2, false);
                    NGUITools.SetActive(obj3, false);
                }
                else if (infolist[i].heads.Count >= 3 && infolist[i].heads[2] == 0)
                {
                    NGUITools.SetActive(obj3, false);
                }

                // Each slot with a positive id is activated and gets its icon, plus a quality
                // frame parsed from mix data "CEDuality"; zero or negative ids leave that slot
                // untouched.
                if (infolist[i].heads.Count >= 1 && infolist[i].heads[0] > 0)
                {
                    follId1 = infolist[i].heads[0];
                    NGUITools.SetActive(obj1, true);
                    GameTools.SetIconSprite(follImage1, infolist[i].heads[0]);
                    IDictionary dic = BaseData.GetInst().GetMixData(infolist[i].heads[0]);
                    int qua = int.Parse(dic["CEDuality"].ToString());
                    GameTools.SetQualitySprite(follFrame1, qua);
                }
                if (infolist[i].heads.Count >= 2 && infolist[i].heads[1] > 0)
                {
                    follId2 = infolist[i].heads[1];
                    NGUITools.SetActive(obj2, true);
                    GameTools.SetIconSprite(follImage2, infolist[i].heads[1]);
                    IDictionary dic = BaseData.GetInst().GetMixData(infolist[i].heads[1]);
                    int qua = int.Parse(dic["CEDuality"].ToString());
                    GameTools.SetQualitySprite(follFrame2, qua);
                }
                if (infolist[i].heads.Count >= 3 && infolist[i].heads[2] > 0)
                {
                    follId3 = infolist[i].heads[2];
                    NGUITools.SetActive(obj3, true);
                    GameTools.SetIconSprite(follImage3, infolist[i].heads[2]);
                    IDictionary dic = BaseData.GetInst().GetMixData(infolist[i].heads[2]);
                    int qua = int.Parse(dic["CEDuality"].ToString());
                    GameTools.SetQualitySprite(follFrame3, qua);
                }
            }
        }
    }

}
