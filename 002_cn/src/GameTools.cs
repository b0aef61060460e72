/*
 * Holds static helpers that the game's NGUI screens call to find objects under the scene object
 * named Main, bind click handlers, fill sprites and textures from atlases, fill list rows from
 * table data, and format numbers, times and colored text. Several image setters look up an atlas
 * or texture in PrefabMgr's cache and, when it is not there, pass the same arguments to the Loader
 * component on Main so that the image is applied later. Row setters read BaseData rows by resource
 * ID and combine the quality, name and icon helpers into one list entry. Two private static fields
 * hold the two wait-animation instances so that show and close calls pair up, and a third backs
 * the share URL property.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// 游戏工具类--
/// </summary>
public static class GameTools
{
    //加载对象--等待界面中
    private static GameObject aniObj = null;
    //加载对象--点击等待图片
    private static GameObject aniObj_2 = null;

    /// <summary>
    /// Backing field for the GetShareUrl property; the GetShareUrlText getter also writes it while
    /// scanning for the current channel's text.
    /// </summary>
    private static string getShareUrl; //获取分享后返回的URL

    #region 游戏对象

    //获取Main属性
    public static GameObject GetMain()
    {
        // GameObject.Find searches the scene by name on every call and returns null when no active
        // object is named Main, so every helper that goes through here pays for that lookup.
        GameObject main = GameObject.Find("Main");
        return main;
    }

    //获取UI摄像机对象
    public static Camera GetUICamera()
    {
        Camera uiCamera = null;

        GameObject main = GetMain();
        if (main != null)
        {
            // The camera is found as a direct child of Main by this exact name, so it must stay
            // under Main for the lookup to work.
            uiCamera = main.transform.Find("UICamera_L1").GetComponent<Camera>();
        }

        return uiCamera;
    }

    //获取UI摄像机对象
    public static Camera GetUICameraL2()
    {
        Camera uiCamera = null;

        GameObject main = GetMain();
        if (main != null)
        {
            // Same lookup as GetUICamera, but for Main's child named UICamera_L2.
            uiCamera = main.transform.Find("UICamera_L2").GetComponent<Camera>();
        }

        return uiCamera;
    }

    //获取子游戏对象
    public static GameObject GetGameObject(string key, GameObject parentObj)
    {
        // The key is resolved by the UIBaseData registry, not as a Transform path; GetTransform,
        // GetComponent and the key-based EventClick overloads all go through here.
        return UIBaseData.GetInst().GetObject(key, parentObj);
    }

    //获取子物体的变换对象
    public static Transform GetTransform(string key, GameObject parentObj)
    {
        GameObject obj = GetGameObject(key, parentObj);
        // Returns null instead of throwing when the key cannot be resolved, so callers can test
        // the result.
        if (obj != null)
        {
            return obj.transform;
        }

        return null;
    }

    //获取子物体的组件
    public static T GetComponent<T>(string key, GameObject parentObj) where T : Component
    {
        // Null when the child is not found or when it has no component of type T.
        GameObject obj = GetGameObject(key, parentObj);
        if (obj != null)
        {
            return obj.GetComponent<T>();
        }

        return null;
    }

    /// <summary>
    /// 绑定按钮事件
    /// </summary>
    /// <param name="objKey"></param>
    /// <param name="parentObj"></param>
    /// <param name="callEvent"></param>
    public static void EventClick(string key, GameObject parentObj, string callEvent)
    {
        // An existing UIButtonMessage is reused, so binding again overwrites its target and
        // function name instead of adding a second handler. The message goes to parentObj itself,
        // so the method named callEvent must be on one of parentObj's scripts.
        GameObject obj = GetGameObject(key, parentObj);
        if (obj != null)
        {
            UIButtonMessage btnMsg = obj.GetComponent<UIButtonMessage>();
            if (btnMsg == null)
            {
                btnMsg = obj.AddComponent("UIButtonMessage") as UIButtonMessage;
            }
            btnMsg.target = parentObj;
            btnMsg.functionName = callEvent;
        }
    }

    public static void EventClick(string key, GameObject parentObj, GameObject targetObj,string callEvent)
    {
        // A null key binds the click on parentObj itself; otherwise the child is resolved through
        // UIBaseData. The message goes to targetObj rather than to the parent.
        GameObject obj = key == null ? parentObj : GetGameObject(key, parentObj);
        if (obj != null)
        {
            UIButtonMessage btnMsg = obj.GetComponent<UIButtonMessage>();
            if (btnMsg == null)
            {
                btnMsg = obj.AddComponent("UIButtonMessage") as UIButtonMessage;
            }
            btnMsg.target = targetObj;
            btnMsg.functionName = callEvent;
        }
    }

    public static void EventClick(GameObject parentObj, string subObj,  string callEvent)
    {
        // Unlike the key-based overloads, subObj is a path resolved with Transform.Find relative
        // to parentObj, so nested children are named with slash separators; a missing child leaves
        // everything unchanged.
        Transform tf = parentObj.transform.Find(subObj);
        if (tf != null)
        {
            UIButtonMessage btnMsg = tf.gameObject.GetComponent<UIButtonMessage>();
            if (btnMsg == null)
            {
                btnMsg = tf.gameObject.AddComponent("UIButtonMessage") as UIButtonMessage;
            }
            btnMsg.target = parentObj;
            btnMsg.functionName = callEvent;
        }
    }

    public static void EventClick(GameObject parentObj, string subObj, GameObject targetObj, string callEvent)
    {
        // A null subObj binds the click on parentObj itself, as the key-based overload with a
        // target does for a null key.
        Transform tf = subObj == null ? parentObj.transform : parentObj.transform.Find(subObj);
        if (tf != null)
        {
            UIButtonMessage btnMsg = tf.gameObject.GetComponent<UIButtonMessage>();
            if (btnMsg == null)
            {
                btnMsg = tf.gameObject.AddComponent("UIButtonMessage") as UIButtonMessage;
            }
            btnMsg.target = targetObj;
            btnMsg.functionName = callEvent;
        }
    }

    public static void EventClick(GameObject clickGameObject, GameObject targetObj, string callEvent)
    {
        // Binds directly on the given object with no lookup, so clickGameObject must not be null.
        UIButtonMessage btnMsg = clickGameObject.GetComponent<UIButtonMessage>();
        if (btnMsg == null)
        {
            btnMsg = clickGameObject.AddComponent("UIButtonMessage") as UIButtonMessage;
        }
        btnMsg.target = targetObj;
        btnMsg.functionName = callEvent;
    }

    /// <summary>
    /// 删除子对象
    /// </summary>
    /// <param name="parent"></param>
    public static void DestroyChildren(Transform parent)
    {
        // The count is taken once before the loop and child 0 is destroyed on each pass, so the
        // loop runs exactly as many times as there were children when the call began.
        int childCount = parent.childCount;
        for(int i = 0;i < childCount;++i)
        {
            NGUITools.Destroy(parent.GetChild(0).gameObject);
        }
    }

    //判断整数
    public static bool IsDigit(string str)
    {
        // Accepts one or more ASCII digits from start to end: "123" and "007" pass, while an empty
        // string, "-5", "1.5" and " 12" fail. A null str makes Regex.Match throw
        // ArgumentNullException.
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[0-9]+$");
        System.Text.RegularExpressions.Match ma = reg.Match(str);
        if (ma.Success)
        {
            return true;
        }

        return false;
    }
    #endregion

    #region 设置图片

    /// <summary>
    /// Returns false without touching the sprite when image or imageName is null, and clears the
    /// sprite's atlas and returns false when atlas is null or does not contain imageName. Otherwise
    /// the sprite takes the named image and, when isReSize is true, a size equal to the image's
    /// outer rectangle times scale.
    /// </summary>
    public static bool SetImage(UISprite image, UIAtlas atlas, string imageName, float scale = 1.0f, bool isReSize = true)
    {
        if (image == null)
        {
            return false;
        }

        if (imageName == null)
        {
            return false;
        }

        if (atlas == null)
        {
            // Clearing the atlas leaves the widget blank rather than showing its previous image.
            image.atlas = null;
            return false;
        }

        image.atlas = atlas;

        UIAtlas.Sprite sprite = atlas.GetSprite(imageName);
        if (sprite == null)
        {
            image.atlas = null;
            return false;
        }

        image.spriteName = sprite.name;
        // A sliced sprite whose x scale is already above 1 keeps its current size and returns
        // true; a sliced sprite at scale 1 or below falls through and is resized like any other.
        if (image.type == UISprite.Type.Sliced)
        {
            if (image.transform.localScale.x > 1)
            {
                return true;
            }
        }

        if (isReSize)
        {
            // Widget size is carried by localScale here, so the outer rectangle's pixel size times
            // scale becomes the transform scale: a 64 by 32 image at scale 0.5 gives 32, 16, 1.
            image.transform.localScale = new Vector3(sprite.outer.width * scale, sprite.outer.height * scale, 1);
        }

        return true;
    }

    /// <summary>
    /// imageName is only checked for null and never used to pick the image. The texture is applied
    /// and the widget is scaled to its pixel size times scale, so a 256 by 128 texture at scale 2
    /// gives 512, 256, 1. A null tex returns false and leaves the widget's texture as it was.
    /// </summary>
    public static bool SetImage(UITexture image, Texture tex, string imageName, float scale = 1.0f)
    {
        if (image == null)
        {
            return false;
        }
        if (imageName == null)
        {
            return false;
        }
        if (tex == null)
        {
            return false;
        }
        image.mainTexture = tex;
        image.transform.localScale = new Vector3(tex.width * scale, tex.height * scale, 1);
        return true;
    }

	public static bool SetImage(UISprite image, string atlasName, string imageName, float scale = 1.0f)
    {
        // Resolves the atlas by name from PrefabMgr; if GetAtlas returns null, the atlas overload
        // clears the sprite and returns false, and no load is started.
        UIAtlas atlas = PrefabMgr.Instance().GetAtlas(atlasName);
		return SetImage(image,atlas,imageName,scale);
    }


	public static bool SetImage(UITexture image, string atlasName, string imageName, float scale = 1.0f)
    {
        // atlasName is used as the texture key, and imageName is passed on only to the null check
        // in the texture overload.
        Texture tex = PrefabMgr.Instance().GetTexture(atlasName);
		return SetImage(image,tex,imageName,scale);
    }

    public static bool SetImage(UISprite[] sprt,string fileName,string[] sprtName,float[] scale)
    {
        // Fills several sprites from one atlas file: sprt, sprtName and scale are matched by
        // index, so the name and scale arrays must be at least as long as sprt. Sliced sprites are
        // resized like the others here, unlike in the single sprite overload.
        if (sprt == null) 
        {
            return false;
        }

        UIAtlas atlas = PrefabMgr.Instance().GetAtlas(fileName);
        if (atlas != null)
        {
            for (int i = 0; i < sprt.Length; ++i )
            {
                sprt[i].atlas = atlas;

                // The first name missing from the atlas clears that sprite's atlas and returns
                // false, and the sprites after it are left untouched.
                UIAtlas.Sprite sprite = atlas.GetSprite(sprtName[i]);
                if (sprite == null)
                {
                    sprt[i].atlas = null;
                    return false;
                }

                sprt[i].spriteName = sprtName[i];
                sprt[i].transform.localScale = new Vector3(sprite.outer.width * scale[i], sprite.outer.height * scale[i], 1);
            }
        }
        else
        {
            // With no cached atlas and no cached asset of that name, the file is marked as used
            // and Loader.LoadCertainAtlas receives the same arrays to apply once it has loaded the
            // atlas. If the asset is cached but the atlas is not, nothing is set. Both cases still
            // return true.
            UnityEngine.Object asset = PrefabMgr.Instance().GetAsset(fileName);
            if (asset == null)
            {
                PrefabMgr.Instance().SetUsedAsset(fileName);
                GetMain().GetComponent<Loader>().LoadCertainAtlas(sprt, fileName, sprtName, scale);
            }
        }

        return true;
    }

    #endregion

    #region 数字处理
    public static DateTime GetDateTimeByTimeStamp(double timeStamp)
    {
        // Treats timeStamp as milliseconds since the Unix epoch and returns local time: the epoch
        // is built with an unspecified kind, ToLocalTime converts it as if it were UTC, and the
        // span is added to that. A stamp of 86,400,000 gives exactly one day after the local
        // epoch.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        TimeSpan toNow = TimeSpan.FromMilliseconds(timeStamp);
        DateTime targetDt = dtStart.Add(toNow);
        return targetDt;
    }

    public static double GetTimeStamp(DateTime curTime)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        // Inverse of GetDateTimeByTimeStamp: milliseconds from the local epoch to curTime, rounded
        // half away from zero. DateTime subtraction compares ticks and ignores Kind, so curTime
        // should already be local time.
        return Math.Round( ( curTime - dtStart).TotalMilliseconds,MidpointRounding.AwayFromZero);
    }

    public static TimeSpan GetTimeDelta(double milliseconds)
    {
        // Positive when the timestamp lies in the future and negative once it has passed: a stamp
        // 90,000 ms ahead of now yields about one minute thirty seconds.
        DateTime x1 = GetDateTimeByTimeStamp(milliseconds);
        DateTime now = System.DateTime.Now;

        return x1.Subtract(now);
    }
    #endregion

    #region 装备字段类

    /// <summary>
    /// 编码字符串，以下内容添加时全部用[ ],Encodecolor事件内已包含[ ]因此调用时请不要重复添加[ ],尤其是对齐的[',']
    /// </summary>
    /// <param name="c"></param>
    /// <returns></returns>
    public static string EncodeColor(Color c)
    {
        // Wraps NGUI's six-digit hex color in brackets, which is the inline color tag that UILabel
        // reads from its text, so callers must not add brackets again.
        string str = NGUITools.EncodeColor(c);
        string str2 = "[" + str + "]";
        return str2;
    }

    /// <summary>
    /// 根据品质获取文字颜色
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static Color GetColor(int quality)
    {
        // Quality runs from 1 to 5; any other value, including 0 and negatives, falls back to the
        // same white as quality 1.
        switch (quality)
        {
            case 1:
                return new Color32(255, 255, 255, 255);
            case 2:
                return new Color32(0, 240, 80, 255);
            case 3:
                return new Color32(0, 166, 255, 255);
            case 4:
                return new Color32(255, 20, 240, 255);
            case 5:
                return new Color32(255, 160, 0, 255);
            
        }
        return new Color32(255, 255, 255, 255);
    }
    /// <summary>
    /// 根据品质获取文字颜色
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static string GetColorByQuality(int q)
    {

        // Returns a color tag to prefix a label's text with; the text after it keeps that color
        // until the next tag or a closing [-].
        return EncodeColor(GetColor(q));
    }

	/// <summary>
	/// 根据属性类型获取属性图片
	/// </summary>
	/// <param name="pro"></param>
	/// <returns></returns>
	public static string GetEquipProImgName(int pro)
	{
		// Codes 6 to 9 are not listed and, like any other unlisted code, get the same image as
		// code 4.
		switch(pro)
		{
		case 1:
			return "BasicInformation21";
		case 2:
			return "BasicInformation_3";
		case 3:
			return "BasicInformation23";
		case 4:
			return "BasicInformation24";
		case 5:
			return "BasicInformation_2";
		case 10:
			return "BasicInformation_4";
		case 11:
			return "BasicInformation_1";
		default:
			return "BasicInformation24";
		}
	}
	/// <summary>
	/// 根据属性类型获取属性文本
	/// </summary>
	/// <param name="pro"></param>
	/// <returns></returns>
	public static string GetEquipProName(int pro)
	{
		// Codes 1 to 11 each have a label; anything else, including 0, gets the same label as code
		// 1.
		switch (pro)
		{
		case 1:
			return "攻击";
		case 2:
			return "速度";
		case 3:
			return "耐久";
		case 4:
			return "防御";
		case 5:
			return "暴击几率";
		case 6:
			return "暴击效果";
		case 7:
			return "伤害减免";
		case 8:
			return "防爆";
		case 9:
			return "忽视防御";
		case 10:
			return "命中";
		case 11:
			return "闪避";
		default:
			return "攻击";
		}

	}

	/// <summary>
	/// 根据道具ID获取装备类型（武器、护甲、附件）
	/// </summary>
	/// <param name="label"></param>
	/// <param name="resID"></param>
	public static void SetEquipmentTypeLabel(UILabel label, int resID)
	{
        // First branches on the category from BaseData.GetPropType: UniqueSkill and Monster leave
        // the label unchanged, Skill, Follower and Box set fixed text, and every other category
        // reads cType from the prop table row and maps it to a label.
        PropType prop = BaseData.GetInst().GetPropType(resID);
        if (prop == PropType.UniqueSkill)
        {
            return;
        }
        else if (prop == PropType.Monster)
        {
            return;
        }
        else if (prop == PropType.Skill)
        {
            label.text = "技能";
            return;
        }
        else if (prop == PropType.Follower)
        {
            // Requires a mixed-data row for resID with a numeric religion field, or int.Parse
            // throws. A religion value outside 1 to 4 leaves the label with whatever text it had.
            int rel = int.Parse(BaseData.GetInst().GetMixData(resID)["religion"].ToString());
            if (rel == 1)
            {
                label.text = "攻击";
            }
            else if (rel == 2)
            {
                label.text = "防御";
            }
            else if (rel == 3)
            {
                label.text = "耐久";
            }
            else if (rel == 4)
            {
                label.text = "速度";
            }
            return;
        }
        else if (prop == PropType.Box)
        {
            label.text = "箱子";
            return;
        }
        else
        {
            // cType is stored as an integer and cast straight to PropType, so the table's numbers
            // must match the enum values. The four drawing types share one label, the two Dan
            // types share another, and every unmatched type gets the final fallback label.
            PropType cType = (PropType)int.Parse(BaseData.GetInst().GetPropData(resID)["cType"].ToString());
            if (cType == PropType.Weapon)
            {
                label.text = "武器";
            }
            else if (cType == PropType.Clothes)
            {
                label.text = "护盾";
            }
            else if (cType == PropType.Decoration)
            {
                label.text = "组件";
            }
            else if (cType == PropType.Belt)
            {
                label.text = "模块";
            }
            else if (cType == PropType.Key)
            {
                label.text = "钥匙";
            }
            else if (cType == PropType.WeaponDrawing || cType == PropType.ClothesDrawing || cType == PropType.BeltDrawing || cType == PropType.DecorationDrawing)
            {
                label.text = "蓝图";
            }
            else if (cType == PropType.TransferDan || cType == PropType.CultivateDan)
            {
                label.text = "道具";
            }
            else
            {
                label.text = "杂物";
            }
            
            return;
        }
	}

	/// <summary>
	/// 根据道具ID设置装备类型（武器、护甲、附件）图标
	/// </summary>
	/// <param name="sprt"></param>
	/// <param name="resID"></param>
	public static void SetTypeImg(UISprite sprt, int resID)
	{
        // Mirrors SetEquipmentTypeLabel branch for branch but sets an icon instead of text. Every
        // call goes through the string-atlas SetImage, so an atlas that is not cached clears the
        // sprite instead of loading it.
        PropType prop = BaseData.GetInst().GetPropType(resID);
        if (prop == PropType.UniqueSkill)
        {
            return;
        }
        else if (prop == PropType.Monster)
        {
            return;
        }
        else if (prop == PropType.Skill)
        {
            SetImage(sprt, "AtlasContent4", "Drop11", 1.0f);
            return;
        }
        else if (prop == PropType.Follower)
        {
            // Religion values 1 to 5, 7, 11, 13 and 15 have icons, two of which come from
            // AtlasContent instead of AtlasContent4; 0, 6, 8 to 10, 12, 14, negatives and values
            // above 15 leave the sprite as it was.
            int rel = int.Parse(BaseData.GetInst().GetMixData(resID)["religion"].ToString());
            if (rel == 1)
            {
                SetImage(sprt, "AtlasContent4", "Follower48", 1.0f);
            }
            else if (rel == 2)
            {
                SetImage(sprt, "AtlasContent4", "Follower47", 1.0f);
            }
            else if (rel == 3)
            {
                SetImage(sprt, "AtlasContent4", "Follower49", 1.0f);
            }
            else if (rel == 4)
            {
                SetImage(sprt, "AtlasContent4", "Follower50", 1.0f);
            }
            else if (rel == 5)
            {
                SetImage(sprt, "AtlasContent4", "Follower58", 1.0f);
            }
            else if (rel == 7)
            {
                SetImage(sprt, "AtlasContent4", "Follower59", 1.0f);
            }
            else if (rel == 11)
            {
                SetImage(sprt, "AtlasContent4", "Follower60", 1.0f);
            }
            else if (rel == 13)
            {
                SetImage(sprt, "AtlasContent", "Follower61", 1.0f);
            }
            else if (rel == 15)
            {
                SetImage(sprt, "AtlasContent", "Follower63", 1.0f);
            }
            return;
        }
        else if (prop == PropType.Box)
        {
            SetImage(sprt, "AtlasContent4", "Drop25");
            return;
        }
        else
        {
            // Same cType grouping as the label method, with the last icon used for every unmatched
            // type.
            PropType cType = (PropType)int.Parse(BaseData.GetInst().GetPropData(resID)["cType"].ToString());
            if (cType == PropType.Weapon)
            {
                SetImage(sprt, "AtlasContent4", "Drop10");
            }
            else if (cType == PropType.Clothes)
            {
                SetImage(sprt, "AtlasContent4", "Drop23");
            }
            else if (cType == PropType.Decoration)
            {
                SetImage(sprt, "AtlasContent4", "Drop21");
            }
            else if (cType == PropType.Belt)
            {
                SetImage(sprt, "AtlasContent4", "Drop22");
            }
            else if (cType == PropType.Key)
            {
                SetImage(sprt, "AtlasContent4", "Drop24");
            }
            else if (cType == PropType.WeaponDrawing || cType == PropType.ClothesDrawing || cType == PropType.BeltDrawing || cType == PropType.DecorationDrawing)
            {
                SetImage(sprt, "AtlasContent4", "Drop19");
            }
            else if (cType == PropType.TransferDan || cType == PropType.CultivateDan)
            {
                SetImage(sprt, "AtlasContent4", "Drop18");
            }
            else
            {
                SetImage(sprt, "AtlasContent4", "Drop12");
            }
            return;
        }
	}


	public static string GetSkillType(int ty)
	{
		// Codes 1 to 21 map to an image and any other value uses the same image as code 1; several
		// codes share an image, for example 1, 7 and 18.
		switch (ty)
		{
		case 1:
			return "BasicInformation23";
		case 2:
			return "BasicInformation21";
		case 3:
			return "BasicInformation22";
		case 4:
			return "BasicInformation24";
		case 5:
			return "BasicInformation_3";

            #region 新增加的属性
            case 6:
            return "BasicInformation_1";

            case 7:	//涨攻
		    return "BasicInformation23";
            case 8:	//涨防御
		    return "BasicInformation21";
            case 9:	//涨速度
		    return "BasicInformation24";
            case 10:	//涨血
		    return "BasicInformation_3";
            case 11:	//涨耐久
		    return "BasicInformation_1";
            case 12:	//减攻
		    return "BasicInformation24";
            case 13:	//减防御
		    return "BasicInformation_1";
            case 14:	//减速度
		    return "BasicInformation21";
            case 15:	//减血
		    return "BasicInformation_2";
            case 16:	//减耐久
		    return "BasicInformation24";
            case 17:	//减蓝
		    return "BasicInformation_4";
            case 18:	//涨蓝
		    return "BasicInformation23";
            case 19:	//减暴
		    return "BasicInformation21";
            case 20:	//减命
		    return "BasicInformation_2";
            case 21:	//涨暴
		    return "BasicInformation_4";
            #endregion
		}
		return "BasicInformation23";
	}

	/// <summary>
	/// 根据属性类型获取文字颜色
	/// </summary>
	/// <param name="quality"></param>
	/// <returns></returns>
	public static string GetColorByPro(int pro)
	{
		// Only property codes 1 to 4 get their own color tag; every other code gets white.
		switch (pro)
		{
		case 1:
			return EncodeColor(new Color32(0, 240, 80, 255));
		case 2:
			return EncodeColor(new Color32(0, 180, 255, 255));
		case 3:
			return EncodeColor(new Color32(255, 0, 0, 255));
		case 4:
			return EncodeColor(new Color32(255, 160, 0, 255));
		}
		return EncodeColor(new Color32(255, 255, 255, 255));
	}
	/// <summary>
	/// 根据品质获取边框名
	/// </summary>
	/// <param name="quality"></param>
	/// <returns></returns>
	public static string GetQualityFrameName(int quality)
	{
		// Quality outside 1 to 5 falls back to a sixth frame, not to the quality 1 frame that the
		// other quality name lookups here fall back to.
		switch (quality)
		{
		case 1:
			return "Qualitybox11";
		case 2:
			return "Qualitybox6";
		case 3:
			return "Qualitybox5";
		case 4:
			return "Qualitybox7";
		case 5:
			return "Qualitybox8";
		}
		return "Qualitybox4";
	}
	/// <summary>
	/// 根据品质获取涂色边框名
	/// </summary>
	/// <param name="quality"></param>
	/// <returns></returns>
	public static string GetQualityFrameSMName(int quality)
	{
		// Any quality outside 1 to 5 reuses the quality 1 name.
		switch (quality)
		{
		case 1:
			return "EquipEnhance3";
		case 2:
			return "EquipEnhance5";
		case 3:
			return "EquipEnhance4";
		case 4:
			return "EquipEnhance6";
		case 5:
			return "EquipEnhance7";
		}
		return "EquipEnhance3";
	}

    public static void SetFollLGFrame(UISprite sprt, int quality)
    {
        if (quality < 1 || quality > 5)
        {
            return;
        }
    }

    public static void SetEquipLGFrame(UISprite sprt, int quality)
    {
        // Values outside 1 to 5 return before any change; quality 1 passes this check but matches
        // no case below, so the sprite keeps its current color.
        if (quality < 1 || quality > 5)
        {
            return;
        }

        switch(quality)
        {
            case 2:
                sprt.color = new Color32(90, 255, 0, 255);
                break;
            case 3:
                sprt.color = new Color32(0, 145, 255, 255);
                break;
            case 4:
                sprt.color = new Color32(255, 0, 255, 255);
                break;
            case 5:
                sprt.color = new Color32(255, 200, 0, 255);
                break;
        }
    }

    /// <summary>
    /// 根据品质获取弟子边框名
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static string GetFollLGQualityFrameName(int quality)
    {
        // Any quality outside 1 to 5 reuses the quality 1 frame.
        switch(quality)
        {
            case 1:
                return "Follower29";
            case 2:
                return "Follower31";
            case 3:
                return "Follower28";
            case 4:
                return "Follower30";
            case 5:
                return "Follower32";
        }
        return "Follower29";
    }

    /// <summary>
    /// 根据品质获取装备边框名
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    public static string GetEquipLGQualityFrameName(int quality)
    {
        switch (quality)
        {
            case 1:
                return "EquipEnhance14";
            case 2:
                return "EquipEnhance13";
            case 3:
                return "EquipEnhance12";
            case 4:
                return "EquipEnhance9";
            case 5:
                return "EquipEnhance15";
        }
        return "EquipEnhance14";
    }

    public static void SetQualityBtnSprite(UIImageButton btn,int quality)
    {
        // The quality argument is not read: every state gets the same frame from BXJG_AtlasToggle
        // except pressed, which gets a second frame. btn.target must be set and that atlas cached
        // for the calls below to work.
        if (btn == null)
        {
            return;
        }

        btn.target.atlas = PrefabMgr.Instance().GetAtlas("BXJG_AtlasToggle");

        btn.target.spriteName = "Qualitybox16";


        btn.normalSprite = "Qualitybox16";
        btn.hoverSprite = "Qualitybox16";
        btn.pressedSprite = "Qualitybox2";
        btn.disabledSprite = "Qualitybox16";

        UIAtlas.Sprite normal = btn.target.atlas.GetSprite(btn.pressedSprite);
        // A non-sliced target is resized to the pressed frame's outer rectangle, so the pressed
        // frame must exist in that atlas.
        if (btn.target.type != UISprite.Type.Sliced)
        {
            btn.target.transform.localScale = new Vector3(normal.outer.width, normal.outer.height, 1);
        }
    }

    /// <summary>
    /// 
    /// </summary>
    /// <param name="btn"></param>
    /// <param name="altasName">图集名称</param>
    /// <param name="normalName">正常</param>
    /// <param name="hoverName">悬停</param>
    /// <param name="pressName">压力</param>
    /// <param name="disableName">不能用</param>
    /// <param name="buttonTargetScale">是否根据图片大小缩放按钮</param>
    public static void SetImgBtn(UIImageButton btn, string altasName, string normalName, string hoverName, string pressName, string disableName,bool buttonTargetScale = true)
    {
        // Returns with no change when the button is missing or the atlas is not cached, so nothing
        // is loaded on demand. All four state names are stored and the target shows normalName
        // right away.
        if (btn == null || btn.gameObject == null)
        {
            return;
        }

        UIAtlas atlas = PrefabMgr.Instance().GetAtlas(altasName);
        if (atlas == null)
        {
            return;
        }

        btn.target.atlas = atlas;

        btn.target.spriteName = normalName;

        btn.normalSprite = normalName;
        btn.hoverSprite = hoverName;
        btn.pressedSprite = pressName;
        btn.disabledSprite = disableName;

        // A non-sliced target is resized to the normal sprite's outer rectangle only when that
        // name exists in the atlas; sliced targets keep their size.
        if (btn.target.type != UISprite.Type.Sliced)
        {
            UIAtlas.Sprite normal = btn.target.atlas.GetSprite(btn.normalSprite);
            if (normal != null)
            {
                btn.target.transform.localScale = new Vector3(normal.outer.width, normal.outer.height, 1);
            }
        }
    }

    /// <summary>
    /// 设置特定品质的边框
    /// </summary>
    /// <param name="sprt"></param>
    /// <param name="quality"></param>
	public static void SetQualitySprite(UISprite sprt, int quality, float scale = 1.0f)
	{
        // Every quality shares one frame image, and the quality shows only through the tint from
        // GetColor, so an unknown quality tints white. The atlas must already be cached, or
        // SetImage clears the sprite.
        sprt.color = GetColor(quality);
        SetImage(sprt, PrefabMgr.Instance().GetAtlas("BXJG_AtlasToggle"), "Qualitybox11", scale);	
	}

	public static void SetQualitySpriteSM(UISprite sprt, int quality)
	{
        // Unlike SetQualitySprite, the quality picks a different frame image and no tint is
        // applied.
        SetImage(sprt, PrefabMgr.Instance().GetAtlas("AtlasContent4"), GetQualityFrameSMName(quality));
	}

	public static void SetEquipProSprite(UISprite sprt, int pro)
	{
		// Resolves the image name through the property lookup and draws it from BXJG_AtlasFighting
		// at its atlas size; SetSkillTypeSprite does the same with the skill-type lookup.
		SetImage(sprt, PrefabMgr.Instance().GetAtlas("BXJG_AtlasFighting"), GetEquipProImgName(pro));
	}

	public static void SetSkillTypeSprite(UISprite sprt, int ty)
	{
		SetImage(sprt, PrefabMgr.Instance().GetAtlas("BXJG_AtlasFighting"), GetSkillType(ty));
	}
    public static void SetPropExlSMSprite(UISprite sprt, int resID, float scale=1.0f)
    {
        // Looks up the small icon name in the prop row, asks IconBaseData which atlas holds it,
        // then draws from the cached atlas or passes the request to Loader to apply later. An
        // unknown prop row returns with the sprite unchanged, while an icon with no atlas mapping
        // clears the sprite. Equipment, skill and material small icons all come through here.
        IDictionary itemInfo = BaseData.GetInst().GetPropData(resID);
        if (itemInfo == null)
        {
            return;
        }
        string iconImg = itemInfo["SmallIconId"].ToString();
        string atlasName = IconBaseData.GetInst().GetAtlasName(iconImg);
        UIAtlas atlas = null;
        if (atlasName != null)
        {
            atlas = PrefabMgr.Instance().GetAtlas(atlasName);
            if ((atlas == null))
            {
                Loader loader = GetMain().GetComponent<Loader>();
                loader.SetImage(sprt, atlasName, iconImg, scale);
            }
            else
            {
                SetImage(sprt, atlas, iconImg,scale);
            }
        }
        else
        {
            sprt.atlas = null;
        }
    }

    private static void SetPropExlLGSprite(UISprite sprtImg, int resID, float scale = 1.0f)
    {
        // largeIconsId serves as both the atlas file name and the sprite name, and the array
        // SetImage is used so that a missing atlas starts a Loader load instead of clearing the
        // sprite.
        IDictionary itemInfo = BaseData.GetInst().GetPropData(resID);
        string iconImg = itemInfo["largeIconsId"].ToString();
        UISprite[] sprt = { sprtImg };
        string[] sprtName = { iconImg };
        float[] floatScale = { scale };
        SetImage(sprt, iconImg, sprtName, floatScale);
    }

    private static void SetPropExlLGSprite(UITexture sprtImg, int resID, float scale = 1.0f)
    {
        IDictionary itemInfo = BaseData.GetInst().GetPropData(resID);
        string iconImg = itemInfo["largeIconsId"].ToString();
        if (sprtImg != null)
        {
            sprtImg.material.shader = Shader.Find("Unlit/Transparent Colored");
        }
        string[] sprtName = { iconImg };
        float[] floatScale = { scale };

        // When the texture is cached, it is applied at once through the name-based overload, which
        // fetches it again; otherwise Loader loads it and applies it with the same scale.
        if (iconImg != null)
        {
            Texture tex = PrefabMgr.Instance().GetTexture(iconImg);
            if (tex == null)
            {
                Loader loader = GetMain().GetComponent<Loader>();
                loader.SetImage(sprtImg, iconImg, iconImg, scale);
            }
            else
            {
                SetImage(sprtImg, iconImg, iconImg, scale);
            }
        }
    }

    private static string GetDefaultFollID(int headType, int ty)
    {
        // Builds the fallback asset name used when a follower's own art is unavailable: headType 2
        // picks the second base ID and every other value the first, then ty 1 and 2 append b and c
        // while 0 or any other value appends a. For example headType 2 with ty 1 gives 73087b.
        string id = string.Empty;
        if (headType == 1)
        {
            id = "73067";
        }
        else if (headType == 2)
        {
            id = "73087";
        }
        else
        {
            id = "73067";
        }

        if (ty == 0)
        {
            id += "a";
        }
        else if(ty == 1)
        {
            id += "b";
        }
        else if (ty == 2)
        {
            id += "c";
        }
        else
        {
            id += "a";
        }



        return id;
    }

    /// <summary>
    /// 设置弟子小图片
    /// </summary>
    /// <param name="sprt"></param>
    /// <param name="resID"></param>
    public static void SetFollSMSprite(UISprite sprt, int resID, float scale = 1.0f)
    {
        // Draws a follower's head icon and swaps in the default asset with suffix b when the art
        // is unavailable. When IsNoConfig is true, the fallback is used if the atlas is not
        // cached; otherwise it is used if IconBaseData has no entry for the atlas name itself.
        // After that, a cached atlas is drawn at once, an uncached one goes to Loader, and a null
        // atlas name clears the sprite.
        IDictionary itemInfo = BaseData.GetInst().GetMixData(resID);

        string iconImg = itemInfo["headID"].ToString();
        string atlasName = IconBaseData.GetInst().GetAtlasName(iconImg);
        UIAtlas atlas = null;
        // sexType selects the default base ID in GetDefaultFollID and must be numeric, or
        // int.Parse throws.
        int sexType = int.Parse(itemInfo["sexType"].ToString());
        if (LoadConfigData.GetInst().IsNoConfig())
        {
            atlas = PrefabMgr.Instance().GetAtlas(atlasName);
            if (atlas == null)
            {
                atlasName = GetDefaultFollID(sexType, 1);
                iconImg = atlasName;
            }
        }
        else
        {
            if (IconBaseData.GetInst().GetAtlasName(atlasName) == null)
            {
                atlasName = GetDefaultFollID(sexType, 1);
                iconImg = atlasName;
            }
        }

        if (atlasName != null)
        {
            atlas = PrefabMgr.Instance().GetAtlas(atlasName);
            if ((atlas == null))
            {
                Loader loader = GetMain().GetComponent<Loader>();
                loader.SetImage(sprt, atlasName, iconImg, scale);
            }
            else
            {
                SetImage(sprt, atlas, iconImg,scale);
            }
        }
        else
        {
            sprt.atlas = null;
        }
    }

    public static void SetFollLGSprite(UISprite sprtImg, UISprite sprtName, int resID, float scale)
    {
        // Fills the card image and a second sprite from the one atlas file named by cardID; the
        // second sprite always takes the image called name at scale 1.
        IDictionary itemInfo = BaseData.GetInst().GetMixData(resID);
        string iconImg = itemInfo["cardID"].ToString();
        UISprite[] sprt = { sprtImg, sprtName};
        string[] sprtNames = { iconImg, "name"};
        float[] floatScale = { scale,1};
        SetImage(sprt, iconImg, sprtNames ,floatScale);
    }

    public static void SetFollLGSprite(UISprite sprtImg, int resID, float scale)
    {
        // Draws the follower card from the atlas named by cardID, with that ID also used as the
        // sprite name; a missing mixed-data row returns with no change, and an uncached atlas is
        // passed to Loader.
        IDictionary itemInfo = BaseData.GetInst().GetMixData(resID);
        if (itemInfo == null)
        {
            return;
        }
        string iconImg = itemInfo["cardID"].ToString();

        UIAtlas atlas = null;

        if (iconImg != null)
        {
            atlas = PrefabMgr.Instance().GetAtlas(iconImg);
            if ((atlas == null))
            {
                Loader loader = GetMain().GetComponent<Loader>();
                loader.SetImage(sprtImg, iconImg, iconImg, scale);
            }
            else
            {
                SetImage(sprtImg, atlas, iconImg, scale);
            }
        }
        else
        {
            sprtImg.atlas = null;
        }
    }

	public static void SetFollLGSprite(UITexture sprtImg, int resID, float scale, string layer = "Default", bool isHideEffect = false)
	{		
	    // Shows a follower card either as a texture or as a prefab, chosen by the row's sexType: 1
	    // draws a texture, 2 instantiates a prefab under this widget, and any other value does
	    // nothing further. The widget is made fully transparent first, and only the paths that
	    // apply a texture at once make it opaque again.
	    if (sprtImg != null)
	    {
	        sprtImg.material.shader = Shader.Find("Unlit/Transparent Colored");
            //  设置为完全透明，避免切换背景时的短暂显现
	        sprtImg.color = new Color32(255, 255, 255, 0);   //  临时加上设置透明度		
	    }

        GameObject root = sprtImg.gameObject;
        // Each call on the prefab path adds one child here, so removing the first child clears the
        // previous card before a new one is attached.
        if (root.transform.childCount > 0)
        {
            Transform child = root.transform.GetChild(0);
            if (child != null)
            {
                NGUITools.Destroy(child.gameObject);
            }
        }

        BoxCollider sbc = sprtImg.GetComponent<BoxCollider>();

        string newName = string.Empty + resID;

        IDictionary soulinfo = BaseData.GetInst().GetMixData(resID);

        int state = 1;
        // resID 0 with no row uses a texture loaded from Resources, which needs neither PrefabMgr
        // nor Loader; any other unknown ID returns and leaves the widget transparent.
        if (soulinfo == null)
        {
            if (resID == 0)
            {
                newName = "70000a";
                Texture g = Resources.Load("70000a", typeof(Texture)) as Texture;
                sprtImg.mainTexture = g;
                sprtImg.transform.localScale = new Vector3(g.width * scale, g.height * scale, 1);
                //  显示图片
                sprtImg.color = new Color32(255, 255, 255, 255);   

                if (sbc != null)
                {
                    // A 1 by 1 by 1 collider is scaled by the transform, so it covers the same
                    // area as the resized widget.
                    sbc.size = new Vector3(1, 1, 1);
                }
                return;
            }
            else
            {
                return;
            }
        }
        else
        {
            state = int.Parse(soulinfo["sexType"].ToString());
            newName = soulinfo["cardID"].ToString();
            if (state == 1)
            {
                SetFollowerLGTexture(sprtImg, newName, scale, layer);
            }
            else if (state == 2)
            {
                // The widget's scale is reset to 1 so that the prefab child added under it is
                // sized only by the scale given to SetFollowerLGPrefab.
                sprtImg.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                SetFollowerLGPrefab(newName, root, scale, layer, isHideEffect);
            }
        }
	}

	private static void SetFollowerLGTexture(UITexture sprtImg, string strNewName, float scale, string layer = "Default")
	{
        // Moves the widget to the named layer, then swaps in the default texture name (first base
        // ID, suffix a) when the card is unavailable: with IsNoConfig true, when PrefabMgr has no
        // texture by that name; otherwise, when the JSON table lacks the name. A cached texture is
        // applied and made opaque at once; otherwise Loader is asked to apply it, and this method
        // leaves the alpha at zero.
        if (sprtImg != null)
        {
            sprtImg.material.shader = Shader.Find("Unlit/Transparent Colored");
            NGUITools.SetLayer(sprtImg.gameObject, LayerMask.NameToLayer(layer));
        }
        
        Texture tex;
        if (LoadConfigData.GetInst().IsNoConfig())
        {
            tex = PrefabMgr.Instance().GetTexture(strNewName);
            if (tex == null)
            {
                strNewName = GetDefaultFollID(1, 0);
            }
        }
        else
        {
            if (!LoadConfigData.GetInst().GetJsonTable().Contains(strNewName))
            {
                strNewName = GetDefaultFollID(1, 0);
            }
        }

        if (strNewName != null)
        {
            tex = PrefabMgr.Instance().GetTexture(strNewName);
            if (tex == null)
            {
                Loader loader = GetMain().GetComponent<Loader>();
                loader.SetImage(sprtImg, strNewName, strNewName, scale);
            }
            else
            {
                SetImage(sprtImg, strNewName, strNewName, scale);
                //  显示图片
                sprtImg.color = new Color32(255, 255, 255, 255);  
            }
        }
	}

    private static void SetFollowerLGPrefab(string strNewName, GameObject par, float scale, string layer = "Default", bool isHideEffect = false)
    {
        // Same fallback rule as the texture path but for prefabs, with the default taken from the
        // second base ID and suffix a.
        if (LoadConfigData.GetInst().IsNoConfig() )
        {
            GameObject tex = PrefabMgr.Instance().GetPrefab(strNewName);
            if (tex == null)
            {
                strNewName = GetDefaultFollID(2, 0);
            }
        }
        else
        {
            if (!LoadConfigData.GetInst().GetJsonTable().Contains(strNewName))
            {
                strNewName = GetDefaultFollID(2, 0);
            }
        }

        if (strNewName != null)
        {
            GameObject prefab = PrefabMgr.Instance().GetPrefab(strNewName);
            if (prefab == null)
            {
                Loader loader = GetMain().GetComponent<Loader>();
                loader.SetSetFollLGSprite(strNewName, par, scale,layer,isHideEffect);
            }
            else
            {
                // The cached prefab is instantiated under par, scaled uniformly, and moved with
                // its children to the named layer; when isHideEffect is set, its child named Root
                // is deactivated. An uncached prefab goes to Loader with the same arguments.
                GameObject parentObj  = NGUITools.AddChild(par, prefab);

                if (parentObj != null)
                {
                    parentObj.transform.localScale = new Vector3(scale, scale, scale);
                    NGUITools.SetLayer(parentObj, LayerMask.NameToLayer(layer));

                    if (isHideEffect)
                    {
                        Transform rootTransform = parentObj.transform.Find("Root");
                        if (rootTransform != null)
                        {
                            NGUITools.SetActive(rootTransform.gameObject, false);
                        }
                      
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// 战斗界面的弟子图片（bust）
    /// </summary>
    /// <param name="sprt"></param>
    /// <param name="resID"></param>
    public static void SetBattleFollSprite(UISprite sprt, int resID)
    {
        // Same fallback rule as SetFollSMSprite, but for the bust image with default suffix c.
        IDictionary itemInfo = BaseData.GetInst().GetMixData(resID);

        string iconImg = itemInfo["bustID"].ToString();
        string atlasName = IconBaseData.GetInst().GetAtlasName(iconImg);
        UIAtlas atlas = null ;
        int ty = int.Parse(itemInfo["sexType"].ToString());

        if (LoadConfigData.GetInst().IsNoConfig())
        {
            atlas = PrefabMgr.Instance().GetAtlas(atlasName);
            if (atlas == null)
            {
                atlasName = GetDefaultFollID(ty, 2);
                iconImg = atlasName;
            }
        }
        else
        {
            if (IconBaseData.GetInst().GetAtlasName(atlasName) == null)
            {
                atlasName = GetDefaultFollID(ty, 2);

                iconImg = atlasName;
            }
        }

        if (atlasName != null)
        {
            atlas = PrefabMgr.Instance().GetAtlas(atlasName);
            if ((atlas != null))
            {
                // The sprite is first sized to its atlas rectangle and then forced to a fixed 151
                // by 149; the Loader path passes scale 1 instead.
                SetImage(sprt, atlas, iconImg);
                sprt.transform.localScale = new Vector3(151, 149, 1);
            }
            else
            {
                Loader loader = GetMain().GetComponent<Loader>();
                loader.SetImage(sprt, atlasName, iconImg, 1);
            }
        }
        else
        {
            sprt.atlas = null;
        }
    }

	public static void SetBattleFrame(UISprite sprt, int quality)
	{
		string framename = string.Empty;
		// Qualities 1 to 5 pick a frame from AtlasFrame and anything else uses the quality 1
		// frame; the atlas must be cached, or the sprite is cleared.
		switch (quality)
		{
		case 1:
			framename = "Fighting12";
			break;
		case 2:
			framename = "Fighting14";
			break;
		case 3:
			framename = "Fighting10";
			break;
		case 4:
			framename = "Fighting5";
			break;
		case 5:
			framename = "Fighting9";
			break;
		default:
			framename = "Fighting12";
			break;
		}
		
		SetImage(sprt, "AtlasFrame", framename);
	}
    
    /// <summary>
    /// 设置装备小图片
    /// </summary>
    /// <param name="sprt"></param>
    /// <param name="resID"></param>
    public static void SetEquipSMSprite(UISprite sprt, int resID, float scale = 1.0f)
    {
        // Equipment, skill and material small icons all use the generic prop icon path with no
        // extra handling.
        SetPropExlSMSprite(sprt, resID,scale);
    }

	public static void SetEquipLGSprite(UISprite sprtImg, int resID, float scale = 1.0f)
	{
        SetPropExlLGSprite(sprtImg, resID,scale);
    }

	public static void SetEquipLGSprite(UITexture sprtImg, int resID, float scale = 1.0f)
	{
        SetPropExlLGSprite(sprtImg, resID,scale);
    }

    public static void SetSkillSMSprite(UISprite sprt, int resID, float scale = 1.0f)
    {
        // resID must be a prop ID, since it is looked up in the prop table; SetSkillFilterItem
        // passes the skill's itemid here rather than its own ID.
        SetPropExlSMSprite(sprt, resID, scale);
    }

	public static void SetSkillLGSprite(UISprite sprtImg, int resID, float scale = 1.0f)
	{
		// Skill IDs live in the mixed table; its itemid field links to the prop row whose large
		// icon is drawn, and a missing row or non-numeric itemid throws.
		IDictionary itemInfo = BaseData.GetInst().GetMixData(resID);
		int itemid = int.Parse (itemInfo ["itemid"].ToString ());

        SetPropExlLGSprite(sprtImg, itemid, scale);
    }

	public static void SetSkillLGSprite(UITexture sprtImg, int resID, float scale = 1.0f)
	{
        IDictionary itemInfo = BaseData.GetInst().GetMixData(resID);
        int itemid = int.Parse(itemInfo["itemid"].ToString());

        SetPropExlLGSprite(sprtImg, itemid, scale);
    }

    public static void SetUniqueSkillSMSprite(UISprite sprt, int resID)
    {
        // Unique skills read SmallIconId from the mixed table instead of the prop table, and
        // always draw from BXJG_AtlasToggle with no Loader fallback.
        IDictionary info = BaseData.GetInst().GetMixData(resID);
        string icon = info["SmallIconId"].ToString();
        UIAtlas altas = PrefabMgr.Instance().GetAtlas("BXJG_AtlasToggle");
        SetImage(sprt, altas, icon);
    }

    public static void SetMaterialSMSprite(UISprite sprt, int resID, float scale = 1.0f)
    {
        SetPropExlSMSprite(sprt, resID, scale);
    }

    public static void SetMaterialLGSprite(UISprite sprtImg, int resID, float scale = 1.0f)
    {
        SetPropExlLGSprite(sprtImg, resID, scale);
    }

    public static void SetMaterialLGSprite(UITexture sprtImg, int resID, float scale = 1.0f)
    {
        SetPropExlLGSprite(sprtImg, resID, scale);
    }



    /// <summary>
    /// 设置图标小图片
    /// </summary>
    /// <param name="sprt"></param>
    /// <param name="resID"></param>
    public static void SetIconSprite(UISprite sprt, int resID, float scale = 1.0f)
    {
        // Dispatches on the category from GetPropType: skills and followers use their own
        // small-icon paths, None uses the generic prop icon, and Monster, Box and any category not
        // listed leave the sprite unchanged.
        PropType kind = BaseData.GetInst().GetPropType(resID);
        switch (kind)
        {
            case PropType.Monster:
                break;
            case PropType.Skill:
                SetSkillSMSprite(sprt, resID, scale);
                break;
            case PropType.Follower:
                SetFollSMSprite(sprt, resID, scale);
                break;
            case PropType.Box:
                break;
            case PropType.None:
                SetPropExlSMSprite(sprt, resID, scale);
                break;
        }
    }

    #endregion

    #region UI类

    /// <summary>
    /// 设置不带数量的弟子边框
    /// </summary>
    /// <param name="sprt"></param>
    /// <param name="initPosition"></param>
    /// <param name="resID"></param>
    public static void SetFollSMItem(GameObject obj, int resID, bool isNameShow, GameObject target, string eventName)
    {
        // Fills one follower cell from a prefab whose children are registered under these keys:
        // tinted frame, head icon, select-button skin and name label, all driven by the CEDuality
        // field of the mixed row.
        UISprite sprtFrame = GetComponent<UISprite>("FollItem_Sprt_FollFrame", obj);
        UISprite sprtImg = GetComponent<UISprite>("FollItem_Sprt_FollImg", obj);
        UIImageButton btnSelect = GetComponent<UIImageButton>("FollSMItem_Btn_FollHight", obj);
        UILabel lblName = GetComponent<UILabel>("FollSMItem_Lbl_Name", obj);

        IDictionary mixData = BaseData.GetInst().GetMixData(resID);

        int quality = int.Parse(mixData["CEDuality"].ToString());
        SetQualitySprite(sprtFrame, quality);   
        SetFollSMSprite(sprtImg, resID);
        SetQualityBtnSprite(btnSelect, quality);

        lblName.text = mixData["name"].ToString();
        lblName.gameObject.SetActive(isNameShow);

        // The click is bound only when both a target and a non-empty eventName are given, so
        // passing null leaves any earlier binding on the button in place.
        if (target != null && eventName != null && !eventName.Equals(string.Empty))
        {
            EventClick("FollSMItem_Btn_FollHight", obj, target, eventName);
        }
  	}

    /// <summary>
    /// 设置带数量的弟子边框
    /// </summary>
    /// <param name="sprt"></param>
    /// <param name="resID"></param>
    public static void SetFollNumSMItem(GameObject obj, FollowerVo soul, bool isNameShow, GameObject target, string eventName)
	{
        // Same as SetFollSMItem but with FollNumSMItem keys, the resId of the given FollowerVo,
        // and an extra count label filled from soulCount.
        UISprite sprtFrame = GetComponent<UISprite>("FollNumSMItem_Sprt_FollFrame", obj);
        UISprite sprtImg = GetComponent<UISprite>("FollNumSMItem_Sprt_FollImg", obj);
        UIImageButton btnSelect = GetComponent<UIImageButton>("FollNumSMItem_Btn_FollHight", obj);
        UILabel lblName = GetComponent<UILabel>("FollNumSMItem_Lbl_Name", obj);
        UILabel lblNum = GetComponent<UILabel>("FollNumSMItem_Lbl_Num", obj);

        IDictionary mixData = BaseData.GetInst().GetMixData(soul.resId);

        int quality = int.Parse(mixData["CEDuality"].ToString());
        SetQualitySprite(sprtFrame, quality);   
        SetFollSMSprite(sprtImg, soul.resId);
        SetQualityBtnSprite(btnSelect, quality);

        lblName.text = mixData["name"].ToString();
        lblNum.text = soul.soulCount.ToString();
        lblName.gameObject.SetActive(isNameShow);

        if (target != null && eventName != null && !eventName.Equals(string.Empty))
        {
            EventClick("FollNumSMItem_Btn_FollHight", obj, target, eventName);
        }
    }

    /// <summary>
    /// 设置弟子过滤item
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="f"></param>
    /// <param name="radioRoot"></param>
    /// <param name="showLevel"></param>
    public static void SetFollFilterItem(GameObject obj, FollowerVo f, Transform radioRoot, bool showLevel = false)
    {
        // Fills one row of the follower selection list: frame, icon and button skin by quality, a
        // marker shown only when f.lineUp is set, an optional tier label, the name with its level,
        // and the price.
        UISprite sprtFrame = GetComponent<UISprite>("DiscipleFilterItem_Sprt_FollFrame", obj);
        UISprite sprtImg = GetComponent<UISprite>("DiscipleFilterItem_Sprt_FollImg", obj);
        UIImageButton btnSelect = GetComponent<UIImageButton>("DiscipleFilterItem_Btn_FollHight", obj);
        UILabel lblFoll = GetComponent<UILabel>("DiscipleFilterItem_Lbl_CengCi", obj);
        UILabel lblName = GetComponent<UILabel>("DiscipleFilterItem_Lbl_Name", obj);
		ZhanLiPanel lblPrice = GetComponent<ZhanLiPanel>("DiscipleFilterItem_Lbl_Gold", obj);
        UICheckbox check = GetComponent<UICheckbox>("DiscipleFilterItem_Ckb_Select", obj);

        GameObject selectImg = GetGameObject("DiscipleFilterItem_Obj_IsInBattlePanel", obj);

        IDictionary mF = BaseData.GetInst().GetMixData(f.resId);

        int quality = int.Parse(mF["CEDuality"].ToString());
        SetQualitySprite(sprtFrame, quality);
        SetFollSMSprite(sprtImg, f.resId);
        SetQualityBtnSprite(btnSelect, quality);
        if (f.lineUp)
        {
            NGUITools.SetActive(selectImg, true);
        }
        else
        {
            NGUITools.SetActive(selectImg, false);
        }
        if (showLevel)
        {
            lblFoll.text = "层次:" + f.flyUp;
        }
        else
        {
            NGUITools.SetActive(lblFoll.gameObject,false);
        }
        // Produces the quality tag, the name and a colon, then a white tag and the level with its
        // suffix, so only the name carries the quality color.
        lblName.text = GetColorByQuality(int.Parse(mF["CEDuality"].ToString())) + mF["name"].ToString() + ": " + EncodeColor(Color.white) + f.lv + "级";;
        lblPrice.text = f.price.ToString();

        // With a radioRoot, the row's checkbox joins that NGUI radio group, so checking it
        // unchecks the other rows under the same root.
        if (radioRoot != null)
        {
            check.radioButtonRoot = radioRoot;
        }
    }

    /// <summary>
    /// 设置弟子过滤item（专属器魂专用）
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="f"></param>
    /// <param name="radioRoot"></param>
    public static void SetSoulFilterItem(GameObject obj, FollowerVo f, Transform radioRoot)
    {
        // Variant of the follower row that shows only the colored name and soulCount, with no
        // price, level or lineup marker.
        UISprite frame = GetComponent<UISprite>("SoulFilterItem_Sprt_FollFrame", obj);
        UISprite img = GetComponent<UISprite>("SoulFilterItem_Sprt_FollImg", obj);
        UIImageButton btn = GetComponent<UIImageButton>("SoulFilterItem_Btn_FollHight", obj);
        UILabel lblName = GetComponent<UILabel>("SoulFilterItem_Lbl_Name", obj);
        UILabel lblSoulCount = GetComponent<UILabel>("SoulFilterItem_Lbl_SoulCount", obj);
        UICheckbox check = GetComponent<UICheckbox>("SoulFilterItem_Ckb_Select", obj);

        IDictionary mF = BaseData.GetInst().GetMixData(f.resId);

        //  情况赋值
        int quality = int.Parse(mF["CEDuality"].ToString());
        SetQualitySprite(frame, quality);
        SetFollSMSprite(img, f.resId);
        SetQualityBtnSprite(btn, quality);
        lblName.text = GetColorByQuality(int.Parse(mF["CEDuality"].ToString())) + mF["name"].ToString();     //  由于No.35更新，弟子表品质最低位1，调整下
        lblSoulCount.text = f.soulCount.ToString();

        //  设定弹出项事件系
        if (radioRoot != null)
        {
            check.radioButtonRoot = radioRoot;
        }
    }

    /// <summary>
    /// 设置技能过滤item
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="sV"></param>
    public static void SetSkillFilterItem(GameObject obj, SkillVo sV,Transform radioRoot)
    {
        // Fills one skill row by reading type, level and attribute values from the skill's mixed
        // row and, through itemid, quality and name from the linked prop row.
        UISprite sprtFrame = GetComponent<UISprite>("SkillItemChoose_Sprt_Frame", obj);
        UISprite sprtImg = GetComponent<UISprite>("SkillItemChoose_Sprt_Img", obj);
        UIImageButton btnHight = GetComponent<UIImageButton>("SkillItemChoose_Btn_Hight", obj);
        UISprite sprtType = GetComponent<UISprite>("SkillItemChoose_Sprt_Type", obj);
        UILabel lblName = GetComponent<UILabel>("SkillItemChoose_Lbl_Name", obj);
        UILabel lblType = GetComponent<UILabel>("SkillItemChoose_Lbl_Type", obj);
        UILabel lblGold = GetComponent<UILabel>("SkillItemChoose_Lbl_Gold", obj);
        UILabel lblUser = GetComponent<UILabel>("SkillItemChoose_Lbl_Foll", obj);

        GameObject userObj = GetGameObject("SkillItemChoose_Obj_FollPanel", obj);

        UICheckbox check = GetComponent<UICheckbox>("SkillItemChoose_Ckb_Select", obj);

        GameObject typeObj2 = GetGameObject("SkillItemChoose_Obj_Type2", obj);

        // 获取数据
        IDictionary mixData = BaseData.GetInst().GetMixData(sV.resId);
        int resID = int.Parse(mixData["itemid"].ToString());

        IDictionary propData = BaseData.GetInst().GetPropData(resID);

        int quality = int.Parse(propData["quality"].ToString());

        // 开始赋值
        SetQualitySprite(sprtFrame, quality);
        SetSkillSMSprite(sprtImg, resID);
        SetQualityBtnSprite(btnHight, quality);
        SetSkillTypeSprite(sprtType, int.Parse(mixData["skillType"].ToString()));

        int type2 = int.Parse(mixData["skillType2"].ToString());
        // A skillType2 of 0 hides the whole second-type block; any other value shows its icon and
        // the m_atk2 value.
        if (type2 == 0)
        {
            NGUITools.SetActive(typeObj2, false);
        }
        else
        {
            NGUITools.SetActive(typeObj2, true);
            UISprite sprtType2 = GetComponent<UISprite>("SkillItemChoose_Sprt_Type2", obj);
            UILabel lblType2 = GetComponent<UILabel>("SkillItemChoose_Lbl_Type2", obj);
            SetSkillTypeSprite(sprtType2, type2);

            // 下面是新的内容
            if (type2 == 12 || type2 == 13 || type2 == 19 || type2 == 20 || type2 == 21)
            {
                lblType2.text = "- " + mixData["m_atk2"].ToString();
            }
            else
            {
                lblType2.text = "+ " + mixData["m_atk2"].ToString();
            }

        }


        lblName.text = GetColorByQuality(quality) + propData["name"].ToString() + "  " + EncodeColor(Color.white) + mixData["LV"].ToString() + "级";
        lblType.text = "+ " + mixData["m_atk1"].ToString();
        lblGold.text = sV.price.ToString();

        //  判断是否有武将穿戴
        if (sV.followerId == 0)
        {
            NGUITools.SetActive(userObj, false);
        }
        else
        {

            FollowerVo foll = Manager<FollowerMgr>.GetIns().GetFollower(sV.followerId, true);

            NGUITools.SetActive(userObj, true);
            lblUser.text = "装备于" + BaseData.GetInst().GetMixData(foll.resId)["name"].ToString();
        }

        //  设定弹出项事件系
        if (radioRoot != null)
        {
            check.radioButtonRoot = radioRoot;
        }
    }

    /// <summary>
    /// 设置装备过滤item
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="selectResID"></param>
    /// <param name="resID"></param>
    /// <param name="radioRoot"></param>
    ///         

    public static void SetEquipFilterItem(GameObject obj, EquipVo equipVo, Transform radioRoot)
    {
        // Fills one equipment row: quality frame, icon and button, the first property icon, the
        // name with its level, the price, property values adjusted by inlay bonuses, the wearer's
        // name when equipped, and up to three gem slots.
        UISprite sprtEquipFrame = GetComponent<UISprite>("EquipItemChoose_Img_equipFrame", obj);
        UISprite sprtEquipImg = GetComponent<UISprite>("EquipItemChoose_Img_equipImg", obj);
        UIImageButton btnEquip = GetComponent<UIImageButton>("EquipItemChoose_Btn_Hight", obj);
        UISprite sprtEquipProperty1 = GetComponent<UISprite>("EquipItemChoose_Img_equippropertyImg1", obj);
        UISprite sprtEquipProperty2 = GetComponent<UISprite>("EquipItemChoose_Img_equippropertyImg2", obj);
        UILabel lblEquipName = GetComponent<UILabel>("EquipItemChoose_text_equipNameLb", obj);
        UILabel lblEquipProperty1 = GetComponent<UILabel>("EquipItemChoose_text_equipproperty1Lb", obj);
        UILabel lblEquipProperty2 = GetComponent<UILabel>("EquipItemChoose_text_equipproperty2Lb", obj);
		ZhanLiPanel lblEquipPrice = GetComponent<ZhanLiPanel>("EquipItemChoose_text_equipgoldNumLb", obj);
        GameObject objEquipProperty = GetGameObject("EquipItemChoose_Obj_equipproperty2Panel", obj);
        GameObject objEquipInfo = GetGameObject("EquipItemChoose_obj_equipPanel", obj);

        UICheckbox check = GetComponent<UICheckbox>("EquipItemChoose_Ckb_Select", obj);
        if (radioRoot != null)
        {
            check.radioButtonRoot = radioRoot;
        }

        //  获取数据信息
        IDictionary equipData = BaseData.GetInst().GetPropData(equipVo.resId);
        int quality = int.Parse(equipData["quality"].ToString());
        SetQualitySprite(sprtEquipFrame, quality);
        SetEquipSMSprite(sprtEquipImg, equipVo.resId);
        SetQualityBtnSprite(btnEquip, quality);
        SetEquipProSprite(sprtEquipProperty1, int.Parse(equipData["Property1"].ToString()));
        lblEquipName.text = GetColorByQuality(quality) + equipData["name"] + ":" + EncodeColor(Color.white) + equipVo.lv + "级";
        lblEquipPrice.text = equipVo.price.ToString();

        int pro1 = int.Parse(equipData["Property1"].ToString());
        int pro2 = int.Parse(equipData["Property2"].ToString());
        // A nonzero inlay amount is added to the base value and drawn in green, so base 120 with
        // 15 added shows 135; a zero amount shows the base value in white.
        int time1 = Manager<EquipMgr>.GetIns().GetEquipInlayPropty(equipVo, pro1);
        int time2 = Manager<EquipMgr>.GetIns().GetEquipInlayPropty(equipVo, pro2);

        if (time1 == 0)
        {
            lblEquipProperty1.text = EncodeColor(Color.white) + equipVo.propertyValue1.ToString();
        }
        else
        {
            lblEquipProperty1.text = EncodeColor(Color.green) + (equipVo.propertyValue1 + time1).ToString();
        }
        // A Property2 of 0 hides the whole second-property panel, so its icon and label are not
        // set.
        if (int.Parse(equipData["Property2"].ToString()) == 0)
        {
            NGUITools.SetActive(objEquipProperty, false);
        }
        else
        {
            NGUITools.SetActive(objEquipProperty, true);
            SetEquipProSprite(sprtEquipProperty2, int.Parse(equipData["Property2"].ToString()));

            if (time2 == 0)
            {
                lblEquipProperty2.text =  EncodeColor(Color.white) + equipVo.propertyValue2.ToString();
            }
            else
            {
                lblEquipProperty2.text = EncodeColor(Color.green) + (equipVo.propertyValue2 + time2).ToString();
            }
        }


        //  判断是否有武将穿戴
        if (equipVo.followerId != 0)
        {
            FollowerVo f = Manager<FollowerMgr>.GetIns().GetFollower(equipVo.followerId, true);
            NGUITools.SetActive(objEquipInfo, true);
            UILabel lblFollName = GetComponent<UILabel>("EquipItemChoose_obj_equipNameLb", obj);
            lblFollName.text = "装备于" + BaseData.GetInst().GetMixData(f.resId)["name"];
        }
        else
        {
            NGUITools.SetActive(objEquipInfo, false);
        }

        //  重点来了！！！！！！！！外部镶嵌宝石！

        int holeNum = 0;
        // Shows one slot per entry in hole, drawing the gem icon at 0.3 scale for a nonzero entry
        // and hiding the icon for 0. Slot objects are keyed 1 to 3, so hole must hold at most
        // three entries.
        if (equipVo.hole != null)
        {
            int[] holes = equipVo.hole;
            holeNum = holes.Length;
            for (int i = 0; i < holeNum; ++i)
            {
                GameObject holeObj = GetGameObject("EquipItemChoose_obj_Gemslot" + (i + 1), obj);
                NGUITools.SetActive(holeObj, true);
                UISprite sprtGem = GetComponent<UISprite>("EquipItemChoose_obj_GemImg" + (i + 1), obj);
                if (holes[i] != 0)
                {
                    sprtGem.gameObject.SetActive(true);
                    SetMaterialSMSprite(sprtGem, holes[i], 0.3f);
                    Vector3 scale = sprtGem.transform.localScale;
                }
                else
                {
                    sprtGem.gameObject.SetActive(false);
                }
            }
        }
        // Hides the slots from holeNum up to the third, so a null hole hides all three and a
        // two-entry hole hides only the last.
        for (int i = holeNum; i < 3; ++i)
        {
            GameObject holeObj = GetGameObject("EquipItemChoose_obj_Gemslot" + (i + 1), obj);
            NGUITools.SetActive(holeObj, false );
        }
    }

    public static void SetStornFilterItem(GameObject obj,MaterialVo mV, Transform radioRoot)
    {
        UISprite sprtFrame= GetComponent<UISprite>("StornFilterItem_Sprt_Frame", obj);
        UISprite sprtImg = GetComponent<UISprite>("StornFilterItem_Sprt_Img", obj);
        UIImageButton btnHight = GetComponent<UIImageButton>("StornFilterItem_Btn_Hight", obj);
        UISprite sprtPro = GetComponent<UISprite>("StornFilterItem_Sprt_Pro", obj);
        UILabel lblName = GetComponent<UILabel>("StornFilterItem_Lbl_Name", obj);
        UILabel lblPro = GetComponent<UILabel>("StornFilterItem_Lbl_Pro", obj);
		ZhanLiPanel lblPrice = GetComponent<ZhanLiPanel>("StornFilterItem_Lbl_Price", obj);
        UILabel lblNum = GetComponent<UILabel>("StornFilterItem_Lbl_Num", obj);

        UICheckbox check = GetComponent<UICheckbox>("StornFilterItem_Ckb_Select", obj);

        //  数据信息
        IDictionary mixData = BaseData.GetInst().GetPropData(mV.resId);
        int quality = int.Parse(mixData["quality"].ToString());
        SetQualitySprite(sprtFrame, quality);
        SetMaterialSMSprite(sprtImg, mV.resId);
        SetQualityBtnSprite(btnHight, quality);
        SetEquipProSprite(sprtPro, int.Parse(mixData["Property1"].ToString()));
        lblName.text = GetColorByQuality(quality) + mixData["name"].ToString();
        lblPro.text = "+" + mixData["Property1value"].ToString();
        lblPrice.text = GetGemPrice(mV.resId).ToString();
        lblNum.text = mV.count.ToString();

        if (radioRoot != null)
        {
            check.radioButtonRoot = radioRoot;
        }
    }


    public static GameObject AddEmptyDragItem(UITable table, float width, float height)
    {
        // Adds an EmptyItem prefab instance under the table and scales it to width by height,
        // which is its size under the scale-based layout; the UIGrid overload does the same.
        GameObject tfEmptyObj = NGUITools.AddChild(table.gameObject, PrefabMgr.Instance().GetPrefab("EmptyItem"));
        tfEmptyObj.transform.localScale = new Vector3(width, height, 1);
        return tfEmptyObj;
    }

    public static GameObject AddEmptyDragItem(UIGrid table, float width, float height)
    {
        GameObject tfEmptyObj = NGUITools.AddChild(table.gameObject, PrefabMgr.Instance().GetPrefab("EmptyItem"));
        tfEmptyObj.transform.localScale = new Vector3(width, height, 1);
        return tfEmptyObj;
    }

    /// <summary>
    /// 设置空对象
    /// </summary>
    /// <param name="parent"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    public static GameObject AddListEmpty(GameObject parent, float width, float height)
    {
        // Same spacer as AddEmptyDragItem, under any parent object.
        GameObject tfEmptyObj = NGUITools.AddChild(parent, PrefabMgr.Instance().GetPrefab("EmptyItem"));
        tfEmptyObj.transform.localScale = new Vector3(width, height, 1);
        return tfEmptyObj;
    }

    /// <summary>
    /// 设置 Table的空白项目
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="table"></param>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    public static GameObject AddUITableEmpty(UIPanel panel, UITable table, float width, float height)
    {
        // Pads a table so that its last row is full and, when the content is shorter than the
        // panel's clip height, adds one more row of spacers tall enough to fill the remainder.
        // Returns the last spacer added, or null when the inputs are missing, the table is empty,
        // or nothing was needed.
        if (panel == null || table == null)
        {
            return null;
        }

        if (table.transform.childCount == 0)
        {
            return null;
        }

        float panelLength = GetTableItemLenght(table, height);

        // The result is the unfilled clip height, measured before any spacer is added: a clip
        // height of 600 with content of 320 leaves 280.
        panelLength = panel.clipRange.w - panelLength;
        GameObject obj = null;

        // 首先添加补全行的
        int count = table.columns - table.transform.childCount % table.columns;
        count = count == table.columns ? 0 : count;

        for (int i = 0; i < count; ++i)
        {
            obj = AddListEmpty(table.gameObject, width, height);
            obj.name = "ZZZZ_" + i + obj.name;       // 为了确保在最后，名字最后要大于Z
            obj.AddComponent<UIData>(); // 为了计算不出错加个组件
        }

        table.Reposition();

        //  添加最后一行剩余的空白
        if (panelLength > 0)
        {
            // The filler row has one spacer per column, each as tall as the remaining space, and
            // their names continue the numbering after the padding spacers.
            for (int i = 0; i < table.columns; ++i)
            {
                obj = AddListEmpty(table.gameObject, width, panelLength);
                obj.name = "ZZZZ_" + (count + i) + obj.name;       // 为了确保在最后，名字最后要大于Z
                obj.AddComponent<UIData>(); // 为了计算不出错加个组件
            }

            table.Reposition();
        }
        return obj;
    }

    /// <summary>
    /// 移动位置到目标位置
    /// </summary>
    /// <param name="p"></param>
    /// <param name="startPos">开始位置</param>
    /// <param name="index">item的index</param>
    public static void MoveListToIndex(UIDraggablePanel p, float startPos, int index)
    {

        // Scrolls vertically so that item index lands at startPos: for a UIGrid the offset is
        // index times cellHeight, for a UITable it is the summed heights of the earlier items, and
        // the panel's current y is subtracted so only the remaining distance is applied. For
        // example startPos 0, index 3, cellHeight 100 and a panel at y 50 give a move of -350.
        if (index < 0)
        {
            return;
        }

        UIGrid grid = p.GetComponentInChildren<UIGrid>();

        float length = 0;
        if (grid != null)
        {
            // 是该grid，根据其行和间隔得到其位置信息
            // 只处理垂直的
            if (index >= grid.transform.childCount)
            {
                // Negative or out-of-range indices and a panel with neither a grid nor a table
                // return without moving.
                return;
            }


            float itemL = grid.cellHeight;
            length = startPos - index * itemL - p.transform.localPosition.y;
        }
        else
        {
            UITable ut = p.GetComponentInChildren<UITable>();
            if (ut == null)
            {
                return;
            }
            if (index >= ut.transform.childCount)
            {
                return;
            }

            // 是该UITABLE
            length = startPos - GetTableItemLength(ut, index) - p.transform.localPosition.y;

        }

        p.MoveRelative(new Vector3(0, length));
    }

    private static float GetTableItemLenght(UITable table, float height)
    {
        // Height of table content whose cells share one height: the rows are childCount divided by
        // columns, rounded up, and the result is rows times height plus padding.y for each gap
        // between rows. 7 children in 3 columns with height 100 and padding 10 give 3 rows and 300
        // + 20 = 320. columns must be above 0, or the modulo throws.
        if (table == null)
        {
            return 0;
        }

        if (table.children == null)
        {
            return 0;
        }

        if (table.children.Count == 0)
        {
            return 0;
        }

        float length = 0;

        int tableLength = table.transform.childCount % table.columns == 0 ?
            table.transform.childCount / table.columns :
            table.transform.childCount / table.columns + 1;

        // 列高+padding列高
        length = height * tableLength;
        length += (tableLength - 1) * table.padding.y;

        return length;
    }

    private static float GetTableItemLength(UITable table, int index)
    {
        // Sums the scaled BoxCollider heights of the first index children, counting a child with
        // no collider as 0, then adds padding.y index times, capped at children.Count - 1. Index 2
        // with unit colliders scaled 80 and 120 and padding 10 gives 80 + 120 + 20 = 220.
        if (table == null)
        {
            return 0;
        }

        if (table.children == null)
        {
            return 0;
        }

        if (table.children.Count == 0)
        {
            return 0;
        }

        float length = 0;

        for (int i = 0; i < index && i < table.transform.childCount; ++i)
        {
            BoxCollider b = table.transform.GetChild(i).GetComponent<BoxCollider>();

            float i2 = b == null ? 0 : b.size.y;
            i2 *= table.transform.GetChild(i).localScale.y;
            length += i2;
        }

        length += (index < table.children.Count ? index : table.children.Count - 1) * table.padding.y;

        return length;
    }

    public static void SetVipSprt(UISprite sprt)
    {
        // Builds the image name from the player's VIP level, so AtlasContent must hold one image
        // per level; a level with no image clears the sprite.
        int vipLevel = PlayerInfo.GetIns().viplv;

        string vipImage = "VIPLevel" + vipLevel;

        SetImage(sprt, PrefabMgr.Instance().GetAtlas("AtlasContent"), vipImage, 1.0f);
    }

    /// <summary>
    /// 格式化数字文本
    /// </summary>
    public static string FormatDigitText(int num)
    {
        // Values below 10,000, including negatives, stay as plain digits. From 10,000 to 999,999
        // the value is divided by 10,000 and cut, not rounded, to one decimal, with a trailing .0
        // dropped: 12,345 gives 1.2 and 10,001 gives 1. From 1,000,000 up all decimals are
        // dropped, so 1,234,567 gives 123. The unit character is added in both ranges.
        string result = num.ToString();
        if (num >= 10000 && num < 1000000)
        {
            result = (num * 1.0f / 10000).ToString();
            int dotIndex = result.IndexOf(".");
            if (result.Contains("."))
            {
                result = result.Substring(0, dotIndex + 2);
                result = result.EndsWith(".0") ? result.Substring(0, result.Length - 2) : result;
            }
            else
            {
            }
            result += "万";
        }
        else if (num >= 1000000)
        {
            result = (num * 1.0f / 10000).ToString();
            int dotIndex = result.IndexOf(".");
            if (result.Contains("."))
            {
                result = result.Substring(0, dotIndex);
            }
            else
            {
            }
            result += "万";

        }

        return result;
    }

    /// <summary>
    /// 格式化数字文本 变化：大于1000000的时候可以直接采用万作为单位了
    /// </summary>
    public static string FormatDigitText2(int num)
    {
        // Only values of 1,000,000 and above are shortened, with the same truncation as the upper
        // range of FormatDigitText: 999,999 stays as digits and 2,500,000 gives 250 followed by
        // the unit.
        string result = num.ToString();
        if (num >= 1000000)
        {
            result = (num * 1.0f / 10000).ToString();
            int dotIndex = result.IndexOf(".");
            if (result.Contains("."))
            {
                result = result.Substring(0, dotIndex);
            }
            else
            {
            }
            result += "万";

        }

        return result;
    }

    /// <summary>
    /// 设置王朝图片颜色
    /// </summary>
    /// <param name="sprt"></param>
    /// <param name="quality"></param>
    public static void SetFollProImgColor(UISprite sprt, int quality)
    {
        sprt.color = GetColor(quality);
    }
    #endregion

    #region 通用方法类

    /// <summary>
    /// 实例化,初级化父类节点
    /// </summary>
    /// <param name="parent"> 父节点 </param>
    /// <param name="prefab"> 预制 </param>
    /// <returns></returns>
    public static GameObject AddPrimaryChild(GameObject parent, GameObject prefab)
    {
        // Instantiates the prefab and reparents it under parent without the layer, position and
        // scale resets that NGUITools.AddChild applies; setting Transform.parent keeps the copy's
        // world transform, and a null parent leaves it at the scene root.
        GameObject go = UnityEngine.Object.Instantiate(prefab) as GameObject;

        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
        }

        return go;
    }
    #endregion

    #region 弃用方法类

    /// <summary>
    /// 设置品质特定大小边框
    /// </summary>
    /// <param name="sprt"></param>
    /// <param name="quality"></param>
    public static void SetQualitySpriteScale(UISprite sprt, int quality, float scaleX, float scaleY)
    {
        // Draws the quality frame from AtlasContent4 and then sets its scale directly to scaleX by
        // scaleY instead of its atlas size.
        SetImageScale(sprt, PrefabMgr.Instance().GetAtlas("AtlasContent4"), GetQualityFrameName(quality), scaleX, scaleY);
    }

    /// <summary>
    /// 设置图片的大小
    /// </summary>
    /// <param name="image"></param>
    /// <param name="atlas"></param>
    /// <param name="imageName"></param>
    /// <param name="scaleX"></param>
    /// <param name="scaleY"></param>
    /// <returns></returns>
    public static bool SetImageScale(UISprite image, UIAtlas atlas, string imageName, float scaleX, float scaleY)
    {
        // Unlike SetImage, a null imageName also clears the atlas, and sliced sprites get no
        // special case.
        if (image == null)
        {
            return false;
        }

        if (atlas == null || imageName == null)
        {
            image.atlas = null;
            return false;
        }

        image.atlas = atlas;

        UIAtlas.Sprite sprite = atlas.GetSprite(imageName);
        if (sprite == null)
        {
            image.atlas = null;
            return false;
        }
        image.spriteName = sprite.name;
        image.transform.localScale = new Vector3(scaleX, scaleY, 1);

        return true;
    }
    #endregion

    #region 其他方法类

    /// <summary>
    /// 修改Panel大小
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="isVertical"></param>
    public static void ResetPanelClip(UIPanel panel, bool isVertical = true)
    {
        if (panel == null || panel.gameObject == null)
        {
            GDebug.Log5("ResetPanelClip : panel is null");
            return;
        }


        // Recomputes the panel's clip height from the screen's aspect ratio while keeping the
        // difference between a reference height and the old clip height. The panel needs at least
        // one child, or GetChild throws.
        float ScreenHeight = 0.0015625f;
        float CliplevelHeight = 960f;   //  默认是640，废物写死，现在修改后框会变小

        // Main.isPad swaps in a second factor; the factor times width over height is then inverted
        // to give the new reference height.
        if(GetMain().GetComponent<Main>().isPad)
        {
            ScreenHeight = 0.0013020834f;
        }

        float ScreenRadio = ScreenHeight * ((float)Screen.width / (float)Screen.height);

        float dif = CliplevelHeight - panel.clipRange.w;

        float cLevelHeight = 1 / ScreenRadio;

        float ty = 1;
        float off = 0;


        Transform pp = panel.transform.parent;
        Transform cp = panel.transform.GetChild(0);

        // The panel and its first child are detached so that the panel's scale can be made uniform
        // without the parent's transform affecting it; after reattaching, Unity keeps world
        // transforms, so the child is not rescaled with the panel.
        panel.transform.parent = null;
        cp.parent = null;



        if (isVertical)
        {
            ty = panel.transform.localScale.y;
        }
        else
        {
            ty = panel.transform.localScale.x;

        }

        off = panel.clipRange.w;

        // Vector4 converts to Vector3 by dropping w, so the scale becomes ty on all three axes,
        // taken from the y scale when vertical and the x scale otherwise.
        panel.transform.localScale = new Vector4(ty, ty, ty, ty);

        panel.transform.parent = pp;
        cp.parent = panel.transform;

        // Shifts the clip centre by half the change in height so that its top edge stays put: a
        // new reference height of 500 with an old clip height of 800 gives dif 160, a new height
        // of 340, and a y rise of 230.
        off = (cLevelHeight - dif - off) / 2;

        panel.clipRange = new Vector4(panel.clipRange.x, panel.clipRange.y - off, panel.clipRange.z, cLevelHeight - dif);
    }

    /// <summary>
    /// 修改Panel大小
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="isVertical"></param>
    public static void ResetCenterPanelClip(UIPanel panel)
    {
        if (panel == null || panel.gameObject == null)
        {
            GDebug.Log5("ResetPanelClip : panel is null");
            return;
        }

        // Same detach and reattach sequence as ResetPanelClip, but it keeps the x and y scales,
        // copies x into z, and leaves the clip range unchanged.
        Transform pp = panel.transform.parent;
        Transform cp = panel.transform.GetChild(0);

        panel.transform.parent = null;
        cp.parent = null;

        panel.transform.localScale = new Vector4(panel.transform.localScale.x, panel.transform.localScale.y, panel.transform.localScale.x, panel.transform.localScale.y);

        panel.transform.parent = pp;
        cp.parent = panel.transform;
    }

    /// <summary>
    /// 原来   判断是否为剧情
    /// </summary>
    /// <param name="panel"></param>
    /// <param name="isVertical">是否垂直</param>
    public static void ResetPanelClip_Origin(UIPanel panel, bool isVertical = true)
    {
        if (panel == null)
        {
            GDebug.Log5("ResetPanelClip : panel is null");
            return;
        }

        // Only the uniform-scale step of ResetPanelClip, with the clip range left unchanged; the
        // panel must have a child, or GetChild throws.
        float ty = 1;

        Transform pp = panel.transform.parent;
        Transform cp = panel.transform.GetChild(0);

        panel.transform.parent = null;
        cp.parent = null;

        if (isVertical)
        {
            ty = panel.transform.localScale.y;

        }
        else
        {
            ty = panel.transform.localScale.x;
        }

        panel.transform.localScale = new Vector4(ty, ty, ty, ty);

        panel.transform.parent = pp;
        cp.parent = panel.transform;
    }


    /// <summary>
    /// 获取异步加载事件类
    /// </summary>
    /// <returns></returns>
    public static AsyncLoadEvent GetAsyncLoadEvent()
    {
        GameObject main = GetMain();

        // AsyncLoadEvent is added to Main on first use, so repeated calls share one instance.
        AsyncLoadEvent al = main.GetComponent<AsyncLoadEvent>();

        if (al == null)
        {
            al = main.AddComponent<AsyncLoadEvent>();
        }

        return al;
    }

    public static void ShowTips(int tipsId)
    {
        // Every ShowTips overload forwards its arguments to the Main component, so the Main object
        // must exist when a tip is shown.
        GetMain().GetComponent<Main>().ShowTips(tipsId);
    }

    public static void ShowTips(int tipsId, string param1)
    {
        GetMain().GetComponent<Main>().ShowTips(tipsId, param1);
    }

    public static void ShowTips(int tipsId, string param1, string param2)
    {
        GetMain().GetComponent<Main>().ShowTips(tipsId, param1, param2);
    }

    public static void ShowTips(int tipsId, string param1, string param2, string param3)
    {
        GetMain().GetComponent<Main>().ShowTips(tipsId, param1, param2, param3);
    }


    public static void ShowTips(string txt)
    {
        GetMain().GetComponent<Main>().ShowTips(txt);
    }




    /// <summary>
    /// 显示等待的动画  ---点击取消事件
    /// </summary>
    public static void showWaitEffectClick()
    {
        // Returns when either wait animation is already up, so this one never stacks on the plain
        // one. ShowWaitEffect checks only aniObj, so calling it after this still adds a second
        // instance.
        if (aniObj_2 != null || aniObj !=null)
        {
            return;
        }

        GameObject obj = PrefabMgr.Instance().GetPrefab("2.wait");


        if (obj == null)
        {
            return;
        }

        aniObj_2 = UnityEngine.Object.Instantiate(obj) as GameObject;

    }
    /// <summary>
    /// 关闭等待的动画 ---点击取消事件
    /// </summary>
    public static void CloseWaitEffectClick()
    {
        if (aniObj_2 == null)
        {
            return;
        }

        UnityEngine.Object.Destroy(aniObj_2);

        // Clearing the field after Destroy lets the next show call create a new instance.
        aniObj_2 = null;
    }

    /// <summary>
    /// 显示等待的动画
    /// </summary>
    public static void ShowWaitEffect()
    {
        if (aniObj!=null)
        {
            return;
        }

        GameObject obj = PrefabMgr.Instance().GetPrefab("2.wait");
        if (obj == null)
        {
            return;
        }
        // Instantiated at the scene root with no parent, and kept until CloseWaitEffect destroys
        // it.
        aniObj = UnityEngine.Object.Instantiate(obj) as GameObject;
    }

    /// <summary>
    /// 关闭等待的动画
    /// </summary>
    public static void CloseWaitEffect()
    {
        if (aniObj == null)
        {
            return;
        }
        UnityEngine.Object.Destroy(aniObj);
        // Clearing the field is what lets ShowWaitEffect create the animation again.
        aniObj = null;
    }

    /// <summary>
    /// 显示的动画
    /// </summary>
    /// <param name="time"></param>
    public static void ShowWaitAni(float time = 10.0f)
    {
        // Shows the shared wait animation and starts ClientServer's WaitForCmd with time;
        // CloseWaitAni ends both. ShowWait and CloseWait pair the same way for the game wait,
        // while ShowWaitChat and CloseWaitChat show no animation.
        ShowWaitEffect();
        GetMain().GetComponent<ClientServer>().WaitForCmd(time);
    }

    public static void ShowWait(float time = 10.0f)
    {
        ShowWaitEffect();
        GetMain().GetComponent<ClientServer>().WaitForCmdGame(time);
    }

    public static void ShowWaitChat(float time = 10.0f)
    {
        GetMain().GetComponent<ClientServer>().WaitForCmdChat(time);
    }

    public static void CloseWaitChat()
    {
        GetMain().GetComponent<ClientServer>().StopForCmdChat();
    }

    public static void CloseWaitAni()
    {
        GetMain().GetComponent<ClientServer>().StopWaitCmd();
        CloseWaitEffect();
    }

    public static void CloseWait()
    {
        GetMain().GetComponent<ClientServer>().StopForCmdGame();
        CloseWaitEffect();
    }

    public static void CloseWaitAll()
    {
        // Stops all three waits; CloseWaitEffect runs twice, and the second call returns early
        // because aniObj is already null.
        CloseWait();
        CloseWaitAni();
        CloseWaitChat();
    }

    public static void DeleteFollHeadAsset(int resID)
    {
        // 删除资源
        IDictionary itemInfo = BaseData.GetInst().GetMixData(resID);

        // Maps the head icon to its atlas and the atlas to an asset name through LoadConfigData,
        // then asks PrefabMgr to delete that asset with false as its second argument. Nothing is
        // deleted when IsNoConfig is true or no asset name is found. The card, bust, equipment,
        // skill and prop variants differ only in which table and field supply the icon.
        string iconImg = itemInfo["headID"].ToString();
        string atlasName = IconBaseData.GetInst().GetAtlasName(iconImg);
        if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string asset = LoadConfigData.GetInst().GetAssetName(atlasName);
            if (asset == null)
            {
                return;
            }

            PrefabMgr.Instance().DelAsset(asset, false);
        }
    }

    public static void DeleteFollHeadAssetBatch(List<FollowerVo> list)
    {
        // Batch variants return on a null list and delete for the resId of each entry in turn.
        if (list == null)
        {
            return ;
        }
        foreach (var item in list)
        {
            DeleteFollHeadAsset(item.resId);
        }
     
    }

    public static void DeleteFollCardAsset(int resID)
    {
        // 删除资源
        IDictionary itemInfo = BaseData.GetInst().GetMixData(resID);

        string iconImg = itemInfo["cardID"].ToString();
        string atlasName = IconBaseData.GetInst().GetAtlasName(iconImg);
        if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string asset = LoadConfigData.GetInst().GetAssetName(atlasName);
            if (asset == null)
            {
                return;
            }

            PrefabMgr.Instance().DelAsset(asset, false);
        }
    }
    public static void DeleteFollCardAssetBatch(List<FollowerVo> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (var item in list)
        {
            DeleteFollCardAsset(item.resId);
        }
    }

    public static void DeleteFollBustAsset(int resID)
    {
        // 删除资源
        IDictionary itemInfo = BaseData.GetInst().GetMixData(resID);

        string iconImg = itemInfo["bustID"].ToString();
        string atlasName = IconBaseData.GetInst().GetAtlasName(iconImg);
        if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string asset = LoadConfigData.GetInst().GetAssetName(atlasName);
            if (asset == null)
            {
                return;
            }

            PrefabMgr.Instance().DelAsset(asset, false);
        }
    }
    public static void DeleteFollBustAssetBatch(List<FollowerVo> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (var item in list)
        {
            DeleteFollBustAsset(item.resId);
        }
    }

    public static void DeleteEquipIconAsset(int resID)
    {
        // 删除资源
        IDictionary itemInfo = BaseData.GetInst().GetPropData(resID);

        string iconImg = itemInfo["SmallIconId"].ToString();
        string atlasName = IconBaseData.GetInst().GetAtlasName(iconImg);
        if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string asset = LoadConfigData.GetInst().GetAssetName(atlasName);
            if (asset == null)
            {
                return;
            }

            PrefabMgr.Instance().DelAsset(asset, false);
        }
    }

    public static void DeleteEquipIconAssetBatch(List<EquipVo> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (var item in list)
        {
            DeleteEquipIconAsset(item.resId);
        }
    }

    public static void DeleteSkillIconAsset(int resID)
    {
        // 删除资源
        IDictionary itemInfo = BaseData.GetInst().GetMixData(resID);
        // Skill icons are reached through the itemid link to the prop row, as in SetSkillLGSprite.
        int itemResID = int.Parse (itemInfo["itemid"].ToString() );

        IDictionary propInfo = BaseData.GetInst().GetPropData(itemResID);
        string iconImg = propInfo["SmallIconId"].ToString();
        string atlasName = IconBaseData.GetInst().GetAtlasName(iconImg);
        if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string asset = LoadConfigData.GetInst().GetAssetName(atlasName);
            if (asset == null)
            {
                return;
            }

            PrefabMgr.Instance().DelAsset(asset, false);
        }
    }
    public static void DeleteSkillIconAssetBatch(List<SkillVo> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (var item in list)
        {
            DeleteSkillIconAsset(item.resId);
        }
    }

    public static void DeletePropIconAsset(int resID)
    {
        // 删除资源
        IDictionary itemInfo = BaseData.GetInst().GetPropData(resID);

        string iconImg = itemInfo["SmallIconId"].ToString();
        string atlasName = IconBaseData.GetInst().GetAtlasName(iconImg);
        if (!LoadConfigData.GetInst().IsNoConfig())
        {
            string asset = LoadConfigData.GetInst().GetAssetName(atlasName);
            if (asset == null)
            {
                return;
            }

            PrefabMgr.Instance().DelAsset(asset, false);
        }
   }

    public static int GetGemPrice(int resID)
    {
        // Price is a base value times a level multiplier, both taken from the mixed row at 80030
        // plus addition. A missing prop row or mixed row returns 0.
        IDictionary propData = BaseData.GetInst().GetPropData(resID);
        if (propData == null)
        {
            return 0;
        }

        int addition = 1;

        //宝石等级
        int level = int.Parse(propData["uLevel"].ToString());

        IDictionary mixData = BaseData.GetInst().GetMixData(80030 + addition);

        if (mixData == null)
        {
            return 0;
        }
        int a = int.Parse(mixData["baselinevalues"].ToString());
        string str = mixData["lv"].ToString();
        // The lv field is a bracketed comma list whose outer characters are stripped before the
        // split, and uLevel picks an entry by 1-based position, with levels past the end using the
        // last entry. With lv [1,2,4] and baselinevalues 100, level 3 and level 5 both give 400;
        // uLevel must be at least 1.
        str = str.Substring(1, str.Length - 2);
        string[] arr = str.Split(',');

        int b = 1;
        if (level > arr.Length)
        {
            b = int.Parse(arr[arr.Length - 1]);
        }
        else
        {
            b = int.Parse(arr[level - 1]);
        }

        return a * b;
    }

    /// <summary>
    /// 播放飘字文件
    /// </summary>
    /// <param name="propty"></param>
    /// <param name="delta"></param>
    /// <param name="parent"></param>
    /// <param name="initPosition"></param>
    /// <param name="flyDis"></param>
    public static void PlayEffect_ProptyFly(string propty, int delta, GameObject parent, Vector3 initPosition, float flyDis, float delay = 0, string layerName = null)
    {
        // Forwards all arguments unchanged to the method of the same name on Main.
        GetMain().GetComponent<Main>().PlayEffect_ProptyFly(propty, delta, parent, initPosition, flyDis, delay,layerName);
    }

    /// <summary>
    /// 显示奖励
    /// </summary>
    /// <param name="resID"></param>
    /// <param name="num"></param>
    /// <param name="add"></param>
    /// <param name="sub"></param>
    public static void PlayEffect_Rewardly(GameObject parent, int resID, int num, Vector3 initPosition, float flyDis, float delay = 0, string layerName = null)
    {
        // Forwards to Main.ShowRewardItem with parent moved to the first argument, matching that
        // method's order.
        GetMain().GetComponent<Main>().ShowRewardItem(parent, resID,num, initPosition, flyDis, delay, layerName);
    }
    #endregion

    #region 增加屏蔽层

    public static GameObject AddMask()
    {
        // Instantiates the Maskpanel prefab at the scene root and returns it; the caller owns the
        // instance and passes it to DestoryMask to remove it.
        GameObject objMask = PrefabMgr.Instance().GetPrefab("Maskpanel");
        GameObject obj = GameObject.Instantiate(objMask) as GameObject;

        return obj;
    }


    public static void DestoryMask(GameObject maskpanel)
    {
        GameObject.Destroy(maskpanel);
    }
    #endregion


    public static string AddSortSuffix(string count, string index)
    {
        string result = string.Empty;

        // Left-pads index with zeros to the length of count so that string order matches numeric
        // order: count "120" and index "7" give "007". An index as long as count or longer is
        // returned unchanged.
        int countLen = count.Length;
        int indexLen = index.Length;

        int zerosLen = countLen - indexLen;

        if (zerosLen <= 0)
        {
            return index;
        }

        for (int i = 0; i < zerosLen; ++i )
        {
            result += "0";
        }

        result += index;
        return result;
    }

    //获取BaseData表合并数据的阶段结束ID
    public static int GetMixDataEndId(int startId, string filed)
    {
        // Walks IDs upward from startId until the row's field is null or holds #, and returns the
        // ID before that one, so a first row that already stops gives startId - 1. A row must
        // exist at every ID visited, since the field is read straight off GetMixData's result.
        int rsult = startId;   //  最后找到的表条数

        object tp = null;

        for (; null != (tp = BaseData.GetInst().GetMixData(startId)[filed]) && !"#".Equals(tp); ++startId)
        {
        }
        rsult = startId - 1;
        return rsult;
    }

    /// <summary>
    /// 设置登录账户
    /// </summary>
    /// <param name="userName"></param>
    public static void SetFirstLoginUserName(string userName)
    {
        // Saves the name in PlayerPrefs under LocalData's account key, keeps it in GlobalData, and
        // also fills the first-login input field when WndMgr returns that window.
        PlayerPrefs.SetString(LocalData.Instance().Account, userName);

        GlobalData.strAccount = userName;

        FirstLoginWnd wnd = (FirstLoginWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_FIRSTLOGIN);

        if (wnd != null)
        {
            wnd.inputAccount.text = userName;
        }
    }

    public static string GetDefaultScreenShotFilePath()
    {
        // Android and iOS use the persistent data folder, a Windows build uses its data folder,
        // and the Windows editor removes every /Assets from the data path to get the project
        // folder. Any other platform returns an empty string, and every non-empty result ends with
        // a slash.
        string filePath = string.Empty;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            filePath = Application.persistentDataPath + "/";
        }
        else if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            filePath = Application.dataPath + "/";
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            filePath = Application.dataPath + "/";
            filePath = filePath.Replace("/Assets", null);
        }

        return filePath;
    }

    /// <summary>
    /// 文件是否存在
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>

    public static bool IsFileExist(string path)
    {
        Debug.Log("call IsFileExist");
        // FileInfo.Exists is false for a directory or a path that cannot be reached, while the
        // constructor throws on a null or empty path.
        System.IO.FileInfo fileInfo = new System.IO.FileInfo(path);

        return fileInfo.Exists;
    }

    /// <summary>
    /// 滑动卡
    /// </summary>
    /// <param name="value"></param>
    /// <param name="maxValue"></param>
    /// <param name="steps"></param>
    /// <returns></returns>

    public static float GetSliderValueByStep(float value, float maxValue, int step)
    {
        // Snaps value over maxValue down to a multiple of 1/step: with step 4 each step is 25, so
        // 60 of 100 gives 2.4 steps, truncated to 2, and returns 0.5. The cast truncates toward
        // zero, so negative ratios snap up toward 0.
        float per = (float)((100.0d / step));

        float valueP = value / maxValue;

        return (float)(((int)( (valueP * 100) / per ) * per) / 100.0d);
    }

    /// <summary>
    /// 不带公告的玩家登录
    /// </summary>
    public static void GetPlayerInfoNotGongGao()
    {
        // Shows the player info window, then hides its top homepage panel and button grid and
        // turns off IsShowGongGao; this relies on ShowWnd having made the window available to
        // GetWnd.
        WndMgr.Instance().ShowWnd(WndID.WND_ID_PLAYERINFO);

        PlayerInfoWnd playerInfoWnd = (PlayerInfoWnd)WndMgr.Instance().GetWnd(WndID.WND_ID_PLAYERINFO);

        NGUITools.SetActive(GetGameObject("homepage_top_panel", playerInfoWnd.GetWndGameObject()), false);
        GameObject panelTopInfo = GetGameObject("PlayerInfo_Btn_grid", playerInfoWnd.GetWndGameObject());
        panelTopInfo.SetActive(false);
        playerInfoWnd.IsShowGongGao = false;
    }

    /// <summary>
    /// 获取分享的url
    /// </summary>
    public static string GetShareUrl
    {
        get
        {
            // The getter logs the value on each read; the setter stores it as given.
            Debug.Log(getShareUrl);
            return GameTools.getShareUrl;
        }
        set
        {
            GameTools.getShareUrl = value;
        }
    }

    /// <summary>
    /// 获取分享url对应的文字
    /// </summary>
    public static string GetShareUrlText
    {
        get
        {
            // Scans mixed rows upward from 151000 until the website field is #, and reading this
            // property also changes GetShareUrl. A row whose terraceid equals Main.platformChannel
            // wins at once and its text is stored as the share URL; a row with terraceid 0 becomes
            // the default text and clears the stored URL, and a later such row replaces an earlier
            // one.
            int BeginId = 151000;      //  开始的id
            int WindowId = BeginId;

            string webShowText = string.Empty;

            while (true)
            {
                Debug.Log(WindowId.ToString());
                IDictionary info = BaseData.GetInst().GetMixData(WindowId);
                // terraceid is parsed before the # check, so the closing row still needs a numeric
                // terraceid. With no channel match, the last 0 row's text is returned; with
                // neither kind of row, the result is empty and the stored URL is left as it was.
                int terraceId = int.Parse(info["terraceid"].ToString());
                string lastText = info["website"].ToString();

                if (lastText == "#")
                {
                    break;
                }

                if (terraceId == Main.platformChannel)
                {
                    webShowText = lastText;
                    GetShareUrl = webShowText;
                    break;
                }
                else if (terraceId == 0)
                {
                    webShowText = lastText;
                    GetShareUrl = string.Empty;
                }

                ++WindowId;
            }
            Debug.Log(webShowText);
            return webShowText;
        }
    }

    /// <summary>
    /// 根据钻石数量返回字符串
    /// </summary>
    /// <param name="_gold"></param>
    /// <returns></returns>
    /// 
    public static string GetColorTextByGold(int _gold, bool _isIconPos = false)
    {
        string rst = string.Empty;

        // With _isIconPos set, two full-width spaces are put before the amount.
        if (_isIconPos)
        {
            rst = "　　";
        }

        // An amount above the player's current gold gets the first color tag, and an equal or
        // smaller amount gets the second; the closing [-] returns later text to its previous
        // color.
        if (_gold > PlayerInfo.GetIns().gold)
        {
            rst += "[de050f]" + _gold + "[-]";
        }
        else
        {
            rst += "[fecf11]" + _gold + "[-]";
        }

        return rst;
    }

    public static string GetLetterImgName(int _quality)
    {
        // Qualities 1 to 5 map to images in reverse numeric order, and any other value uses the
        // quality 1 image.
        switch (_quality)
        {
            case 1:
                return "BasicInformation54";
            case 2:
                return "BasicInformation53";
            case 3:
                return "BasicInformation52";
            case 4:
                return "BasicInformation51";
            case 5:
                return "BasicInformation50";
            default:
                return "BasicInformation54";
        }
    }


}
