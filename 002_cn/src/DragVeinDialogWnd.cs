/*
 * Shows a small popup for a dragon-nest record, with close, exit and go buttons and a content
 * label whose text depends on the record's quality.
 */
using UnityEngine;

/// <summary>
/// 龙脉弹窗
/// </summary>
public class DragVeinDialogWnd : SmallPopWndBase
{
    //当前的龙脉数据
    private DragonNestVo nestVo;

    //弹窗内容
    private UILabel lblContent;

    public override void InitEvent()
    {
        // Close and exit buttons share OnCloseBtnClick.
        GameTools.EventClick("DragVeinDialog_Btn_Close", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("DragVeinDialog_Btn_Exit", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("DragVeinDialog_Btn_Go", wndObject, "OnGoBtnClick");

        lblContent = GameTools.GetComponent<UILabel>("DragVeinDialog_Lbl_Content", wndObject);
    }

    public override void Show()
    {
        // Passes the dialog panel and its mask to SmallPopWndBase.Show.
        base.Show(GameTools.GetGameObject("DragVeinDialog_panel", wndObject),
          GameTools.GetGameObject("DragVeinDialog_mask", wndObject));
    }

    public override void Close()
    {
        delayClose();
    }


    public DragonNestVo GetNestVo()
    {
        return nestVo;
    }

    /// <summary>
    /// 绑定数据
    /// </summary>
    /// <param name="nv"></param>
    public void SetDragVein(DragonNestVo nv)
    {
        // Kept for GetNestVo; the text is the tip with id 201366 fetched with a colour word chosen
        // by Quality, where 1 to 4 map to 白, 绿, 蓝 and 紫 and any other value falls back to 白.
        this.nestVo = nv;

        //按品质显示相应的内容
        if (nv.Quality == 1)
        {
            //白
            lblContent.text = BaseData.GetInst().GetTips(201366, "白");
        }
        else if (nv.Quality == 2)
        {
            //绿
            lblContent.text = BaseData.GetInst().GetTips(201366, "绿");
        }
        else if (nv.Quality == 3)
        {
            //蓝
            lblContent.text = BaseData.GetInst().GetTips(201366, "蓝");
        }
        else if (nv.Quality == 4)
        {
            //紫
            lblContent.text = BaseData.GetInst().GetTips(201366, "紫");
        }
        else
        {
            //讯息错误，都显示白
            lblContent.text = BaseData.GetInst().GetTips(201366, "白");
        }
    }


}
