using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;


/// <summary>
/// 战斗特效parentSkill
/// </summary>
public  class parentSkill : MonoBehaviour {

    private GameObject go_stretchLight =  null; // 拉伸光晕
    private GameObject go_gradualChange = null ; // 背景渐变
    private GameObject go_arrow1 = null ;
    private GameObject go_arrow2 = null;
    private GameObject go_arrow3 = null;
    private GameObject go_arrow4 = null;
    private GameObject go_arrow5 = null;
    private GameObject go_playerCard = null;
    private GameObject go_skillText = null;
    /// <summary>
    /// Hit values per target: the outer index matches the index into targets and the inner index is
    /// the hit number; PlayKnife, DamageValue and CardShake all read it with that layout.
    /// </summary>
    private List<List<int>> list_damageValues = null;
    /// <summary>
    /// Starting stage: StageShakePosition, StagePunchPosition and StageMoveTo schedule a stage only
    /// when its number is at least this value, so 0 or 1 plays every stage and larger values skip
    /// the early ones.
    /// </summary>
    private int fxStage =  0;
    private bool isSelfAttack =  false;
    private int sexType= 0 ;
    /// <summary>
    /// Multiplier on stage delays and on tween times and delays marked as speed-scaled; a value
    /// below 1 also makes PalySkillSpeen speed up particles, so smaller values shorten the whole
    /// sequence.
    /// </summary>
    private float speed= 1f; // 速度变化
    private string fxSkillTweenType = "sp";
    /// <summary>
    /// Shared by every instance; PlayKnife uses it both as each knife's flight time and as the
    /// spacing between knife launches.
    /// </summary>
    static public float knifeFlyTime = 0.3f;
    private GameObject attacker = null ; // 攻击者
    private Vector3 fxPos_atk; // 攻击位置
    private GameObject[] targets = null;
    private int[] groupHP = null  ;
    /// <summary>
    /// Read by DamageValue through an index taken from the last character of a target's name, not
    /// through the target index; the value 1 changes the flag passed on with the final hit.
    /// </summary>
    private int[] groupDead = null;
    private Vector3[] fxPos_dfns; // 防御位置

    /// <summary>
    /// Passed as the iTween "name" of every stage timer tween.
    /// </summary>
    private string skillName = null ; // 增加Load 魔法名称
    /// <summary>
    /// Delay of the final second-phase stage, set to the lastTime given to InitSkill minus one.
    /// </summary>
    private float lastStageTime = 0;
    /// <summary>
    /// FXPlayer's FxCenterPos, negated when isSelfAttack is true; passed to the player card, skill
    /// text and arrow animations.
    /// </summary>
    private int deltaPosY = 0;
    /// <summary>
    /// Key for BaseData.GetMixData; while it is 0, loadMixData returns an empty string for every
    /// key.
    /// </summary>
    private int fxSkillId = 0; // _x 名称拆分

    /// <summary>
    /// Child effects found by name under this transform; a slot stays null when no child has that
    /// name, and PalySkillAoe then skips that index.
    /// </summary>
    private GameObject[] go_SkillChildEffect = null; // 新版技能根基
    /// <summary>
    /// Names are kept even when no child was found, because PlaySkillMultiObjectEffects,
    /// PlayMultiObjectEffectsGoCaster and PlayKnife load prefabs by these names.
    /// </summary>
    private string[] go_SkillChildEffectName= null;
    /// <summary>
    /// Cursor over child indexes; each child-effect method uses it and then adds one.
    /// </summary>
    private int  goPalySkillDropDown = 0;
    
    /// <summary>
    /// Offsets in pairs per child index k: element 2k is used when isSelfAttack is true and element
    /// 2k+1 otherwise.
    /// </summary>
    private Vector3[] posVector3s = null;
    /// <summary>
    /// SkillPos type code per child index, added to the offset from posVector3s in DropDownPos.
    /// </summary>
    private int[] posTypeInts = null;

    /// <summary>
    /// Raw rotation strings per child index, parsed by SkillRotationXYZ.
    /// </summary>
    private string[] rotaVector3s = null;
    /// <summary>
    /// Rotation mode strings per child index, matched in SkillRotationType.
    /// </summary>
    private string[] rotaTypeInts = null;

    /// <summary>
    /// Particle start-rotation strings per child index, parsed by SkillRotationParticleSystem; the
    /// count comes from its own configuration entry and can differ from the other lists.
    /// </summary>
    private string[] rotaFloatParticle = null;

    /// <summary>
    /// Entry point; must be called once after this component is set up, because every other method
    /// relies on the fields stored here and on the schedule InitSkill creates.
    /// </summary>
    public  void InitData(
        float lastTime,int skillId, string name,
        GameObject initAttacker, // 攻击者
        GameObject[] initTargets, // 防御者
        int[] initGroupHP,
        int [] initGroupDead,
        Vector3 initFxPosAtk, // 攻击位置
        Vector3[] InitFxPosdfns, // 防御位置
        int initFxStage  ,
        bool intiSelfAttack , int initSexType , float initSpeen, List<List<int>> damageValues
        )
    {
        // An empty name or a zero id destroys this effect object and leaves every field at its
        // default, so nothing is scheduled.
        if (name == string.Empty || skillId == 0)
        {
           
            Des(gameObject);
            GDebug.Log5("parentSkill::InitSkill::SkillID::0!!!!!!!!!!!!!!!!!");
        }
        else
        {
            fxSkillId = skillId;
            skillName = name;
            attacker = initAttacker;
            targets = initTargets;
            groupHP = initGroupHP;
            groupDead = initGroupDead;
            fxPos_atk = initFxPosAtk;
            fxPos_dfns = InitFxPosdfns;
            fxStage = initFxStage;
            isSelfAttack = intiSelfAttack;
            sexType = initSexType;
            speed = initSpeen;
            goPalySkillDropDown = 0;
            list_damageValues = damageValues;
            // Storing the fields must come first: InitSkill and every delayed callback read them.
            InitSkill(lastTime);


        }
    }

