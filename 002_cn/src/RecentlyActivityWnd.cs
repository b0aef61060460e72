/*
 * Fills a popup list with one item per enabled activity, each with a button that carries a jump
 * value. InitEvent binds the close click and finds the table. It then calls ShowBaglist, which
 * gets the enabled ids from GetOpenActivityId. For each id it adds an item prefab, fills the
 * item's images, text and jump value from that id's config row, and finally repositions the table.
 */
using System.Collections.Generic;

using UnityEngine;

//最近活动
public class RecentlyActivityWnd : PopWndBase
{
    private UITable RA;
    /// <summary>
    /// Holds the ids found open by GetOpenActivityId, which returns this same list object.
    /// </summary>
    List<int> ActivityId = new List<int>(); //活动id

    public RecentlyActivityWnd()
    {
    }

    /// <summary>
    /// 事件初始化
    /// </summary>
    public override void InitEvent()
    {

        GameTools.EventClick("RecentlyActivity_btn_colos", wndObject, "btn_colos");
        RA = GameTools.GetComponent<UITable>("RecentlyActivity_Tbl_DaoJuTable", wndObject);


        // Must come after RA is assigned, because ShowBaglist adds its children under RA.
        ShowBaglist();
    }


    /// <summary>
    /// 计算面板位移
    /// </summary>
    public override void Show()
    {
        Show(GameTools.GetGameObject("RecentlyActivity_info_panel", wndObject), GameTools.GetGameObject("RecentlyActivity_info_mask", wndObject));
    }

    /// <summary>
    /// 窗口关闭
    /// </summary>
    public override void Close()
    {
        delayClose();
   }


    /// <summary>
    /// 查询开启的活动并赋值相关信息
    /// </summary>
    public void ShowBaglist()
    {
        List<int> b = GetOpenActivityId();
        for (int k = 0; k < b.Count; k++)
        {
            GameObject item = NGUITools.AddChild(RA.gameObject, PrefabMgr.Instance().GetPrefab("RecentlyActivityItem"));
            //设置跳转界面
            UIData udataj = GameTools.GetGameObject("RecentlyActivityItem_Btn_Buy", item).AddComponent<UIData>();
            // The row's jump value is stored as a string on the buy button's UIData, alongside the
            // click that is routed to OnBagItemBtnClick on wndObject.
            udataj.Data = BaseData.GetInst().GetMixData(b[k])["jump"].ToString();
            GameTools.EventClick("RecentlyActivityItem_Btn_Buy", item, wndObject, "OnBagItemBtnClick");
            GameTools.GetComponent<UIButtonMessage>("RecentlyActivityItem_Btn_Buy", item).limitPressTime = false;

            //data赋值传参
            UIData f = item.AddComponent("UIData") as UIData;
            // The item root holds its activity id as an int in a second UIData.
            f.Data = b[k];
            //更改背景
            string picj = BaseData.GetInst().GetMixData(b[k])["Background"].ToString();
            UISprite picbackj = GameTools.GetComponent<UISprite>("RI_img_BackgroundPeople", item);
            GameTools.SetImage(picbackj, "AtlasContent11", picj);
            //更改标题
            string titlej = BaseData.GetInst().GetMixData(b[k])["icon"].ToString();
            UISprite wordsheadj = GameTools.GetComponent<UISprite>("RI_img_Title", item);
            GameTools.SetImage(wordsheadj, "AtlasContent11", titlej);
            // A textdirection of 2 moves both the title and the description to fixed positions;
            // any other value keeps the prefab layout.
            if (int.Parse(BaseData.GetInst().GetMixData(b[k])["textdirection"].ToString()) == 2)
            {
                wordsheadj.transform.localPosition = new Vector3(66.0f, 46.0f, 0);
            }
            //更改文本
            UILabel seedj = GameTools.GetComponent<UILabel>("RI_text_des", item);

            if (int.Parse(BaseData.GetInst().GetMixData(b[k])["textdirection"].ToString()) == 2)
            {
                seedj.transform.localPosition = new Vector3(-26, 14, -1);
            }

            seedj.text = BaseData.GetInst().GetMixData(b[k])["text"].ToString();
        }
        // Lays out every added item at once, after the loop.
        RA.Reposition(); 
    }
    /// <summary>
    /// 查询办理信息开启活动的id
    /// </summary>
    /// <returns>The open activity identifier.</returns>
    public List<int> GetOpenActivityId()
    {
        // The upper bound is exclusive, so only 400301 and 400302 are checked; each is added when
        // its status parses to 1.
        for (int i = 400301; i < 400303; i++)
        {
            int b = int.Parse(BaseData.GetInst().GetMixData(i)["status"].ToString());
            if (b == 1)
                ActivityId.Add(i);
        }
        return ActivityId;
    }
}
