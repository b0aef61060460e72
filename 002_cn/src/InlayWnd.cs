/*
 * Shows one piece of equipment in a popup, with its quality colour, stars, two property rows and
 * up to three gem sockets, and records the gems the player places before confirming. InitEvent
 * must run first: it finds the widgets by name under wndObject, hooks click handlers by method
 * name, makes sure each socket has a UIData, and allocates gemsID. SetEquip then fills the panel
 * from the equipment and its BaseData prop row, and draws each existing hole through SetItem.
 * InLay and CancelInlay update both a socket's display and gemsID, which GetInlayGemArr hands out.
 * IsContainType reads the gem id that SetItem last stored in each socket's UIData.
 */
using System.Collections;
using UnityEngine;

public class InlayWnd: PopWndBase
{
    private GameObject objPro2;
    private UITexture sprtEquipImg;
    private UILabel labelEquipType;
    private UISprite sprtPro1;
    private UISprite sprtPro2;
    private UILabel lblName;
    private UILabel lblLv;
    private UILabel lblPro1;
    private UILabel lblPro2;
    /// <summary>
    /// Five star objects; SetEquip turns on the first `quality` of them and hides the rest.
    /// </summary>
    private GameObject[] arrStar;
    /// <summary>
    /// The three socket objects; each one's UIData holds the gem resId, 0 or null that SetItem last
    /// gave it.
    /// </summary>
    private GameObject[] arrStornItems;
    private EquipVo equipVo;
    /// <summary>
    /// Counts the non-zero holes found by SetEquip; Split lowers it by one.
    /// </summary>
    private int iGemNum;
    /// <summary>
    /// Gem resIds placed in this popup, one per socket, with 0 meaning none; the equipment's own
    /// holes are not copied in here.
    /// </summary>
    private uint[] gemsID;
    private UISprite bgSprite;

    public override void InitEvent()
    {
        GameTools.EventClick("Inlay_button_Quit", wndObject, "OnQuitBtnClick");
        GameTools.EventClick("Inlay_button_ok", wndObject, "OnOktBtnClick");
        bgSprite = GameTools.GetComponent<UISprite>("Inlay_Img_Box_BG", wndObject);
        objPro2 = GameTools.GetGameObject("Inlay_Obj_equipPropertyPanel2", wndObject);
        sprtEquipImg = GameTools.GetComponent<UITexture>("Inlay_Img_equip", wndObject);
        labelEquipType = GameTools.GetComponent<UILabel>("Inlay_EquipType_Background_Label", wndObject);
        sprtPro1 = GameTools.GetComponent<UISprite>("Inlay_Img_equipProperty1", wndObject);
        sprtPro2 = GameTools.GetComponent<UISprite>("Inlay_Img_equipProperty2", wndObject);
        lblName = GameTools.GetComponent<UILabel>("Inlay_Label_equipName", wndObject);
        lblLv = GameTools.GetComponent<UILabel>("Inlay_Lable_lv", wndObject);
        lblPro1 = GameTools.GetComponent<UILabel>("Inlay_Lable_Property1Num", wndObject);
        lblPro2 = GameTools.GetComponent<UILabel>("Inlay_Lable_Property2Num", wndObject);
        arrStar = new GameObject[5];
        for (int i = 0; i < arrStar.Length; i++)
        {
            // Widget names count from 1, so index 0 looks up "Inlay_Img_Star1".
            arrStar[i] = GameTools.GetGameObject("Inlay_Img_Star" + (i + 1), wndObject);
        }
        arrStornItems = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            arrStornItems[i] = GameTools.GetGameObject("Inlay_Obj_StoreSM" + (i + 1), wndObject);
            // Adding UIData here lets SetItem and IsContainType use Data later without a missing
            // component.
            if (arrStornItems[i].GetComponent<UIData>() == null)
            {
                arrStornItems[i].AddComponent<UIData>();
            }
            // All three frames share the same handler name.
            GameTools.EventClick("Inlay_Sprt_StoreFrame" + (i + 1), wndObject, "OnStoreSMFrameClick");
        }

