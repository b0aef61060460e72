/*
 * Holds the game's data tables as a single shared instance. SetExcelData takes the JSON strings
 * from a DataStore and hands each one to ParseData. ParseData reads the table name and routes the
 * rows into the Prop, Shop, Prefab, Prompt or catch-all mix dictionary by id. While doing so it
 * also fills derived follower, skill, equip and toggle-chapter lists. The getters look rows up by
 * id or return the live dictionaries. GetTips reads a row's "des" text and fills its '#' markers
 * with parameters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System;
using System.Text;

public class BaseData
{
    //PropTable
    private Dictionary<int, IDictionary> dicPropJsonData = new Dictionary<int, IDictionary>();
    private Dictionary<int, IDictionary> dicShopData = new Dictionary<int, IDictionary>();
    private Dictionary<int, IDictionary> dicPrefabData = new Dictionary<int, IDictionary>();
    private Dictionary<int, IDictionary> dicMixJsonData = new Dictionary<int, IDictionary>();
    private Dictionary<int, IDictionary> dicFollowerData = new Dictionary<int, IDictionary>();
    private Dictionary<int, IDictionary> dicEquipData = new Dictionary<int, IDictionary>();
    private Dictionary<int, IDictionary> dicSkillData = new Dictionary<int, IDictionary>();
    Dictionary<int, IDictionary> dicToggleChapterData = new Dictionary<int, IDictionary>();
    private Dictionary<int, IDictionary> promptData = new Dictionary<int, IDictionary>();

    private static BaseData inst = new BaseData();
    public static BaseData GetInst()
    {
        return inst;
    }

    /// <summary>
    /// Each string is routed on its own. Every table that falls through to dicMixJsonData shares
    /// one id space with the Prompt tables, so an id repeated across those tables throws.
    /// </summary>
    public void SetExcelData(DataStore data)
    {
        for (int i = 0; i < data.GetArray().Length; i++)
        {
            ParseData(data.GetArray()[i]);
        }
    }

    void ParseData(string tbjson)
    {
        int pos = 0;
        int pos1 = 0;

        // The table name lies between the first "{'" and the first "':". For
        // "{'PropTable':[...]}", pos is 0 and pos1 is 11, so tb = Substring(2, 9) = "PropTable".
        // If either marker is missing, the string is ignored.
        pos = tbjson.IndexOf("{'");
        pos1 = tbjson.IndexOf("':");
        if (pos < 0 || pos1 < 0)
        {
            return;
        }
        string tb = tbjson.Substring(pos + 2, pos1 - pos - 2);
        // These are case-sensitive substring tests checked in order, so a name containing both
        // "Prop" and "Shop" goes to the Prop table.
        if (tb.Contains("Prop"))
        {
            ParseData(tb, tbjson, dicPropJsonData);
        }
        else if (tb.Contains("Shop"))
        {
            ParseData(tb, tbjson, dicShopData);
        }
        else if (tb.Contains("Prefab"))
        {
            ParseData(tb, tbjson, dicPrefabData);
        }
        else if (tb.Contains("Prompt"))
        {
            // Prompt rows are stored twice, so GetMixData, and with it GetTips, also finds prompt
            // ids.
            ParseData(tb, tbjson, promptData);
            ParseData(tb, tbjson, dicMixJsonData);
        }
        else
        {
            ParseData(tb, tbjson, dicMixJsonData);
        }
    }

    void ParseData(string tb, string tbjson, Dictionary<int, IDictionary> dic)
    {
        // The source text uses single quotes. Every one of them is turned into a double quote
        // before MiniJSON parses it.
        tbjson = tbjson.Replace("'", "\"");
        // The derived list is chosen from the table name: Follower gives 0, Prop gives 1,
        // ToggleChapter gives 2, and anything else gives -1, which adds no derived entry.
        int type = -1;
        if (tb.Contains("Follower"))
        {
            type = 0;
        }
        else if (tb.Contains("Prop"))
        {
            type = 1;
        }
        else if (tb.Contains("ToggleChapter"))
        {
            type = 2;
        }
        IDictionary itemJson = (IDictionary)Json.Deserialize(tbjson);
        IList list = (IList)itemJson[tb];
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < list.Count; i++)
        {
            IDictionary item = (IDictionary)list[i];
            // The id goes through ToString, so both numeric and string ids convert. A non-numeric
            // id throws.
            string id = item["id"].ToString();
            int __id = Convert.ToInt32(id);
            // On a duplicate, the first row is kept and the later id is recorded. The remaining
            // rows still load, and the exception is thrown only after the loop ends.
            if (dic.ContainsKey(__id))
            {
                sb.AppendFormat("{0},", id);
                continue;
            }
            dic.Add(__id, item);

            switch (type)
            {
                case 0:
                    // Only rows with collection greater than 0 enter the follower list.
                    if (Convert.ToInt32(item["collection"].ToString()) > 0)
                    {
                        //进阶数据
                        dicFollowerData.Add(__id, item);
                    }

                    break;
                case 1:
                    // Prop rows whose cType is Skill go to the skill list, and the four equip
                    // cTypes go to the equip list. Other cTypes stay only in the Prop table.
                    int cType = int.Parse(item["cType"].ToString());
                    if (cType == (int)CTkItemType.Skill)
                    {
                        dicSkillData.Add(__id, item);
                    }
                    else if (cType == (int)CTkItemType.EquipPaizhao || cType == (int)CTkItemType.EquipWuqi ||
                            cType == (int)CTkItemType.EquipShipin || cType == (int)CTkItemType.EquipFakebao)
                    {
                        dicEquipData.Add(__id, item);
                    }
                    break;
                case 2:
                    dicToggleChapterData.Add(__id, item);
                    break;
                default:
                    break;
            }

        }
        if (sb.Length > 0)
        {
            // The message lists each repeated id followed by a comma, for example "5,7,".
            throw new Exception(string.Format("{0}表 Id 重复:" + "{1}", tb, sb.ToString()));
        }
    }

    /// <summary>
    /// Returns null for a missing id. Shop and prompt lookups behave the same way.
    /// </summary>
    public IDictionary GetPropData(int key)
    {
        if (dicPropJsonData.Count > 0 && dicPropJsonData.ContainsKey(key) && dicPropJsonData[key] != null)
        {
            return dicPropJsonData[key];
        }
        return null;
    }
    public IDictionary GetShopData(int key)
    {
        if (dicShopData.Count > 0 && dicShopData.ContainsKey(key) && dicShopData[key] != null)
        {
            return dicShopData[key];
        }
        return null;
    }
    public IDictionary GetPromptData(int key)
    {
        if (promptData.Count > 0 && promptData.ContainsKey(key) && promptData[key] != null)
        {
            return promptData[key];
        }
        return null;
    }
    public IDictionary GetMixData(int key)
    {
        if (dicMixJsonData.Count > 0 && dicMixJsonData.ContainsKey(key))
        {
            return dicMixJsonData[key];
        }
        return null;
    }

    /// <summary>
    /// The follower's quality, 1 to 5, picks the experience column from the mix row for key. Any
    /// other quality returns 0. Both ids must exist, because the rows are indexed without a null
    /// check.
    /// </summary>
    public int GetLevelUpData(int key, int followerid)
    {
        int quality = int.Parse(GetPropData(followerid)["quality"].ToString());
        switch (quality)
        {
            case 1:
                return int.Parse(GetMixData(key)["WhiteExp"].ToString());
            case 2:
                return int.Parse(GetMixData(key)["GreenExp"].ToString());
            case 3:
                return int.Parse(GetMixData(key)["BlueExp"].ToString());
            case 4:
                return int.Parse(GetMixData(key)["PurpleExp"].ToString());
            case 5:
                return int.Parse(GetMixData(key)["OrangeExp"].ToString());
        }
        return 0;
    }

    /// <summary>
    /// Reads achievement1 to achievement8 in order and skips zeros. For example, achievement1=3001
    /// with the rest 0 gives [3001].
    /// </summary>
    public List<int> GetFollAchive(int resID)
    {
        List<int> lstAchive = new List<int>();
        IDictionary mixData = GetMixData(resID);
        for (int i = 0; i < 8; i++)
        {
            int achive = int.Parse(mixData["achievement" + (i + 1)].ToString());
            if (achive != 0)
            {
                lstAchive.Add(achive);
            }
        }
        return lstAchive;
    }

    /// <summary>
    /// These list getters return the stored dictionaries themselves, so a caller's changes alter
    /// the shared data.
    /// </summary>
    public Dictionary<int, IDictionary> GetFollowerBaseList()
    {
        return dicFollowerData;
    }

    public Dictionary<int, IDictionary> GetEquipBaseList()
    {
        return dicEquipData;
    }

    public Dictionary<int, IDictionary> GetSkillBaseList()
    {
        return dicSkillData;
    }

    /// <summary>
    /// 获取切页表的数据
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, IDictionary> GetToggleChapterBaseList()
    {
        return dicToggleChapterData;
    }

    public Dictionary<int, IDictionary> GetShopList()
    {
        return dicShopData;
    }

    public Dictionary<int, IDictionary> GetPromptList()
    {
        return promptData;
    }

    /// <summary>
    /// Splits on '#' and puts the parameter between the first two pieces, for example "Get # gold"
    /// with "100" gives "Get 100 gold". With no '#' the text is returned unchanged. Pieces after
    /// the second are dropped.
    /// </summary>
    private string Insert(string str, string parm1)
    {
        string[] strList = str.Split('#');

        if (strList == null || strList.Length < 2)
        {
            return str;
        }
        return strList[0] + parm1 + strList[1];
    }

    /// <summary>
    /// Needs at least three pieces, meaning two '#' markers; with fewer, the text is returned
    /// unchanged.
    /// </summary>
    private string Insert(string str, string parm1, string parm2)
    {
        string[] strList = str.Split('#');
        if (strList == null || strList.Length < 3)
        {
            return str;
        }
        return strList[0] + parm1 + strList[1] + parm2 + strList[2];
    }

    /// <summary>
    /// Needs at least four pieces, meaning three '#' markers; with fewer, the text is returned
    /// unchanged.
    /// </summary>
    private string Insert(string str, string parm1, string parm2, string parm3)
    {
        string[] strList = str.Split('#');
        if (strList == null || strList.Length < 4)
        {
            return str;
        }
        return strList[0] + parm1 + strList[1] + parm2 + strList[2] + parm3 + strList[3];
    }

    /// <summary>
    /// Returns an empty string when the id is not in the mix table. The overloads that take
    /// parameters then pass the empty text through Insert, which returns it unchanged.
    /// </summary>
    public string GetTips(int id)
    {
        IDictionary d = BaseData.GetInst().GetMixData(id);

        string str = string.Empty;

        if (d != null)
        {
            str = d["des"].ToString();
        }

        return str;
    }

    public string GetTips(int id, string parm)
    {
        IDictionary d = BaseData.GetInst().GetMixData(id);

        string str = string.Empty;

        if (d != null)
        {
            str = d["des"].ToString();
        }

        str = Insert(str, parm);

        return str;
    }

    public string GetTips(int id, string parm1, string parm2)
    {
        IDictionary d = BaseData.GetInst().GetMixData(id);

        string str = string.Empty;

        if (d != null)
        {
            str = d["des"].ToString();
        }

        str = Insert(str, parm1, parm2);

        return str;
    }

    public string GetTips(int id, string parm1, string parm2, string parm3)
    {
        IDictionary d = BaseData.GetInst().GetMixData(id);

        string str = string.Empty;

        if (d != null)
        {
            str = d["des"].ToString();
        }

        str = Insert(str, parm1, parm2, parm3);

        return str;
    }

    /// <summary>
    /// 根据ResID判断属性类型
    /// </summary>
    /// <param name="resID"></param>
    /// <returns></returns>
    public PropType GetPropType(int resID)
    {
        if (resID >= 10001 && resID <= 10700)
        {
            return PropType.UniqueSkill;
        }
        if (resID >= 50001 && resID <= 60000)
        {
            return PropType.Monster;
        }
        if (resID >= 60001 && resID <= 70000)
        {
            return PropType.Skill;
        }
        if (resID >= 73001 && resID <= 76000)
        {
            return PropType.Follower;
        }
        if (resID >= 76001 && resID <= 90000)
        {
            return PropType.Box;
        }

        return PropType.None;
    }

    /// <summary>
    /// 获取当前resid的所属属性
    /// </summary>
    /// <param name="resID"></param>
    /// <returns></returns>
    public PropType GetInforType(int resID)
    {
        if (GetPropType(resID) == PropType.Skill)
        {
            return PropType.Skill;
        }

        IDictionary d = BaseData.GetInst().GetPropData(resID);
        int cType = int.Parse(d["cType"].ToString());

        if (cType == (int)CTkItemType.Follower)
        {
            return PropType.Follower;
        }

        if (cType == (int)CTkItemType.EquipPaizhao || cType == (int)CTkItemType.EquipFakebao || cType == (int)CTkItemType.EquipShipin || cType == (int)CTkItemType.EquipWuqi)
        {
            return PropType.equip;
        }
        if (cType == (int)CTkItemType.UniqueSkill || cType == (int)CTkItemType.Skill)
        {
            return PropType.Skill;
        }
        return PropType.None;
    }
}

/// <summary>
/// Holds the raw table strings for BaseData. Init must run first: it sizes the array and resets the
/// write index. Each AddString then fills the next slot, so at most count strings fit. SetExcelData
/// reads every slot, so all of them should be filled.
/// </summary>
public class DataStore : ScriptableObject
{
    public string[] jsonTableArray;
    private int idx;

    public void Init(int count)
    {
        idx = 0;
        jsonTableArray = new string[count];
    }

    public void AddString(string json)
    {
        jsonTableArray[idx] = json;
        idx++;
    }

    public string[] GetArray()
    {
        return jsonTableArray;
    }
}