    /// <summary>
    /// Inits the skill.
    /// </summary>
    private void InitSkill(float lastTime = 3.1f)
    {

        // With the default lastTime of 3.1 the final second-phase stage fires after 2.1 seconds
        // times speed.
        lastStageTime = lastTime - 1; 
        //初始化基础数据
        fxSkillTweenType = loadMixData("skillTweenType");
       
        // Child effects, positions and rotations must be parsed here, before scheduling, because
        // the stage callbacks read posVector3s, posTypeInts, rotaTypeInts and the child arrays
        // when they fire.
        loadSkillChildEffect();
        posVector3s  = AnalyticalPosition();
        AnalyticalRotatine();
       
        //播放前的数据
        LoadPlaySkillBefore();
        // Self attacks move the card, text and arrows by minus FxCenterPos; enemy attacks by plus
        // FxCenterPos.
        if (isSelfAttack)
        {
            deltaPosY = -FXPlayer.GetIns().FxCenterPos;
        }
        else
        {
            deltaPosY = FXPlayer.GetIns().FxCenterPos;
        }

        // The tween type picks iTween MoveTo, PunchPosition or ShakePosition as the timer; any
        // other value, including the empty string returned for a missing record, schedules nothing
        // in PlayOne or PlayTwo.
        PlayOne(fxSkillTweenType); // 播放第一循环
        PlayTwo(fxSkillTweenType);// 播放第二循环

    }
    /// <summary>
    /// Loads the play skill before.
    /// </summary>
    private void LoadPlaySkillBefore()
    {
        LoadStretchLight();
        LoadGradualChange();
        LoadArrows();
        LoadPlayerCard();
        LoadSkillText();

    }
    /// <summary>
    /// Loads the mix data.
    /// </summary>
    /// <returns>The mix data.</returns>
    /// <param name="Key">Key.</param>
    private string loadMixData(string Key)
    {
        // Returns the record's value for Key as a string, or an empty string when the id is 0 or
        // BaseData has no record; callers split the result on commas, and an empty string splits
        // into one empty element.
        if (fxSkillId != 0)
        {
            IDictionary stSkill = BaseData.GetInst().GetMixData(fxSkillId);
            if (null != stSkill)
            {
                return stSkill[Key].ToString();
            }
            else
            {
                return string.Empty;
            }

        }
        else
        {
            return string.Empty;
        }
    }
    private void loadSkillChildEffect(){
        // Each position i in the comma-separated skillChild list becomes child index i, which
        // indexes skillChildType_i and the per-child position, rotation and speed-up lists.
        string[] statList = loadMixData("skillChild").Split(',');
        go_SkillChildEffect  = new GameObject[statList.Length];
        go_SkillChildEffectName = new string[statList.Length];
        for (int i = 0; i <statList.Length; i++) {
           
            go_SkillChildEffectName[i] = statList[i];
            // Looks only among the direct children of this transform.
            Transform childSkillEffect = transform.FindChild(statList[i]);
            if(childSkillEffect!= null){
                go_SkillChildEffect[i] = childSkillEffect.gameObject;
                go_SkillChildEffect[i].transform.localRotation = childSkillEffect.gameObject.transform.localRotation;
                go_SkillChildEffect[i].transform.localScale = new Vector3(480f,480f,480f);
                
            }
            
        }
    }
    /// <summary>
    /// Plaies the one.
    /// </summary>
    /// <param name="name">Name.</param>
    private void PlayOne(string name)
    {
        switch (name)
        {
            case "mt":
                PlayPartMoveToOne();
                
                break;
            case "pp":
                PlayPartPunchPositionOne();
                break;
            case "sp":
                PlayPartShakePositionOne();
                break;
        }
    }
    /// <summary>
    /// Plaies the part two.
    /// </summary>
    /// <param name="name">Name.</param>
    private void PlayTwo(string name)
    {
        // Entries take the form methodName;time; the last comma-separated element is not read, so
        // "A;0.8,B;1.2,end" gives two stages, A and B.
        string[] arr_skillStage =  loadMixData("skillPlayTwo").Split(',');
        int arrayTwo = arr_skillStage.Length - 1;
        // Rows stay null when an entry has fewer than two parts, and the int.Parse calls in the
        // PlayPart...Two methods then throw.
        string[,] skillPlayTwo = new string[arrayTwo,4];
        for (int i = 0; i < arrayTwo; i++)
        {
            string[] substring = arr_skillStage[i].Split(';');
            if (substring.Length >= 2)
            {
                // Second-phase stage i is numbered 6+i and uses anchor 5+i, continuing after
                // stages 1 to 5 on anchors 0 to 4, so FXPlayer's arr_anchors needs at least 5 +
                // arrayTwo entries.
                skillPlayTwo[i, 0] = (6 + i).ToString();
                skillPlayTwo[i, 1] = (5 + i).ToString();
                skillPlayTwo[i, 2] = substring[0];
                skillPlayTwo[i, 3] = substring[1];
            }
        }

        switch (name)
        {
            case "mt":
                PlayPartMoveToTwo(arrayTwo, skillPlayTwo);
                break;
            case "pp":
                PlayPartPunchPositionTwo(arrayTwo, skillPlayTwo);
                break;
            case "sp":
                PlayPartShakePositionTwo(arrayTwo, skillPlayTwo);
                break;
        }
    }
    /// <summary>
    /// 第一循环
    ///1、拉伸光晕 fx_
    ///2、背景渐变 fx_
    ///3、角色头像 BuildCard
    ///4、技能文字 BuildSkillText
    ///5、箭文飞入 BuildArrows
    /// </summary>
    private void PlayPartPunchPositionOne()
    {
        // Five fixed stages on anchors 0 to 4, each calling the named method after its time times
        // speed; with speed 0.5, PlaySkillText fires after 0.3 seconds.
        StagePunchPosition(1, 0, "PlayStretchLight", 0.0f);
        StagePunchPosition(2, 1, "PlayGradualChange", 0.3f);
        StagePunchPosition(3, 2, "PlayPlayerCard", 0.4f);
        StagePunchPosition(4, 3, "PlaySkillText", 0.6f);
        StagePunchPosition(5, 4, "PlayArrowFly", 0.7f);
    }
    /// <summary>
    /// Plaies the part move to one.
    /// </summary>
    private void PlayPartMoveToOne()
    {
        // Same stages and times as PlayPartPunchPositionOne, with MoveTo as the timer.
        StageMoveTo(1, 0, "PlayStretchLight", 0.0f);
        StageMoveTo(2, 1, "PlayGradualChange", 0.3f);
        StageMoveTo(3, 2, "PlayPlayerCard", 0.4f);
        StageMoveTo(4, 3, "PlaySkillText", 0.6f);
        StageMoveTo(5, 4, "PlayArrowFly", 0.7f);
    }
    /// <summary>
    /// Same stages and times as PlayPartPunchPositionOne, with ShakePosition as the timer.
    /// </summary>
    private void PlayPartShakePositionOne()
    {
        StageShakePosition(1, 0, "PlayStretchLight", 0.0f);
        StageShakePosition(2, 1, "PlayGradualChange", 0.3f);
        StageShakePosition(3, 2, "PlayPlayerCard", 0.4f);
        StageShakePosition(4, 3, "PlaySkillText", 0.6f);
        StageShakePosition(5, 4, "PlayArrowFly", 0.7f);
    }
    /// <summary>
    /// 第二阶段
    /// </summary>
    protected void PlayPartPunchPositionTwo(int array, string[,] date)
    {
        // Each row holds stage number, anchor index, method name and delay as strings; parsing
        // uses the invariant culture, so the time needs a dot as the decimal separator.
        for (int i = 0; i < array; i++) // 执行大循环
        {
            int skillType = int.Parse(date[i, 0]);
            int currentType = int.Parse(date[i, 1]);
            string compType = date[i, 2];
            float skillTime = float.Parse(date[i, 3], CultureInfo.InvariantCulture);
            // The last row ignores its configured time and uses lastStageTime; with lastTime 3.1
            // and speed 1, it fires at 2.1 seconds.
            if ((i + 1) == array) // 保存最后位置
            {
                StagePunchPosition(skillType, currentType, compType, lastStageTime);
            }
            else
            {
                StagePunchPosition(skillType, currentType, compType, skillTime);
            }
        }
    }
    /// <summary>
    /// Same row handling as PlayPartPunchPositionTwo, with ShakePosition as the timer.
    /// </summary>
    protected void PlayPartShakePositionTwo(int array, string[,] date)
    {
        for (int i = 0; i < array; i++) // 执行大循环
        {
            int skillType = int.Parse(date[i, 0]);
            int currentType = int.Parse(date[i, 1]);
            string compType = date[i, 2];
            float skillTime = float.Parse(date[i, 3], CultureInfo.InvariantCulture);
            if ((i + 1) == array) // 保存最后位置
            {
                StageShakePosition(skillType, currentType, compType, lastStageTime);
            }
            else
            {
                StageShakePosition(skillType, currentType, compType, skillTime);
            }
        }
    }
    /// <summary>
    /// Plaies the part move to two.
    /// </summary>
    /// <param name="array">Array.</param>
    /// <param name="date">Date.</param>
    protected void PlayPartMoveToTwo(int array, string[,] date)
    {
        // Same row handling as PlayPartPunchPositionTwo, with MoveTo as the timer.
        for (int i = 0; i < array; i++) // 执行大循环
        {
            int skillType = int.Parse(date[i, 0]);
            int currentType = int.Parse(date[i, 1]);
            string compType = date[i, 2];
            float skillTime = float.Parse(date[i, 3], CultureInfo.InvariantCulture);
            if ((i + 1) == array) // 保存最后位置
            {
                StageMoveTo(skillType, currentType, compType, lastStageTime);
            }
            else
            {
                StageMoveTo(skillType, currentType, compType, skillTime);
            }
        }
    }
    /// <summary>
    /// 第二阶檀第一阶段执行完以后移动的位置
    /// </summary>
    /// <param name="fxcurStage">Fx current stage.</param>
    /// <param name="nStage">Stage ID</param>
    /// <param name="oncompleteName">Oncomplete name.</param>
    /// <param name="time">Time.</param>
    protected void StageShakePosition(int fxcurStage, int nStage, string oncompleteName, float time)
    {
        // Stages numbered below fxStage are skipped. A time of 0 makes the tween a pure timer:
        // after time times speed seconds, iTween calls oncompleteName on this object.
        if (this.fxStage <= fxcurStage)
        {
            iTween.ShakePosition(FXPlayer.GetIns().arr_anchors[nStage], iTween.Hash(
            "z", 0, //进行Z轴震动
            "time", 0, //动作时间
            "delay", time * this.speed, // 动画执行 前等待的时间
            "oncomplete", oncompleteName, // 调用完成后的方法
            "oncompletetarget", this.gameObject,// 调用对象
             "name", skillName
                ));
        }
    }
    /// <summary>
    /// Timer stage like StageShakePosition, with PunchPosition.
    /// </summary>
    protected void StagePunchPosition(int fxcurStage, int nStage, string oncompleteName, float time)
    {
        if (this.fxStage <= fxcurStage)
        {
            iTween.PunchPosition(FXPlayer.GetIns().arr_anchors[nStage], iTween.Hash(
           "z", 0, //进行Z轴震动
            "time", 0, //动作时间
            "delay", time * this.speed, // 动画执行 前等待的时间
            "oncomplete", oncompleteName, // 调用完成后的方法
            "oncompletetarget", this.gameObject,// 调用对象
             "name", skillName
                ));
        }
    }
    /// <summary>
    /// Timer stage like StageShakePosition; moving the anchor to its own current z changes nothing,
    /// so only the delay and callback matter.
    /// </summary>
    protected void StageMoveTo(int fxcurStage, int nStage, string oncompleteName, float time)
    {
        if (this.fxStage <= fxcurStage)
        {
            iTween.MoveTo(FXPlayer.GetIns().arr_anchors[nStage], iTween.Hash(
                "z",FXPlayer.GetIns().arr_anchors[nStage].transform.position.z, 
                "time", 0,
                "delay", time * this.speed,
                "oncomplete", oncompleteName,
                "oncompletetarget", this.gameObject,
                "name", skillName
                ));
        }
    }

