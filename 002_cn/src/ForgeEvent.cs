/*
 * Runs the forge window. It previews the drawing and its materials, lets the player pick an
 * equipment item in the filter window, sends the forge request and plays the success effect when
 * the server reports the new equipment. canPress goes false when a request is sent and back to
 * true only when a shownMessage event arrives, and quit is ignored while it is false. After a
 * GEN_EQUIP event, PlayEffect spawns the effect; one second later OverCloseForgeWnd shows the new
 * item and closes the forge window. equipIDAdd holds that item's instance ID for 0.5 s, and
 * OnEquipAdd skips the same ID during that time. Close unsubscribes both events and destroys the
 * effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ForgeEvent : BaseEvent
{
    private ForgeWnd wnd;
    private GameObject forge_particle_bg;
    private bool bIsAscending = false;
    /// <summary>
    /// Picked in the filter window; kept so OnDialogOkBtnClick can apply it after the player
    /// confirms.
    /// </summary>
    private EquipVo selectVo;
    // 装备生成的特效
    private GameObject succeed_particle_prefab;
    private GameObject succeed_particle;
    private List<EquipVo> lstEquip = new List<EquipVo>();
    /// <summary>
    /// -1 when no item is being guarded; otherwise the instance ID whose repeat GEN_EQUIP events
    /// are skipped.
    /// </summary>
    private int equipIDAdd = -1;
    /// <summary>
    /// Destroyed and emptied by ClearParticle_Light.
    /// </summary>
    private List<GameObject> light_particle = new List<GameObject>();
    /// <summary>
    /// Cleared when a forge request is sent and set again only by OnError.
    /// </summary>
    private bool canPress = true; // 屏蔽连发锻造协议

    void Start()
    {
        wnd = (ForgeWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FORGE);
        // Loaded here and fetched again in PlayEffect, because ClearParticle sets this reference
        // to null.
        succeed_particle_prefab = PrefabMgr.Instance().GetPrefab("zhuang_bei_zhi_zao_2");
        Messenger.AddListener<int>(EventID.GEN_EQUIP, OnEquipAdd);
        Messenger.AddListener<int>(EventID.shownMessage, OnError);
    }
    public override void Close()
    {
        Messenger.RemoveListener<int>(EventID.GEN_EQUIP, OnEquipAdd);
        Messenger.RemoveListener<int>(EventID.shownMessage, OnError);
        // Effects are destroyed before the base close runs.
        ClearParticle();
        ClearParticle_Light();
        base.Close();
    }

    private void OnError(int error)
    {
        // Any shownMessage event re-enables the forge button; the error code is not read.
        canPress = true;
    }
    private void OnProduceBtnClick()
    {
        // Maps the drawing's resource ID to the equipment it produces, for preview only.
        int equipResID = Manager<PatternMgr>.GetIns().GetEquipResID(wnd.GetDrawing().resId);
        EquipInfoWnd inforWnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);

        if (inforWnd == null)
        {
            return;
        }

        inforWnd.ShowInfo(equipResID, -1, EquipInfoWnd.BtnShowType.CloseOnly);
    }

    private void OnProduceBtnClickOther()
    {
        GameObject go = UICamera.currentTouch.current;
        // The row data sits on the grandparent of the touched object and holds either an int
        // resource ID or an EquipVo.
        UIData uiData = go.transform.parent.parent.GetComponent<UIData>();

        if (uiData == null)
        {
            return;
        }

        if (uiData.Data.GetType().Equals(typeof(int)))
        {
            int propType = int.Parse(BaseData.GetInst().GetPropData((int)uiData.Data)["cType"].ToString());
            // Weapon, clothes, decoration and belt IDs open the equipment window; other prop types
            // open the prop window.
            if ((PropType)propType == PropType.Weapon ||
            (PropType)propType == PropType.Clothes ||
            (PropType)propType == PropType.Decoration ||
            (PropType)propType == PropType.Belt)
            {
                EquipInfoWnd inforWnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);

                if (inforWnd == null)
                {
                    return;
                }

                inforWnd.ShowInfo((int)uiData.Data, 260, EquipInfoWnd.BtnShowType.CloseOnly);
            }
            else
            {
                // 物品详细信息窗口
                PropInfoWnd pinforWnd = (PropInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_PROPINFO);

                if (pinforWnd == null)
                {
                    return;
                }

                pinforWnd.SetProp((int)uiData.Data, -1);
            }
        }
        else
        {
            // Non-int data is treated as an EquipVo.
            EquipInfoWnd inforWnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);

            if (inforWnd == null)
            {
                return;
            }

            inforWnd.ShowInfo((EquipVo)uiData.Data, 260, EquipInfoWnd.BtnShowType.CloseOnly);
        }
    }

    private void OnEquipAdd(int insID)
    {
        // 防止重复调用， 不能为连发
        if (equipIDAdd != insID)
            PlayEffect(insID);

    }
    private IEnumerator ResetEquipIDAdd()
    {
        // Clears the guard 0.5 s after the equipment window opens.
        yield return new WaitForSeconds(0.5f);
        equipIDAdd = -1;
    }
    private void Forge()
    {
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FORGE);
    }
    public void OnForgeBtnClick()
    {
        // 防止连发协议锻造
        if (!canPress)
            return;

        // CanForge false shows tip 201030; an item already generated shows tip 201119; otherwise
        // the request is sent.
        if (wnd.CanForge())
        {
            // 如果已经有装备了
            if (wnd.HaveGen())
            {

                GameTools.ShowTips(BaseData.GetInst().GetMixData(201119)["des"].ToString());
            }
            else if (!wnd.HaveGen())
            {
                // Resource and instance IDs are cast to uint for the request.
                SessionMgr.Instance().SendEquipMake((uint)wnd.GetDrawing().resId, (uint)wnd.GetEquipInsID());
                canPress = false;
            }
        }
        else
        {
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201030)["des"].ToString());
        }
    }

    public void OnQuitBtnClick()
    {
        if (!canPress)
            return;
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FORGE);
    }

    public void AddEquipList(List<EquipVo> list)
    {
        // Builds one filter row per equipment item. Both the row and its highlight button carry
        // the EquipVo, and a button click calls OnFilterEquipItemClick on this object.
        FilterWnd filter = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        if (filter != null)
        {
            UITable uiTable = filter.FilterTable();

            for (int i = 0; i < list.Count; i++)
            {
                EquipVo equipObj = list[i];
                GameObject parent = NGUITools.AddChild(uiTable.gameObject, (PrefabMgr.Instance().GetPrefab("EquipItemChoose")));
                // The row name is prefixed with its loop index, for example 0 for the first row.
                parent.name = i.ToString() + parent.name;
                UIData uiData = parent.AddComponent<UIData>();
                uiData.Data = equipObj;
               
                GameObject childBut = GameTools.GetGameObject("EquipItemChoose_Btn_Hight", parent);              
                UIData uidata = (UIData)childBut.AddComponent("UIData");
                uidata.Data = equipObj;
                GameTools.EventClick("EquipItemChoose_Btn_Hight", parent, gameObject, "OnFilterEquipItemClick");
          
                UICheckbox checkBox = GameTools.GetComponent<UICheckbox>("EquipItemChoose_Ckb_Select", parent);
                // Lets the checkbox be turned off again after it is ticked.
                checkBox.optionCanBeNone = true;
                GameTools.SetEquipFilterItem(parent, equipObj, uiTable.transform);
            }

            // Runs once after all rows are added; Reposition then lays out the table.
            GameTools.AddUITableEmpty(uiTable.transform.parent.GetComponent<UIPanel>(),uiTable, 593, 141);
            uiTable.Reposition();
        }
    }

    private void OnFilterEquipItemClick()
    {
        GameObject go = UICamera.currentTouch.current;
        UIData uiData = go.GetComponent<UIData>();
        if (uiData!=null)
        {
            EquipVo data = (EquipVo)uiData.Data;
            EquipInfoWnd wndEquipInfo = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);

            if (wndEquipInfo == null)
            {
                return;
            }

            wndEquipInfo.ShowInfo(data, -1, EquipInfoWnd.BtnShowType.CloseOnly);
        }
    }
    private void OnEquipCheckBox(bool isEnable)
    {
    }

    private void OnFilterOkBtnClick_Equip()
    {
        FilterWnd wndFilter = (FilterWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FILTER);
        // Only the first selected row is used.
        List<Transform> lstTransform = wndFilter.GetSelectItemList();

        // 只选一件装备
        if (lstTransform.Count > 0)
        {
            selectVo = (EquipVo)lstTransform[0].GetComponent<UIData>().Data;
            if (selectVo != null)
            {
                IDictionary equipData = BaseData.GetInst().GetPropData(selectVo.resId);
                int quality = int.Parse(equipData["quality"].ToString());

                // Quality above 3, or a socketed gem above quality 3, asks for confirmation first,
                // and only OK applies the item; otherwise it is applied at once.
                if (quality > 3)
                {
                    // 弹出确认框提示玩家
                    DialogWnd wndDialog = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);

                    if (wndDialog == null)
                    {
                        // Returning here leaves the filter window open.
                        return;
                    }
                    wndDialog.SetTitle("装备锻造提醒");
                    wndDialog.SetTxt(BaseData.GetInst().GetTips(201118));
                    wndDialog.SetOKBtnClickDelegate(gameObject, "OnDialogOkBtnClick");
                }
                else if (IsContainHighGem(selectVo))
                {
                    // 弹出确认框提示玩家
                    DialogWnd wndDialog = (DialogWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_DIALOG);

                    if (wndDialog == null)
                    {
                        return;
                    }
                    wndDialog.SetTitle("装备锻造提醒");
                    wndDialog.SetTxt(BaseData.GetInst().GetTips(201119));
                    wndDialog.SetOKBtnClickDelegate(gameObject, "OnDialogOkBtnClick");
                }
                else
                {
                    wnd.SetEquipInsID(selectVo.instId);
                }
            }
        }

        // Reached on every path that does not return early, including when nothing is selected.
        WndMgr.Instance().CloseWnd(WndID.WND_ID_FILTER);
    }

    private void OnDialogOkBtnClick()
    {
        wnd.SetEquipInsID(selectVo.instId);
    }

    /// <summary>
    /// True when any non-zero hole ID has prop quality above 3; zero entries count as empty holes,
    /// so holes {0, quality-4 gem} give true.
    /// </summary>
    private bool IsContainHighGem(EquipVo ev)
    {
        if (ev == null)
        {
            return false;
        }

        int[] holes = ev.hole;

        if (holes == null)
        {
            return false;
        }

        if (holes.Length <= 0)
        {
            return false;
        }

        for (int i = 0; i < holes.Length; i++)
        {
            if (holes[i] != 0)
            {
                IDictionary equipData = BaseData.GetInst().GetPropData(holes[i]);
                if (equipData != null)
                {
                    int quality = int.Parse(equipData["quality"].ToString());

                    if (quality > 3)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }
    private void ClearParticle()
    {
        if (succeed_particle != null)
            Destroy(succeed_particle);
        // The prefab reference is dropped too, so it must be fetched again before the next spawn.
        succeed_particle_prefab = null;
    }
    private void ClearParticle_Light()
    {
        for (int i = 0; i < light_particle.Count; i++)
        {
            if (light_particle[i] != null)
            {
                Destroy(light_particle[i]);
            }
        }
        light_particle.Clear();
    }
    private void PlayEffect(int insID)
    {
        //  清除掉特效
        ClearParticle();
        // 预加载的 sprite 要重新实例化
        succeed_particle_prefab = PrefabMgr.Instance().GetPrefab("zhuang_bei_zhi_zao_2");

        // The success effect is placed at a fixed local position with a scale of 480.
        succeed_particle = GameTools.AddPrimaryChild(gameObject, succeed_particle_prefab);
        succeed_particle.transform.localPosition = new Vector3(-95, 163, -1);
        succeed_particle.transform.localScale = new Vector3(480, 480, 480);
        ClearParticle_Light();

        GameObject goEquipFrame = GameTools.GetGameObject("Forge_Sprt_EquipFrame", gameObject);

        if (wnd == null)
        {
            return;
        }
        int n = wnd.GetNeedNum();

        for (int i = 0; i < n; i++)
        {
            GameObject goMaterial = GameTools.GetGameObject("Forge_obj_Material" + (i + 1), gameObject);
        }

        // The next steps run one second later in OverCloseForgeWnd.
        StartCoroutine(OverCloseForgeWnd(insID));
    }
    IEnumerator OverCloseForgeWnd(int insID)
    {
        yield return new WaitForSeconds(1f);
        // Until this point equipIDAdd still holds its previous value, so the skip in OnEquipAdd
        // only applies after the one-second wait.
        equipIDAdd = insID;
        EquipInfoWnd inforWnd = (EquipInfoWnd)WndMgr.Instance().ShowWnd(WndID.WND_ID_EQUIPMENTINFO);

        if (inforWnd == null)
        {
            
            // When the equipment window cannot open, the coroutine ends and leaves the forge
            // window open with equipIDAdd set.
            yield return new WaitForSeconds(0f);  
        }
        else
        {

            EquipVo ev = Manager<EquipMgr>.GetIns().GetEquip(insID, 0);
            // The new item is looked up by instance ID and shown with upgrade and close buttons.
            inforWnd.ShowInfo(ev, -1, EquipInfoWnd.BtnShowType.UpGradeAndClose);
            StartCoroutine(ResetEquipIDAdd());

            // 合成锻造界面关闭延后到打开其他框的时候关闭
            WndMgr.Instance().CloseWnd(WndID.WND_ID_FORGE);
        }
    }
}
