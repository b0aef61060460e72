/*
 * Fills the result panel of a jackpot guessing round: the top three names and their rewards, four
 * percentages, the winning type and the player's own outcome. InitEvent must run before
 * showJackPotTopThreePanel because it caches the labels by name and binds the full-window collider
 * to OnClickCloseBtn. Every value comes from JackPotMgr (list, rank percentages, luck type and
 * reward), except the player's choice, which is read from Manager<JackPotVo>.
 */
using System.Collections.Generic;
using UnityEngine;

public class JackPotTopThreeWnd : BaseWnd
{
    UILabel lblHp;
    UILabel lblAttack;
    UILabel lblDefence;
    UILabel lblAgility;
    UILabel lblLuck;
    UILabel lblReward;

    /// <summary>
    /// Slot i shows list entry i; the label names count from 1.
    /// </summary>
    UILabel[] jackPotThreeName = new UILabel[3];
    UILabel[] jackpotThreeReward = new UILabel[3];
    UILabel[] jackpotThreeRank = new UILabel[3];
    GameObject objReward;

    public override void InitEvent()
    {
        base.InitEvent();

        for (int i = 0; i < 3; ++i)
        {
            jackPotThreeName[i] = GameTools.GetComponent<UILabel>("JackPotTopThree_Label_Name" + (i + 1), wndObject);
            jackpotThreeReward[i] = GameTools.GetComponent<UILabel>("JackPotTopThree_Label_Reward" + (i + 1), wndObject);
            jackpotThreeRank[i] = GameTools.GetComponent<UILabel>("JackPotTopThree_Label_Rank" + (i + 1), wndObject);
        }

        lblHp = GameTools.GetComponent<UILabel>("JackPotTopThree_Lbl_Hp", wndObject);
        lblAttack = GameTools.GetComponent<UILabel>("JackPotTopThree_Lbl_Attack", wndObject);
        lblDefence = GameTools.GetComponent<UILabel>("JackPotTopThree_Lbl_Defence", wndObject);
        lblAgility = GameTools.GetComponent<UILabel>("JackPotTopThree_Lbl_Agility", wndObject);
        lblLuck = GameTools.GetComponent<UILabel>("JackPotTopThree_Lbl_Luck", wndObject);
        lblReward = GameTools.GetComponent<UILabel>("JackPotTopThree_Lbl_Reward", wndObject);
        objReward = GameTools.GetGameObject("JackPotTopThree_Obj_Reward", wndObject);

        GameTools.EventClick("JackPotTopThree_Collider", wndObject, "OnClickCloseBtn");
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Close()
    {
        base.Close();
    }

    public void showJackPotTopThreePanel()
    {
        List<JackPotVo> listInfo = Manager<JackPotMgr>.GetIns().GetList();
        // A null or empty list leaves the previous names and rewards on screen.
        if (listInfo != null && listInfo.Count > 0)
        {
            for (int i = 0; i < listInfo.Count; ++i)
            {
                jackPotThreeName[i].text = listInfo[i].name.ToString();
                // Only the amount sits inside the NGUI colour tags; the outer brackets show as
                // plain text, e.g. 500 displays as "[500星钻]" with 500 in white.
                jackpotThreeReward[i].text = "[[ffffff]" + listInfo[i].RewardGold.ToString() + "[-]星钻]";
            }
        }

        List<int> jackRank = Manager<JackPotMgr>.GetIns().GetJackRank();
        // Reads indices 0 to 3 as the hp, attack, defence and agility percentages, e.g. 25 becomes
        // "25%".
        lblHp.text = jackRank[0].ToString() + "%";
        lblAttack.text = jackRank[1].ToString() + "%";
        lblDefence.text = jackRank[2].ToString() + "%";
        lblAgility.text = jackRank[3].ToString() + "%";

        // Type 0 is the failed-guess text with a white outline, and types 1 to 4 each get a
        // coloured stat name with a black outline. Any other value leaves str empty, which blanks
        // the label and keeps the previous outline colour.
        int type = Manager<JackPotMgr>.GetIns().GetLuckType();
        string str = string.Empty;
        if (type == 0)
        {
            str =  GameTools.EncodeColor(new Color32(255, 255, 255, 255)) + "竞猜失败";
            lblLuck.effectColor = new Color32(255, 255, 255, 255);
        }
        else if (type == 1)
        {
            str = GameTools.EncodeColor(Color.red) + "耐久";
            lblLuck.effectColor = new Color32(0, 0, 0, 255);
        }
        else if (type == 2)
        {
            str = GameTools.GetColorByQuality(2) + "攻击";
            lblLuck.effectColor = new Color32(0, 0, 0, 255);
        }
        else if (type == 3)
        {
            str = GameTools.EncodeColor(new Color32(250, 255, 65, 255)) + "防御";
            lblLuck.effectColor = new Color32(0, 0, 0, 255);
        }
        else if (type == 4)
        {
            str = GameTools.GetColorByQuality(3) + "速度";
            lblLuck.effectColor = new Color32(0, 0, 0, 255);
        }
        lblLuck.text = str;

        // A choice of 0 means the player made no guess; every branch shows objReward and sets
        // pivot and position together so the text lines up for that layout.
        if (Manager<JackPotVo>.GetIns().choice == 0)
        {
            NGUITools.SetActive(objReward, true);
            lblReward.pivot = UIWidget.Pivot.Center;
            lblReward.transform.localPosition = new Vector3(-180, -162, -2);
            lblReward.text = "未竞猜";
        }
        else
        {
            NGUITools.SetActive(objReward, true);
            // A non-zero reward shows the amount left-aligned, while zero means the guess lost and
            // shows centred failure text.
            if (Manager<JackPotMgr>.GetIns().GetReward() != 0)
            {
                lblReward.pivot = UIWidget.Pivot.Left;
                lblReward.transform.localPosition = new Vector3(-230, -162, -2);
                lblReward.text = "恭喜您获得：[ffffff]" + Manager<JackPotMgr>.GetIns().GetReward() + "[499fcc]星钻";
            }
            else
            {
                lblReward.pivot = UIWidget.Pivot.Center;
                lblReward.transform.localPosition = new Vector3(-180, -162, -2);
                lblReward.text = "竞猜失败";
            }
        }
    }
}
