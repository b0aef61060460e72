/*
 * The share button picks a tip template by the class that ReceiveAwardMgr.GetRaclass returns and
 * fills in values with the share URL text. Share then hands the result to Main.CallShare. Classes
 * not listed do nothing.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ReceiveAwardEvent : BaseEvent
{
    public ReceiveAwardEvent()
    {

    }
    void Start()
    {

    }

    public void OnCloseBtuClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_ReceiveAward);
    }

    void OnGameSharingBtuClick()
    {
        string text = string.Empty;
        switch (Manager<ReceiveAwardMgr>.GetIns().GetRaclass())
        {
            case ReceiveAwardMgr.RACLASS.RA_SLAVE:
                text = BaseData.GetInst().GetTips(ReflectionData.Share_GetSlave, GameTools.GetShareUrlText);  //金矿
                Share("擎天柱 OnLine", text);
                break;
            case ReceiveAwardMgr.RACLASS.RA_SOCIETY:
                int id = Manager<ReceiveAwardMgr>.GetIns().GetSocirtyChapterID();
                IDictionary data = BaseData.GetInst().GetMixData(id);
                text = BaseData.GetInst().GetTips(ReflectionData.Share_GetSociety, data[GameDataKey.DNAME].ToString(), GameTools.GetShareUrlText);  //扫荡
                Share("擎天柱 OnLine", text);
                break;
            case ReceiveAwardMgr.RACLASS.RA_SUPPRESS:
                // Only a last-week rank of 50 or better is shared; otherwise a tip is shown
                // instead.
                if (Manager<SuppressMgr>.GetIns().lastWeekRank <= 50)
                {
                    text = BaseData.GetInst().GetTips(ReflectionData.Share_GetSuppress, Manager<SuppressMgr>.GetIns().lastWeekRank.ToString(), GameTools.GetShareUrlText);   //护国平乱
                    Share("擎天柱 OnLine", text);
                }
                else
                {
                    GameTools.ShowTips("护国平乱分享需排名前50！");
                }
                break;
            case ReceiveAwardMgr.RACLASS.RA_VIP:
                // Shares the nVip count plus one, so an nVip of 6 is shown as 7.
                int days = Manager<ReceiveAwardMgr>.GetIns().nVip + 1;
                text = BaseData.GetInst().GetTips(ReflectionData.Share_GetVIP, days.ToString(), GameTools.GetShareUrlText);  //vip
                Share("擎天柱 OnLine", text);
                break;
            case ReceiveAwardMgr.RACLASS.RA_LunJian:
                text = BaseData.GetInst().GetTips(ReflectionData.Share_GetLunJian, Manager<SwordfightMgr>.GetIns().selfrank.ToString(), GameTools.GetShareUrlText);  //论剑
                Share("擎天柱 OnLine", text);
                break;
        }
    }

    private void Share(string title, string content)
    {
        GameTools.GetMain().GetComponent<Main>().CallShare(content, title, "test description", GameTools.GetShareUrl, Convert.ToString(2), GameTools.GetShareUrl, "擎天柱 OnLine", string.Empty, Main.shareTypes, "ScreenShot.png");
    }
}
