/*
 * Shows the result of a single recruit, either a whole hero or a hero fragment, with a portrait,
 * four stat labels, a quality sprite per stat and a congratulation line. InitEvent caches every
 * widget and binds the buttons, so it has to run before ShowWnd or showSoulWnd fill them. ShowWnd
 * takes a FollowerVo and shows its own stat values, while showSoulWnd takes only a resource id and
 * shows the base values from the mix table. Both store the id in soulOrFollId, attach it to the
 * collision object and record the calling screen in preUI. The 3D camera depth is raised to 2 on
 * init and set back to -3 on Close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

/*
 * 类说明	：招募界面
 */
public class RecruitWnd : BaseWnd
{
    /// <summary>
    /// Hidden by Show and slid out by the tween in Close.
    /// </summary>
    private GameObject recruit_main_panel;
    private UITexture sprtFoll;//英雄全身像图片
    private UILabel lblName;//英雄名称
    private UILabel lblAgility;//英雄敏捷
    private UILabel lblAttack;//英雄力量
    private UILabel lblBlood;//英雄血量
    private UILabel lblDefence;//英雄防御
    private GameObject recruit_panel;
    public GameObject Recruit_GameObject;
    public GameObject recruitBtnSoulList;
    public GameObject recruitBtnFollList;
    public GameObject recruitBtnGameSharing;
    /// <summary>
    /// Stat quality sprites, tinted from FollowerMgr colours by SetQUailty.
    /// </summary>
    private UISprite _sprtBlood;//血量质量
    private UISprite _sprtAttack;//力量质量  
    private UISprite _sprtDefence;//防御质量  
    private UISprite _sprtAgility;//敏捷质量  
    private UIGrid _buttonGrid;
    private UILabel rewardTips;//恭喜奖励提示
    public GameObject recruitCollision;
    private GameObject objRecuit3D;

    /// <summary>
    /// Written only by SetFoll, so showing a fragment leaves the hero from an earlier ShowWnd here
    /// and GetFoll still returns it.
    /// </summary>
    private FollowerVo follVo;//英雄对象
    /// <summary>
    /// Resource id of whatever was shown last, hero or fragment.
    /// </summary>
    public int soulOrFollId;    //当英雄,碎片对象

    private UILabel recruit_text_lab;    //计数限制提示文本
    private UISprite recruit_text_spr;

    public GameObject recruitCollisionPanel;

    /// <summary>
    /// Stays -1 until ShowWnd or showSoulWnd records the caller; GetPreUI hands it back.
    /// </summary>
    private int preUI = -1;



