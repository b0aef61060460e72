/*
 * Shows up to three players that can be caught as slaves, each with three head portraits, name,
 * level and worth, plus the player's silver against a catch cost of 50 per level. Show listens for
 * message 10310, then either asks SessionMgr for a list when SlaveMgr holds none or draws the
 * cached one. Each 10310 reruns UpdateSlaveList, which redraws silver and fills the slots through
 * SetSlave. Each catch button carries its player's PlayerForSlaveVo in a UIData, and Close removes
 * the listener before the delayed close.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 收服奴隶.
/// </summary>
public class CatchSlaveWnd : PopWndBase
{
    private UILabel lblCostSilver;       // 消费的银币数.
    private UILabel lblOwnSilver;        // 拥有的银币数.
    /// <summary>
    /// Starts at -1; the shown code only reads and writes it through SlaveIndex.
    /// </summary>
    private int slaveIndex = -1;
    /// <summary>
    /// 注册事件.
    /// </summary>
    public override void InitEvent()
    {
        GameTools.EventClick("CatchSlave_Btn_Catch1", wndObject, "OnCatch1BtnClick");
        GameTools.EventClick("CatchSlave_Btn_Catch2", wndObject, "OnCatch2BtnClick");
        GameTools.EventClick("CatchSlave_Btn_Catch3", wndObject, "OnCatch3BtnClick");
        GameTools.EventClick("CatchSlave_Btn_Refresh", wndObject, "OnRefreshBtnClick");
        GameTools.EventClick("CatchSlave_Btn_Back", wndObject, "OnBackBtnClick");

        // The labels are bound here because UpDateSilver writes to them as soon as Show runs.
        lblOwnSilver = GameTools.GetComponent<UILabel>("CatchSlave_Lbl_OwnSilver", wndObject);
        lblCostSilver = GameTools.GetComponent<UILabel>("CatchSlave_Lbl_CostSilver", wndObject);
    }

    /// <summary>
    /// 显示界面.
    /// </summary>
    public override void Show()
    {
        Show(GameTools.GetGameObject("catch_slave_panel", wndObject), GameTools.GetGameObject("catch_slave_mask", wndObject));
        // 注册界面刷新消息.
        Messenger.AddListener(10310, new Callback(UpdateSlaveList));
        UpDateSilver();
        // A null or empty cached list sends a refresh request and leaves the slots as they were
        // until a 10310 message arrives; otherwise the cache is drawn at once.
        if (Manager<SlaveMgr>.GetIns().GetPlayerForSlave() == null || Manager<SlaveMgr>.GetIns().GetPlayerForSlave().Count == 0)
        {
            SessionMgr.Instance().SendHuntSlaveRefresh(0);
        }
        else
        {
            UpdateSlaveList();
        }
    }

    /// <summary>
    /// 关闭界面.
    /// </summary>
    public override void Close()
    {
        // 移除界面刷新消息.
        Messenger.RemoveListener(10310, new Callback(UpdateSlaveList));
        delayClose();
    }

    /// <summary>
    /// 更新花费的银币数.
    /// </summary>
    public void UpDateSilver()
    {
        // The cost is level × 50; for example, level 20 costs 1000. Silver at or below the cost is
        // shown in red, so 1000 silver against 1000 is red, and anything more uses the 238,186,74
        // colour.
        int num = PlayerInfo.GetIns().lv * 50;
        if (num >= PlayerInfo.GetIns().silver)
        {
            lblOwnSilver.text = GameTools.EncodeColor(Color.red) + PlayerInfo.GetIns().silver;
        }
        else
        {
            lblOwnSilver.text = GameTools.EncodeColor(new Color32((byte)238, (byte)186, (byte)74, 255)) + PlayerInfo.GetIns().silver;
        }
        lblCostSilver.text = num.ToString();
    }
    /// <summary>
    /// 更新奴隶界面信息.
    /// </summary>
    private void UpdateSlaveList()
    {
        UpDateSilver();
        List<PlayerForSlaveVo> vec = Manager<SlaveMgr>.GetIns().GetPlayerForSlave();
        int length = 0;
        if(vec != null)
        {
            length = vec.Count;
        }
        // Only the first three entries are drawn. For example, two entries fill slots 1 and 2 and
        // the loop below hides slot 3, while a null list hides all three.
        for (int i = 0; i < length && i < 3; i++)
        {
            GameObject slaveInfo = GameTools.GetGameObject("CatchSlave_Obj_BasicInfo" + (i + 1).ToString(), wndObject);
            // The slot is activated before SetSlave, so a slot whose data SetSlave rejects stays
            // visible with its previous contents.
            NGUITools.SetActive(slaveInfo, true);
            this.SetSlave(i, vec[i]);
        }
        for (int i = length; i < 3; i++)
        {
            GameObject slaveInfo = GameTools.GetGameObject("CatchSlave_Obj_BasicInfo" + (i + 1).ToString(), wndObject);
            NGUITools.SetActive(slaveInfo, false);
        }
    }

    /// <summary>
    /// 设置单个奴隶信息.
    /// </summary>
    /// <param name="index">对应界面上的位置.</param>
    /// <param name="pl">奴隶的信息.</param>
    private void SetSlave(int index, PlayerForSlaveVo pl)
    {
        // Fewer than three heads, or a null list, leaves the slot untouched, so its button keeps
        // its earlier UIData.
        if(pl.heads == null || pl.heads.Count < 3)
        {
            return;
        }
        ZhanLiPanel lblFight = GameTools.GetComponent<ZhanLiPanel>("CatchSlave_Lbl_FightValue" + (index + 1).ToString(), wndObject);
        UILabel lblName = GameTools.GetComponent<UILabel>("CatchSlave_Lbl_PlayerName" + (index + 1).ToString(), wndObject);
        GameObject btnObj = GameTools.GetGameObject("CatchSlave_Btn_Catch" + (index + 1).ToString(), wndObject);
        // 设置按钮的data数据.
        UIData uiData = btnObj.GetComponent<UIData>();
        if (uiData == null)
            uiData = btnObj.AddComponent<UIData>();
        // The catch button carries the whole player record for whichever handler receives its
        // click.
        uiData.Data = pl;

        for (int i = 0; i < 3; i++)
        {
            // Object names join the slot and head numbers; for example, slot 2, head 3 gives
            // CatchSlave_Obj_SlaveImg23.
            GameObject imgSlave = GameTools.GetGameObject("CatchSlave_Obj_SlaveImg" + (index + 1).ToString() + (i + 1).ToString(), wndObject);
            GameObject frame = GameTools.GetGameObject("CatchSlave_Obj_SlaveFrame" + (index + 1).ToString() + (i + 1).ToString(), wndObject);
            // A head id of 0 marks an empty position and hides its image and frame.
            if (pl.heads[i] == 0)
            {
                NGUITools.SetActive(imgSlave, false);
                NGUITools.SetActive(frame, false);
            }
            else
            {
                NGUITools.SetActive(imgSlave, true);
                NGUITools.SetActive(frame, true);
                IDictionary config = BaseData.GetInst().GetMixData(pl.heads[i]);
                int quality = int.Parse(config["CEDuality"].ToString());
                UISprite sprSlave = GameTools.GetComponent<UISprite>("CatchSlave_Sprt_SlaveImg" + (index + 1).ToString() + (i + 1).ToString(), wndObject);
                UISprite sprFrame = GameTools.GetComponent<UISprite>("CatchSlave_Sprt_Frame" + (index + 1).ToString() + (i + 1).ToString(), wndObject);
                UIImageButton imgFrame = GameTools.GetComponent<UIImageButton>("CatchSlave_Btn_Slave" + (index + 1).ToString() + (i + 1).ToString(), wndObject);
                GameTools.SetFollSMSprite(sprSlave, pl.heads[i], 1);
                GameTools.SetQualitySprite(sprFrame, quality, 1);
                GameTools.SetQualityBtnSprite(imgFrame, quality);
            }
        }
        string col = string.Empty;
        // The name colour compares the entry's level with the player's: higher uses the quality-2
        // colour, lower a grey of 140,140,140, and equal the quality-1 colour. The text reads, for
        // example, "name:25级".
        if (pl.lv > PlayerInfo.GetIns().lv)
        {
            col = GameTools.GetColorByQuality(2);
        }
        else if (pl.lv < PlayerInfo.GetIns().lv)
        {
            col = GameTools.EncodeColor(new Color32((byte)140, (byte)140, (byte)140, 255));
        }
        else
        {
            col = GameTools.GetColorByQuality(1);
        }
        lblName.text = col + pl.name.ToString() + ":" + pl.lv + "级";

        lblFight.text = pl.worth.ToString();
    }
    /// <summary>
    /// 捕获的奴隶的序号
    /// </summary>
    public int SlaveIndex
    {
        get { return slaveIndex; }
        set { slaveIndex = value; }
    }
}
