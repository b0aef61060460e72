/*
 * Builds the text and award grid for a VIP recharge window from the player's VIP state in
 * PlayerInfo and from records in the mix-data table. The text helpers return strings with NGUI
 * color tags. AddAwardItem picks one award record, either the first-recharge record or the one for
 * the next level. It then creates one AwardItem child for each consecutive itemN entry and fills
 * each child through SetAwardItem. UpdateAwardItem refills those children in the same 1-based
 * order, so awardObjectList must keep creation order. listAwardItemID and skillDic, when given,
 * collect each filled item's resolved id.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RechargeTool
{
    /// <summary>
    /// At level num (12) this returns a fixed description. Otherwise it names the current and next
    /// level and shows, in red, the threshold of record 400001 + viplv + 1 minus the player's
    /// total; for example, viplv 3 reads record 400005. At maxVipLv it compares consume with
    /// totalmoney; otherwise it compares Minconsume with totalconsume. A viplv outside 0..12 leaves
    /// both level names empty.
    /// </summary>
    public static string GetRechargeMoneyToUpgradVip() { int num = 12; int num2 = 0x311A2; int num3 = 0x31275; int num4 = 0x311B2; int viplv = PlayerInfo.GetIns().viplv; int totalmoney = PlayerInfo.GetIns().totalmoney; int totalconsume = PlayerInfo.GetIns().totalconsume; string str = string.Empty; string str2 = string.Empty; string str3 = string.Empty; string str4 = string.Empty; if (viplv == 0) { str2 = "[ffea2b]普通用户[-]"; str4 = "[ffea2b]VIP1[-]"; } else if ((viplv >= 1) && (viplv <= (num - 1))) { str2 = "[ffea2b]VIP" + viplv.ToString() + "[-]"; str4 = "[ffea2b]VIP" + (viplv + 1).ToString() + "[-]"; } else if (viplv == num) { str = BaseData.GetInst().GetMixData(num4)["des"].ToString(); return str; } IDictionary dicMixJsonDatap = BaseData.GetInst().GetMixData(400001 + (viplv + 1)); if (viplv == PlayerInfo.GetIns().maxVipLv) { str3 = "[ff0000]" + ((int.Parse(dicMixJsonDatap["consume"].ToString()) - PlayerInfo.GetIns().totalmoney)).ToString() + "[-]"; str = BaseData.GetInst().GetTips(num2, str2, str3, str4); return str; } str3 = "[ff0000]" + ((int.Parse(dicMixJsonDatap["Minconsume"].ToString()) - PlayerInfo.GetIns().totalconsume)).ToString() + "[-]"; str = BaseData.GetInst().GetTips(num3, str2, str3, str4); return str; }

    /// <summary>
    /// An expire time of exactly zero means permanent. Any other timestamp is converted by
    /// GameTools and printed as year, month and day, without zero padding.
    /// </summary>
    public static string GetVipTermTime() { string str = string.Empty; if (PlayerInfo.GetIns().vipExpireTime == 0.0) { str = "到期时间:永久"; return str; } DateTime dateTimeByTimeStamp = GameTools.GetDateTimeByTimeStamp(PlayerInfo.GetIns().vipExpireTime); return ("到期时间:" + dateTimeByTimeStamp.Year.ToString() + "年" + dateTimeByTimeStamp.Month.ToString() + "月" + dateTimeByTimeStamp.Day.ToString() + "日"); }

    /// <summary>
    /// Shows the award grid and hides the max-level panel. On first recharge the first-reward title
    /// replaces the numbered title; otherwise the label names the next level, so viplv 3 shows
    /// VIP4.
    /// </summary>
    public static void SetAwardTitleSprite(GameObject titleObj, UILabel titleLabel, float scale, GameObject maxVipLvObj, GameObject awardUITable, GameObject firstRewardTitle) {
        maxVipLvObj.SetActive(false);
        awardUITable.SetActive(true);
        if (PlayerInfo.GetIns().isFirstRecharge) {
            titleObj.SetActive(false);
            firstRewardTitle.SetActive(true);
        } else {
            firstRewardTitle.SetActive(false);
            titleObj.SetActive(true);
            int num = PlayerInfo.GetIns().viplv + 1;
            titleLabel.text = "VIP" + num.ToString() + "至尊奖励";
        }
    }

    /// <summary>
    /// Counterpart of SetAwardTitleSprite for a player with no further level: it swaps the award
    /// grid for the max-level panel and sets a fixed title.
    /// </summary>
    public static void SetMaxVipLvAward(GameObject titleObj, UILabel titleLabel, float titleScale, GameObject maxVipLvObj, float maxVipLvScale, GameObject awardUITable, GameObject firstRewardTitle) {
        maxVipLvObj.SetActive(true);
        awardUITable.SetActive(false);
        UISprite component = maxVipLvObj.GetComponent<UISprite>();
        titleObj.SetActive(true);
        titleLabel.text = "恭喜首领";
        firstRewardTitle.SetActive(false);
    }

    /// <summary>
    /// An entry counts only if the key exists and its value does not print as "0", so a zero
    /// placeholder ends the item list.
    /// </summary>
    private static bool IsExistItem(string key, IDictionary dicMixJsonDatap) {
        return (dicMixJsonDatap.Contains(key) && (dicMixJsonDatap[key].ToString() != "0"));
    }

    public static void AddAwardItem(GameObject awardUITable, GameObject wndObject, IList listAwardItemID, IList awardObjectList, float scale, Dictionary<int, int> skillDic) {
        IDictionary mixData;
        // Later recharges add viplv + 1 to the same base record id; for example, viplv 2 reads
        // base + 3.
        if (PlayerInfo.GetIns().isFirstRecharge) {
            mixData = BaseData.GetInst().GetMixData(0x61B48);
        } else {
            mixData = BaseData.GetInst().GetMixData(0x61B48 + (PlayerInfo.GetIns().viplv + 1));
        }
        int index = 1;
        // Reads item1, item2, and so on, and stops at the first missing or zero Name, so entries
        // after a gap are never shown.
        while (true) {
            string key = "item" + index.ToString() + "Name";
            if (!IsExistItem(key, mixData)) {
                return;
            }
            GameObject obj2 = NGUITools.AddChild(awardUITable, PrefabMgr.Instance().GetPrefab("AwardItem"));
            // Only x and y are scaled; z keeps the prefab's value.
            obj2.transform.localScale = new Vector3(obj2.transform.localScale.x * scale, obj2.transform.localScale.y * scale, obj2.transform.localScale.z);
            obj2.name = "AwardItem" + index.ToString();
            if (awardObjectList != null) {
                awardObjectList.Add(obj2);
            }
            // Click messages are routed to the window only when the caller collects ids.
            if (listAwardItemID != null) {
                obj2.GetComponent<UIButtonMessage>().target = wndObject;
            }
            // Tags the child with its 1-based slot index.
            UIData data = (UIData) obj2.AddComponent("UIData");
            data.Data = index;
            SetAwardItem(obj2, index.ToString(), mixData, listAwardItemID, skillDic);
            index++;
        }
    }

    private static void SetAwardItem(GameObject obj, string index, IDictionary dicMixJsonDatap, IList listAwardItemID, Dictionary<int, int> skillDic) {
        string key = string.Empty;
        UILabel component = GameTools.GetComponent<UILabel>("AwardItem_Label_Num", obj);
        key = "item" + index + "Num";
        string text = dicMixJsonDatap[key].ToString();
        // A count of 1 is left blank; any other count is shown as it is.
        if (text == "1") {
            component.text = string.Empty;
        } else {
            component.text = text;
        }
        UISprite sprite = GameTools.GetComponent<UISprite>("AwardItem_Sprite_Icon", obj);
        UISprite frameSprite = GameTools.GetComponent<UISprite>("AwardItem_Sprite_Frame", obj);
        key = "item" + index + "Id";
        int id = int.Parse(dicMixJsonDatap[key].ToString());
        int num2 = 0xea60;
        int num3 = 0x11170;
        // Ids strictly between num2 and num3 point to a record whose itemid gives the real item,
        // and skillDic maps that real id back to the original. Dictionary.Add throws if the same
        // real id is added twice.
        if ((id > num2) && (id < num3)) {
            int num4 = int.Parse(BaseData.GetInst().GetMixData(id)["itemid"].ToString());
            if (skillDic != null) {
                skillDic.Add(num4, id);
            }
            id = num4;
        }
        // The item's quality drives both the frame sprite and the color prefix of its name.
        int num5 = int.Parse(BaseData.GetInst().GetPropData(id)["quality"].ToString());
        if (listAwardItemID != null) {
            listAwardItemID.Add(id);
        }
        GameTools.SetIconSprite(sprite, id, 1f);
        GameTools.SetQualitySprite(frameSprite, num5, 1f);
        string colorByQuality = GameTools.GetColorByQuality(num5);
        key = "item" + index + "Name";
        UILabel label3 = GameTools.GetComponent<UILabel>("AwardItem_Label_Name", obj);
        label3.text = colorByQuality + dicMixJsonDatap[key].ToString();
        GameObject gameObject = GameTools.GetGameObject("AwardItem_Sprite_HaveGot", obj);
        bool active = false;
        // The got marker reads the claim flag for the current viplv, and every item in the grid
        // gets the same value.
        if (Manager<VipPriviligeMgr>.GetIns().listIsGotVipAward[PlayerInfo.GetIns().viplv] == 0) {
            active = false;
        } else {
            active = true;
        }
        gameObject.SetActive(active);
        GameObject obj4 = GameTools.GetGameObject("AwardItem_Sprite_Soul", obj);
        obj4.SetActive(false);
    }

    public static void UpdateAwardItem(IList awardObjectList, IDictionary dicMixJsonDatap, IList listAwardItemID, Dictionary<int, int> skillDic) {
        // Slot i+1 is refilled from the given record. The id list and skillDic receive entries
        // again, so a skillDic that still holds an earlier fill's ids makes Add throw.
        for (int i = 0; i < awardObjectList.Count; i++) {
            SetAwardItem((GameObject) awardObjectList[i], (i + 1).ToString(), dicMixJsonDatap, listAwardItemID, skillDic);
        }
    }
}