    /// <summary>
    /// Plaies the stretch light.
    /// </summary>
    private void PlayStretchLight()
    {

    }
    /// <summary>
    /// Plaies the gradual change.
    /// </summary>
    private void PlayGradualChange()
    {

    }
    /// <summary>
    /// Plaies the player card.
    /// </summary>
    private void PlayPlayerCard()
    {
        // Uses the card built in LoadPlayerCard, so LoadPlaySkillBefore must have run before stage
        // 3 fires.
        FXPlayer.GetIns().PlayPlayerCard(go_playerCard, sexType, isSelfAttack, deltaPosY, speed);

    }
    /// <summary>
    /// Plaies the skill text.
    /// </summary>
    private void PlaySkillText()
    {

        // Uses the SkillText child found in LoadSkillText.
        FXPlayer.GetIns().PlaySkillText(go_skillText, isSelfAttack, deltaPosY, speed);

    }
    /// <summary>
    /// Plaies the arrow fly.
    /// </summary>
    private void PlayArrowFly()
    {
        

        // Passes the three arrows created in LoadArrows.
        FXPlayer.GetIns().PlayArrowFly(go_arrow1, go_arrow2, go_arrow3, isSelfAttack, deltaPosY, speed);


    }
    /// <summary>
    /// Plaies the damage value.
    /// </summary>
    private void PlayDamageValue()
    {
        // Reads targets[0] first, so targets needs at least one element; a single non-null target
        // takes the single path, and anything else, including one null target, takes the massive
        // path.
        if ((targets[0] != null) && (targets.Length <= 1))
        {
            //单体
            FXPlayer.GetIns().PlayDamageValue_SingleAttack(targets[0], groupHP[0], groupDead[0], gameObject);
        }
        else
        {
            //群体
            FXPlayer.GetIns().PlayDamageValue_MassiveAttack(targets, groupHP, groupDead, gameObject);
        }
    }
    /// <summary>
    /// Plaies the card shake.
    /// </summary>
    private void PlayCardShake()
    {
        // Same single/massive choice as PlayDamageValue, with the same need for a non-empty
        // targets array.
        if ((targets[0] != null) && (targets.Length <= 1))
        {
            //单体
            FXPlayer.GetIns().PlayCardShake_SingleAttack(targets[0]);
        }
        else
        {
            //群体
            FXPlayer.GetIns().PlayCardShake_MassiveAttack(targets);
        }
    }


    /// <summary>
    /// Loads the stretch light.
    /// </summary>
    private void LoadStretchLight()
    {

    }
    /// <summary>
    /// Loads the gradual change.
    /// </summary>
    private void LoadGradualChange()
    {

    }
    /// <summary>
    /// Loads the arrows.
    /// </summary>
    private void LoadArrows()
    {
        // One Arrow prefab is added three times as children of this effect object.
        GameObject tPrefab = PrefabMgr.Instance().GetPrefab("Arrow");
        go_arrow1 = NGUITools.AddChild(gameObject, tPrefab);
        go_arrow2 = NGUITools.AddChild(gameObject, tPrefab);
        go_arrow3 = NGUITools.AddChild(gameObject, tPrefab);
    }
    /// <summary>
    /// Loads the player card.
    /// </summary>
    private void LoadPlayerCard()
    {
        // Added hidden; FXPlayer.PlayPlayerCard receives it when stage 3 fires.
        go_playerCard = NGUITools.AddChild(gameObject,PrefabMgr.Instance().GetPrefab("FxPlayerCard"));
        go_playerCard.SetActive(false);
    }
    /// <summary>
    /// Loads the skill text.
    /// </summary>
    private void LoadSkillText()
    {
        // This object must have a direct child named SkillText, otherwise .gameObject is read on
        // null and throws.
        go_skillText = transform.FindChild("SkillText").gameObject;
        FXPlayer.GetIns().SetSkillText(go_skillText, FXPlayer.GetIns().isExtreme);
    }