    public override void InitEvent()
    {
        // Uses the same child name as recruit_main_panel below, so the two fields are filled by
        // identical lookups.
        recruitCollisionPanel = GameTools.GetGameObject("recruit_main_panel", wndObject);

        sprtFoll = GameTools.GetComponent<UITexture>("Recruit_Sprt_Foll", wndObject);
        lblName = GameTools.GetComponent<UILabel>("Recruit_Lbl_Name", wndObject);
        lblAgility = GameTools.GetComponent<UILabel>("Recruit_Lbl_Agility", wndObject);
        lblAttack = GameTools.GetComponent<UILabel>("Recruit_Lbl_Attack", wndObject);
        lblBlood = GameTools.GetComponent<UILabel>("Recruit_Lbl_Blood", wndObject);
        lblDefence = GameTools.GetComponent<UILabel>("Recruit_Lbl_Defense", wndObject);

        Recruit_GameObject = GameTools.GetGameObject("Recruit_Obj", wndObject);//Recruit_obj 父控件
        recruitBtnSoulList = GameTools.GetGameObject("1_Recruit_Btn_SoulList", wndObject);
        recruitBtnFollList = GameTools.GetGameObject("1_Recruit_Btn_FollList", wndObject);
        recruitBtnGameSharing = GameTools.GetGameObject("2_Recruit_Btn_GameSharing", wndObject);
        recruit_main_panel = GameTools.GetGameObject("recruit_main_panel", wndObject);
        recruit_panel = GameTools.GetGameObject("recruit_panel", wndObject);
        recruit_text_lab = GameTools.GetComponent<UILabel>("Recruit_Obj_text_lbl", wndObject);   //文本提示
        recruit_text_spr = GameTools.GetComponent<UISprite>("Recruit_Obj_text_Spr", wndObject);

        recruitCollision = GameTools.GetGameObject("Recruit_Collision", wndObject);
        _sprtBlood = GameTools.GetComponent<UISprite>("Recruit_Sprite_Hp", wndObject);
        _sprtAttack = GameTools.GetComponent<UISprite>("Recruit_Sprite_attack", wndObject);
        _sprtDefence = GameTools.GetComponent<UISprite>("Recruit_Sprite_defense", wndObject);
        _sprtAgility = GameTools.GetComponent<UISprite>("Recruit_Sprite_agility", wndObject);
        _buttonGrid = GameTools.GetComponent<UIGrid>("RecruitButton", wndObject);
        objRecuit3D = GameTools.GetGameObject("Recruit_3D", wndObject);
        rewardTips = GameTools.GetComponent<UILabel>("Recruit_Label_RewardTips", wndObject);

        // Handlers are named by string, so renaming one of the On... methods needs the matching
        // string changed here too, since the compiler will not catch it.
        GameTools.EventClick("3_Recruit_Btn_Continue", wndObject, "OnContinueBtnClick");//继续招募按钮
        GameTools.EventClick("1_Recruit_Btn_FollList", wndObject, "OnFollListBtnClick");//进入英雄列表按钮
        GameTools.EventClick("1_Recruit_Btn_SoulList", wndObject, "OnSoulListBtnClick");//进入英雄碎片列表按钮
        GameTools.EventClick("2_Recruit_Btn_GameSharing", wndObject, "OnGameSharingBtnClick");//分享
        GameTools.EventClick("Recruit_Btn_GetSoulHighFrame", wndObject, "OnHighFrameClick");//点击英雄碎片图打开高亮层
        GameTools.EventClick("Recruit_Collision", wndObject, "OnRecruitCollisionClick");    //点击特效的碰撞器

        // Depth 2 here pairs with the -3 that Close sets; the male portrait branch sets 2 again.
        GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", 2); //调整3d角色层
    }

    public void setRecruitGameObject()
    {
        // Moves the Recruit_Obj parent to a fixed local y of 190, keeping x and z at 0.
        Recruit_GameObject.transform.localPosition = new Vector3(0, 190, 0);
    }

    /// <summary>
    /// Switches the list button to the fragment list by showing it and hiding the hero list button.
    /// </summary>
    public void showSoulBtn()
    {
        NGUITools.SetActive(recruitBtnSoulList, true);
        NGUITools.SetActive(recruitBtnFollList, false);
    }

    public override void Show()
    {
        base.Show();
        // The main panel starts hidden each time the window opens.
        recruit_main_panel.SetActive(false);
    }
    /// <summary>
    /// ScaleBy with pingPong grows the portrait by a factor of 1.1 over 7.5 seconds and then back,
    /// repeating until stopped; a scale of 1 swings between 1 and 1.1.
    /// </summary>
    public override void ShowCompleted()
    {
        //英雄全身图缩放动效

        iTween.ScaleBy(sprtFoll.gameObject, iTween.Hash(
                "amount", new Vector3(1.1f, 1.1f, 1.1f),
                "time", 7.5f,
                "looptype", "pingPong",
                "easetype", "linear",
                "delay", 0f));
    }

    public override void Close()
    {
        // Depth goes back first, then the delayed close starts while the main panel tweens to y 2
        // over 0.5 seconds; on completion BeginnersGuideBroadcast is invoked on wndObject.
        GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", -3); //关闭图像层深度还原为 -3 
        base.delayClose();
        iTween.MoveTo(recruit_main_panel, iTween.Hash("y", 2f,
                                                    "time", 0.5f,
                                                    "easetype", "easeOutCubic",
                                                    "oncomplete", "BeginnersGuideBroadcast",
                                                    "oncompletetarget", wndObject));//退出招募界面
    }

    /// <summary>
    /// preUI is recorded even when fV is null and SetFoll shows nothing.
    /// </summary>
    public void ShowWnd(FollowerVo fV, int _preUI)
    {
        SetFoll(fV);
        preUI = _preUI;
    }
    public int GetPreUI()
    {
        return preUI;
    }


