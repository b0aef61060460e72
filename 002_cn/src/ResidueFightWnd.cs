/*
 * A popup listing players whose fragment can be taken, one table row per PlayerInfo from
 * SkillChipMgr. ShowResidueFightPanel creates each row, attaches its PlayerInfo as UIData, binds
 * its grab button and then fills it through SetCanFightPlayerInfo, which also refreshes the
 * window-wide fragment name, silver and refresh cost labels. Rows pile up on repeated calls unless
 * ClearResidueInfoList destroys them first. GetResidueIndexByData finds a row's position by its
 * attached data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 
using System; 

/// <summary>
/// 残片截取npc界面
/// </summary>
public class ResidueFightWnd : PopWndBase
{
	private UITable residueFightTable;
	/// <summary>
	/// Holds only the row created most recently.
	/// </summary>
	private GameObject residueFightItem;
	/// <summary>
	/// Scratch slots reused for each row: SetCanFightPlayerInfo overwrites all three before filling
	/// them.
	/// </summary>
	private UISprite[] followerImg=new UISprite[3];//英雄
	private UISprite[] followerFrame=new UISprite[3];//背景
	
	public override void InitEvent ()
	{
		base.InitEvent();
		residueFightTable=GameTools.GetComponent<UITable>("ResidueFight_GameObject_Tbl",wndObject);
		
		GameTools.EventClick("ResidueFight_Btn_Close",wndObject,"OnCloseClick");
	}
	
	public override void Show ()
	{
		// The info panel and its mask are passed to the base popup Show.
		Show(GameTools.GetGameObject("ResidueFight_info_panel",wndObject),GameTools.GetGameObject("ResidueFight_info_mask",wndObject));
    }
	
	public override void Close ()
	{
		base.Close();
	}



    #region 残片战斗Npc面板事件赋值

    /// <summary>
    /// 残片战斗Npc面板赋值
    /// </summary>
    public void ShowResidueFightPanel()
    {
        List<PlayerInfo> list = Manager<SkillChipMgr>.GetIns().GetSkillChipPlayerslist();

        for (int i = 0; i < list.Count; i++)
        {
            residueFightItem = NGUITools.AddChild(residueFightTable.gameObject, PrefabMgr.Instance().GetPrefab("ResidueFight_Item_TblItem"));
            UIData uiData = (UIData)residueFightItem.AddComponent("UIData");
            uiData.Data = list[i];
            // The button lives on the row but the handler is looked up on wndObject.
            GameTools.EventClick("ResidueFight_Btn_Qiang", residueFightItem, wndObject, "OnClickQiangBtn");
            SetCanFightPlayerInfo(residueFightItem);
        }

        // The refresh button is bound again on every call, not once in InitEvent.
        GameTools.EventClick("ResidueFight_Btn_Refresh", wndObject, "OnClickRefreshBtn"); //刷新按钮的事件
        residueFightTable.Reposition();
    }



    /// <summary>
    ///  截取残片战面板赋值
    /// </summary>
    /// <param name="obj"></param>
    public void SetCanFightPlayerInfo(GameObject obj)
    {
        // Fills one row from its UIData and also rewrites the window labels, so the last row
        // filled sets their final values.
        if (obj == null)
        {
            return;
        }
        UILabel playerName = GameTools.GetComponent<UILabel>("ResidueFight_Item_PlayerName", obj);
        UILabel playerLv = GameTools.GetComponent<UILabel>("ResidueFight_Item_PlayerLv", obj);
        ZhanLiPanel zhanliPanel = GameTools.GetComponent<ZhanLiPanel>("ResidueFight_Item_Price", obj);

        UILabel GoldLable = GameTools.GetComponent<UILabel>("ResidueFight_Lable_CurrentPrice", wndObject);  //玩家自己银币

        UILabel RefreshGoldLabel = GameTools.GetComponent<UILabel>("ResidueFight_Label_RefreshCostGold", wndObject);  // 刷新消耗的银币

        UILabel residueName = GameTools.GetComponent<UILabel>("ResidueFight_Label_residueName", wndObject); // 残片名称的赋值

        for (int i = 0; i < 3; i++)
        {
            // Widget names are numbered from 1, so slot i uses FollowerImg(i+1) and Frame(i+1).
            followerImg[i] = GameTools.GetComponent<UISprite>("ResidueFight_Item_FollowerImg" + (i+1), obj);
            followerFrame[i] = GameTools.GetComponent<UISprite>("ResidueFight_Item_Frame" + (i + 1), obj);
        }

        UIData uiData = (UIData)obj.GetComponent("UIData");
        if (uiData != null)
        {
            PlayerInfo info = (PlayerInfo)uiData.Data;

            for (int i = 0; i < info.heads.Count; i++)
            {
                // A head id above 0 is a hero resId; 0 or below hides both the portrait and the
                // frame in that slot. When the table has no row for the id, the slot is left as
                // the prefab made it.
                if (info.heads[i] > 0)//如果大于0，表示有英雄
                {
                    IDictionary data = BaseData.GetInst().GetMixData(info.heads[i]); //通过属性表获得英雄数据
                    if (data != null)//如果英雄数据不为空，则设置英雄和相应的背景颜色
                    {
                        int quality = int.Parse(data["CEDuality"].ToString());
                        GameTools.SetFollSMSprite(followerImg[i], info.heads[i], 1f);
                        GameTools.SetQualitySprite(followerFrame[i], quality, 1f);
                    }
                }
                else
                {
                    NGUITools.SetActive(followerImg[i].gameObject, false);
                    NGUITools.SetActive(followerFrame[i].gameObject, false);   //英雄隐藏
                }
            }
            
            // The fragment shown is whatever id was last stored under the ResidueID preference
            // key.
            IDictionary Residue = BaseData.GetInst().GetPropData(PlayerPrefs.GetInt("ResidueID"));
            residueName.text = "碎片名称:" + Residue["name"].ToString();
            playerName.text = info.name;
            playerLv.text = info.lv + "级";
            zhanliPanel.text = info.price.ToString();
            // PlayerInfo.GetIns() is the local player, not the row's info.
            GoldLable.text = PlayerInfo.GetIns().silver.ToString();
            // The refresh cost is the player's level times 50, so level 20 shows 1000.
            RefreshGoldLabel.text = ((PlayerInfo.GetIns().lv) * 50).ToString();
        }
    }
    /// <summary>
    /// 清空截取残片战列表
    /// </summary>
    public void ClearResidueInfoList()
    {
        GameTools.DestroyChildren(residueFightTable.transform);
    }
    /// <summary>
    /// 获得残片战某个item
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public int GetResidueIndexByData(object data)
    {
        // Compares each child's UIData with Equals and returns the first matching index, or -1
        // when no row matches.
        for (int i = 0; i < residueFightTable.transform.childCount; i++)
        {
            if (residueFightTable.transform.GetChild(i).GetComponent<UIData>().Data.Equals(data))
            {
                return i;
            }
        }
        return -1;
    }
    #endregion
}