    /// <summary>
    /// Hide the specified obj.
    /// </summary>
    /// <param name="obj">Object.</param>
    protected void Hide(GameObject obj)
    {
        // Called by name from iTween oncomplete in PlayKnife; the null check skips a missing
        // object.
        if (obj != null)
        {
            obj.SetActive(false);
        }
    }
    /// <summary>
    /// Shows the specified object.
    /// </summary>
    /// <param name="obj">Object.</param>
    protected void Show(GameObject obj)
    {
        // Called by name as an iTween oncomplete, with the object as oncompleteparams, to reveal
        // knives at their launch time.
        if (obj != null)
        {
            obj.SetActive(true);
        }
    }
    /// <summary>
    /// Des the specified object.
    /// </summary>
    /// <param name="obj">Object.</param>
    protected  void Des(GameObject obj)
    {
        // Called by name as an iTween oncomplete for finished child effects, knives and finally
        // this whole object; a Unity object already destroyed compares equal to null, so a
        // repeated call does nothing.
        if (obj != null)
        {
            GameObject.Destroy(obj);
        }
    }

    /// <summary>
    /// Turns a type code into a world position; for example type 4 with the first defender at (120,
    /// -80, 5) gives (120, 0, 5). Type 3 needs nAoeNum within fxPos_dfns, and unknown codes fall
    /// back to the first defender.
    /// </summary>
    protected Vector3 SkillPos(int targetType = 0, int nAoeNum = 0)
    {
        switch (targetType)
        {
            case 0:
                return fxPos_dfns[0];
            case 1://屏幕中间
                return new Vector3(0f, 0f, 0f);
            case 2:
                return fxPos_atk; // 攻击
            case 3://AOE
                return fxPos_dfns[nAoeNum];
            case 4://第一单体，屏幕中间线；
                return new Vector3(fxPos_dfns[0].x, 0f, fxPos_dfns[0].z);
            default://第一单体
                return fxPos_dfns[0];
        }
    }
    #region  第三循坏：角色出现特效

    //攻击时候得到的方向
    private void SkillRotationParticleSystem(GameObject objectSkill, string rotationData, int indexId = 0)
    {
        // Format is mode;a;b and needs at least three parts, otherwise nothing changes.
        // ParticleSystem.startRotation takes radians, hence the Deg2Rad conversions.
        string[] parData = rotationData.Split(';');

        if (parData.Length >= 3) {
            // In angle mode, the direction from attacker to the first target is used. Only enemy
            // attacks add the offset a, so a direction of 30 with a = 15 gives 45 degrees, about
            // 0.785 radians. For a self attack the result is the direction alone.
            if (parData[0] == "angle") {
                float angle = float.Parse(parData[1], CultureInfo.InvariantCulture);
                if(!isSelfAttack){
                    angle = float.Parse(parData[1], CultureInfo.InvariantCulture);
                    
                }
                else{
                    angle = float.Parse(parData[2], CultureInfo.InvariantCulture);
                }
                float skillAngle = FXPlayer.GetIns().RotateAngle(attacker, targets[0]);
                if (!isSelfAttack)
                {
                    skillAngle += angle;
                }
                float skillRotationValue = skillAngle * Mathf.Deg2Rad;

                objectSkill.GetComponent<ParticleSystem>().startRotation = skillRotationValue;
            } else {
                // Any other mode sets a fixed angle, taking b for enemy attacks and a for self
                // attacks: the reverse of the angle mode order. For example, x;10;20 gives 10
                // degrees for a self attack.
                float angle = 0f;
                if(!isSelfAttack){
                    angle = float.Parse(parData[2], CultureInfo.InvariantCulture)* Mathf.Deg2Rad;                   
                }
                else{
                    angle = float.Parse(parData[1], CultureInfo.InvariantCulture)* Mathf.Deg2Rad;
                }
                objectSkill.GetComponent<ParticleSystem>().startRotation = angle;
            }
        }
    }
    /// <summary>
    /// Returns value itself when bRota is true, otherwise adds it to rotaxyz; with a current 10 and
    /// a value 5 this gives 5 or 15.
    /// </summary>
    private float SetRotationValer(bool bRota ,float rotaxyz ,float value  ){
        
        if(bRota){
            rotaxyz = value;
        }
        else{
            rotaxyz += value;
        }
        return rotaxyz;
    }
    //设置 XYZ的方向
    private void SkillRotationXYZ(GameObject objectSkill,string rotationData,int indexId = 0){
        // Needs at least six fields: 0 to 2 are X, Y, Z for self attacks and 3 to 5 for enemy
        // attacks. A plain number is added to the current local angle, while a number ending in
        // -angle or +angle, case-insensitive, sets the angle outright from the attack direction.
        string[] parData = rotationData.Split(';');
        float[] rotaValues = new float[3]{0,0,0};
        bool[] bRotas = new bool[3]{false,false,false};
        // The default direction is attacker to first target, so attacker and targets[0] must be
        // set.
        float skillAngle = FXPlayer.GetIns().RotateAngle(attacker, targets[0]);
       
        // 修改旋转角度，6,7,8 为我攻击的角度    9,10,11 为敌方被攻击的角度
        if(parData.Length>=12 ){
          
            // With twelve or more fields, the direction is instead taken from the attacker's
            // position to a fixed point: fields 6 to 8 for self attacks, 9 to 11 for enemy
            // attacks.
            Vector3 atkTgPos = new Vector3();
            if(isSelfAttack){
                atkTgPos.x = float.Parse( parData[6], CultureInfo.InvariantCulture);
                atkTgPos.y = float.Parse( parData[7], CultureInfo.InvariantCulture);
                atkTgPos.z = float.Parse( parData[8], CultureInfo.InvariantCulture);
            
            }else{
                atkTgPos.x = float.Parse( parData[9], CultureInfo.InvariantCulture);
                atkTgPos.y = float.Parse( parData[10], CultureInfo.InvariantCulture);
                atkTgPos.z = float.Parse( parData[11], CultureInfo.InvariantCulture);
            }
            skillAngle = FXPlayer.GetIns().RotateAngle( attacker.transform.position, atkTgPos);
        
        }
        // 修改旋转角度
        if (parData.Length >= 6) {
            int numIndex = 0;
            if( !isSelfAttack) {
                numIndex = 3;
            }
            else{
                numIndex = 0;
            }
            for (int i =0 ; i < 3; i++){
                
                // A field shorter than six characters cannot carry a suffix and is parsed as a
                // plain number.
                if(parData[numIndex].Length- 6 >= 0){
                    if(parData[numIndex].Substring(parData[numIndex].Length - 6 , 6 ).ToLower() == "-angle"){
                        float reid = float.Parse(parData[numIndex].Substring(0, parData[numIndex].Length-6).ToLower(), CultureInfo.InvariantCulture);
                        // For example, 90-angle with a direction of 30 sets that axis to 60
                        // degrees.
                        rotaValues[i] = reid - skillAngle;
                        bRotas[i] = true;
                    }else if(parData[numIndex].Substring(parData[numIndex].Length - 6 , 6 ).ToLower() == "+angle"){
                        float reid = float.Parse(parData[numIndex].Substring(0, parData[numIndex].Length-6).ToLower(), CultureInfo.InvariantCulture);
                        rotaValues[i] = reid + skillAngle;
                        bRotas[i] = true;
                    }
                    else
                    {
                        float reid = float.Parse(parData[numIndex], CultureInfo.InvariantCulture);
                        rotaValues[i] = reid ;
                        bRotas[i] = false ;
                    }
                   
                }
                else
                {
                    float reid = float.Parse(parData[numIndex], CultureInfo.InvariantCulture);
                    rotaValues[i] = reid ;
                    bRotas[i] = false ;
                }
                numIndex++;
            }
            
           
            // Starts from the current local Euler angles so that plain numbers act as offsets.
            Vector3 quVet = new Vector3(objectSkill.transform.localEulerAngles.x,
                                        objectSkill.transform.localEulerAngles.y, 
                                        objectSkill.transform.localEulerAngles.z);
            quVet.x = SetRotationValer(bRotas[0],quVet.x,rotaValues[0]);
            quVet.y = SetRotationValer(bRotas[1],quVet.y,rotaValues[1]);
            quVet.z = SetRotationValer(bRotas[2],quVet.z,rotaValues[2]);

            objectSkill.transform.localRotation = Quaternion.Euler(quVet);
        }
    }
    //分多种情况来添加角度
    private void SkillRotationType(GameObject objectSkill, string rotaType, int indexId = 0)
    {
        // rotationPos and rotation both apply the XYZ rotation; any other type leaves the object's
        // rotation as it is. indexId indexes rotaVector3s and rotaFloatParticle directly, so both
        // must be long enough for it.
        switch (rotaType)
        {
            case "rotationPos":
            case "rotation":
                SkillRotationXYZ( objectSkill, rotaVector3s[indexId], indexId);
                break;
            case "rotationParticle":
                SkillRotationParticleSystem(objectSkill, rotaFloatParticle[indexId], indexId);
                break;
            case "rotationAndrotationParticle":
                SkillRotationXYZ( objectSkill, rotaVector3s[indexId], indexId);
                SkillRotationParticleSystem(objectSkill, rotaFloatParticle[indexId], indexId);
                break;
        }
    }
    #endregion
    /// <summary>
    /// 技能的执行顺名
    /// </summary>
    private void PalySkillAoe()
    {
        // skillSpeen holds one flag per child index; 1 enables the particle speed-up in
        // PalySkillSpeen.
        string[] skillSpeen = loadMixData("skillSpeen").Split(',');
        // Skips a missing or out-of-range child but still advances the cursor, so the next call
        // handles the next child index.
        if (goPalySkillDropDown< go_SkillChildEffect.Length && go_SkillChildEffect[goPalySkillDropDown] != null)
        {               
            if(goPalySkillDropDown < skillSpeen.Length)
            {
                PalySkillSpeen(go_SkillChildEffect[goPalySkillDropDown],int.Parse(skillSpeen[goPalySkillDropDown]),0);
            }
            if(goPalySkillDropDown < rotaTypeInts.Length){
                SkillRotationType(go_SkillChildEffect[goPalySkillDropDown],rotaTypeInts[goPalySkillDropDown],goPalySkillDropDown);
            }
            // Sets a world position here, unlike the multi-target methods, which set positions
            // local to each target.
            go_SkillChildEffect[goPalySkillDropDown].transform.position =  DropDownPos(posVector3s,goPalySkillDropDown ,0);
            go_SkillChildEffect[goPalySkillDropDown].SetActive(true);
            PalySkillTweenDorpDown(go_SkillChildEffect[goPalySkillDropDown],goPalySkillDropDown);

        }
        // Must run once per call, because later calls and the skillChildType_N key rely on the
        // cursor.
        goPalySkillDropDown++;

    }