    /// <summary>
    /// A null fV returns at once, leaving follVo and every widget as they were. The mix table row
    /// for resId supplies quality, summon count, name and sex; int.Parse throws if one of those
    /// values is not numeric.
    /// </summary>
    private void SetFoll(FollowerVo fV)
    {
        if (fV == null)
        {
            return;
        }
        follVo = fV;
        IDictionary data = BaseData.GetInst().GetMixData(follVo.resId);
        int quality = int.Parse(data["CEDuality"].ToString());
        int tip = int.Parse(data["summon"].ToString());

        soulOrFollId = follVo.resId;

        lblName.text = data["name"].ToString();
        // The name is prefixed with the colour code for its quality.
        lblName.text = GameTools.GetColorByQuality(int.Parse(data["CEDuality"].ToString())) +
                                                   data["name"].ToString();
        // Stats come from the FollowerVo itself, not from the table as in SetSoul.
        lblAgility.text = GameTools.FormatDigitText(follVo.dexValue);//敏捷
        lblAttack.text = GameTools.FormatDigitText(follVo.attValue);//力量
        lblBlood.text = GameTools.FormatDigitText(follVo.hpValue);//血量
        lblDefence.text = GameTools.FormatDigitText(follVo.defValue);//防御
        SetQUailty(fV.resId);
        //全身图 

        int sex = int.Parse(data["sexType"].ToString());
        // Only y is changed below; x and z keep their current values.
        Vector3 sprtObjPos = sprtFoll.transform.localPosition;
        // sexType 1 and any value other than 2 take the same settings: layer Camera_L1++, sprite
        // scale 0.8, y 530. Only 2 uses the 3D layer, scale 0.6, y 500 and raises the camera
        // depth.
        if (sex == 1)
        {//女
            NGUITools.SetLayer(objRecuit3D, LayerMask.NameToLayer("Camera_L1++"));
            GameTools.SetFollLGSprite(sprtFoll, follVo.resId, 0.8f, "Camera_L1++", false);
            sprtFoll.transform.localPosition = new Vector3(sprtObjPos.x, 530f, sprtObjPos.z);
        }
        else if (sex == 2)
        { //男
            NGUITools.SetLayer(objRecuit3D, LayerMask.NameToLayer("Camera_L1+(3D)"));
            GameTools.SetFollLGSprite(sprtFoll, follVo.resId, 0.6f, "Camera_L1+(3D)", false);
            GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", 2);
            sprtFoll.transform.localPosition = new Vector3(sprtObjPos.x, 500f, sprtObjPos.z);
        }
        else
        {
            NGUITools.SetLayer(objRecuit3D, LayerMask.NameToLayer("Camera_L1++"));
            GameTools.SetFollLGSprite(sprtFoll, follVo.resId, 0.8f, "Camera_L1++", false);
            sprtFoll.transform.localPosition = new Vector3(sprtObjPos.x, 530f, sprtObjPos.z);
        }
        ShowQualityParticle(quality); // 调用特效
        // The hero id is put on the collision object so it travels with the click on the effect.
        UIData uiData = (UIData)(recruitCollision.gameObject.AddComponent("UIData"));
        uiData.Data = follVo.resId; //把英雄编号set到碰撞器

        // Quality 1 to 5 gives a colour word; any other value gives an empty string, so the tip
        // below then carries no colour word.
        string playName = setQuailtyWord(quality);  //获取品质颜色文字
        // The tip alternates colours: white lead text, the quality colour for the colour word,
        // white again for the hero label, then the quality colour for the name.
        rewardTips.text = GameTools.EncodeColor(new Color32(255, 255, 255, 255)) + "恭喜首领获得" +
                                                 GameTools.GetColorByQuality(int.Parse(data["CEDuality"].ToString())) +
                                                 playName + GameTools.EncodeColor(new Color32(255, 255, 255, 255)) + "英雄" +
                                                 GameTools.GetColorByQuality(int.Parse(data["CEDuality"].ToString())) +
                                                 data["name"].ToString(); //显示招募成功英雄

        // With showFlag 1 the counter sprite and label are shown, and tip 201504 is filled in with
        // the summon value read above; otherwise both are hidden.
        if (Manager<MallMgr>.GetIns().showFlag == 1)
        {  //开启host计数限制, 显示.....;
            recruit_text_spr.gameObject.SetActive(true);
            recruit_text_lab.gameObject.SetActive(true);
            recruit_text_lab.text = BaseData.GetInst().GetTips(201504, tip.ToString());
        }
        else
        {
            recruit_text_spr.gameObject.SetActive(false);
            recruit_text_lab.gameObject.SetActive(false);
        }
    }