        gemsID = new uint[3];
    }

    public override void Show()
    {
        Show(wndObject);
    }

    public override void Close()
    {
        delayClose();
    }

    /// <summary>
    /// gemsID is cleared before the null check, so SetEquip(null) drops pending gems but leaves the
    /// old widgets on screen.
    /// </summary>
    public void SetEquip(EquipVo e)
    {
        equipVo = e;
        for (int i = 0; i < 3; i++)
        {
            gemsID[i] = 0;
        }

        if (equipVo == null)
        {
            return;
        }

        iGemNum = 0;
        IDictionary dic = BaseData.GetInst().GetPropData(equipVo.resId);
        // Quality is parsed from the table's text; it picks the background colour and the star
        // count, e.g. 3 lights stars 1 to 3 and hides stars 4 and 5.
        int quality = int.Parse(dic["quality"].ToString());

        if (bgSprite != null)
        {
            bgSprite.color = GameTools.GetColor(quality);
        }

        GameTools.SetEquipLGSprite(sprtEquipImg, equipVo.resId);
        GameTools.SetEquipmentTypeLabel(labelEquipType, equipVo.resId);

        string name = dic["name"].ToString();
        lblName.text = name;
        lblLv.text = equipVo.lv.ToString();

        GameTools.SetEquipProSprite(sprtPro1, int.Parse(dic["Property1"].ToString()));
        lblPro1.text = equipVo.propertyValue1.ToString();

        // A Property2 of 0 means the item has no second property, so its whole row is hidden.
        if (int.Parse(dic["Property2"].ToString()) != 0)
        {
            NGUITools.SetActive(objPro2, true);
            GameTools.SetEquipProSprite(sprtPro2, int.Parse(dic["Property2"].ToString()));
            lblPro2.text = equipVo.propertyValue2.ToString();
        }
        else
        {
            NGUITools.SetActive(objPro2, false);
        }

        for (int i = 0; i < quality && i < arrStar.Length; i++)
        {
            arrStar[i].SetActive(true);
        }
        for (int i = quality; i < arrStar.Length; i++)
        {
            arrStar[i].SetActive(false);
        }

        int nHole = 0;
        // Each hole entry is a gem resId with 0 for an empty slot, e.g. hole {g, 0} shows two
        // sockets, one of them filled, sets iGemNum to 1 and hides the third.
        int[] arrHole = equipVo.hole;

        if (arrHole != null)
        {
            nHole = arrHole.Length;
            for (int i = 0; i < nHole; i++)
            {
                NGUITools.SetActive(arrStornItems[i], true);
                if (arrHole[i] != 0)
                {
                    iGemNum++;
                }

                SetItem(i, arrHole[i]);
            }
        }

        // Sockets beyond the hole count stay hidden; with a null hole array all three are hidden.
        for (int i = nHole; i < 3; i++)
        {
            NGUITools.SetActive(arrStornItems[i], false);
        }
    }

    public EquipVo GetEquip()
    {
        return equipVo;
    }

    public uint[] GetInlayGemArr()
    {
        return gemsID;
    }

    /// <summary>
    /// data must be null or a boxed int, because the (int) unboxing throws InvalidCastException for
    /// any other boxed type, such as a uint.
    /// </summary>
    public void SetItem(int index, System.Object data)
    {
        GameObject store = GameTools.GetGameObject("Inlay_Obj_StoreSM" + (index + 1), wndObject);
        UIData itemdata = store.GetComponent<UIData>();
        itemdata.Data = data;

        GameObject lb1 = GameTools.GetGameObject("Inlay_Lable_AddGem" + (index + 1), wndObject);
        GameObject fullPanel = GameTools.GetGameObject("Inlay_Obj_funllPanel" + (index + 1), wndObject);

        UISprite frame = GameTools.GetComponent<UISprite>("Inlay_Sprt_StoreFrame" + (index + 1), wndObject);
        UISprite itemimg = GameTools.GetComponent<UISprite>("Inlay_Sprt_StoreImg" + (index + 1), wndObject);

        // An empty socket falls back to the quality-1 frame.
        int quality = 1;

        // 不显示镶嵌的宝石
        if (data == null || (int)data == 0)
        {
            NGUITools.SetActive(lb1, true);
            NGUITools.SetActive(fullPanel, false);
            GameTools.SetQualitySprite(frame, quality);
        }
        else
        {
            NGUITools.SetActive(lb1, false);
            NGUITools.SetActive(fullPanel, true);

            UISprite bg = GameTools.GetComponent<UISprite>("Inlay_Img_Gem" + (index + 1) + "Property", wndObject);
            UILabel fullname = GameTools.GetComponent<UILabel>("Inlay_LablegemName" + (index + 1), wndObject);
            UILabel fullnum = GameTools.GetComponent<UILabel>("Inlay_Lable_properNum" + (index + 1), wndObject);

            // A filled socket takes its frame quality, property icon, name and value from the
            // gem's own prop row.
            IDictionary dic = BaseData.GetInst().GetPropData((int)data);
            quality = int.Parse(dic["quality"].ToString());
            GameTools.SetQualitySprite(frame, quality);
            GameTools.SetMaterialSMSprite(itemimg, (int)data);

            GameTools.SetEquipProSprite(bg, int.Parse(dic["Property1"].ToString()));
            fullname.text = dic["name"].ToString();
            fullnum.text = dic["Property1value"].ToString();
        }
    }

    // 放置一个宝石, 位置是空的.
    public void InLay(int resID, int pos)
    {
        // Only sockets 0 to 2 exist; any other position is ignored without a message.
        if (pos < 0 || pos >= 3)
        {
            return;
        }

        SetItem(pos, resID);
        // The id is stored as uint, since that is the element type of gemsID.
        gemsID[pos] = (uint)resID;
    }

    // 取消镶嵌.
    public void CancelInlay(int pos)
    {
        if (pos < 0 || pos >= 3)
        {
            return;
        }

        // Passing null takes SetItem's empty path, so the socket's UIData.Data becomes null.
        SetItem(pos, null);
        gemsID[pos] = 0;
    }

    // 爆石.
    public void Split(int index)
    {
        // Only that socket's display and the count change; index is not range-checked here.
        SetItem(index, null);
        iGemNum--;
    }

    // 宝石是否已经镶嵌
    public bool IsContainGem(int resID)
    {
        // Checks the equipment's stored holes rather than gemsID or the sockets' UIData, so a
        // resID of 0 matches any empty hole.
        if (equipVo.hole == null)
        {
            return false;
        }

        for (int i = 0; i < equipVo.hole.Length; i++)
        {
            if (equipVo.hole[i] == resID)
            {
                return true;
            }
        }

        return false;
    }

    // 类型是否已经镶嵌
    public bool IsContainType(int resID)
    {
        // Compares the Property1 type of every filled socket, including newly placed gems, against
        // the candidate's type and stops at the first match.
        for (int i = 0; i < equipVo.hole.Length; i++)
        {
            var data = arrStornItems[i].GetComponent<UIData>();
            if (data.Data != null && (int)data.Data != 0)
            {
                var gemid = (int)data.Data;

                IDictionary dic1 = BaseData.GetInst().GetPropData(gemid);
                IDictionary dic2 = BaseData.GetInst().GetPropData(resID);

                int type1 = int.Parse(dic1["Property1"].ToString());
                int type2 = int.Parse(dic2["Property1"].ToString());
                if (type2 == type1)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Maps quality 1 to 5 to a frame sprite name; any other value gets the same name as quality 1.
    /// </summary>
    private string GetInlayStornFrameName(int q)
    {
        switch (q)
        {
            case 1:
                return "EquipInlay4";
            case 2:
                return "EquipInlay6";
            case 3:
                return "EquipInlay5";
            case 4:
                return "EquipInlay3";
            case 5:
                return "EquipInlay2";
        }
        return "EquipInlay4";
    }
}