    /// <summary>
    /// Spawns the current child index's prefab once under each non-null target, each instance
    /// placed, rotated and tweened from the same per-child configuration.
    /// </summary>
    private void PlaySkillMultiObjectEffects()
    {

        string[] skillSpeen = loadMixData("skillSpeen").Split(',');
        // The cursor must be within the skillChild name list, otherwise this index throws.
        GameObject _childEffect = PrefabMgr.Instance().GetPrefab(go_SkillChildEffectName[goPalySkillDropDown]);
        for (int i = 0; i < targets.Length; i++)
        {
                if (targets[i] != null && _childEffect != null)
                {
                    GameObject go_SkillChildEffect = NGUITools.AddChild(targets[i], _childEffect);
                    if(goPalySkillDropDown < skillSpeen.Length)
                    {
                        PalySkillSpeen(go_SkillChildEffect,int.Parse(skillSpeen[goPalySkillDropDown]),0);
                    }
                    if(goPalySkillDropDown < rotaTypeInts.Length){
                        SkillRotationType(go_SkillChildEffect,rotaTypeInts[goPalySkillDropDown],goPalySkillDropDown);
                    }
                
                    // With SkillPos type 3, index i selects fxPos_dfns[i]; the extra -10 on z is
                    // added to every instance.
                    go_SkillChildEffect.transform.localPosition =  DropDownPos(posVector3s,goPalySkillDropDown , i) 
                                                                    + new Vector3(0f,0f,-10f);
                 
                    go_SkillChildEffect.SetActive(true);

                    FXPlayer.GetIns().AdjustFXSize(go_SkillChildEffect, go_SkillChildEffect.transform.localScale.x);
                
                    PalySkillTweenDorpDown(go_SkillChildEffect,goPalySkillDropDown);
                }
        }
        // Advances once per call however many targets were handled.
        goPalySkillDropDown++;
    }
    /// <summary>
    /// Plays the skill multi object effects go caster.
    /// </summary>
    private void  PlayMultiObjectEffectsGoCaster()
    {
        // Unlike PlaySkillMultiObjectEffects there is no null check, so every target and the
        // prefab must exist and the prefab must have a ParticleSystem.
        string[] skillSpeen = loadMixData("skillSpeen").Split(',');
        GameObject _childEffect = PrefabMgr.Instance().GetPrefab(go_SkillChildEffectName[goPalySkillDropDown]);
        for (int i = 0; i < targets.Length; i++)
        {
            GameObject go_SkillChildEffect = NGUITools.AddChild(targets[i], _childEffect);
            if (goPalySkillDropDown < skillSpeen.Length)
            {
                PalySkillSpeen(go_SkillChildEffect, int.Parse(skillSpeen[goPalySkillDropDown]), 0);
            }
            if (goPalySkillDropDown < rotaTypeInts.Length)
            {
                SkillRotationType(go_SkillChildEffect, rotaTypeInts[goPalySkillDropDown], goPalySkillDropDown);
            }

            go_SkillChildEffect.transform.localPosition = DropDownPos(posVector3s, goPalySkillDropDown, i);

            // These assignments replace any rotation and scale set earlier by SkillRotationType.
            go_SkillChildEffect.transform.localRotation = Quaternion.Euler(new Vector3(-90f,0f,0f));
            go_SkillChildEffect.transform.localScale = new Vector3(1f, 1f, 1f);
            ParticleSystem ps =  go_SkillChildEffect.GetComponent<ParticleSystem>();
            // Staggers the targets by 0.1 seconds each and extends the lifetime by the same delay;
            // for example, target 3 with a lifetime of 1 gets delay 0.3 and lifetime 1.3.
            ps.startDelay = 0.1f * i;
            ps.startLifetime += ps.startDelay;

            GDebug.Log5("attacker.name = " + attacker.name);
            // Moves each instance to the attacker's x and y over 0.5 times speed, after 0.1 times
            // i times speed, then destroys it; with speed 1, target 2 starts at 0.2 and is
            // destroyed at 0.7 seconds.
            iTween.MoveTo(go_SkillChildEffect, iTween.Hash(
                "x", attacker.transform.position.x, 
                "y", attacker.transform.position.y,
                "time", 0.5 * speed, 
                "delay", 0.1 * i * speed,
                "easetype", iTween.EaseType.linear,
                "oncomplete", "Des", 
                "oncompletetarget", this.gameObject,
                "oncompleteparams", go_SkillChildEffect
                ));
        }
        goPalySkillDropDown++;
    }