    /* 设置英雄,碎片界面的按钮
     * 
     *  参数bFollowAndeMall:是否 为英雄招募或者商城
     *   
     *  说明  : 
     *      品质为紫色，橙色的面板中显示分享按钮
     */
    public void SetGridButton(int CEDuality, bool bFollowAndeMall = true)
    {
        // Hidden first so that the only way it ends up visible is the quality 4 or 5 branch.
        recruitBtnGameSharing.SetActive(false);
        IDictionary data = BaseData.GetInst().GetMixData(CEDuality);
        int quality = int.Parse(data["CEDuality"].ToString());
        if (quality >= 4 && quality <= 5 && bFollowAndeMall)
        {   // 英雄招募 然后 英雄品质颜色为紫色或橙色的
            recruitBtnGameSharing.SetActive(true);
            // With the share button the cells start at x -170, 170 apart; without it they start at
            // -125, 250 apart.
            _buttonGrid.transform.localPosition = new Vector3(-170, 60, -10);
            _buttonGrid.cellWidth = 170;
        }
        else
        {   // 其余情况不显示分享按钮
            _buttonGrid.transform.localPosition = new Vector3(-125, 60, -10);
            _buttonGrid.cellWidth = 250;
        }
        // Reposition applies the new cellWidth to the buttons.
        _buttonGrid.Reposition();
    }
    /// <summary>
    /// Each stat colour comes from FollowerMgr for resid; the agility sprite takes the growth
    /// colour. The starting values of 1 are always overwritten.
    /// </summary>
    public void SetQUailty(int resid)
    {
        int HPColor = 1, attColor = 1, defColor = 1, growthColor = 1;
        HPColor = Manager<FollowerMgr>.GetIns().GetHPColor(resid);
        attColor = Manager<FollowerMgr>.GetIns().GetAttColor(resid);
        defColor = Manager<FollowerMgr>.GetIns().GetDefColor(resid);
        growthColor = Manager<FollowerMgr>.GetIns().GetintGrowthColor(resid);
        GameTools.SetFollProImgColor(_sprtBlood, HPColor);
        GameTools.SetFollProImgColor(_sprtAttack, attColor);
        GameTools.SetFollProImgColor(_sprtDefence, defColor);
        GameTools.SetFollProImgColor(_sprtAgility, growthColor);
    }

    /// <summary>
    /// Null until SetFoll has run with a non-null hero.
    /// </summary>
    public FollowerVo GetFoll()
    {
        return follVo;
    }




