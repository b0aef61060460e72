/*
 * A popup listing the rewards DropMgr currently holds. Show plays the popup animation, looks up
 * the table and scroll panel, then InitDrop builds one item per reward entry. Each item takes
 * resid and count from the entry and name, quality and type from the prop table, and the table is
 * repositioned once after all items exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class RewardsShowWnd : PopWndBase
{
	private GameObject rewardsShow_mask;
	private GameObject rewardsShow_panel; //奖励面板
    private UITable tblDrop; //talble
    public UIPanel tblPanel;
    
    
     // 初始化
    public override void InitEvent ()
    {
        GameTools.EventClick("RewardShow_Btn_Close",wndObject,"OnCloseBtnClick"); // 关闭奖励结算面板
    }
	
	public override void Show ()
    {
        // 显示弹出动画效果
        Show(GameTools.GetGameObject("RewardsShow_panel",wndObject),GameTools.GetGameObject("RewardsShow_mask",wndObject));
        // Looked up on every Show, not in InitEvent.
        tblDrop = GameTools.GetComponent<UITable>("rewardsShow_tbl", wndObject); // talble 掉落
        tblPanel = GameTools.GetComponent<UIPanel>("rewardsShow_list",wndObject);  // 滚动窗口

        InitDrop(); //掉落列表
    }
	
	public override void Close ()
	{
		base.delayClose();
	}



    #region 掉落展示
    /// <summary>
    /// 掉落,入口
    /// </summary>
    private void InitDrop()
    {
        // With no reward list, no items are created and the table is not repositioned.
        if (Manager<DropMgr>.GetIns().rewards == null)
        {
            return;
        }
        for (int i = 0; i < Manager<DropMgr>.GetIns().rewards.Count; i++)
        {
            IDictionary arrayDic = (IDictionary)Manager<DropMgr>.GetIns().rewards[i]; //已获掉落 
            IDictionary propData = BaseData.GetInst().GetPropData(int.Parse(arrayDic["resid"].ToString())); //属性表

     
            GameObject gridItemOb = NGUITools.AddChild(tblDrop.gameObject, PrefabMgr.Instance().GetPrefab("rewardDropItem")); //添加到掉落窗口
            // Prefixing the index gives each item a distinct name, e.g. 2_ for the third entry.
            gridItemOb.name = i + "_" + gridItemOb.name;
            gridItemOb.transform.localPosition = Vector3.zero;
            
            // An existing UIData is reused, so an item never gets a second one.
            UIData data = gridItemOb.GetComponent<UIData>();
            if (data == null)
            {
                data = gridItemOb.AddComponent<UIData>();
            }
            data.Data = int.Parse(arrayDic["resid"].ToString());
            
            int quality = int.Parse(  propData["quality"].ToString()); //品质


            UILabel rewardDrop_NumLb = GameTools.GetComponent<UILabel>("rewardDrop_text_NumLb", gridItemOb);
            rewardDrop_NumLb.text = "数量:" + arrayDic["count"].ToString();

            // cType is parsed as an int and cast through uint to PropType.
            PropType itemType = (PropType)(uint)(int.Parse(propData["cType"].ToString()));
            
            UILabel rewardDrop_NameLb = GameTools.GetComponent<UILabel>("rewardDrop_text_NameLb", gridItemOb);
            // 碎片部分特殊处理, propData["name"] 去掉最后一个字
            if (itemType == PropType.Fragment)
            {
               string name = propData["name"].ToString();
               // Fragment names drop their last character, so a four-character name shows only its
               // first three.
               rewardDrop_NameLb.text = GameTools.GetColorByQuality(quality) + name.Substring(0, name.Length - 1);
            }
            else if (itemType == PropType.Follower)
            {
                // Follower entries get a fragment suffix added to the name.
                rewardDrop_NameLb.text = GameTools.GetColorByQuality(quality) + propData["name"].ToString()+" 碎片";
            }
            else
            {
                rewardDrop_NameLb.text = GameTools.GetColorByQuality(quality) + propData["name"].ToString();
            }
            

            // 图片
            UISprite qualityImg = GameTools.GetComponent<UISprite>("rewardDrop_Img_equipFrame", gridItemOb); //图片设置
            UISprite iconImg = GameTools.GetComponent<UISprite>("rewardDrop_equipImg", gridItemOb); ; 
            GameTools.SetQualitySprite(qualityImg, quality, 1); //图片品质
            GameTools.SetIconSprite(iconImg, int.Parse(arrayDic["resid"].ToString()));
        }
        tblDrop.Reposition();//重新排列
    }
    #endregion

	
}