    //analysis
    private Vector3[] AnalyticalPosition()
    {
        // skillPos is type,x;y;z;x2;y2;z2 repeated per child; for example 3,0;10;0;0;-10;0 gives
        // type 3, self offset (0,10,0) and enemy offset (0,-10,0). An odd trailing element is
        // dropped by the integer division.
        string posXYZ = loadMixData("skillPos");
        string[] posZString = posXYZ.Split(',');
        int posZStringLen = posZString.Length / 2;
        Vector3[] posVector3 = new Vector3[posZStringLen * 2];
        posTypeInts = new int[posZStringLen];
        for(int i = 0 ;i  < posZStringLen;i++){
            posTypeInts[i] = int.Parse(posZString[i * 2].ToString());
            // Each offset element must hold at least six numbers separated by semicolons.
            string[] tempValue = posZString[i * 2 + 1].Split (';');
            posVector3[i*2].x = float.Parse(tempValue[0].ToString(), CultureInfo.InvariantCulture);
            posVector3[i*2].y = float.Parse(tempValue[1].ToString(), CultureInfo.InvariantCulture);
            posVector3[i*2].z = float.Parse(tempValue[2].ToString(), CultureInfo.InvariantCulture);
            
            posVector3[i*2+1].x = float.Parse(tempValue[3].ToString(), CultureInfo.InvariantCulture);
            posVector3[i*2+1].y = float.Parse(tempValue[4].ToString(), CultureInfo.InvariantCulture);
            posVector3[i*2+1].z = float.Parse(tempValue[5].ToString(), CultureInfo.InvariantCulture);
        }
        return posVector3;
    }
    private void  AnalyticalRotatine(){
        //skillRota, 存数据
        string skillRotas = loadMixData("skillRota");
        // skillRota is type,data pairs per child index; an odd trailing element is dropped.
        string[] skillRotaS = skillRotas.Split(',');

        int skillRotaLen = skillRotaS.Length/2;
        rotaVector3s = new string[skillRotaLen ];
        rotaTypeInts = new string[ skillRotaLen ];
        for(int i = 0 ;i  < skillRotaLen;i++){
            rotaTypeInts[i] = skillRotaS[i * 2];
            rotaVector3s[i] =skillRotaS[ i* 2 + 1 ];
        }
        // skillRotaParticle 数据
        string skillRotaParticle = loadMixData("skillRotaParticle");
        // skillRotaParticle is a plain comma list with one entry per child index; an empty setting
        // still yields one empty entry.
        string[] skillRotaParticles = skillRotaParticle.Split(',');
        rotaFloatParticle = new string[ skillRotaParticles.Length ];
        for(int i = 0 ;i  < skillRotaParticles.Length;i++){
            rotaFloatParticle[i] = skillRotaParticles[ i];
        }
    }

    //分析，XYZ坐标 ，每调用一次，输出一个坐标
    private Vector3 DropDownPos(Vector3[] pos ,int indexId = 0  ,int nAoeNum = 0){
        // Returns SkillPos for the child's type plus the offset for the attacking side, or logs
        // and returns zero when the index has no type or offset pair; for example type 1 with a
        // self offset (0,10,0) gives (0,10,0).
        if(indexId < posTypeInts.Length && indexId * 2 + 1 < pos.Length) {
            int postype = posTypeInts[indexId];
            if (isSelfAttack )
            {
                return SkillPos (postype,nAoeNum) + pos[indexId * 2];
            }
            else
            {
                return SkillPos (postype,nAoeNum) + pos[indexId * 2 + 1];
            }
        } else{
            GDebug.Log5("parentSkill::DropDownPos::indexId::" + indexId + "index::" + pos.Length);
            return new Vector3(0,0,0);
        }
    }

