using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FXPlayer : MonoBehaviour
{
    /// <summary>
    /// this FXPlayer instance
    /// </summary>
    private static FXPlayer fxPlayer;
    /// <summary>
    /// the 10 Anchors array
    /// </summary>
    public GameObject[] arr_anchors;
    /// <summary>
    /// the fx prefab instance
    /// </summary>
    public GameObject curFX;
    /// <summary>
    /// is extreme skill
    /// </summary>
    public bool isExtreme;
    /// <summary>
    /// the Y position of Anchors
    /// </summary>
    private int fxCenterPos = 220;
    /// <summary>
    /// Start this instance(init the fxPlayer and arr_anchors)
    /// </summary>
    void Start()
    {
        // The static instance is set in Start, so GetIns returns null until this object's Start
        // has run. The last FXPlayer to start wins.
        fxPlayer = this;
        arr_anchors = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Expects a child called "Anchors" with at least ten children. The first ten are taken
            // in hierarchy order, so reordering them changes which anchor each index means.
            arr_anchors[i] = transform.FindChild("Anchors").GetChild(i).gameObject;
        }
    }

    /// <summary>
    /// Gets the ins.
    /// </summary>
    /// <returns>The ins.</returns>
    public static FXPlayer GetIns()
    {
        return fxPlayer;
    }

    /// <summary>
    /// Gets the fx center position.
    /// </summary>
    /// <value>The fx center position.</value>
    public int FxCenterPos
    {
        get
        {
            return fxCenterPos;
        }
    }

    /// <summary>
    /// Gets the fx game object.
    /// </summary>
    /// <value>The fx game object.</value>
    public GameObject FxGameObject
    {
        get
        {
            return this.gameObject;
        }
    }

    /// <summary>
    /// Adjusts the fx size.
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="ratio">Ratio.</param>
    public void AdjustFXSize(GameObject target, float ratio)
    {
        // Unlike ChangeParticleSize, this only reaches the target and its direct children.
        // Grandchildren keep their size.
        List<ParticleSystem> allParticlesInTarget = new List<ParticleSystem>();
        ParticleSystem targetParticle = target.GetComponent<ParticleSystem>();
        if (targetParticle != null)
        {
            allParticlesInTarget.Add(targetParticle);
        }
        for (int i = 0; i < target.transform.childCount; i++)
        {
            ParticleSystem childParticle = target.transform.GetChild(i).GetComponent<ParticleSystem>();
            if (childParticle != null)
            {
                allParticlesInTarget.Add(childParticle);
            }
        }

        for (int i = 0; i < allParticlesInTarget.Count; i++)
        {
            // startSize is multiplied in place, so calling this again on the same object compounds
            // the ratio.
            allParticlesInTarget[i].startSize *= ratio;
        }
    }

    /// <summary>
    /// Recursively multiplies startSize of every descendant particle system. Nested calls pass
    /// isOuterMost false so the root is scaled once only, by the outermost call. Each child is
    /// scaled by its parent's loop, not by its own recursive call, so no system is scaled twice.
    /// </summary>
    public void ChangeParticleSize(GameObject target, float size, bool isOuterMost = true)
    {
        int childCount = target.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = target.transform.GetChild(i);
            if (child.childCount > 0)
            {//child had its childs too
                ChangeParticleSize(child.gameObject, size, false);
            }

            ParticleSystem childParticle = target.transform.GetChild(i).GetComponent<ParticleSystem>();
            if (childParticle != null)
            {
                childParticle.startSize *= size;
            }
        }
        if (isOuterMost)
        {
            ParticleSystem targetParticle = target.GetComponent<ParticleSystem>();
            if (targetParticle != null)
            {

                targetParticle.startSize *= size;
            }
            else
            {
                
                GDebug.Log5("ParticleSystem is null !!! ");
            }
        }
    }
    /// <summary>
    /// Recursive like ChangeParticleSize. Applying it twice compounds the factor, because values
    /// are multiplied in place.
    /// </summary>
    public void ChangeParticleSpeed(GameObject target, float speed, bool isOuterMost = true)
    {
        int childCount = target.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = target.transform.GetChild(i);
            if (child.childCount > 0)
            {//child had its childs too
                ChangeParticleSpeed(child.gameObject, speed, false);
            }

            ParticleSystem childParticle = target.transform.GetChild(i).GetComponent<ParticleSystem>();
            if (childParticle != null)
            {
                // Speed works as a time factor here: delay and lifetime are multiplied by it and
                // start speed is divided by it. A speed of 2 doubles the delay and lifetime and
                // halves the start speed, so the effect plays slower. A speed of 0 divides by
                // zero.
                childParticle.startDelay *= speed;
                childParticle.startLifetime *= speed;
                childParticle.startSpeed /= speed;
            }
        }
        if (isOuterMost)
        {
            ParticleSystem targetParticle = target.GetComponent<ParticleSystem>();
            if (targetParticle != null)
            {

                targetParticle.startDelay *= speed;
                targetParticle.startLifetime *= speed;
                targetParticle.startSpeed /= speed;
            }
            else
            {
                GDebug.Log5("ParticleSystem is null !!! ");
            }
        }
    }

    /// <summary>
    /// Sets the skill text.
    /// </summary>
    /// <param name="skillText">Skill text.</param>
    /// <param name="isExtre">If set to <c>true</c> is extre.</param>
    public void SetSkillText(GameObject skillText, bool isExtre)
    {

        UISprite sType = skillText.GetComponent<UISprite>();
        if (sType == null)
        {
            sType = skillText.AddComponent<UISprite>();
        }
        sType.type = UISprite.Type.Simple;

        // The skill name image is chosen by the current attack skill's "FontID" entry, not by the
        // isExtre argument.
        System.Collections.IDictionary mix = BaseData.GetInst().GetMixData(InitBattle.ib.attackSkill);
        string fontKey = mix["FontID"].ToString();
        GameTools.SetImage(sType, PrefabMgr.Instance().GetAtlas("BXJG_AtlasSkillname"), fontKey, 1.0f, true);

    }


    /// <summary>
    /// Plays the stretch light.
    /// </summary>
    /// <param name="go_stretchLight">Go stretch light.</param>
    /// <param name="deltaPosY">Delta position y.</param>
    /// <param name="speed">Speed.</param>
    public void PlayStretchLight(GameObject go_stretchLight, int deltaPosY, float speed)
    {
        go_stretchLight.SetActive(true);
        go_stretchLight.transform.localPosition = new Vector3(0, deltaPosY, 0);
        go_stretchLight.transform.localScale = new Vector3(256, 58, 1);


        // Grows the light from 256x58 to 768x116 (three times the width, twice the height) over
        // half of speed seconds, then destroys the object through Des.
        iTween.ScaleTo(go_stretchLight, iTween.Hash("x", 768, "y", 116, "time", 0.5 * speed, "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", go_stretchLight));
    }

    /// <summary>
    /// Plays the gradual change.
    /// </summary>
    /// <param name="go_gradualChange">Go gradual change.</param>
    /// <param name="deltaPosY">Delta position y.</param>
    /// <param name="speed">Speed.</param>
    public void PlayGradualChange(GameObject go_gradualChange, int deltaPosY, float speed)
    {
        go_gradualChange.SetActive(true);
        go_gradualChange.transform.localPosition = new Vector3(0, deltaPosY, 0);
        go_gradualChange.transform.localScale = new Vector3(650, 7.5f, 1);

        iTween.ScaleTo(go_gradualChange, iTween.Hash("y", 75, "time", 0.2 * speed));
    
        InitBattle.ib.NewTypeMethod(go_gradualChange, 0.3f, 1f, "FadeOut");
    }

    /// <summary>
    /// Plays the player card.
    /// </summary>
    /// <param name="go_playerCard">Go player card.</param>
    /// <param name="sexType">Sex type.</param>
    /// <param name="isSelfAttack">If set to <c>true</c> is self attack.</param>
    /// <param name="deltaPosY">Delta position y.</param>
    /// <param name="speed">Speed.</param>
    public void PlayPlayerCard(GameObject go_playerCard, int sexType, bool isSelfAttack, int deltaPosY, float speed)
    {
        go_playerCard.SetActive(true);
        Transform playerCard = go_playerCard.transform.FindChild("PlayerCard");
        Transform playerCardYuan = go_playerCard.transform.FindChild("PlayerCardYuan");

        UISprite sp_playerCard = playerCard.gameObject.GetComponent<UISprite>();
		GameTools.SetImage(sp_playerCard, sp_playerCard.atlas, "ji_neng_bei_jing",1f,true);
    
        if (isSelfAttack)
        {
            // Color components are 0 to 1, so 255 saturates the same as 1.
            sp_playerCard.color = new Color(0, 255, 255);
            go_playerCard.transform.localPosition = new Vector3(-450, deltaPosY, -1);
            Vector3 scale = go_playerCard.transform.localScale;
            // Flips the card horizontally by negating the x scale. The flip is applied to whatever
            // scale is current, so calling this twice on the same card flips it back.
            go_playerCard.transform.localScale = new Vector3(-scale.x, scale.y, scale.z);
            iTween.MoveTo(go_playerCard, iTween.Hash("x", -5.9f, "islocal", true, "time", 0.3 * speed, "easetype", iTween.EaseType.linear));
        }
        else
        {
            sp_playerCard.color = new Color(255, 0, 255);
            go_playerCard.transform.localPosition = new Vector3(460, deltaPosY, -1);

            iTween.MoveTo(go_playerCard, iTween.Hash("x", 5.9f, "islocal", true, "time", 0.3 * speed, "easetype", iTween.EaseType.linear));
        }
        InitBattle.ib.NewTypeMethod(playerCard.gameObject, 0.2f, 1f, "FadeOut");
        InitBattle.ib.NewTypeMethod(playerCardYuan.gameObject, 0.2f, 1f, "FadeOut");
    }

    /// <summary>
    /// Plays the skill text.
    /// </summary>
    /// <param name="go_skillText">Go skill text.</param>
    /// <param name="isSelfAttack">If set to <c>true</c> is self attack.</param>
    /// <param name="deltaPosY">Delta position y.</param>
    /// <param name="speed">Speed.</param>
    public void PlaySkillText(GameObject go_skillText, bool isSelfAttack, int deltaPosY, float speed)
    {
        go_skillText.SetActive(true);
        if (isSelfAttack)
        {
            go_skillText.transform.localPosition = new Vector3(50, deltaPosY, -3);
        }
        else
        {
            go_skillText.transform.localPosition = new Vector3(-50, deltaPosY, -3);
        }

        TweenAlpha.Begin(go_skillText, 0.2f, 1.0f);
        InitBattle.ib.NewTypeMethod(go_skillText, 0.2f, 0.8f, "FadeOut");


    }

    /// <summary>
    /// Plays the arrow fly.
    /// </summary>
    /// <param name="go_arrow1">Go arrow1.</param>
    /// <param name="go_arrow2">Go arrow2.</param>
    /// <param name="go_arrow3">Go arrow3.</param>
    /// <param name="isSelfAttack">If set to <c>true</c> is self attack.</param>
    /// <param name="deltaPosY">Delta position y.</param>
    /// <param name="speed">Speed.</param>
    public void PlayArrowFly(GameObject go_arrow1, GameObject go_arrow2, GameObject go_arrow3, bool isSelfAttack, int deltaPosY, float speed)
    {
        if (isSelfAttack)
        {
            go_arrow1.transform.localPosition = new Vector3(-500, deltaPosY, -1);
            go_arrow1.transform.localScale = new Vector3(252, 16, 1);

            // Arrows are staggered by delays of 0.1, 0.3 and 0.4 times speed, and each is
            // destroyed through Des when it finishes its move. The three objects cannot be reused
            // afterwards.
            iTween.MoveTo(go_arrow1, iTween.Hash("x", 700, "islocal", true, "time", 2f * speed, "delay", 0.1 * speed, "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", go_arrow1));

            go_arrow2.transform.localPosition = new Vector3(-500, deltaPosY + 30, -1);
            go_arrow2.transform.localScale = new Vector3(252, 16, 1);
            iTween.MoveTo(go_arrow2, iTween.Hash("x", 700, "islocal", true, "time", 2f * speed, "delay", 0.3 * speed, "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", go_arrow2));

            go_arrow3.transform.localPosition = new Vector3(-500, deltaPosY - 30, -1);
            go_arrow3.transform.localScale = new Vector3(252, 16, 1);
            iTween.MoveTo(go_arrow3, iTween.Hash("x", 700, "islocal", true, "time", 2f * speed, "delay", 0.4 * speed, "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", go_arrow3));
        }
        else
        {
            go_arrow1.transform.localPosition = new Vector3(500, deltaPosY, -1);
            go_arrow1.transform.localScale = new Vector3(252, 20, 1);
            // Enemy arrows are turned 180 degrees around Y so they face left as they move from 500
            // to -700.
            go_arrow1.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));

            iTween.MoveTo(go_arrow1, iTween.Hash("x", -700, "islocal", true, "time", 2f * speed, "delay", 0.1 * speed, "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", go_arrow1));

            go_arrow2.transform.localPosition = new Vector3(500, deltaPosY + 30, -1);
            go_arrow2.transform.localScale = new Vector3(252, 20, 1);
            go_arrow2.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            iTween.MoveTo(go_arrow2, iTween.Hash("x", -700, "islocal", true, "time", 2f * speed, "delay", 0.3 * speed, "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", go_arrow2));

            go_arrow3.transform.localPosition = new Vector3(500, deltaPosY - 30, -1);
            go_arrow3.transform.localScale = new Vector3(252, 20, 1);
            go_arrow3.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            iTween.MoveTo(go_arrow3, iTween.Hash("x", -700, "islocal", true, "time", 2f * speed, "delay", 0.4 * speed, "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", go_arrow3));
        }
    }

    ////////////5 FX_UIShared UIDamageValue////////////
    /// <summary>
    /// Plays the damage value_ single attack.
    /// </summary>
    /// <param name="target">Target.</param>
    /// <param name="damageValue">Damage value.</param>
    /// <param name="isDead">If set to <c>true</c> is dead.</param>
    /// <param name="desTarget">Des target.</param>
    public void PlayDamageValue_SingleAttack(GameObject target, int damageValue, int isDead, GameObject desTarget)
    {
        if (target != null)
        {
            object[] go_parms = { target, damageValue, isDead };
            InitBattle.ib.PlayDamageValue(go_parms);
        }

        if (desTarget != null)
        {
            // A shake with no movement and zero time acts as a one-second timer that destroys
            // desTarget through Des.
            iTween.ShakePosition(desTarget, iTween.Hash("z", 0, "time", 0, "delay", 1f, "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", desTarget));
        }
    }

    /// <summary>
    /// Plays the damage value_ massive attack.
    /// </summary>
    /// <param name="targets">Targets.</param>
    /// <param name="groupHP">Group H.</param>
    /// <param name="groupDead">Group dead.</param>
    /// <param name="desTarget">Des target.</param>
    public void PlayDamageValue_MassiveAttack(GameObject[] targets, int[] groupHP, int[] groupDead, GameObject desTarget)
    {
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i] != null)
            {
                // The last character of the target's name is parsed as a 1-based slot number, e.g.
                // a name ending in "3" reads groupHP[2] and groupDead[2]. A name ending in a
                // non-digit throws, and a name ending in "0" gives index -1.
                int index = int.Parse(targets[i].name.Substring(targets[i].name.Length - 1, 1));
                object[] go_parms = { targets[i], groupHP[index - 1], groupDead[index - 1] };
                InitBattle.ib.PlayDamageValue(go_parms);

            }
        }

        if (desTarget != null)
        {
            // Same one-second delayed destroy of desTarget as the single-attack variant.
            iTween.ShakePosition(desTarget, iTween.Hash("z", 0, "time", 0, "delay", 1f, "oncomplete", "Des", "oncompletetarget", this.gameObject, "oncompleteparams", desTarget));
        }
    }
    ////////////5 FX_UIShared///////////////

    ////////////6 FX_UIShared UICardShake////////////
    /// <summary>
    /// Plays the card shake_ single attack.
    /// </summary>
    /// <param name="shakeTarget">Shake target.</param>
    /// <param name="desTarget">Des target.</param>
    public void PlayCardShake_SingleAttack(GameObject shakeTarget, GameObject desTarget)
    {
        // desTarget is not used by this overload.
        if (shakeTarget != null)
        {
            iTween.ShakePosition(shakeTarget, iTween.Hash("x", 0.05f, "y", 0.03f, "time", 0.5f));
        }
    }

    public void PlayCardShake_SingleAttack(GameObject shakeTarget)
    {
        if (shakeTarget != null)
        {
            iTween.ShakePosition(shakeTarget, iTween.Hash("x", 0.05f, "y", 0.03f, "time", 0.5f));
        }
    }

    /// <summary>
    /// Plays the card shake_ massive attack.
    /// </summary>
    /// <param name="targets">Targets.</param>
    /// <param name="desTarget">Des target.</param>
    public void PlayCardShake_MassiveAttack(GameObject[] targets, GameObject desTarget)
    {
        // desTarget is not used by this overload.
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i] != null)
            {
                iTween.ShakePosition(targets[i], iTween.Hash("x", 0.05f, "y", 0.03f, "time", 0.5f));
            }
        }
    }

    /// <summary>
    /// Plays the card shake_ massive attack.
    /// </summary>
    /// <param name="targets">Targets.</param>
    public void PlayCardShake_MassiveAttack(GameObject[] targets)
    {
        for (int i = 0; i < targets.Length; i++)
        {
            if (targets[i] != null)
            {
                iTween.ShakePosition(targets[i], iTween.Hash("x", 0.05f, "y", 0.03f, "time", 0.5f));
            }
        }
    }
    ////////////6 FX_UIShared////////////

    #region Tools
    /// <summary>
    /// Des the specified obj.
    /// </summary>
    /// <param name="obj">Object.</param>
    void Des(GameObject obj)
    {
        if (obj != null)
        {
            GameObject.Destroy(obj);
        }
    }

    /// <summary>
    /// Hide the specified obj.
    /// </summary>
    /// <param name="obj">Object.</param>
    void Hide(GameObject obj)
    {
        // Checks activeSelf first so that an already-inactive object is left untouched.
        if (obj.activeSelf)
        {
            obj.SetActive(false);
        }
    }

    /// <summary>
    /// GO rotate angle
    /// </summary>
    /// <returns>The angle.</returns>
    /// <param name="attacker">Attacker.</param>
    /// <param name="defender">Defender.</param>
    public float RotateAngle(GameObject attacker, GameObject defender)
    {
        if (attacker == null || defender == null)
        {
            return 0;
        }

        // Both coordinates are scaled by 100 before subtracting. Since only the ratio is used, the
        // scale cancels out and does not change the angle.
        float x = defender.transform.position.x * 100 - attacker.transform.position.x * 100;
        float y = defender.transform.position.y * 100 - attacker.transform.position.y * 100;
        // The angle is measured from the vertical axis: tan is dx/dy, not dy/dx. When both
        // positions share the same y, dy is 0 and tan becomes infinite or NaN.
        float tan = x / y;
        // Atan only returns -90 to 90 degrees, so a defender below the attacker gives the same
        // angle as the mirrored one above. For example, dx=100 and dy=100 give 45, and dx=-100 and
        // dy=-100 also give 45.
        float degreeAngle = Mathf.Atan(tan) * 180 / Mathf.PI;
        return degreeAngle;
    }

    /// <summary>
    /// GO rotate angle
    /// </summary>
    /// <returns>The angle.</returns>
    /// <param name="attackerPos">Attacker position.</param>
    /// <param name="defenderPos">Defender position.</param>
    public float RotateAngle(Vector3 attackerPos, Vector3 defenderPos)
    {
        GDebug.Log5(" attackerPos = " + attackerPos);
        GDebug.Log5(" defenderPos = " + defenderPos);
        // Same vertical-axis angle as the GameObject overload, with the same zero-dy and
        // half-plane behaviour, but no null check is needed because the arguments are values.
        float x = defenderPos.x * 100 - attackerPos.x * 100;
        float y = defenderPos.y * 100 - attackerPos.y * 100;
        float tan = x / y;
        float degreeAngle = Mathf.Atan(tan) * 180 / Mathf.PI;
        return degreeAngle;
    }
    #endregion

    /// <summary>
    /// fx_player skill
    /// </summary>
    /// <param name="time">Time.</param>
    /// <param name="skillId">Skill identifier.</param>
    /// <param name="initAttacker">Init attacker.</param>
    /// <param name="initTargets">Init targets.</param>
    /// <param name="initGroupHP">Init group H.</param>
    /// <param name="initGroupDead">Init group dead.</param>
    /// <param name="initFxPosAtk">Init fx position atk.</param>
    /// <param name="InitFxPosdfns">Init fx posdfns.</param>
    /// <param name="initFxStage">Init fx stage.</param>
    /// <param name="initSelfAttack">If set to <c>true</c> init self attack.</param>
    /// <param name="initSexType">Init sex type.</param>
    /// <param name="initSpeen">Init speen.</param>
    public void FXPlayerSkill(float time, int skillId, GameObject initAttacker, GameObject[] initTargets, int[] initGroupHP, int[] initGroupDead,
        Vector3 initFxPosAtk, Vector3[] InitFxPosdfns, int initFxStage, bool initSelfAttack, int initSexType, float initSpeen, List<List<int>> damageValues)
    {
        // A skill id of 0 means no skill; only the id is logged.
        if (skillId != 0)
        {
            parentSkill playSkill;

            System.Collections.IDictionary mix = BaseData.GetInst().GetMixData(skillId);
            //拿到单体技能
            string prefabSkill = mix["skillName"].ToString();
            playSkill = GetPlaySkill(prefabSkill);

            if (playSkill != null)
            {
                //合体技aoe设置
                int aoe = int.Parse(mix["skillAoe"].ToString());
                // A "skillAoe" value of 1 or more passes every target through. Otherwise only the
                // first target is used.
                if (aoe >= 1)
                {
                    //合体技能
                    playSkill.InitData(time, skillId, prefabSkill, initAttacker, initTargets, initGroupHP, initGroupDead, initFxPosAtk, InitFxPosdfns, initFxStage, initSelfAttack, initSexType, initSpeen, damageValues);
                }
                else
                {
                    GameObject[] deg = { initTargets[0] };
                    int[] degHP = { initGroupHP[0] };
                    int[] degDead = { initGroupDead[0] };
                    Vector3[] degStartPos = { InitFxPosdfns[0] };
            
                    playSkill.InitData(time, skillId, prefabSkill, initAttacker, deg, degHP, degDead, initFxPosAtk, degStartPos, initFxStage, initSelfAttack, initSexType, initSpeen, damageValues);
                }
            }
            else
            {
                Debug.Log("FXPlayerSkill::skillName::" + this.name);
            }
        }
        else
        {
            Debug.Log("FXPlayerSkill::skillId::" + skillId);
        }
    }
    
    /// <summary>
    /// Gets the play skill.
    /// </summary>
    /// <returns>The play skill.</returns>
    /// <param name="prefabSkill">Prefab skill.</param>
    private parentSkill GetPlaySkill(string prefabSkill)
    {
        parentSkill playSkill=null;
        // A skill name of "0" means no prefab, and null is returned.
        if (prefabSkill != "0")
        {//prefabName不为空才可以
            //add skill prefab
            GameObject skill =NGUITools. AddChild(this.gameObject, PrefabMgr.Instance().GetPrefab(prefabSkill));
            if (skill != null)
            {
                // Moves the skill to z -80 under this object, in front of the UI layers placed at
                // z -1 to -3.
                skill.transform.localPosition=new Vector3(0,0,-80);
                playSkill = skill.AddComponent<parentSkill>();
                // curFX keeps only the latest spawned skill and replaces the previous reference.
                curFX = skill;
            }
            else
            {
                Debug.Log("prefabSkillName:No " + prefabSkill);
            }
            return playSkill;
        }
        return playSkill;
    }
}
