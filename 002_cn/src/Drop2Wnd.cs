/*
 * Builds a small drop pop-up for the item DropMgr currently holds. InitEvent reads its resid and
 * count, looks up quality, cType and name in the prop table, and fills the frame, name and count.
 * cType then decides which extra button is enabled and which sprite setter draws the image. Show
 * opens the panel together with its mask.
 */
using UnityEngine;

public class Drop2Wnd: SmallPopWndBase
{
	private UILabel lblTopInfor; //Tip:业务上存储的关于物品的名称的标签
    private UILabel lblName; //Tip:业务上存储的关于物品名称的标签
    private UILabel lblNum; //Tip:业务上存储的关于物品数量的标签
    /// <summary>
    /// 顶部背景底框
    /// </summary>
    private UISprite sprtFrame; //Tip:顶部背景底框
    /// <summary>
    /// 与其他模块的贴图是一样的
    /// </summary>
    private UISprite sprtImg; //Tip:与其他模块的贴图是一样的
    private UIAtlas atlasFrame; 
    private UIAtlas atlasFollSM;
    private UILabel atlasbtnType;

	public Drop2Wnd () {}
	
	public override void InitEvent ()
	{
        // These locals share their names with the class fields, which this method never assigns.
        UISprite sprtFrame = GameTools.GetComponent<UISprite>("Drop2_Sprt_Frame", wndObject);
        int quality = int.Parse(BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["quality"].ToString());
        GameTools.SetQualitySprite(sprtFrame, quality);
        // Each read goes back to the prop table for the same resid, so all of them depend on that
        // row holding quality, cType and name.
        int cType = int.Parse(BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["cType"].ToString());
        UILabel lblName = GameTools.GetComponent<UILabel>("Drop2_Lbl_Name", wndObject);
        lblName.text = GameTools.GetColorByQuality(quality) + BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["name"].ToString();
        UILabel lblNum = GameTools.GetComponent<UILabel>("Drop2_Lbl_Num", wndObject);
        lblNum.text = Manager<DropMgr>.GetIns().count.ToString();
        // cType enables at most one extra button: 1 enables the soul list button, 3 the second
        // soul list button, and 14 to 16 the use button. Any other type, such as 2, enables none.
        if (cType == 1)
        {
            lblName.text += "碎片";
            GameObject btnSoulList = GameTools.GetGameObject("Drop2_Btn_SoulList",wndObject);
            btnSoulList.SetActive(true);
            GameTools.EventClick("Drop2_Btn_SoulList", wndObject, "OnSoulListBtnClick");
        }
        else if (cType == 3)
        {
            GameObject btnSoulList1 = GameTools.GetGameObject("Drop2_Btn_SoulList1", wndObject);
            btnSoulList1.SetActive(true);
            GameTools.EventClick("Drop2_Btn_SoulList1", wndObject, "SoulHight2");
        }
        else if (cType == 14|| cType == 15 || cType == 16)
        {
            GameObject shiyong = GameTools.GetGameObject("Drop2_Btn_shiyong",wndObject);
            shiyong.SetActive(true);
            GameTools.EventClick("Drop2_Btn_shiyong", wndObject, "openequip");
        }
        GameTools.EventClick("Drop2_DialogCloseBtn", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("Drop2_DialogCloseBtn1", wndObject, "OnCloseBtnClick");
        // A second cType chain picks the image setter. For example, cType 15 gets the material
        // sprite after enabling the use button above, cType 12 gets the equipment sprite with no
        // extra button, and unlisted types fall back to the generic icon.
        if (cType == 1)
        {
            UISprite sprtImg = GameTools.GetComponent<UISprite>("Drop2_Sprt_Img", wndObject);
            GameTools.SetFollSMSprite(sprtImg, Manager<DropMgr>.GetIns().resid);
        }
        else if(cType == 4 || cType == 11 || cType == 12 || cType == 13)
        {
            UISprite sprtImg = GameTools.GetComponent<UISprite>("Drop2_Sprt_Img", wndObject);
            GameTools.SetEquipSMSprite(sprtImg, Manager<DropMgr>.GetIns().resid);
        }
        else if (cType == 3)
        {
            UISprite sprtImg = GameTools.GetComponent<UISprite>("Drop2_Sprt_Img", wndObject);
            GameTools.SetSkillSMSprite(sprtImg, Manager<DropMgr>.GetIns().resid);
        }
        else if ((cType == 14)||(cType == 15)||(cType == 16))
        {
            UISprite sprtImg = GameTools.GetComponent<UISprite>("Drop2_Sprt_Img", wndObject);
            GameTools.SetMaterialSMSprite(sprtImg, Manager<DropMgr>.GetIns().resid);
        }
        else
        {
            UISprite sprtImg = GameTools.GetComponent<UISprite>("Drop2_Sprt_Img", wndObject);
            GameTools.SetIconSprite(sprtImg, Manager<DropMgr>.GetIns().resid);
        }
	}
	
	public override void Show()
	{
		Show (GameTools.GetGameObject("Drop2_panel", wndObject), GameTools.GetGameObject("Drop2_mask", wndObject));
	}

    public override void Close()
    {
        delayClose();
    }
}