    ///  每个子特效接收 4个数据：
    ///  tweenType，ITween类型；
    ///  skillPos; 位置、缩放或角度；
    ///  skillTime，特效执行时间，是否允许加速；
    ///  skillDelay，特效开始前等待时间，是否允许加速；
    ///  ITween的功能！
    ///  MoveTo，移动，MT / mtDes
    ///  PunchScale，//振动, PS
    ///  ShakeScale,震动，SS
    ///  ScaleTo	,放大， ST
    ///  ShakePosition，振动位置，SP
    ///  PunchPosition, //振动PP
    ///  RotateTo，旋转，RT
    private void PalySkillTweenDorpDown(GameObject objectSkill ,int childID = 0){
        // Reads skillChildType_<childID> as groups of four: tween type, position, time and delay.
        // For example mt,x;100;-100,timeTrue;0.5,delayFalse;0.2 gives one MoveTo to x 100 for a
        // self attack, taking 0.5 times speed after a 0.2 second delay.
        string hashTableName = "skillChildType_" + childID;
        
        string[] hashTableDate = loadMixData(hashTableName).Split(',');
        // Leftover elements that do not complete a group of four are ignored; all groups start
        // together, each after its own delay.
        int childSkillNum = hashTableDate.Length /4;
        if(childSkillNum >= 1){
            for( int i = 0 ; i < childSkillNum ; i ++){
                string tweenType = hashTableDate[i * 4].ToString();
                string skillpos = hashTableDate[i * 4 + 1].ToString();
                string skillTime = hashTableDate[i * 4 + 2].ToString();
                string skillDelay = hashTableDate[i * 4 + 3].ToString();

                // The hashtable is built even for an unknown type, which the switch then ignores.
                Hashtable data = ParsITweenData(tweenType,skillpos,skillTime,skillDelay,attacker,objectSkill);
                switch (tweenType){
                   
                    case "sp":
                        NewPlaySkillShakePosition(objectSkill,data);
                        break;
                    case "ps":
                        NewPlaySkillPunchScale(objectSkill,data);
                        break;
                    case "ss":
                        NewPlaySkillShakeScale(objectSkill,data);
                        break;
                    case "st":
                        NewPlaySkillScaleTo(objectSkill,data);
                        break;
                    case "mtDes":
                    case "mt":
                        NewPlaySkillMoveTo(objectSkill,data);
                        break;
                    case "pp":
                        NewPlaySkillPunchPosition(objectSkill,data);
                        break;
                    case "rt":
                        NewPlayRotateTo(objectSkill,data);
                        break;
                }
            }
        }
    }
    private float AddHashtableTime(string skillTime){
        string[] timeisspeen = skillTime.Split(';');
        float retime = 0;
        // timeTrue;t is scaled by speed, timeFalse;t is used as is, and any other prefix gives 0.
        switch (timeisspeen[0]){
        case "timeTrue":
            retime = float.Parse(timeisspeen[1], CultureInfo.InvariantCulture) * speed;
            break;
        case "timeFalse":
            retime = float.Parse(timeisspeen[1], CultureInfo.InvariantCulture) ;
            break;
        }
        return retime;
    }
    private float AddHashtableDelay(string skillDelay,GameObject objectSkill){
        string[] delayisspeen = skillDelay.Split(';');
        float redelay = 0;
        // Like AddHashtableTime, plus delaySkillDuration, which waits for the object's
        // ParticleSystem duration without speed scaling.
        switch (delayisspeen[0]){
        case "delayTrue":
            redelay = float.Parse(delayisspeen[1], CultureInfo.InvariantCulture) * speed;
            break;
        case "delayFalse":
            redelay = float.Parse(delayisspeen[1], CultureInfo.InvariantCulture) ;
            break;
        case "delaySkillDuration":
            redelay = objectSkill.GetComponent<ParticleSystem>().duration;
            break;
        }
        
        return redelay;
    }
    private Hashtable AddHashtablePos(Hashtable _hashtable,string skillpos,GameObject attackerGameObject,GameObject objectSkill){
        string[] posisspeen = skillpos.Split(';');
        Vector3 posVector = new Vector3(0,0,0);
        float floatVet = 0.0f;
        string posString = string.Empty;
        // Adds at most one key, so it cannot clash with the time and delay keys added afterwards
        // by ParsITweenData.
        switch (posisspeen[0]){
        case "x":
        case "y":
        case "z":
            posString = posisspeen[0];
            floatVet = float.Parse(posisspeen[1], CultureInfo.InvariantCulture) ;
            // For x;a;b, enemy attacks use b when present and a otherwise.
            if(!isSelfAttack && posisspeen.Length >=3){
                 floatVet = float.Parse(posisspeen[2], CultureInfo.InvariantCulture) ;
            }
            _hashtable.Add(posString,floatVet);
            break;
        // The Atta forms copy the attacker's world coordinate on that axis.
        case "xAtta":
            floatVet = attackerGameObject.transform.position.x ;
            _hashtable.Add("x", floatVet);
            break;
        case "yAtta":
            floatVet = attackerGameObject.transform.position.y ;
            _hashtable.Add("y", floatVet);
            break;
        case "zAtta":
            floatVet = attackerGameObject.transform.position.z ;
            _hashtable.Add("z", floatVet);
            break;
        
        // Uses the attack direction angle as the y value.
        case "yRAtoT":
            floatVet = FXPlayer.GetIns().RotateAngle(attacker, targets[0]);
            _hashtable.Add("y",floatVet);
            break;
        // pos;x;y;z;x2;y2;z2: fields 1 to 3 for self attacks, 4 to 6 for enemy attacks.
        case "pos":
            if (isSelfAttack) {
                posVector = new Vector3(float.Parse(posisspeen[1], CultureInfo.InvariantCulture),float.Parse(posisspeen[2], CultureInfo.InvariantCulture),float.Parse(posisspeen[3], CultureInfo.InvariantCulture) );
            } else {
                posVector = new Vector3(float.Parse(posisspeen[4], CultureInfo.InvariantCulture),float.Parse(posisspeen[5], CultureInfo.InvariantCulture),float.Parse(posisspeen[6], CultureInfo.InvariantCulture) );
            }
            _hashtable.Add("position",posVector);
            break;
        // Targets the first defender's position.
        case "posT":
            posVector = SkillPos(0,0);
            _hashtable.Add("position",posVector);
            break;
        case "scale":
            posVector = new Vector3(float.Parse(posisspeen[1], CultureInfo.InvariantCulture),float.Parse(posisspeen[2], CultureInfo.InvariantCulture),float.Parse(posisspeen[3], CultureInfo.InvariantCulture) );
            _hashtable.Add("scale",posVector);
            break;
        // Uses the object's current local scale.
        case "scaleObj":
            _hashtable.Add("scale",objectSkill.transform.localScale);
            break;
        }
        return _hashtable;
    }
    //解译ITween播放的数据
    private Hashtable ParsITweenData(string tweenTpye ,string skillpos,string skillTime,string skillDelay,GameObject attackerGameObject,GameObject objectSkill){
        // 初始化ITween的数据 skillpos
        Hashtable hasht= new Hashtable();
        string[] posisspeen = skillpos.Split(';');
        hasht = AddHashtablePos(hasht ,skillpos,attackerGameObject,objectSkill);
        hasht.Add("time",AddHashtableTime(skillTime));
        hasht.Add("delay",AddHashtableDelay( skillDelay,objectSkill));
        
        // mtDes and the default types destroy the child effect through Des when the tween ends; mt
        // and rt leave it in place.
        switch (tweenTpye){
        case "mtDes":
            hasht.Add ("easetype", iTween.EaseType.easeInQuart);
            hasht.Add ("oncomplete","Des");
            hasht.Add ("oncompletetarget", this.gameObject);
            hasht.Add ("oncompleteparams", objectSkill);
            break;
        case "mt":
            hasht.Add ("easetype", iTween.EaseType.easeInQuart);
            break;
        case "rt":
            break;
        default://"ps" "sp" "ss" "st" "pp" ;
            hasht.Add ("oncomplete","Des");
            hasht.Add ("oncompletetarget", this.gameObject);
            hasht.Add ("oncompleteparams", objectSkill);
            break;
        }
        return hasht;
    }
	// 加速播放
    private void PalySkillSpeen(GameObject objectSpeen,int ifSpeen,int nType = 0){
        // Only for speed below 1 and a flag of 1; for example speed 0.8 with flag 1 passes 0.8 to
        // FXPlayer, while speed 1 does nothing.
        if(speed <1.0f && objectSpeen != null && ifSpeen == 1 ){
            
            FXPlayer.GetIns().ChangeParticleSpeed(objectSpeen,speed,true);
        }
    }
    //移动
    protected void NewPlaySkillMoveTo(GameObject palmObjcet,Hashtable hs)
    {
        // Only this wrapper checks for null; the other NewPlay methods pass the object straight to
        // iTween.
        if (palmObjcet != null)
        {
            iTween.MoveTo(palmObjcet,hs);
        }
    }
    //ShackScale 缩放 == Shake== SS, 
    protected void NewPlaySkillShakeScale(GameObject palmObjcet, Hashtable sp){
        iTween.ShakeScale(palmObjcet,sp);
    }
    //ScaleTo 缩放  === 弹性== ST,
    protected void NewPlaySkillScaleTo(GameObject palmObjcet ,Hashtable sp){
        iTween.ScaleTo(palmObjcet,sp);
    }
    //PunchScale === 震动 == PS
    protected void NewPlaySkillPunchScale(GameObject palmObjcet,Hashtable sp){
        iTween.PunchScale(palmObjcet,sp);
    }
    //ShakePosition === 位置震动；== SP
    protected void  NewPlaySkillShakePosition(GameObject palmObjcet,Hashtable sp){
        iTween.ShakePosition(palmObjcet,sp);
    }
    //PunchPosition === 震动位置,== PP
    protected void NewPlaySkillPunchPosition(GameObject palmObjcet,Hashtable sp){
        iTween.PunchPosition(palmObjcet,sp);
    }
    //RotateTo === 旋转 == RT
    protected void NewPlayRotateTo(GameObject palmObjcet ,Hashtable sp){
        iTween.RotateTo(palmObjcet,sp);
    }

