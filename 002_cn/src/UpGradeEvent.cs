/*
 * Drives the equipment upgrade window: a button click checks the equipment state from UpgradeWnd
 * and either shows a tip or sends an enhance request for the current equipment. When
 * EventID.MODEQUIP is broadcast with an instance id, UpGrade plays the upgrade effect, schedules
 * the result text particle and, for the current equipment, flies the property gains. Auto mode is
 * a loop held by isAutomaticUpGrade: each UpGrade schedules OnUpgradeBtnClick 1.8 seconds later,
 * which sends again until a blocking state or quitting clears the flag. Auto mode disables both
 * buttons when it starts, and a blocking state re-enables them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UpgradeEvent : BaseEvent
{
    /// <summary>
    /// Looked up once in Start; every handler here reads the equipment, its state and the buttons
    /// through it.
    /// </summary>
    private UpgradeWnd wnd;
    private GameObject upgrade_particle_prefab;
    private GameObject upgrade_particle;
    /// <summary>
    /// 装备强化特效预设
    /// </summary>
    private GameObject zhuangbeiqianhuaPrefabe;
    private GameObject zhuangbeiqianhuaObj;
    /// <summary>
    /// Parent object for the flying property-gain labels; it is the Bottom child of upgrade_panel.
    /// </summary>
    private GameObject effectFlyPar;
    /// <summary>
    /// 自动强化
    /// </summary>
    private bool isAutomaticUpGrade;

	// Use this for initialization
	void Start()
	{
		wnd = WndMgr.Instance().GetWnd(WndID.WND_ID_UPGRADE) as UpgradeWnd;
		effectFlyPar = GameTools.GetTransform("upgrade_panel", gameObject).FindChild("Bottom").gameObject;
		upgrade_particle_prefab = PrefabMgr.Instance().GetPrefab("4");
		// The subscription lasts for the life of the window and is removed again in Close.
		Messenger.AddListener<int>(EventID.MODEQUIP, UpGrade);
	}
	public override void Close()
	{
		wnd.btnUpGrade.gameObject.collider.enabled = true;
		Messenger.RemoveListener<int>(EventID.MODEQUIP, UpGrade);
		ClearParticle();
		ClearZhuangBeiQiangHuaParticle();
		base.Close();
	}
    void UnEnabelUpGradeBtn()
    {
        wnd.btnUpGrade.gameObject.collider.enabled = false;
        wnd.btnAutomaticUpGrade.gameObject.collider.enabled = false;
    }

    void EnabelUpGradeBtn()
    {
        wnd.btnUpGrade.gameObject.collider.enabled = true;
        wnd.btnAutomaticUpGrade.gameObject.collider.enabled = true;
    }
    /// <summary>
    /// 自动装备强化按钮点击
    /// </summary>
    public void OnAutomaticUpGradeBtnClick() 
    {
        // The flag is set before the state check, and each blocking state clears it again, so it
        // stays on only when a request is actually sent.
        isAutomaticUpGrade = true;
        EquipMgr.EquipState state = wnd.GetEquipState();
        if (state == EquipMgr.EquipState.CanNotUpGrade) 
        {
            EnabelUpGradeBtn();
            isAutomaticUpGrade = false;
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201025)["des"].ToString());
            return;
        }
        else if (state == EquipMgr.EquipState.MaxLever) 
        {
            EnabelUpGradeBtn();
            isAutomaticUpGrade = false;
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201025)["des"].ToString());
            return;
        }
        else if (state == EquipMgr.EquipState.SilverLack) 
        {
            EnabelUpGradeBtn();
            isAutomaticUpGrade = false;
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201026)["des"].ToString());
            return;
        }
        // Unlike a manual click, auto mode locks both buttons until a blocking state in
        // OnUpgradeBtnClick re-enables them.
        UnEnabelUpGradeBtn();
        SessionMgr.Instance().SendEquipEnhance((uint)wnd.GetEquip().instId);
    }
    /// <summary>
    /// 添加装备强化特效
    /// </summary>
    private void AddZhuangBeiQiangHuaEffect() 
    {
        ClearZhuangBeiQiangHuaParticle();
        zhuangbeiqianhuaPrefabe = PrefabMgr.Instance().GetPrefab("zhuang_bei_qiang_hua");
        zhuangbeiqianhuaObj = NGUITools.AddChild(gameObject, zhuangbeiqianhuaPrefabe);
        zhuangbeiqianhuaObj.transform.localPosition = new Vector3(-120, 30, -252);
        zhuangbeiqianhuaObj.transform.localScale = new Vector3(480, 480, 480);
        zhuangbeiqianhuaObj.transform.localEulerAngles = new Vector3(270, 0, 0);
    }

    private void AddParticle() 
    {
        // This must run before the prefab is chosen, because it nulls upgrade_particle_prefab as
        // well as destroying the old instance.
        ClearParticle();
        // A flyUp of 1 or above 7 uses the plain text prefab; any other value picks a numbered
        // one, e.g. flyUp 3 loads zhuang_bei_qiang_hua_text_3.
        if (Manager<EquipMgr>.GetIns().flyUp == 1 || Manager<EquipMgr>.GetIns().flyUp>7)
        {
            upgrade_particle_prefab = PrefabMgr.Instance().GetPrefab("zhuang_bei_qiang_hua_text");
        }
        else if(Manager<EquipMgr>.GetIns().flyUp<=7)
        {
            upgrade_particle_prefab = PrefabMgr.Instance().GetPrefab("zhuang_bei_qiang_hua_text_"+Manager<EquipMgr>.GetIns().flyUp);
        }
        upgrade_particle = GameTools.AddPrimaryChild(gameObject,upgrade_particle_prefab);
        upgrade_particle.transform.localPosition = new Vector3(0, 0, -1);
    }
	public void UpGrade(int id)
	{
        EquipVo equip = wnd.GetEquip();
        if (equip == null) return;
        // Once an equipment is shown, the effect and the delayed text run for any id, even when id
        // does not match the shown equipment's.
        AddZhuangBeiQiangHuaEffect();
        Invoke("AddParticle", 1.6f);
        if (id == equip.instId)
        {
			wnd.UpGrade(id);
            IDictionary propData = BaseData.GetInst().GetPropData(equip.resId);
			if (propData == null) return;
			// Each gain gets its own fly-up, and the second starts 0.3 seconds after the first.
			// With both deltas non-zero the delays are 0.5 and 0.8; a lone second delta uses 0.5.
			int proptyId = 1;
			float delayAlpha = 0.5f;
            if (Manager<EquipMgr>.GetIns().ProptyDelta1 != 0) 
            {
				proptyId =  int.Parse(propData["Property1"].ToString());
				GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(proptyId),
				                               Manager<EquipMgr>.GetIns().ProptyDelta1,
				                               effectFlyPar,
				                               new Vector3(0,300,0),
				                               300,
				                               delayAlpha,
				                               null);
				delayAlpha += 0.3f;
            }
            if (Manager<EquipMgr>.GetIns().ProptyDelta2 != 0) 
            {
				proptyId =  int.Parse(propData["Property2"].ToString());
				GameTools.PlayEffect_ProptyFly(GameTools.GetEquipProName(proptyId),
				                               Manager<EquipMgr>.GetIns().ProptyDelta2,
				                               effectFlyPar,
				                               new Vector3(0,300,0),
				                               300,
				                               delayAlpha,
				                               null);
            }	
       	}
        // Both timers start from this call, so the next auto step comes 0.2 seconds after the text
        // particle is added at 1.6 seconds.
        if (isAutomaticUpGrade)
            Invoke("OnUpgradeBtnClick", 1.8f);
    }
   
    public void OnQuitBtnClick()
    {
        // Clearing the flag makes the next UpGrade skip re-queueing OnUpgradeBtnClick.
        if (isAutomaticUpGrade)
            isAutomaticUpGrade = false;
        WndMgr.Instance().CloseWnd(WndID.WND_ID_UPGRADE);
    }

    public void OnUpgradeBtnClick()
    {
        // Runs the same checks as the auto click but leaves the buttons enabled when the request
        // goes out; it also serves as each automatic step.
        EquipMgr.EquipState state = wnd.GetEquipState();
        if (state == EquipMgr.EquipState.CanNotUpGrade) 
        {
            EnabelUpGradeBtn();
            isAutomaticUpGrade = false;
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201025)["des"].ToString());
            return;
        }
        else if (state == EquipMgr.EquipState.MaxLever) 
        {
            EnabelUpGradeBtn();
            isAutomaticUpGrade = false;
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201025)["des"].ToString());
            return;
        }
        else if (state == EquipMgr.EquipState.SilverLack) 
        {
            EnabelUpGradeBtn();
            isAutomaticUpGrade = false;
            GameTools.ShowTips(BaseData.GetInst().GetMixData(201026)["des"].ToString());
            return;
        }
        SessionMgr.Instance().SendEquipEnhance((uint)wnd.GetEquip().instId); 
    }

    private void ClearParticle()
    {
        if (upgrade_particle != null)
        {
            UnityEngine.Object.Destroy(upgrade_particle);
        }
        // The prefab reference is dropped too, so AddParticle always loads its prefab afresh.
        upgrade_particle_prefab = null;
    }

    /// <summary>
    /// 清除装备强化特效
    /// </summary>
    private void ClearZhuangBeiQiangHuaParticle()
    {
        if (zhuangbeiqianhuaObj != null)
        {
            UnityEngine.Object.Destroy(zhuangbeiqianhuaObj);
        }
        // Follows the same pattern for the enhance effect; AddZhuangBeiQiangHuaEffect reloads its
        // prefab each time.
        zhuangbeiqianhuaPrefabe = null;
    }
}
