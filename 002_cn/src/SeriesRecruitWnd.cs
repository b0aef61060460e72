/*
 * Shows the results of a ten-pull recruit, one grid item per FollowerVo from MallMgr, each with a
 * quality frame, portrait, name, hero or fragment label and a count. InitEvent must cache the grid
 * before Show, which calls ShowSeriesRecruitPanle right after base.Show. Items are added without
 * clearing the grid first. Close slides the panel down while fading the mask.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

/*
 * 类说明	：系列招募结果界面
 */
public class SeriesRecruitWnd : BaseWnd
{
    private GameObject SeriesRecruit_info_panel; //面板父控件
    private GameObject SeriesRecruit_info_mask; //灰色背景父控件

    private UIGrid seriesRecruitTable;  //展示英雄父控件


    private UILabel seriesRecruit_text_lab;  //文本提示

    /// <summary>
    /// These widget fields are overwritten for each item, so after a build they point into the last
    /// one.
    /// </summary>
    private UILabel seriesRecruitName; //英雄名字
    private UILabel seriesRecruitType; //英雄类型(碎片,英雄)
    private UILabel seriesRecruitNum; //英雄数量
    private UISprite seriesRecruitImg; // 英雄图片
    private UISprite seriesRecruitFrame; //英雄颜色的外边框
    private UIImageButton seriesRecruitHighFrame; //点击英雄放大
    public UIPanel seriesRecruit_info_ListPanel; //裁剪窗口



    public override void InitEvent()
    {
        base.InitEvent();
        SeriesRecruit_info_panel = GameTools.GetGameObject("SeriesRecruit_info_panel", wndObject);
        SeriesRecruit_info_mask = GameTools.GetGameObject("SeriesRecruit_info_mask", wndObject);
        seriesRecruitTable = GameTools.GetComponent<UIGrid>("SeriesRecruit_Tbl_Table", wndObject);
        seriesRecruit_info_ListPanel = GameTools.GetComponent<UIPanel>("SeriesRecruit_info_ListPanel", wndObject);
        seriesRecruit_text_lab = GameTools.GetComponent<UILabel>("SeriesRecruit_text_lbl", wndObject);//文本提示

        GameTools.EventClick("SeriesRecruit_Btn_close", wndObject, "OnCloseClick");
        GameTools.EventClick("SeriesRecruit_Btn_Ten", wndObject, "OnSeriesRecruitBtnClick");
    }


    public override void Show()
    {
        base.Show();
        ShowSeriesRecruitPanle();
    }
    public override void Close()
    {
        base.delayClose();
        // The panel moves to y -2 and the mask fades to transparent black over the same 0.5
        // seconds.
        iTween.MoveTo(SeriesRecruit_info_panel, iTween.Hash("y", -2f, "time", 0.5f, "easetype", "easeInCubic"));//退出招募界面
        TweenColor.Begin(SeriesRecruit_info_mask, 0.5f, new Color(0f, 0f, 0f, 0f));
    }



    // 创建出10连招募结果的界面
    public void ShowSeriesRecruitPanle()
    {
        List<FollowerVo> list = Manager<MallMgr>.GetIns().GetFollowerList(); //获得结果的英雄或碎片列表

        for (int i = 0; i < list.Count; i++)
        {
            // Each item carries its FollowerVo as UIData, and its enlarge button reports to
            // wndObject.
            GameObject go = NGUITools.AddChild(seriesRecruitTable.gameObject, PrefabMgr.Instance().GetPrefab("SeriesRecruitItem"));
            UIData uiData = (UIData)go.AddComponent("UIData");
            uiData.Data = list[i];     //英雄对象传给列表项
            GameTools.EventClick("SeriesRecruit_HighFrame", go, wndObject, "OnSeriesRecruitHighFrame");
            SetSeriesRecruitInfo(go);
        }

        // With showFlag 1 the counter tip 201508 is shown; otherwise the label is hidden.
        if (Manager<MallMgr>.GetIns().showFlag == 1)
        {  //开启host计数限制, 显示.....;
            NGUITools.SetActive(seriesRecruit_text_lab.gameObject, true);
            seriesRecruit_text_lab.text = BaseData.GetInst().GetTips(201508);
        }
        else
        {
            NGUITools.SetActive(seriesRecruit_text_lab.gameObject, false);
            
        }

        
        // Run once after all items are added so the grid lays them out together.
        seriesRecruitTable.Reposition();
        
    }


    /*
     * 英雄信息赋值
     */
    private void SetSeriesRecruitInfo(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        seriesRecruitName = GameTools.GetComponent<UILabel>("SeriesRecruit_Label_Name", obj);
        seriesRecruitType = GameTools.GetComponent<UILabel>("SeriesRecruit_Label_FollType", obj);
        seriesRecruitNum = GameTools.GetComponent<UILabel>("SeriesRecruit_Label_Num", obj);
        seriesRecruitImg = GameTools.GetComponent<UISprite>("SeriesRecruit_Sprite_Img", obj);
        seriesRecruitFrame = GameTools.GetComponent<UISprite>("SeriesRecruit_Sprite_Frame", obj);
        seriesRecruitHighFrame = GameTools.GetComponent<UIImageButton>("SeriesRecruit_HighFrame", obj);

        UIData uiData = (UIData)obj.GetComponent("UIData");
        if (uiData != null)
        {
            FollowerVo vo = (FollowerVo)uiData.Data;
            // Reads the prop table and its quality column, not the mix table and CEDuality as
            // RecruitWnd does.
            IDictionary dic = BaseData.GetInst().GetPropData(vo.resId);

            int quality = int.Parse(dic["quality"].ToString());

            GameTools.SetQualitySprite(seriesRecruitFrame, quality); //设置随着颜色的色框
            GameTools.SetQualityBtnSprite(seriesRecruitHighFrame, quality); //设置保存在image里的sprite可以随着颜色变换
            GameTools.SetFollSMSprite(seriesRecruitImg, vo.resId);  // 英雄头像
            
            // Type 1 is labelled as a hero and any other type as a fragment; the name line is the
            // same either way.
            if (vo.type == 1)
            {
                seriesRecruitName.text = GameTools.GetColorByQuality(int.Parse(dic["quality"].ToString())) + dic["name"].ToString();
                seriesRecruitType.text = GameTools.GetColorByQuality(int.Parse(dic["quality"].ToString())) + "英雄";
            }
            else
            {
                seriesRecruitName.text = GameTools.GetColorByQuality(int.Parse(dic["quality"].ToString())) + dic["name"].ToString();
                seriesRecruitType.text = GameTools.GetColorByQuality(int.Parse(dic["quality"].ToString())) + "碎片";
            }
            seriesRecruitNum.text = vo.count.ToString();
        }
    }
}