    /// <summary>
    /// Launches one knife per hit for each non-null target that has a damage list, numbering hits
    /// across all targets. For example, with knifeFlyTime 0.3, target 0 having two hits and target
    /// 1 one hit, knives appear at 0.3, 0.6 and 0.9 seconds and damage follows at 0.6, 0.9 and 1.2;
    /// none of these times is scaled by speed.
    /// </summary>
    private void PlayKnife()
    {
        GameObject go ;
        int skillTimeLine = 0;
        for(int targetNum = 0 ;targetNum < targets.Length ; targetNum ++){
            if( targets[targetNum]!= null && targetNum < list_damageValues.Count ){
                for(int  damageNum = 0 ; damageNum < list_damageValues[targetNum].Count ; damageNum++ ){
                    skillTimeLine += 1;
                    // Every knife uses the prefab named by child index 0.
                    GameObject prefeb = PrefabMgr.Instance().GetPrefab(go_SkillChildEffectName[0]);
                    go = NGUITools.AddChild(this.gameObject ,prefeb);
                    go.transform.position = SkillPos(2,0);
                    go.transform.localScale = new Vector3(240f,240f,240f);
                    float skillAngle = FXPlayer.GetIns().RotateAngle(attacker, targets[targetNum]);
                    // The knife is tilted by the attack direction toward that target, with an
                    // opposite base tilt for self and enemy attacks.
                    if (isSelfAttack)
                    {
                        go.transform.localRotation = Quaternion.Euler(new Vector3(-90 + skillAngle, 90, 90));
                    }
                    else
                    {
                        go.transform.localRotation = Quaternion.Euler(new Vector3(90 + skillAngle, 90, 90));
                    }
                    float delayTime = 0.0f;
                    
                    delayTime = skillTimeLine * knifeFlyTime;
                    
                    // The knife stays hidden until the timer below calls Show at delayTime.
                    go.SetActive(false);
                    // Zero-time tweens on this object serve as timers that carry oncompleteparams;
                    // a different tween type is used for each callback.
                    iTween.ShakePosition(this.gameObject, iTween.Hash(
                            "z", 0, //进行Z轴震动
                            "time", 0, //动作时间
                            "delay", delayTime,
                            "oncomplete", "Show",
                            "oncompletetarget", this.gameObject,
                            "oncompleteparams", go                 
                            ));
                    //飞刀
                    iTween.MoveTo(go, iTween.Hash(
                            "position", SkillPos(3,targetNum), 
                            "time", knifeFlyTime,
                            "delay", 0,
                            "easetype", iTween.EaseType.easeInQuart,
                            "oncomplete", "Des",
                            "oncompletetarget", this.gameObject,
                            "oncompleteparams", go
                            ));
                    GDebug.Log5(" fxPos_dfns[ "+ targetNum +" ] = " + SkillPos(3,targetNum));
                    //飞入的过程中 的打击
                    object[] parameter = new object[] { targetNum , damageNum};
                    // Damage for this hit fires one flight time after the knife appears.
                    iTween.RotateTo(this.gameObject, iTween.Hash(
                            "z", this.gameObject.transform.eulerAngles.z,
                            "time", 0,
                            "delay", (delayTime + knifeFlyTime),
                            "oncomplete", "DamageValue",
                            "oncompletetarget", this.gameObject,
                            "oncompleteparams", parameter));
                    object[] cardShakeParam = new object[] { targetNum, damageNum };
                    // The card shake for this hit fires at the same moment as the damage.
                    iTween.ScaleTo(this.gameObject, iTween.Hash(
                            "z", this.gameObject.transform.localScale.z,
                            "time", 0,
                            "delay", (delayTime + knifeFlyTime),
                            "oncomplete", "CardShake",
                            "oncompletetarget", this.gameObject,
                            "oncompleteparams", cardShakeParam));
                }
            }
        }
		 
    }
    
    /// <summary>
    /// 播放伤害数值
    /// </summary>
    /// <param name="param">0 targets 1 targerDate</param>
    private void DamageValue(object[] param)
    {
        // param holds the target index and the hit index, as built in PlayKnife.
        int targetTD = (int)param[0];
        int targerDate = (int)param[1];
        // The group slot comes from the target name's last character, so the name must end in a
        // digit from 1 to groupDead.Length; a name ending in 3 reads groupDead[2].
        int deadInt = int.Parse(targets[targetTD].name.Substring(targets[targetTD].name.Length - 1, 1));
        Debug.Log(deadInt + "groupDead:"+ groupDead.Length);
        

        // For a target whose slot is 1, only the final hit carries flag 1; three hits give flags
        // 0, 0 and 1. Other targets always get flag 0.
        if (groupDead[deadInt-1] == 1 && targerDate < (list_damageValues[targetTD].Count-1))
        {
            object[] tagsrDead = new object[] { targets[targetTD],list_damageValues[targetTD][targerDate], 0 };
            InitBattle.ib.PlayDamageValue(tagsrDead);

        } else if (groupDead[deadInt-1] == 1 && targerDate == (list_damageValues[targetTD].Count - 1)) {
            object[] tagsrDead = new object[] { targets[targetTD],list_damageValues[targetTD][targerDate], 1 };
            InitBattle.ib.PlayDamageValue(tagsrDead);
        }
        else if (groupDead[deadInt-1] != 1)
        {
            object[] tagsr = new object[] { targets[targetTD], list_damageValues[targetTD][targerDate], 0 };
            InitBattle.ib.PlayDamageValue(tagsr);
        }
    }

    private void CardShake(object[] param)
    { 
        // param has the same target and hit layout as in DamageValue.
        int cardShakeTGT = (int)param[0];
        int cardShakeTM = (int)param[1];

        // Only the last hit on the last target PlayKnife gave a hit attaches Des to its shake. That
        // destroys this whole effect object once the final shake ends, 0.2 × speed seconds later.
        int lastTarget = targets.Length - 1;
        while (lastTarget > 0 && (targets[lastTarget] == null || lastTarget >= list_damageValues.Count || list_damageValues[lastTarget].Count == 0)) lastTarget--;
        // For example, with targets [A, B, null] and damage lists of 2 and 0 hits for A and B, the
        // search falls back to target 0, so A's second hit carries Des.
        if (cardShakeTGT == lastTarget && cardShakeTM == (list_damageValues[cardShakeTGT].Count - 1))
        {
            iTween.ShakePosition(targets[cardShakeTGT],
                iTween.Hash("x", 0.05,
                            "y", 0.03,
                            "time", 0.2 * speed,
                            "oncomplete", "Des",
                            "oncompletetarget", this.gameObject,
                            "oncompleteparams", this.gameObject
                    )); 
        }
        else
        {
            // Every other hit only shakes the target card, with no callback.
            iTween.ShakePosition(targets[cardShakeTGT],
                iTween.Hash("x", 0.05,
                            "y", 0.03,
                            "time", 0.2 * speed
                    ));
        } 
    }
}