    /* 碎片招募 
        */
    public void showSoulWnd(int resId, int _preUI)
    {
        SetSoul(resId);
        preUI = _preUI;
    }
    /// <summary>
    /// Same layout as SetFoll but driven only by the mix table row for resId, with no null check on
    /// that row.
    /// </summary>
    public void SetSoul(int resId)
    {
        IDictionary data = BaseData.GetInst().GetMixData(resId);

        // Overwrites soulOrFollId but not follVo.
        soulOrFollId = resId; //碎片传回对象

        int quality = int.Parse(data["CEDuality"].ToString());
        int tip = int.Parse(data["summon"].ToString());
        lblName.text = GameTools.GetColorByQuality(int.Parse(data["CEDuality"].ToString())) +
                                                    data["name"].ToString();
        // Agility is filled from the intellectValue column, attack from forceValue.
        lblAgility.text = GameTools.FormatDigitText(int.Parse(data["intellectValue"].ToString()));//敏捷
        lblAttack.text = GameTools.FormatDigitText(int.Parse(data["forceValue"].ToString()));//力量
        lblBlood.text = GameTools.FormatDigitText(int.Parse(data["hpValue"].ToString()));//血量
        lblDefence.text = GameTools.FormatDigitText(int.Parse(data["defenseValue"].ToString()));//防御
        
        int sex = int.Parse(data["sexType"].ToString());
        Vector3 sprtObjPos = sprtFoll.transform.localPosition;
        // Same sex branches and values as in SetFoll.
        if (sex == 1)
        { //女
            NGUITools.SetLayer(objRecuit3D, LayerMask.NameToLayer("Camera_L1++"));
            GameTools.SetFollLGSprite(sprtFoll, resId, 0.8f, "Camera_L1++", false);
            sprtFoll.transform.localPosition = new Vector3(sprtObjPos.x, 530f, sprtObjPos.z);
        }
        else if (sex == 2)
        { //男
            NGUITools.SetLayer(objRecuit3D, LayerMask.NameToLayer("Camera_L1+(3D)"));
            GameTools.SetFollLGSprite(sprtFoll, resId, 0.6f, "Camera_L1+(3D)", false);
            GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", 2);
            sprtFoll.transform.localPosition = new Vector3(sprtObjPos.x, 500f, sprtObjPos.z);
        }
        else
        {
            NGUITools.SetLayer(objRecuit3D, LayerMask.NameToLayer("Camera_L1++"));
            GameTools.SetFollLGSprite(sprtFoll, resId, 0.8f, "Camera_L1++", false);
            sprtFoll.transform.localPosition = new Vector3(sprtObjPos.x, 530f, sprtObjPos.z);
        }

        ShowQualityParticle(quality); // 调用特效 
        SetQUailty(resId);//设置影响比较的值
        UIData uiData = (UIData)(recruitCollision.gameObject.AddComponent("UIData"));
        uiData.Data = resId;//碎片编号传给碰撞器


        string playName = setQuailtyWord(quality);  //获取品质颜色文字
        rewardTips.text = GameTools.EncodeColor(new Color32(255, 255, 255, 255)) + "恭喜首领获得" +
                                                    GameTools.GetColorByQuality(int.Parse(data["CEDuality"].ToString())) +
                                                    playName + GameTools.EncodeColor(new Color32(255, 255, 255, 255)) + "碎片" +
                                                    GameTools.GetColorByQuality(int.Parse(data["CEDuality"].ToString())) +
                                                    data["name"].ToString(); //显示招募成功碎片
        // Same counter rule as in SetFoll, with tip 201504 and this row's summon value.
        if (Manager<MallMgr>.GetIns().showFlag == 1)
        {  //开启host计数限制, 显示.....;
            recruit_text_spr.gameObject.SetActive(true);
            recruit_text_lab.gameObject.SetActive(true);
            recruit_text_lab.text = BaseData.GetInst().GetTips(201504, tip.ToString());
        }
        else
        {
            recruit_text_spr.gameObject.SetActive(false);
            recruit_text_lab.gameObject.SetActive(false);
        }
    }









	

    //转换成颜色相应的文字
    private string setQuailtyWord(int quality)
    {
        if (quality == 1)
        {//白色
            return "白色";
        }
        else if (quality == 2)
        {//绿色
            return "绿色";
        }
        else if (quality == 3)
        {//蓝色
            return "蓝色";
        }
        else if (quality == 4)
        {//紫色
            return "紫色";
        }
        else if (quality == 5)
        {//橙色
            return "橙色";
        }
        else
        {
            return string.Empty;
        }
    }
    // 特效处理
    void ShowQualityParticle(int quality)
    {
        // When GetPrefab gives null nothing is added.
        string effectName = GetQualityEffect(quality);

        GameObject effect = PrefabMgr.Instance().GetPrefab(effectName);
        if (effect != null)
        {
            // The effect becomes a child of recruit_panel at local y 480, scaled 480 by 480 by
            // 240.
            GameObject ceMingEff = NGUITools.AddChild(recruit_panel, effect);
            ceMingEff.transform.localPosition = new Vector3(0f, 480f, 0f);
            ceMingEff.transform.localScale = new Vector3(480f, 480f, 240f);
            ceMingEff.layer = 11; //修改层, 这样才能显示出特效
        }
    }
    /* 获取特效 */
    string GetQualityEffect(int quality)
    {
        string effName = string.Empty;
        return effName;
    }
}
