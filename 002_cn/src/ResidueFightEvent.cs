/*
 * Handles the residue fight window. Messenger events refresh its panel, and the challenge button
 * starts a rush battle against the chosen player. The refresh button sends a refresh request once
 * a silver check passes.
 */
using UnityEngine;

public class ResidueFightEvent : BaseEvent
{
    private ResidueFightWnd residueFightWnd;

    private void Start()
    {
        this.residueFightWnd = (ResidueFightWnd) WndMgr.Instance().GetWnd(0x210);
        Messenger.AddListener(0x280f, new Callback(this.getCanFihgtPlayer));
        Messenger.AddListener(0x2810, new Callback(this.getCHapterFightInfo));
        Messenger.AddListener(0x2814, new Callback(this.getResidueRush));
    }

    public override void Close()
    {
        base.Close();
        Messenger.RemoveListener(0x280f, new Callback(this.getCanFihgtPlayer));
        Messenger.RemoveListener(0x2810, new Callback(this.getCHapterFightInfo));
        Messenger.RemoveListener(0x2814, new Callback(this.getResidueRush));
    }

    public void getCanFihgtPlayer()
    {
        // The can-fight reply clears old entries before redrawing; the chapter info reply redraws
        // without clearing.
        this.residueFightWnd.ClearResidueInfoList();
        this.residueFightWnd.ShowResidueFightPanel();
    }

    public void getCHapterFightInfo()
    {
        this.residueFightWnd.ShowResidueFightPanel();
    }

    public void getResidueRush()
    {
    }

    public void OnClickQiangBtn()
    {
        WndMgr.Instance().CloseWnd(0x210);
        GameObject current = UICamera.currentTouch.current;
        // The window closes first; if the touched object's parent has no UIData, nothing else
        // happens.
        if (current.transform.parent.GetComponent<UIData>() != null)
        {
            UIData component = current.transform.parent.GetComponent<UIData>();
            PlayerInfo data = (PlayerInfo) component.Data;
            // Chapter ID comes from the PlayerPrefs key ResidueID; GetInt returns 0 if it was
            // never stored.
            int residueID = PlayerPrefs.GetInt("ResidueID");
            uint residueIndex = (uint) this.residueFightWnd.GetResidueIndexByData(data);
            SessionMgr.Instance().SendResidueChapterRush(residueIndex, (uint) residueID);
            BattleMgr.GetIns().CanSkip = true;
            BattleMgr.GetIns().ToggleID = -4;
            WndMgr.Instance().ShowWnd(0x1fe);
        }
    }

    public void OnClickRefreshBtn()
    {
        // Silver must be at least level × 50: level 20 needs 1000, so with 999 the tip shows and
        // no request goes out.
        if (PlayerInfo.GetIns().silver < (PlayerInfo.GetIns().lv * 50))
        {
            GameTools.ShowTips(0x31139);
        }
        else
        {
            int residueID = PlayerPrefs.GetInt("ResidueID");
            SessionMgr.Instance().SendResidueChapterRefresh(residueID);
        }
    }

    public void OnCloseClick()
    {
        WndMgr.Instance().CloseWnd(0x210);
    }
}
