/*
 * Fills a pop-up that announces a newly opened feature. InitEvent must run first: it caches the
 * sprites and the four labels and wires the go and close buttons. SetNewFunctionText then writes
 * one sprite and two title and two description lines, chosen by the step id, and records that id
 * in StepID.
 */
using UnityEngine;
 

public class OpenNewFunctionWnd : PopWndBase
{
    /// <summary>
    /// The values are step ids, not ordinals. SetNewFunctionText casts them to int to match the
    /// stepID it receives, so renumbering a member changes which step shows which text.
    /// </summary>
    public enum FunctionType
    {
       
        Fortune = 300031,      //奇遇引导
        Strengthen = 300035,   //强化引导
       
        Residue = 300039,      //碎片指导
        Understand = 300045,   //技能升级引导
        Formulas = 300052,     //科技指引
        SwordFight = 300058,   //竞技提起引导
        Slave = 300062,        //奴役战俘指引
        Boss = 300067          //Boss战提醒
    }
	
    private UISprite functionDes;
    private UISprite functionBG;
    /// <summary>
    /// Public, so other code can read which step the window was last filled for; only
    /// SetNewFunctionText sets it, as its last step.
    /// </summary>
    public int StepID;
    private UILabel _text1;
    private UILabel _text2;
    private UILabel _desc1;
    private UILabel _desc2;

    public override void InitEvent()
    {
        functionDes = GameTools.GetComponent<UISprite>("functionDes", wndObject);
        functionBG = GameTools.GetComponent<UISprite>("functionBG", wndObject);
        _text1 = GameTools.GetComponent<UILabel>("Label_OpenNewFunction_Text1", wndObject);
        _text2 = GameTools.GetComponent<UILabel>("Label_OpenNewFunction_Text2", wndObject);
        _desc1 = GameTools.GetComponent<UILabel>("Label_OpenNewFunction_Desc1", wndObject);
        _desc2 = GameTools.GetComponent<UILabel>("Label_OpenNewFunction_Desc2", wndObject);
        // Handlers are passed as method-name strings, so the compiler does not catch a renamed
        // GoToNewFunction or OnCloseBtnClick.
        GameTools.EventClick("Btn_Go_OpenNewFunction", wndObject, "GoToNewFunction");
        GameTools.EventClick("Btn_Close_OpenNewFunction", wndObject, "OnCloseBtnClick");
    }

    public override void Show()
    {
        Show(GameTools.GetGameObject("Panel_OpenNewFunction", wndObject));
    }

    public override void Close()
    {
        delayClose();
    }

    /// <summary>
    /// Each case sets a sprite name and four strings. An id that matches no member leaves all five
    /// empty, so the labels are blanked and SetImage is given an empty sprite name.
    /// </summary>
    public void SetNewFunctionText(int stepID)
    {
   
        // Every case shares this one atlas; only the sprite name changes per step, and the image
        // goes on functionBG, not functionDes.
        string _atlasNmae = "BXJG_AtlasStep";
        string _spriteName = string.Empty;
        string t1 = string.Empty;
        string t2 = string.Empty;
        string d1 = string.Empty;
        string d2 = string.Empty;
        switch (stepID)
        {
            //奇遇
            case (int)FunctionType.Fortune:
                _spriteName = "newGuide_01";
                t1 = "奇遇";
                t2 = "聚星";
                d1 = "聚星得钻赢福利";
                d2 = "以小博大星钻好";
                break;
            //装备强化
            case (int)FunctionType.Strengthen:
                _spriteName = "newGuide_04";
                t1 = "装备";
                t2 = "强化";
                d1 = "装备变强需强化";
                d2 = "强化属性会增加";
                break;
            
            //碎片
            case (int)FunctionType.Residue:
                _spriteName = "newGuide_05";
                t1 = "特训";
                t2 = "碎片";
                d1 = "拼合碎片得技能";
                d2 = "抢夺碎片不轻松";
                break;
            //技能等级
            case (int)FunctionType.Understand:
                _spriteName = "newGuide_09";
                t1 = "技能";
                t2 = "强化";
                d1 = "强化技能生属性";
                d2 = "相同技能可提升";
                break;
            //科技
            case (int)FunctionType.Formulas:
                _spriteName = "newGuide_07";
                t1 = "技能";
                t2 = "科技";
                d1 = "碎片英雄升科技";
                d2 = "出阵英雄增攻防";
                break;
            //竞技
            case (int)FunctionType.SwordFight:
                _spriteName = "newGuide_06"; 
                t1 = "特训";
                t2 = "竞技";
                d1 = "枪林弹雨夺星币";
                d2 = "竞技之巅炮火鸣";
                break;
            //奴役
            case (int)FunctionType.Slave:
                _spriteName = "newGuide_03";
                    
                t1 = "特训";
                t2 = "战俘";
                d1 = "勤抓战俘得礼包";
                d2 = "技能装备星钻好";
                break;
            //Boss
            case (int)FunctionType.Boss:
                _spriteName = "newGuide_02";
                
                t1 = "特训";
                t2 = "BOSS";
                d1 = "英雄齐心战外敌";
                d2 = "勇争排名得荣誉";
                break;
        }
        // The labels and image are written after the switch, so every path, including an unmatched
        // id, overwrites the previous step's content.
        _text1.text = t1;
        _text2.text = t2;
        GameTools.SetImage(functionBG, _atlasNmae, _spriteName);
        _desc1.text = d1;
        _desc2.text = d2;

        // StepID is stored after the display is updated, so it holds the id last passed in even
        // when no case matched.
        this.StepID = stepID;
    }

    private void SetOKBtnClickDelegate()
    {
    }
}
