/*
 * Shows obtained packages in a small pop-up. Show opens the panel and then ShowInformation walks
 * PackageMgr's obtained list, resolving each entry's name, count or level, quality frame and image
 * through the prop and mix tables. An entry with resId below 70001 is first mapped through the mix
 * table to an item id, and that id drives the prop lookups. After the walk, PackageMgr's
 * GetRemoveList is called once.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class Drop6Wnd: SmallPopWndBase
{
	private UILabel lblTopInfor; //Tip:业务上存储的关于物品的名称的标签
    private UILabel lblName; //Tip:业务上存储的关于物品名称的标签
    private UILabel lblDes; //Tip:业务上存储的关于物品的描述的标签
    private UILabel lblNum1; //Tip:业务上存储的关于物品数量的标签


	public Drop6Wnd () {}
    /// <summary>
    /// Holds the resId of the last entry ShowInformation processed.
    /// </summary>
    public int ID;
	
	public override void InitEvent ()
	{
        GameTools.EventClick("Drop6_Btn_Confirm", wndObject, "OnConfirmBtnClick");
        GameTools.EventClick("Drop6_Btn_Exit", wndObject, "OnCloseBtnClick");
        GameTools.EventClick("Drop6_btn_Image", wndObject, "OnIamgeBtnClick");
        // ShowInformation writes these cached labels, so they must be found before Show runs.
        lblName = GameTools.GetComponent<UILabel>("Drop6_Lbl_Name", wndObject);
        lblNum1 = GameTools.GetComponent<UILabel>("Drop6_Lbl_Num", wndObject);
	}
	
	public override void Show()
	{
		Show (GameTools.GetGameObject("Drop6_panel", wndObject), GameTools.GetGameObject("Drop6_mask", wndObject));
        ShowInformation();
	}

    public override void Close()
    {      
        delayClose();
    }

    private void ShowInformation()
    {
        // shaizi holds the item id mapped from the mix table. It is only set in the first branch,
        // so an entry that reaches the cType 2 case without passing that branch uses the previous
        // entry's value, or 0 for the first entry.
        int cType = 0;
        int shaizi = 0; 
        List<PackageVo> resList = Manager<PackageMgr>.GetIns().GetObtainPackagelist();
        // Every pass writes to the same widgets, so with several entries the window ends up
        // showing the last one. An empty list leaves the prefab contents untouched and still
        // reaches GetRemoveList.
        for (int i = 0; i < resList.Count; i++)
        {            
            ID = resList[i].resId;
            UISprite sprtImg = GameTools.GetComponent<UISprite>("Drop6_Sprt_Img", wndObject);
            UISprite sprtFrame = GameTools.GetComponent<UISprite>("Drop6_Sprt_Frame1", wndObject);
            UILabel lblNum = GameTools.GetComponent<UILabel>("Drop6_Lbl_Num", wndObject);//lv,count
            UILabel lblTitle = GameTools.GetComponent<UILabel>("Drop6_Lbl_bool", wndObject);//lv,count
            //装备
            if (resList[i].resId < 70001)
            {                            
                //为触发代码作参考
                UIData data = (UIData)this.wndObject.AddComponent("UIData");
                data.Data = resList[i];
                lblTitle.text = "等级：";
                shaizi = int.Parse(BaseData.GetInst().GetMixData(resList[i].resId)["itemid"].ToString());

                string str = GameTools.GetColorByQuality(int.Parse(BaseData.GetInst().GetPropData(shaizi)["quality"].ToString())) + BaseData.GetInst().GetPropData(shaizi)["name"].ToString();
                lblName.text = str;
                lblNum1.text = resList[i].count.ToString();
                cType = int.Parse(BaseData.GetInst().GetPropData(shaizi)["cType"].ToString());
                int quality = int.Parse(BaseData.GetInst().GetPropData(shaizi)["quality"].ToString());
                GameTools.SetQualitySprite(sprtFrame, quality);
                // lblNum is fetched under the same name as lblNum1, and here it is written after
                // the count, with the level from the mix row.
                lblNum.text = BaseData.GetInst().GetMixData(resList[i].resId)["LV"].ToString();
                UIImageButton atlasbtnType1 = GameTools.GetComponent<UIImageButton>("Drop6_btn_Image", wndObject);
                GameTools.SetImgBtn(atlasbtnType1, "AtlasContent4", GameTools.GetQualityFrameName(quality), GameTools.GetQualityFrameName(quality), "Qualitybox2", string.Empty, true);
            }
            else//物品
            {
                ID = resList[i].resId;
                lblTitle.text = "数量：";
                IDictionary info = BaseData.GetInst().GetPropData(resList[i].resId);
                string str = GameTools.GetColorByQuality(int.Parse(BaseData.GetInst().GetPropData(resList[i].resId)["quality"].ToString())) + info["name"].ToString();
                lblName.text = str;
                lblNum1.text = resList[i].count.ToString();
                cType = int.Parse(BaseData.GetInst().GetPropData(resList[i].resId)["cType"].ToString());
                int quality = int.Parse(BaseData.GetInst().GetPropData(resList[i].resId)["quality"].ToString());
                GameTools.SetQualitySprite(sprtFrame, quality);
                UIImageButton atlasbtnType1 = GameTools.GetComponent<UIImageButton>("Drop6_btn_Image", wndObject);
                GameTools.SetImgBtn(atlasbtnType1, "AtlasContent4", GameTools.GetQualityFrameName(quality), GameTools.GetQualityFrameName(quality), "Qualitybox2", string.Empty, true);
            }
            // The image setter is chosen by cType in this order: the material types first, then
            // equipment types 4 and 11 to 13, then 1 (which also adds a suffix to the name), then
            // 2 (which uses the mapped id). Anything else gets the generic icon.
            if ((cType == 14)||(cType == 15)||(cType == 16)||(cType == 7)||(cType == 24)||(cType == 25)||(cType == 26)||(cType == 27)||(cType == 28)||(cType == 29)||(cType == 30)||(cType == 31)||(cType == 21))
            {
                GameTools.SetMaterialSMSprite(sprtImg, resList[i].resId);
            }
            else if (cType == 4 || cType == 11 || cType == 12 || cType == 13)
            {                
                GameTools.SetEquipSMSprite(sprtImg, resList[i].resId);
            }           
            else if (cType == 1)
            {
                lblName.text += "碎片";
                GameTools.SetFollSMSprite(sprtImg, resList[i].resId);
            }
            else if (cType == 2)
            {
                GameTools.SetSkillSMSprite(sprtImg, shaizi);
            }                        
            else 
            {              
                GameTools.SetIconSprite(sprtImg, resList[i].resId);               
            }               
        }
        Manager<PackageMgr>.GetIns().GetRemoveList();        
    }

}
