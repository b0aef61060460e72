/*
 * Process-wide singleton that sets up a battle scene. It instantiates the BattleContent prefab and
 * sets its card and background panels to fixed z depths, adds an effects layer, pulls the enemy,
 * player and round lists from FightingMgr, and initializes the InitBattle component. The actual
 * start is deferred by a zero-length iTween shake. Its 0.1 second delay ends by sending
 * StartBattle, or StartBattle_BeginnerGuide, to the InitBattle object. The public flags and lists
 * hold battle state that other code reads and writes. No method in this class resets them.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BattleMgr 
{
	public const string KaiChangDongHuaName = "zhan_dou_kai_chang";

    /// <summary>
    /// Created on the first GetIns call and kept in this static field from then on.
    /// </summary>
    private static BattleMgr battleMgr;
	//战斗是否完结
    private bool isBattleFinished = false;
    private bool isBattleWin = false;
    private bool isBossDie = false;
    public bool IsBossDie
    {
        get { return isBossDie; }
        set { isBossDie = value; }
    }
	/// <summary>boss是否死亡，false代表boss没死，玩家输了，true代表boss死亡，玩家赢了</summary>
	public bool IsBattleWin{
		get{return isBattleWin;}
		set{isBattleWin = value;}
	}
    public bool IsBattleFinished
    {
        get { return isBattleFinished; }
        set { isBattleFinished = value; }
    }
    public string battleBGName = string.Empty;
    public List<FightingVo> enemyList = new List<FightingVo>();
    public List<FightingVo> selfList = new List<FightingVo>();
    public List<RoundVo> roundList2 = new List<RoundVo>();
    public List<string> fxNameList = new List<string>();
    public List<string> battleCardList = new List<string>();

    //是否是卡通战斗
    public bool isCartoonBattle = false;

	private bool _isBattleRunning;
	public bool IsBattleRunning
	{
		get{ return _isBattleRunning; }
		set{ _isBattleRunning = value; }
	}

    private int toggle = 0;

    public int ToggleID
    {
        get { return toggle; }
        set { toggle = value; }
    }

    private bool canSkip = false;

    public bool CanSkip
    {
        get { return canSkip; }
        set { canSkip = value; }
    }

    /// <summary>
    /// Returns the single shared instance, creating it on first use.
    /// </summary>
    public static BattleMgr GetIns()
    {
        if (battleMgr == null)
        {
            battleMgr = new BattleMgr();
        }
        return battleMgr;
    }

    public void StartBattle()
    {
        // If the beginner guide object exists in the scene, its mask collider is switched off
        // before the battle UI is built.
        GameObject goBeginnerGuide = GameObject.Find("BeginnerGuide(Clone)");
        if (goBeginnerGuide != null)
        {
            goBeginnerGuide.GetComponent<BeginnerGuideEvent>().SetMaskColliderStatus(false);
        }

        // Cartoon battles take the guide variant, which loads a different effects prefab and hides
        // the opening animation child.
        if (isCartoonBattle)
        {
            StartBattle_BeginnerGuide();
            return;
        }

        GameObject obj = NGUITools.AddChild(null, PrefabMgr.Instance().GetPrefab("BattleContent"));
        Debug.LogWarning("add battlecontent");
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj.name = "BattleContent";
        GameObject goCardContent = GameTools.GetGameObject("CardPanel", obj);
        GameObject goBG = GameTools.GetGameObject("BGPanel", obj);
        if (goCardContent != null)
        {
            // The card panel sits at local z -65 and the background at -60, so their order along z
            // is fixed whatever positions the prefab stores.
            goCardContent.transform.localPosition = new Vector3(0f, 0f, -65f);
        }
        else
        {
            Debug.LogWarning(" can't find CardPanel !!! ");
        }
        if (goBG != null)
        {
            goBG.transform.localPosition = new Vector3(0f, 0f, -60f);
        }
        else
        {
            Debug.LogWarning(" can't find bgPanel !!! ");
        }
        GameObject goFxContent = NGUITools.AddChild(null, PrefabMgr.Instance().GetPrefab("FXContent"));
        goFxContent.transform.localPosition = new Vector3(0f, 0f, -0.25f);
        goFxContent.name = "FXContent";

		// The flag is already true while InitData and InitBattle.Init run.
		_isBattleRunning = true;
		//获取战斗数据
		InitData();
		
		//开始战斗 这是还未进入战斗
		InitBattle battle = obj.GetComponent<InitBattle>();
		// A shake with zero amplitude and zero time changes nothing visible. It acts as a 0.1
		// second timer whose completion sends StartBattle to the InitBattle object.
		iTween.ShakeRotation(
				battle.gameObject ,
				iTween.Hash(
				"z" , 0 , "time" , 0 , "delay" , 0.1,
				"oncomplete" , "StartBattle" ,
				"oncompletetarget" , battle.gameObject
				)
			);

		
    }

    public void StartBattle_BeginnerGuide()
    {
        GameObject obj = NGUITools.AddChild(null, PrefabMgr.Instance().GetPrefab("BattleContent"));
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj.name = "BattleContent";
        GameObject goCardContent = GameTools.GetGameObject("CardPanel", obj);
        GameObject goBG = GameTools.GetGameObject("BGPanel", obj);
        if (goCardContent != null)
        {
            goCardContent.transform.localPosition = new Vector3(0f, 0f, -65f);
        }
        if (goBG != null)
        {
            goBG.transform.localPosition = new Vector3(0f, 0f, -60f);
        }

        GameObject goFxContent = NGUITools.AddChild(null, PrefabMgr.Instance().GetPrefab("FXContent_BeginnerGuide"));
        goFxContent.transform.localPosition = new Vector3(0f, 0f, -0.25f);
        goFxContent.name = "FXContent";

        _isBattleRunning = true;
        //获取战斗数据 
        InitData();

        //开始战斗 这是还未进入战斗
        InitBattle battle = obj.GetComponent<InitBattle>();
        iTween.ShakeRotation(
                battle.gameObject,
                iTween.Hash(
                "z", 0, "time", 0, "delay", 0.1,
                "oncomplete", "StartBattle_BeginnerGuide",
                "oncompletetarget", battle.gameObject
                )
            );
        // The prefab must contain a child named KaiChangDongHuaName, because SetActive is called
        // on the result without a null check.
        GameObject goKaiChang = GameTools.GetGameObject(KaiChangDongHuaName, obj);
        goKaiChang.SetActive(false);
    }

	/// <summary>
	/// Looks the content up by name, so it must run after the new instance has been named
	/// BattleContent.
	/// </summary>
	private void InitData()
	{
		InitBattle battle = GameObject.Find( "BattleContent" ).GetComponent< InitBattle >();

		
		// The three lists are replaced by whatever FightingMgr returns, before Init and
		// FillArrInterval run on the InitBattle component.
		enemyList = Manager<FightingMgr>.GetIns().GetlistEnemy();
		selfList = Manager<FightingMgr>.GetIns().GetlistFighting();
		roundList2 = Manager<FightingMgr>.GetIns().GetlistRound();

		battle.Init();
		battle.FillArrInterval();

        GDebug.Log5("roundList2.Count = " + roundList2.Count);
	}
	

}
