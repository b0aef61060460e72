/*
 * Shows details for the dropped item whose id is Manager<DropMgr>.GetIns().resid. All content is
 * filled once in InitEvent; Show only opens the panel with its mask, and Close closes it with a
 * delay. InitEvent reads quality and type from the prop data and sets the background colour, large
 * image, type label, name, description and base value. It shows one or two property lines, then
 * lights stars and stone slots from the quality. Each field reads the prop data afresh through
 * BaseData rather than keeping one record.
 */
using UnityEngine;
public class equipDropWnd : PopWndBase
{
    private GameObject equipDrop_info_panel;
    private GameObject equipDrop_info_mask;
    public equipDropWnd()
    {

    }

    public override void InitEvent()
    {

        UIViewport uiv = GameTools.GetComponent<UIViewport>("equipDrop_Cam_Draggables", wndObject);
        uiv.sourceCamera = GameTools.GetUICamera();
        GameTools.EventClick("equipDrop_btn_upGradeBt", wndObject, "equiplist");
        GameTools.EventClick("equipDrop_btn_changeBt", wndObject, "closes");
        // Quality sets the background colour, the base value, the number of lit stars and the
        // number of stone slots shown.
        int resQuality = int.Parse(BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["quality"].ToString());
        int resType1 = int.Parse(BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["cType"].ToString());

        UISprite sprite_weaponThreeColorBg = GameTools.GetComponent<UISprite>("equipDrop_Sprite", wndObject);
        if (sprite_weaponThreeColorBg != null)
        {
            sprite_weaponThreeColorBg.color = GameTools.GetColor(resQuality);
        }
        UITexture equipImg = GameTools.GetComponent<UITexture>("equipDrop_Img_EquipImage", wndObject);
        GameTools.SetEquipLGSprite(equipImg, Manager<DropMgr>.GetIns().resid, 1f);
        
        UISprite pro1 = GameTools.GetComponent<UISprite>("equipDrop_Sprt_Pro1", wndObject);
        UISprite pro2 = GameTools.GetComponent<UISprite>("equipDrop_Sprt_Pro2", wndObject);
        
        UILabel valueLevelLabel = GameTools.GetComponent<UILabel>("equipDrop_text_LvLabel", wndObject);
        UILabel EquipTypeLabelValue = GameTools.GetComponent<UILabel>("equipDrop_EquipType_Background_Label", wndObject);

        GameTools.SetEquipmentTypeLabel(EquipTypeLabelValue, Manager<DropMgr>.GetIns().resid);

        // The level label is always set to "1".
        valueLevelLabel.text = "1";

        UILabel equipNameLabelValue = GameTools.GetComponent<UILabel>("equipDrop_text_Name", wndObject);
        equipNameLabelValue.text = BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["name"].ToString();

        UILabel equipImageDesLabelValue = GameTools.GetComponent<UILabel>("equipDrop_text_Des", wndObject);
        equipImageDesLabelValue.text = BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["des"].ToString();

        ZhanLiPanel zhanliLabelValue = GameTools.GetComponent<ZhanLiPanel>("equipDrop_text_PriceNumLb", wndObject);
        zhanliLabelValue.text = Manager<LineUpMgr>.GetIns().GetEquipBaseValue(resQuality).ToString();
        if (resType1 == 4 || resType1 == 11 || resType1 == 12 || resType1 == 13)
        {
            float leadvalue = Manager<LineUpMgr>.GetIns().GetEquipBaseValue(resQuality);
        }

        // Property2 equal to 0 hides the whole second property row. Any other value sets its icon
        // and "+value" text. Property1 is always shown.
        if (int.Parse(BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["Property2"].ToString()) != 0)
        {
            GameTools.SetEquipProSprite(pro2, int.Parse(BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["Property2"].ToString()));
            UILabel equipPro2Value = GameTools.GetComponent<UILabel>("equipDrop_Lbl_Pro2", wndObject);
            equipPro2Value.text = "+" + BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["Property2value"];
        }
        else
        {
            GameObject equipDrop_Obj_Pro2 = GameTools.GetGameObject("equipDrop_Obj_Pro2", wndObject);
            equipDrop_Obj_Pro2.SetActive(false);
        }
        GameTools.SetEquipProSprite(pro1, int.Parse(BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["Property1"].ToString()));
        UILabel equipPro1Value = GameTools.GetComponent<UILabel>("equipDrop_Lbl_Pro1", wndObject);
        equipPro1Value.text = "+" + BaseData.GetInst().GetPropData(Manager<DropMgr>.GetIns().resid)["Property1value"];

        GameObject[] starArray = getStarArray();
        // Lights as many stars as the quality, up to all five. For example, quality 3 shows stars
        // 1 to 3 and hides stars 4 and 5.
        for(int i = 0; i < starArray.Length; i++)
        {
            starArray[i].SetActive(resQuality > i);
        }

        // Stone slots shown: none for quality 0 or 1, one for 2, two for 3, and all three for 4 or
        // more. A negative quality matches no branch and leaves the slots as they were.
        if(resQuality == 0)
        {
            GameObject equipDrop_obj_Storn1 = GameTools.GetGameObject("equipDrop_obj_Storn1", wndObject);
            equipDrop_obj_Storn1.SetActive(false);
            GameObject equipDrop_obj_Storn2 = GameTools.GetGameObject("equipDrop_obj_Storn2", wndObject);
            equipDrop_obj_Storn2.SetActive(false);
            GameObject equipDrop_obj_Storn3 = GameTools.GetGameObject("equipDrop_obj_Storn3", wndObject);
            equipDrop_obj_Storn3.SetActive(false);
        }
        else if (resQuality == 1)
        {
            GameObject equipDrop_obj_Storn1 = GameTools.GetGameObject("equipDrop_obj_Storn1", wndObject);
            equipDrop_obj_Storn1.SetActive(false);
            GameObject equipDrop_obj_Storn2 = GameTools.GetGameObject("equipDrop_obj_Storn2", wndObject);
            equipDrop_obj_Storn2.SetActive(false);
            GameObject equipDrop_obj_Storn3 = GameTools.GetGameObject("equipDrop_obj_Storn3", wndObject);
            equipDrop_obj_Storn3.SetActive(false);
        }
        else if (resQuality == 2)
        {
            GameObject equipDrop_obj_Storn1 = GameTools.GetGameObject("equipDrop_obj_Storn1", wndObject);
            equipDrop_obj_Storn1.SetActive(true);
            GameObject equipDrop_obj_Storn2 = GameTools.GetGameObject("equipDrop_obj_Storn2", wndObject);
            equipDrop_obj_Storn2.SetActive(false);
            GameObject equipDrop_obj_Storn3 = GameTools.GetGameObject("equipDrop_obj_Storn3", wndObject);
            equipDrop_obj_Storn3.SetActive(false);
        }
        else if(resQuality == 3)
        {
            GameObject equipDrop_obj_Storn1 = GameTools.GetGameObject("equipDrop_obj_Storn1", wndObject);
            equipDrop_obj_Storn1.SetActive(true);
            GameObject equipDrop_obj_Storn2 = GameTools.GetGameObject("equipDrop_obj_Storn2", wndObject);
            equipDrop_obj_Storn2.SetActive(true);
            GameObject equipDrop_obj_Storn3 = GameTools.GetGameObject("equipDrop_obj_Storn3", wndObject);
            equipDrop_obj_Storn3.SetActive(false);
        }
        else if (resQuality >= 4)
        {
            GameObject equipDrop_obj_Storn1 = GameTools.GetGameObject("equipDrop_obj_Storn1", wndObject);
            equipDrop_obj_Storn1.SetActive(true);
            GameObject equipDrop_obj_Storn2 = GameTools.GetGameObject("equipDrop_obj_Storn2", wndObject);
            equipDrop_obj_Storn2.SetActive(true);
            GameObject equipDrop_obj_Storn3 = GameTools.GetGameObject("equipDrop_obj_Storn3", wndObject);
            equipDrop_obj_Storn3.SetActive(true);
        }
    }

    GameObject[] starArray;
    /// <summary>
    /// Looks up equipDrop_Obj_Star1 to equipDrop_Obj_Star5 on the first call and returns the cached
    /// array afterwards.
    /// </summary>
    GameObject[] getStarArray()
    {
        if(starArray == null)
        {
            starArray = new GameObject[5];
            for(int i = 0; i < starArray.Length; i++)
            {
                starArray[i] = GameTools.GetGameObject("equipDrop_Obj_Star"+ (i + 1), wndObject);
            }
        }
        return starArray;
    }

    public override void Show()
    {
        // Show only opens the panel; its content was filled in InitEvent.
        equipDrop_info_panel = GameTools.GetGameObject("equipDrop_info_panel", wndObject);
        equipDrop_info_mask = GameTools.GetGameObject("equipDrop_info_mask", wndObject);
        Show(equipDrop_info_panel, equipDrop_info_mask);
    }

    public override void Close()
    {
        base.delayClose();
    }
}
