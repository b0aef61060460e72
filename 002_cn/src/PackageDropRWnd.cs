/*
 * Shows a reward list in a pop-up table, filled from one of three sources that addItems picks in
 * order: a series-open list, a treasure-box preview that arrives later as message 10229, or an
 * obtain list. The title and tip texts come from one label whose text InitEvent splits on commas,
 * and later code picks the parts by index. Show registers the 10229 handler before calling
 * addItems, and Close removes it again.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PackageDropRWnd : PopWndBase
{
        public UIPanel pnlBag = null;
        /// <summary>
        /// Every branch adds its reward rows as children of this table.
        /// </summary>
        private UITable tblFoll = null;
        private UILabel rewardTipsLabel = null;
    private UILabel rewardTitle = null;

    private string TitleText1;
    private string TitleText2;
    private string DescText1;
    private string DescText2;
    private string[] allstring;
        public override void InitEvent()
        {
            GameTools.EventClick("PackageDropR_DialogCloseBtn", wndObject, "onCloseBtnClick");
            #region getstringText
            pnlBag = GameTools.GetComponent<UIPanel>("PackageDropR_info_ListPanel", wndObject);
            UILabel temptString = GameTools.GetComponent<UILabel>("PackageDropR_ALL", wndObject);
            // Later code reads parts 0, 2, 3 and 4, so the label text needs at least five
            // comma-separated parts, such as a,b,c,d,e.
            allstring =temptString.text.Split(',');

            #endregion
            tblFoll = GameTools.GetComponent<UITable>("PackageDropR_Tbl_Table", wndObject);

            rewardTipsLabel = GameTools.GetComponent<UILabel>("PackageDropR_Label_RewardTips", wndObject);
            rewardTitle = GameTools.GetComponent<UILabel>("PackageDropR_titleText", wndObject);
            

        }
        /// <summary>
        /// Puts the quality's color prefix before the name and closes it with NGUI's [-], so any
        /// text after it goes back to the earlier color.
        /// </summary>
        private string getColorName(int quality, string name)
        {
            return GameTools.GetColorByQuality(quality) + name + "[-]";
        }
        public override void Show()
        {
            Show(GameTools.GetGameObject("PackageDropR_info_panel", wndObject), 
                GameTools.GetGameObject("PackageDropR_info_mask", wndObject));
            // Registered before addItems, because the box branch there sends the preview request
            // whose reply arrives on this message.
            Messenger.AddListener<List<RewardVO>>(10229, GetTeasureBoxInfo);//开启宝箱的时候触发方法
            addItems();
        }
        public override void Close()
        {
            // Removes the handler that Show added; both calls must use the same message id and
            // method.
            Messenger.RemoveListener<List<RewardVO>>(10229, GetTeasureBoxInfo);
            delayClose();
        }
        private void addItems()
        {
         
            // The first source wins: a non-empty series-open list fills the table and returns,
            // leaving the title text unchanged.
            List<PackageVo> list = Manager<PackageMgr>.GetIns().GetSeriesOpenList();
            if (list != null && list.Count > 0)//战胜副本获取物品
            {//副本获得的东西填充
                rewardTipsLabel.text = allstring[3];
                for (int i = 0; i < list.Count; i++)
                {
                    GameObject ItemObjectQua = NGUITools.AddChild(tblFoll.gameObject, PrefabMgr.Instance().GetPrefab("DropRewardDialog_Item_Reward"));
                    // Ids below 70001 are first turned into a prop id through their mix data
                    // itemid, and name, quality and icon are read from that; larger ids are read
                    // as prop ids directly.
                    if (list[i].resId < 70001)
                    {
                        int id = int.Parse(BaseData.GetInst().GetMixData(list[i].resId)["itemid"].ToString());
                        int qua = int.Parse(BaseData.GetInst().GetPropData(id)["quality"].ToString());
                        UILabel ItemName = GameTools.GetComponent<UILabel>("DropRewardDialog_Label_Name2", ItemObjectQua);
                        ItemName.text = getColorName(qua, BaseData.GetInst().GetPropData(id)["name"].ToString());
                        UILabel ItemNum = GameTools.GetComponent<UILabel>("DropRewardDialog_Label_Num2", ItemObjectQua);
                        ItemNum.text = "" + list[i].count;
                        UISprite ItemSprite = GameTools.GetComponent<UISprite>("DropRewardDialog_Sprite_Img2", ItemObjectQua);
                        GameTools.SetIconSprite(ItemSprite, id);
                        UISprite qSprite = GameTools.GetComponent<UISprite>("DropRewardDialog_Sprite_Frame2", ItemObjectQua);
                        GameTools.SetQualitySprite(qSprite, qua);
                    }
                    else
                    {
                        int qua = int.Parse(BaseData.GetInst().GetPropData(list[i].resId)["quality"].ToString());
                        UILabel ItemName = GameTools.GetComponent<UILabel>("DropRewardDialog_Label_Name2", ItemObjectQua);
                        ItemName.text = getColorName(qua, BaseData.GetInst().GetPropData(list[i].resId)["name"].ToString());
                        UILabel ItemNum = GameTools.GetComponent<UILabel>("DropRewardDialog_Label_Num2", ItemObjectQua);
                        ItemNum.text = "" + list[i].count;
                        UISprite ItemSprite = GameTools.GetComponent<UISprite>("DropRewardDialog_Sprite_Img2", ItemObjectQua);
                        GameTools.SetIconSprite(ItemSprite, list[i].resId);
                        UISprite qSprite = GameTools.GetComponent<UISprite>("DropRewardDialog_Sprite_Frame2", ItemObjectQua);
                        GameTools.SetQualitySprite(qSprite, qua);
                    }
                }
                tblFoll.Reposition();
                return;
            }
            // The flag is reset here, so the next opening uses the obtain list unless the flag is
            // set again. The table stays empty until GetTeasureBoxInfo receives the reply.
            if (MarketEvent.isLiBaoHighFrameDown == true)
            {
                rewardTitle.text = allstring[2];
                rewardTipsLabel.text = allstring[4];
                MarketEvent.isLiBaoHighFrameDown = false;
                // The box id is stored in PlayerPrefs as a string and must parse as an int.
                int boxIndex = int.Parse(PlayerPrefs.GetString("libaoBoxId"));
                SessionMgr.Instance().SendTreasureBoxPreview(boxIndex);
            }
            else
            {//显示摧毁获得的东西
                rewardTitle.text = allstring[0];
                rewardTipsLabel.text = allstring[3];

                List<PackageVo> _temp = Manager<PackageMgr>.GetIns().GetObtainPackagelist();
                for (int i = 0; i < _temp.Count; i++)
                {
                    GameObject ItemObjectQua = NGUITools.AddChild(tblFoll.gameObject,
                        PrefabMgr.Instance().GetPrefab("DropRewardDialog_Item_Reward"));
                    // Only this branch attaches a UIData to each row, holding the source
                    // PackageVo.
                    UIData item = (UIData)ItemObjectQua.AddComponent("UIData");
                    item.Data = _temp[i];
                    // Resolves ids the same way as the series-open branch above.
                    if (_temp[i].resId < 70001)
                    {
                        int id = int.Parse(BaseData.GetInst().GetMixData(_temp[i].resId)["itemid"].ToString());
                        int qua = int.Parse(BaseData.GetInst().GetPropData(id)["quality"].ToString());
                        UILabel ItemName = GameTools.GetComponent<UILabel>("DropRewardDialog_Label_Name2", ItemObjectQua);
                        ItemName.text = getColorName(qua, BaseData.GetInst().GetPropData(id)["name"].ToString());
                        UILabel ItemNum = GameTools.GetComponent<UILabel>("DropRewardDialog_Label_Num2", ItemObjectQua);
                        ItemNum.text = "" + _temp[i].count;
                        UISprite ItemSprite = GameTools.GetComponent<UISprite>("DropRewardDialog_Sprite_Img2", ItemObjectQua);
                        GameTools.SetIconSprite(ItemSprite, id);
                        UISprite qSprite = GameTools.GetComponent<UISprite>("DropRewardDialog_Sprite_Frame2", ItemObjectQua);
                        GameTools.SetQualitySprite(qSprite, qua);
                    }
                    else
                    {
                        int qua = int.Parse(BaseData.GetInst().GetPropData(_temp[i].resId)["quality"].ToString());
                        UILabel ItemName = GameTools.GetComponent<UILabel>("DropRewardDialog_Label_Name2", ItemObjectQua);
                        ItemName.text = getColorName(qua, BaseData.GetInst().GetPropData(_temp[i].resId)["name"].ToString());
                        UILabel ItemNum = GameTools.GetComponent<UILabel>("DropRewardDialog_Label_Num2", ItemObjectQua);
                        ItemNum.text = "" + _temp[i].count;
                        UISprite ItemSprite = GameTools.GetComponent<UISprite>("DropRewardDialog_Sprite_Img2", ItemObjectQua);
                        GameTools.SetIconSprite(ItemSprite, _temp[i].resId);
                        UISprite qSprite = GameTools.GetComponent<UISprite>("DropRewardDialog_Sprite_Frame2", ItemObjectQua);
                        GameTools.SetQualitySprite(qSprite, qua);
                    }

                }
                tblFoll.Reposition();
            }
        }
        //添加开宝箱奖励
        private void GetTeasureBoxInfo(List<RewardVO> list)
        {
            // Existing rows are destroyed first, so a repeated reply replaces the list instead of
            // adding to it.
            if(tblFoll.children!=null && tblFoll.children.Count>0)
            {
                GameTools.DestroyChildren(tblFoll.transform);
            }
            for (int i = 0; i < list.Count; i++)
            {
                GameObject _DropRewardDialog_Item_Reward = NGUITools.AddChild(tblFoll.gameObject,
                    PrefabMgr.Instance().GetPrefab("DropRewardDialog_Item_Reward"));

                UILabel _DropRewardDialog_Label_Name2 = GameTools.GetComponent<UILabel>(
                    "DropRewardDialog_Label_Name2", _DropRewardDialog_Item_Reward);
                UILabel _DropRewardDialog_Label_Num2 = GameTools.GetComponent<UILabel>("DropRewardDialog_Label_Num2",
                    _DropRewardDialog_Item_Reward);
               UISprite  _DropRewardDialog_Sprite_Img2 = GameTools.GetComponent<UISprite>(
                    "DropRewardDialog_Sprite_Img2", _DropRewardDialog_Item_Reward);
               UISprite _DropRewardDialog_Sprite_Frame2 = GameTools.GetComponent<UISprite>(
                    "DropRewardDialog_Sprite_Frame2", _DropRewardDialog_Item_Reward);
                int itemID = list[i].id;
                int itemCount = list[i].num;
                // Skill-type ids are swapped for their mix data itemid, so name, quality and icon
                // come from the item record.
                if (BaseData.GetInst().GetPropType(itemID) == PropType.Skill)
                {
                    IDictionary skillVO = BaseData.GetInst().GetMixData(itemID);
                    itemID = int.Parse(skillVO["itemid"].ToString());
                }
                IDictionary itemVO = BaseData.GetInst().GetPropData(itemID);
                // The count is written before the null check, so an id with no prop data still
                // shows its count while name, frame and icon stay as the prefab set them.
                _DropRewardDialog_Label_Num2.text = itemCount.ToString();

                if ( itemVO!=null)
                {
                    int quality = int.Parse(itemVO["quality"].ToString());
                    _DropRewardDialog_Label_Name2.text =
                        getColorName(quality, itemVO["name"].ToString());
                    GameTools.SetQualitySprite(_DropRewardDialog_Sprite_Frame2, quality);
                    GameTools.SetIconSprite(_DropRewardDialog_Sprite_Img2, itemID);
                }
            }
            // Repositioned once, after the loop, so the rebuilt rows are laid out together.
            tblFoll.Reposition();
        }
}
