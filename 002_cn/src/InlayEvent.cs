/*
 * Handles the equipment gem inlay window, where gems are placed into or removed from an item's
 * slots. Start caches the InlayWnd and listens for message 10120 and MODEQUIP. Clicking a filled
 * slot opens a removal dialog whose OK sends SendEquipRemoveGem. Clicking any other slot clears it
 * and opens a filter window of gems, and the chosen gem goes to wnd.InLay. The OK button sends the
 * whole pending gem array. isInlay and splitGemID are set when a request is sent, so the MODEQUIP
 * handler can float gained or lost property values. Halo and text particles are owned here and
 * destroyed by ClearParticle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InlayEvent : BaseEvent
{
    private InlayWnd wnd;
    /// <summary>
    /// Halo instances that PlayEffect creates under slot frames; ClearParticle destroys them and
    /// empties the list.
    /// </summary>
    private List<GameObject> halo_particle = new List<GameObject>();

    /// <summary>
    /// Zero-based slot index taken from the last clicked frame's name; OnDialogOkBtn and
    /// OnFilterOkBtnClick both act on it.
    /// </summary>
    private int iSelectIndex;

    /// <summary>
    /// Gem list fetched when the filter window opens; each order toggle re-sorts this same list.
    /// </summary>
    private List<MaterialVo> lstStorn;
    /// <summary>
    /// Reset to false every time the filter opens, so the list first appears in DownList order.
    /// </summary>
    private bool bIsAscending;

    private GameObject upgrade_particle_prefab;
    /// <summary>
    /// Text effect instance parented under the UI root by OnInlay; kept so ClearParticle can
    /// destroy it.
    /// </summary>
    private GameObject upgrade_particle;

    //镶嵌/拆解成功的时候 浮字效果
    private GameObject effectFlyPar;
    //镶嵌的时候 空槽的光效果
    private GameObject halo_particle_prefab;

    //当前操作 镶嵌/拆解
    private bool isInlay = false;
    //拆除芯片的ID 下面  拆除成功的时候才可以刷新UI
    private int splitGemID = 0;

    /// <summary>
    /// Checkbox most recently checked in the filter list; the blocked-item click handler unchecks
    /// it.
    /// </summary>
    private UICheckbox chooseCkb;
    /// <summary>
    /// wnd and effectFlyPar must be set here before any handler runs, because the handlers
    /// dereference them without checks (InlayFly aside).
    /// </summary>
    private void Start()
    {
        wnd = (InlayWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_INLAY);
         effectFlyPar = GameTools.GetTransform ("inlay_panel",gameObject).FindChild ("Bottom").gameObject;
        Messenger.AddListener(10120, OnInlay);
        Messenger.AddListener<int>(EventID.MODEQUIP, OnUpdateEquip);
    }
    /// <summary>
    /// Removes exactly the handlers Start added, so messages arriving after closing no longer reach
    /// this object, then destroys any live particles.
    /// </summary>
    public override void Close()
    {
        Messenger.RemoveListener(10120, OnInlay);
        Messenger.RemoveListener<int>(EventID.MODEQUIP, OnUpdateEquip);
        ClearParticle();
        base.Close();
    }

    /// <summary>
    /// Destroys live instances but only drops the prefab references, because the prefabs are
    /// obtained from PrefabMgr rather than created here.
    /// </summary>
    private void ClearParticle()
    {
        if (upgrade_particle != null)
        {
            Destroy(upgrade_particle);
        }
        upgrade_particle_prefab = null;
        halo_particle_prefab = null;

        for (int i = 0; i < halo_particle.Count; i++)
        {
            if (halo_particle[i] != null)
            {
                Destroy(halo_particle[i]);
            }
        }
        halo_particle.Clear();
    }

    /// <summary>
    /// Ignores updates for other equipment. The floats run before SetEquip, so they read the
    /// window's pending gem array and splitGemID while they still describe the request that was
    /// sent; afterwards the window is given the manager's current copy of the item.
    /// </summary>
    private void OnUpdateEquip(int instID)
    {
        EquipVo equip = wnd.GetEquip ();
        if(equip == null){
            return;}

        if (instID != equip.instId)
        {

            return;
        }
        if (isInlay)
        {
            InlayFly();
        }
        else
        {
            SplitFly();
        }
        wnd.SetEquip(Manager<EquipMgr>.GetIns().GetEquip(instID, 0));
        
    }

    /// <summary>
    /// Floats the removed gem's Property1 value as a negative, e.g. Property1value 50 shows -50;
    /// skipped when splitGemID is 0, which the inlay OK path sets.
    /// </summary>
    private void SplitFly()
    {
        //拆除成功之后  刷新装备的属性信息  拆掉芯片的属性浮字效果
        if(splitGemID == 0){
            return;}
        IDictionary dic = BaseData.GetInst().GetPropData(splitGemID);

        if(dic == null){
            return;}

        // int.Parse throws if either table field is missing from the text form or is not an
        // integer.
        int index = int.Parse(dic["Property1"].ToString());
        int value = int.Parse(dic["Property1value"].ToString());


        if(value != 0)
        {
            GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(index), -value, effectFlyPar
                , new Vector3(0f, 300f, 0f), 300f, 0f, null);
        }
    }

    /// <summary>
    /// Floats one entry per gem in the pending array, spaced 0.3 s apart. Entries with no prop data
    /// or a zero value are skipped without advancing the delay, e.g. gems with values 10, 0, 20
    /// float at 0 s and 0.3 s.
    /// </summary>
    private void InlayFly()
    {

        if(wnd == null)
            return;

        uint[] dic = wnd.GetInlayGemArr();
        if(dic == null || dic.Length <= 0)
            return;

        float delay = 0f;
        for(int i = 0 ; i < dic.Length ; i++)
        {
           IDictionary _dic = BaseData.GetInst().GetPropData((int)dic[i]);

           if(_dic == null)
                continue;

           int index = int.Parse(_dic["Property1"].ToString());
           int value = int.Parse(_dic["Property1value"].ToString());

           if(value == 0)
               continue;

            GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(index), value, effectFlyPar
                , new Vector3(0f, 300f, 0f), 300f, delay, null);

           delay += 0.3f;
        }

    }


    /// <summary>
    /// Adds a halo to each slot frame whose UIData holds a nonzero int gem that wnd.IsContainGem
    /// reports false for. Frames are looked up as Inlay_Obj_StoreSM1, 2, and so on up to
    /// hole.Length, and the loop stops completely at the first missing frame.
    /// </summary>
    private void PlayEffect()
    {
        EquipVo equip = wnd.GetEquip();
        if (equip == null)
        {
            return;
        }
        if (equip.hole == null)
        {
            return;
        }
        halo_particle_prefab = PrefabMgr.Instance().GetPrefab("zhuang_bei_xiang_qian_1");
        //执行层级控制
        halo_particle_prefab.layer = 10;
        for (int i = 0; i < equip.hole.Length; i++)
        {
            GameObject storn_Frame = GameTools.GetGameObject(string.Format("{0}{1}", "Inlay_Obj_StoreSM", i + 1), gameObject);
            if (storn_Frame == null)
            {
                return;
            }
            UIData upData = storn_Frame.GetComponent<UIData>();
            if (upData == null) { continue; }
            if (upData.Data == null)
            {
                continue;
            }
            if (!upData.Data.GetType().Equals(typeof(int)))
            {
                continue;
            }
            int data = (int)upData.Data;
            if (data != 0 && !wnd.IsContainGem(data))
            {
                GameObject halo = GameTools.AddPrimaryChild(storn_Frame, halo_particle_prefab);

                //向前移动到标签层
                halo.transform.localPosition = new Vector3(0f, 0f, -1f);
                // The 480 scale is needed because the prefab is placed inside UI space.
                halo.transform.localScale = new Vector3(480f, 480f, 480f);
                halo_particle.Add(halo);
            }
        }
    }

    /// <summary>
    /// Clears earlier effects first so repeated inlay messages do not stack halos, then rebuilds
    /// the halos and places the text effect under the UI root.
    /// </summary>
    private void OnInlay()
    {
        ClearParticle();
        PlayEffect();
        GameObject root = Utility.GetRoot();
        upgrade_particle_prefab = PrefabMgr.Instance().GetPrefab("zhuang_bei_xiang_qian_text");
        upgrade_particle = GameTools.AddPrimaryChild(root, upgrade_particle_prefab);
        upgrade_particle.transform.localPosition = new Vector3(0f, 0f, -1f);
    }

    /// <summary>
    /// 退出按钮
    /// </summary>
    //完成☆
    public void OnQuitBtnClick()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_INLAY);
    }

    /// <summary>
    /// 确定按钮
    /// </summary>
    public void OnOktBtnClick()
    {
        // Nothing is sent unless at least one array entry is nonzero. On send, splitGemID is
        // cleared and isInlay set, so the next MODEQUIP update for this item floats gained values.
        uint[] array = wnd.GetInlayGemArr();
        bool bHasInlay = false;
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i] != 0)
            {
                bHasInlay = true;
                break;
            }
        }
        if (bHasInlay)
        {
            SessionMgr.Instance().SendEquipInlay((uint)wnd.GetEquip().instId, wnd.GetInlayGemArr());
            splitGemID = 0;
            isInlay = true;
        }
        else
        {
            GameTools.ShowTips(201286);
        }
    }

    /// <summary>
    /// 镶嵌框点击操作
    /// </summary>
    //完成☆
    public void OnStoreSMFrameClick()
    {
        GameObject obj = UICamera.currentTouch.current;
        // Only the last character is parsed, so frame names must end in a single digit 1-9; e.g.
        // "Inlay_Obj_StoreSM3" gives index 2.
        iSelectIndex = int.Parse(obj.name.Substring(obj.name.Length - 1, 1)) - 1;

        UIData item = obj.transform.parent.GetComponent<UIData>();
        // A slot whose gem IsContainGem accepts goes to the removal dialog with its split cost and
        // returns; every other slot is cleared with CancelInlay and falls through to the gem
        // picker.
        if (item.Data != null && (int)item.Data != 0 && wnd.IsContainGem((int)item.Data))
        {
            int money = Manager<EquipMgr>.GetIns().GetSplitStornMoney(wnd.GetEquip(), (int)item.Data);

            string _t2 = BaseData.GetInst().GetTips(201317, "　　　");
            string _t3 = money.ToString();

            DialogWnd dia = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);
            if (dia == null)
                return;

            dia.SetTitle("拆除芯片");
            dia.SetTxt_2(_t2, _t3);
            dia.SetGoldSprite(new Vector3(-215f, 30f, -2f), new Vector3(-145f, 45f, 0f));
            // The dialog calls OnDialogOkBtn by name on this gameObject, so the method name must
            // not change.
            dia.SetOKBtnClickDelegate(gameObject, "OnDialogOkBtn");
            dia.SetGoldScale(new Vector3(45f, 35f, 1f));
            return;
        }
        else
        {
            wnd.CancelInlay(iSelectIndex);
        }

        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_FILTER);
        if (filterWnd == null)
            return;

        filterWnd.SetTitle(FilterWnd.TitleType.ChooseStorn);
        // Same by-name callback pattern: OnFilterOkBtnClick is reached through this string.
        filterWnd.SetOKBtnClickDelegate(this.gameObject, "OnFilterOkBtnClick");
        filterWnd.SetDes("放入芯片，可提升装备属性。");
        bIsAscending = false;
        lstStorn = Manager<MaterialMgr>.GetIns().GetList(1, true);

        // Filling is delayed 0.1 s by the coroutine instead of happening in this call.
        StartCoroutine(AddGemAfterPanelClip());
    }

    IEnumerator AddGemAfterPanelClip()
    {
        yield return new WaitForSeconds (0.1f);
        ResetFilterOrder (lstStorn);
    }

    /// <summary>
    /// Re-reads the item from EquipMgr and returns without sending unless the selected hole still
    /// holds a gem. After sending, isInlay is cleared and the gem id is recorded from the window's
    /// copy for SplitFly. The dialog is closed only when every check passes.
    /// </summary>
    private void OnDialogOkBtn()
    {
        EquipVo equip = wnd.GetEquip();
        if(equip == null){
            return;}
        equip = Manager<EquipMgr>.GetIns().GetEquip(equip.instId, 0);
        if(equip == null){
            return;}
        if(equip.hole == null){
            return;}
        if(equip.hole.Length < iSelectIndex+1){
            return;}
        if(equip.hole[iSelectIndex] == 0){
            return;}
        Debug.LogWarning("~~~~~~~~~~~");
        SessionMgr.Instance().SendEquipRemoveGem((uint)wnd.GetEquip().instId, (uint)iSelectIndex);
        isInlay = false;
        if(wnd == null){
            return;}
        if(wnd.GetEquip() == null){
            return;}
        if(wnd.GetEquip().hole == null || wnd.GetEquip().hole.Length <= iSelectIndex){
            return;}
        splitGemID = wnd.GetEquip().hole[iSelectIndex];
        WndMgr.Instance().CloseWnd(WndID.WND_ID_DIALOG);
    }

    private void OnFilterOkBtnClick()
    {
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        List<Transform> selectedList = filterWnd.GetSelectItemList();
        // Takes the first selected item's resId, or 0 when nothing is selected, and hands it to
        // the window for the remembered slot.
        int resId = selectedList.Count == 0 ? 0 : ((MaterialVo)selectedList[0].GetComponent<UIData>().Data).resId;
        wnd.InLay(resId, iSelectIndex);
       
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FILTER);
    }

    private void OnFilterOrderBtnClick()
    {
        // Flips the order and rebuilds the whole list from lstStorn.
        bIsAscending = !bIsAscending;
        ResetFilterOrder(lstStorn);
    }

    /// <summary>
    /// Clears the filter list before rebuilding, because ShowGemList only appends items.
    /// </summary>
    private void ResetFilterOrder(List<MaterialVo> lst)
    {
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        filterWnd.SetOrder(bIsAscending);
        if (bIsAscending)
        {
            filterWnd.ClearFilterList();
            List<MaterialVo> lstUp = Manager<MaterialMgr>.GetIns().UpList(lst);
            ShowGemList(lstUp);
        }
        else
        {
            filterWnd.ClearFilterList();
            List<MaterialVo> lstDown = Manager<MaterialMgr>.GetIns().DownList(lst);
            ShowGemList(lstDown);
        }
    }
    //显示芯片列表
    public void ShowGemList(List<MaterialVo> list)
    {
        FilterWnd filterWnd = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);

        UITable filterTable = filterWnd.FilterTable();

        //依次添加Item
        for (int i = 0; i < list.Count; i++)
        {
            GameObject go = (GameObject)NGUITools.AddChild(filterTable.gameObject, PrefabMgr.Instance().GetPrefab("StornItemChoose"));
            go.name = i.ToString() + go.name;
            UIData data = go.AddComponent<UIData>();
            data.Data = list[i];
            GameTools.SetStornFilterItem(go, list[i], null);
            UICheckbox ckb = GameTools.GetComponent<UICheckbox>("StornFilterItem_Ckb_Select", go);
            ckb.radioButtonRoot = filterTable.transform;
            ckb.optionCanBeNone = true;
            ckb.isChecked = false;
            UIImageButton btn = GameTools.GetComponent<UIImageButton>("StornFilterItem_Btn_Hight", go);
            // For a gem whose type IsContainType accepts, the checkbox is destroyed and a click
            // instead runs the parameterless OnStornCheckBox, which only shows a tip; its button
            // also gets a different sprite.
            if (wnd.IsContainType(list[i].resId))
            {
                Destroy(ckb);
                GameTools.EventClick("StornFilterItem_Ckb_Select", go, gameObject, "OnStornCheckBox");
                GameTools.SetImgBtn(btn, "BXJG_AtlasFollowerFormation", "FollowerFormation122", "FollowerFormation122"
                    , "FollowerFormation122", "FollowerFormation122", true);
                btn.gameObject.GetComponentInChildren<UISprite>().MakePixelPerfect();
            }
            else
            {
                ckb.onStateChange = OnStornCheckBox;
            }
        }
        // The filler uses a 577 x 141 size before the table is repositioned.
        GameTools.AddUITableEmpty(filterTable.transform.parent.GetComponent<UIPanel>(), filterTable, 577f, 141f);
        filterTable.Reposition();
    }

    /// <summary>
    /// Unchecks the remembered checkbox and forgets it, then shows the tip.
    /// </summary>
    void OnStornCheckBox()
    {
        if (chooseCkb != null)
        {
            chooseCkb.isChecked = false;
        }
        chooseCkb = null;
        GameTools.ShowTips(201028);
    }

    /// <summary>
    /// Ignores uncheck events and remembers the touched checkbox, so a later blocked click can
    /// clear it.
    /// </summary>
    void OnStornCheckBox(bool isEnable)
    {
        if (!isEnable)
        {
            return;
        }
        GameObject storeObj = UICamera.currentTouch.current;

        if (storeObj == null)
        {
            return;
        }
        UICheckbox ck = storeObj.GetComponent<UICheckbox>();
        chooseCkb = ck;
    }
}
