/*
 * Shows a window with three tabbed collection lists (disciples, equipment and skills), each filled
 * from a base data table the first time its tab is shown. InitEvent looks up the panels, grids,
 * tab buttons and atlases under wndObject and wires the three tab clicks. ShowOpt sends a tab
 * change to one Show*Panel method, which calls SetPanelActive and then fills its grid once,
 * guarded by a loaded flag. Only records whose "collection" value is above zero become entries,
 * and an entry gets its icon and frame only when its id appears in the matching MapMgr list. Close
 * clears only the disciple list, so that list alone is rebuilt on the next open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapWnd : BaseWnd
{

    private UnityEngine.GameObject map_panel;
    private UnityEngine.GameObject disciplePanel;
    private UnityEngine.GameObject equipPanel;
    private UnityEngine.GameObject skillPanel;

    public UIPanel discipleList;
    private UIPanel equipList;
    private UIPanel skillList;

    /// <summary>
    /// Disciple base records keyed by id, filled on the first ShowDisciplePanel; AddFollItem reads
    /// it through discipleListKey indexes.
    /// </summary>
    private Dictionary<int, IDictionary> dicFollPro;

    /// <summary>
    /// Keys of dicFollPro in enumeration order; AddFollItem's index argument refers to this list.
    /// </summary>
    public ArrayList discipleListKey;

    /// <summary>
    /// Entries from MapMgr; a disciple entry gets its frame and icon only when one of these has the
    /// same resid, and its flag chooses grey or full colour.
    /// </summary>
    public List<AtlasVo> discipleList2;

    /// <summary>
    /// Ids AddFollItem has already handled, built or skipped; emptied by ClearDiscipleList.
    /// </summary>
    private ArrayList follListkey = new ArrayList();
    private ArrayList soutNumList = new ArrayList();

    private UnityEngine.GameObject discipleBtnActive;
    private UnityEngine.GameObject discipleBtnNormal;

    private UnityEngine.GameObject equipBtnActive;
    private UnityEngine.GameObject equipBtnNormal;

    private UnityEngine.GameObject skillBtnActive;
    private UnityEngine.GameObject skillBtnNormal;

    private UIAtlas atlasFollSM;

    public UIGrid follGrid;
    private UIGrid equipGrid;
    private UIGrid skillGrid;

    private UIAtlas AtlasContent4;

    /// <summary>
    /// Each loaded flag makes its Show*Panel build its grid only once; ClearDiscipleList,
    /// ClearEquipList and ClearSkillList reset them.
    /// </summary>
    bool isDiscipleLoaded;
    bool isEquipLoaded;
    bool isSkillLoaded;

    /// <summary>
    /// Scratch value overwritten with the "id" field of each entry being built; it holds no state
    /// between entries.
    /// </summary>
    private int resid;

    public enum OptType
    {
        Disciple = 0,
        Equip = 1,
        Skill = 2,
        None = 3
    }
    /// <summary>
    /// Starts as None, so the first ShowOpt call for any real tab gets past its same-tab check.
    /// </summary>
    private OptType currType = OptType.None;

    /// <summary>
    /// Set to true once the first batch of disciple entries has been built.
    /// </summary>
    public bool isCanLoadFollInfo;

    /// <summary>
    /// Must run before any Show*Panel or Clear method, since those use the grids, panels and
    /// atlases cached here.
    /// </summary>
    public override void InitEvent()
    {
        disciplePanel = GameTools.GetGameObject("disciplePanel2", wndObject);
        equipPanel = GameTools.GetGameObject("Pnl_equipList", wndObject);
        skillPanel = GameTools.GetGameObject("skillPanel", wndObject);

        discipleList = GameTools.GetComponent<UIPanel>("Map_Pnl_discipleList", wndObject);
        equipList = GameTools.GetComponent<UIPanel>("Pnl_equipList", wndObject);
        skillList = GameTools.GetComponent<UIPanel>("Map_Pnl_skillList", wndObject);

        follGrid = GameTools.GetComponent<UIGrid>("discipleGrid", wndObject);
        equipGrid = GameTools.GetComponent<UIGrid>("Map_equipGrid", wndObject);
        skillGrid = GameTools.GetComponent<UIGrid>("skillGrid", wndObject);

        discipleBtnActive = GameTools.GetGameObject("Map_discipleBtn_Active", wndObject);
        discipleBtnNormal = GameTools.GetGameObject("Map_discipleBtn_Normal", wndObject);

        equipBtnActive = GameTools.GetGameObject("Map_equipBtn_Active", wndObject);
        equipBtnNormal = GameTools.GetGameObject("Map_equipBtn_Normal", wndObject);

        skillBtnActive = GameTools.GetGameObject("Map_skillBtn_Active", wndObject);
        skillBtnNormal = GameTools.GetGameObject("Map_skillBtn_Normal", wndObject);

        atlasFollSM = PrefabMgr.Instance().GetAtlas("headIcon1");
        AtlasContent4 = PrefabMgr.Instance().GetAtlas("AtlasContent4");

        GameTools.EventClick("Map_discipleBtn_Normal", wndObject, "OnDiscipleOptBtnClick");
        GameTools.EventClick("Map_equipBtn_Normal", wndObject, "OnEquipOptBtnClick");
        GameTools.EventClick("Map_skillBtn_Normal", wndObject, "OnSkillOptBtnClick");
    }

    public override void Show()
    {
        base.Show();
        // map_panel is looked up again and hidden on every Show; Close later tweens this same
        // object.
        map_panel = GameTools.GetGameObject("map_panel", wndObject);
        map_panel.SetActive(false);
    }

    public override void ShowCompleted()
    {
        base.ShowCompleted();
        // Runs after the base show sequence has finished.
        GameTools.GetPlayerInfoNotGongGao();
    }

    /// <summary>
    /// Resets clipping on all three list panels at once, whichever tab is current.
    /// </summary>
    public void ResetPanelClip()
    {
        GameTools.ResetPanelClip(discipleList, true);
        GameTools.ResetPanelClip(equipList, true);
        GameTools.ResetPanelClip(skillList, true);
    }

    /// <summary>
    /// The disciple grid is cleared first, so the next open rebuilds it from fresh data; the equip
    /// and skill grids and their loaded flags are kept.
    /// </summary>
    public override void Close()
    {
        ClearDiscipleList();
        // Slides map_panel to y = -2 over 0.5 seconds with an ease-in cubic curve before the
        // delayed close.
        iTween.MoveTo(map_panel, iTween.Hash("y", -2f, "time", 0.5f, "easetype", "easeInCubic"));
        Music.getInit().PlaySound("FaerieHide");
        base.delayClose();
    }

    /// <summary>
    /// Shows the active-state object of the chosen tab button and the normal-state object of the
    /// other two; None leaves all three tabs in the normal state.
    /// </summary>
    public void SetBtnActive(OptType type)
    {
        // Comparing with the literal 0 is the same as comparing with OptType.Disciple, because the
        // constant 0 converts to the enum.
        NGUITools.SetActive(discipleBtnNormal, type == 0 ? false : true);
        NGUITools.SetActive(discipleBtnActive, type == 0 ? true : false);

        NGUITools.SetActive(equipBtnNormal, type == OptType.Equip ? false : true);
        NGUITools.SetActive(equipBtnActive, type == OptType.Equip ? true : false);

        NGUITools.SetActive(skillBtnNormal, type == OptType.Skill ? false : true);
        NGUITools.SetActive(skillBtnActive, type == OptType.Skill ? true : false);
    }

    /// <summary>
    /// Shows only the chosen panel and records it as currType; with None all three panels are
    /// hidden.
    /// </summary>
    public void SetPanelActive(OptType type)
    {
        NGUITools.SetActive(disciplePanel, type == 0 ? true : false);
        NGUITools.SetActive(equipPanel, type == OptType.Equip ? true : false);
        NGUITools.SetActive(skillPanel, type == OptType.Skill ? true : false);
        currType = type;
    }

    /// <summary>
    /// A repeat request for the current tab does nothing. None changes nothing here, because the
    /// switch has no case for it.
    /// </summary>
    public void ShowOpt(OptType type)
    {
        if (currType == type)
        {
            return;
        }
        switch (type)
        {
            case OptType.Disciple:
                ShowDisciplePanel();
                break;
            case OptType.Equip:
                ShowEquipPanel();
                break;
            case OptType.Skill:
                ShowSkillPanel();
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// SetPanelActive runs before the loaded check, so switching back to this tab shows the panel
    /// again without rebuilding it.
    /// </summary>
    public void ShowDisciplePanel()
    {

        SetPanelActive(OptType.Disciple);
        if (isDiscipleLoaded)
        {
            return;
        }
        isDiscipleLoaded = true;
        dicFollPro = BaseData.GetInst().GetFollowerBaseList();
        discipleListKey = new ArrayList(dicFollPro.Keys);
        discipleList2 = Manager<MapMgr>.GetIns().GetList();

        // Only the first 24 keys are built here. For example, 30 keys build indexes 0 to 23, and
        // indexes 24 to 29 are left for later AddFollItem calls.
        int numCount0 = discipleListKey.Count > 24 ? 24 : discipleListKey.Count;
        for (int i = 0; i < numCount0; i++)
        {
            AddFollItem(i);
        }
        isCanLoadFollInfo = true;
        // Entry names end in the zero-padded collection number, so the sorted grid orders them by
        // that number.
        follGrid.sorted = true;
        follGrid.Reposition();
    }

    /// <summary>
    /// Builds one grid entry for the disciple at index i of discipleListKey. A missing field or a
    /// non-numeric "collection", "CEDuality" or "id" value makes int.Parse or the lookup throw
    /// before the id is recorded.
    /// </summary>
    public void AddFollItem(int i)
    {
        IDictionary follData = dicFollPro[(int)discipleListKey[i]];
        int number0 = int.Parse(follData["collection"].ToString());
        // An id is recorded in follListkey even when its item is skipped, so a later call with the
        // same index never builds it; ClearDiscipleList empties the list, so after a close and
        // reopen the entries are built again.
        if (!follListkey.Contains(discipleListKey[i]) && number0 > 0)
        {
            GameObject map_Disciple_Item = NGUITools.AddChild(follGrid.gameObject, PrefabMgr.Instance().GetPrefab("Map_Disciple_Item"));

            // Pads the collection number to three digits so that name sorting matches numeric
            // order: "5" becomes "005", "42" becomes "042", and "100" or longer stays as it is.
            string g = follData["collection"].ToString();
            if (g.Length == 1)
            {
                g = "00" + g;
            }
            else if (g.Length == 2)
            {
                g = "0" + g;
            }
            map_Disciple_Item.name = map_Disciple_Item.name + g;
            // The entry keeps its disciple key for OnItemBtnClick to read.
            UIData uidt = (UIData)map_Disciple_Item.AddComponent("UIData");
            uidt.Data = discipleListKey[i];
            UISprite FollFrame = GameTools.GetComponent<UISprite>("Map_Disciple_Item_FollFrame", map_Disciple_Item);
            UISprite FollImg = GameTools.GetComponent<UISprite>("Map_Disciple_Item_FollImg", map_Disciple_Item);
            UILabel labelNum = GameTools.GetComponent<UILabel>("Map_Disciple_Item_LabelNum", map_Disciple_Item);
            UILabel nameLabel = GameTools.GetComponent<UILabel>("Map_Disciple_Item_Name", map_Disciple_Item);

            labelNum.text = "No." + g;
            int CEDuality1 = int.Parse(follData["CEDuality"].ToString());
            nameLabel.text = GameTools.GetColorByQuality(CEDuality1) + follData["name"].ToString();
            resid = int.Parse(follData["id"].ToString());

            // The loop does not stop at the first match, so duplicate resids in discipleList2 set
            // the sprites again, and the last one's flag decides the colour. With no match, the
            // frame and icon stay as the prefab left them.
            for (int k = 0; k < discipleList2.Count; k++)
            {
                if (discipleList2[k].resid == resid)
                {
                    GameTools.SetQualitySprite(FollFrame, CEDuality1, 1);
                    GameTools.SetFollSMSprite(FollImg, discipleList2[k].resid, 1);
                    if (discipleList2[k].flag == 0)
                    {
                        // A flag of 0 dims the icon to grey at partial alpha; any other flag shows
                        // it at full colour.
                        FollImg.color = new Color32(168, 168, 168, 168);
                    }
                    else
                    {
                        FollImg.color = new Color32(255, 255, 255, 255);
                    }
                    FollImg.gameObject.SetActive(true);
                }
            }
            GameTools.EventClick("Map_Disciple_Item_FollHight", map_Disciple_Item, wndObject, "OnItemBtnClick");
        }
        follListkey.Add(discipleListKey[i]);
    }

    /// <summary>
    /// Fills every equipment record with a positive collection number, with no cap like the
    /// disciple list has. Numbering, naming and sorting follow the disciple entries.
    /// </summary>
    public void ShowEquipPanel()
    {
        SetPanelActive(OptType.Equip);
        if (isEquipLoaded)
        {
            return;
        }
        isEquipLoaded = true;

        Dictionary<int, IDictionary> equipDt = BaseData.GetInst().GetEquipBaseList();
        ArrayList equipListkey = new ArrayList(equipDt.Keys);

        // Ids from MapMgr; only equipment whose "id" is in this list gets its icon, frame and
        // button artwork.
        List<int> MapEquipList = Manager<MapMgr>.GetIns().GetequipList();

        for (int i = 0; i < equipListkey.Count; i++)
        {
            IDictionary equipData = equipDt[(int)equipListkey[i]];
            int number0 = int.Parse(equipData["collection"].ToString());
            if (number0 > 0)
            {
                GameObject map_Equip_Item = NGUITools.AddChild(equipGrid.gameObject, PrefabMgr.Instance().GetPrefab("Map_Equip_Item"));

                string g = equipData["collection"].ToString();
                if (g.Length == 1)
                {
                    g = "00" + g;
                }
                else if (g.Length == 2)
                {
                    g = "0" + g;
                }

                map_Equip_Item.name = map_Equip_Item.name + g;
                UIData uidt = (UIData)map_Equip_Item.AddComponent("UIData");
                // The base table key is stored for OnItemBtnClick.
                uidt.Data = equipListkey[i];
                UISprite FollFrame = GameTools.GetComponent<UISprite>("Map_Equip_Item_FollFrame", map_Equip_Item);
                UISprite FollImg = GameTools.GetComponent<UISprite>("Map_Equip_Item_FollImg", map_Equip_Item);
                UILabel labelNum = GameTools.GetComponent<UILabel>("Map_Equip_Item_LabelNum", map_Equip_Item);
                UILabel nameLabel = GameTools.GetComponent<UILabel>("Map_Equip_Item_Name", map_Equip_Item);
                UIImageButton FollFrameHight = GameTools.GetComponent<UIImageButton>("Map_Equip_Item_FollHight", map_Equip_Item);

                labelNum.text = "No." + g;
                int qualityTemp = int.Parse(equipData["quality"].ToString());
                nameLabel.text = GameTools.GetColorByQuality(qualityTemp) + equipData["name"].ToString();
                resid = int.Parse(equipData["id"].ToString());

                for (int k = 0; k < MapEquipList.Count; k++)
                {
                    if (MapEquipList[k] == resid)
                    {
                        GameTools.SetEquipSMSprite(FollImg, resid, 1);
                        GameTools.SetQualitySprite(FollFrame, qualityTemp, 1);
                        GameTools.SetQualityBtnSprite(FollFrameHight, qualityTemp);
                    }
                }

                GameTools.EventClick("Map_Equip_Item_FollHight", map_Equip_Item, wndObject, "OnItemBtnClick");
            }
        }

        equipGrid.sorted = true;
        equipGrid.Reposition();
    }

    /// <summary>
    /// Works like ShowEquipPanel, but entries are matched and tagged by the "itemid" field rather
    /// than by "id".
    /// </summary>
    public void ShowSkillPanel()
    {
        SetPanelActive(OptType.Skill);
        if (isSkillLoaded)
        {
            return;
        }
        isSkillLoaded = true;

        Dictionary<int, IDictionary> skillDt = BaseData.GetInst().GetSkillBaseList();
        ArrayList skillListkey = new ArrayList(skillDt.Keys);

        List<int> MapSkillList = Manager<MapMgr>.GetIns().GetskillList();

        for (int i = 0; i < skillListkey.Count; i++)
        {
            IDictionary SkillData = skillDt[(int)skillListkey[i]];
            int number0 = int.Parse(SkillData["collection"].ToString());
            if (number0 > 0)
            {
                GameObject map_Skill_Item = NGUITools.AddChild(skillGrid.gameObject, PrefabMgr.Instance().GetPrefab("Map_Skill_Item"));

                string g = SkillData["collection"].ToString();
                if (g.Length == 1)
                {
                    g = "00" + g;
                }
                else if (g.Length == 2)
                {
                    g = "0" + g;
                }

                map_Skill_Item.name = map_Skill_Item.name + g;
                UIData uidt = (UIData)map_Skill_Item.AddComponent("UIData");
                // Unlike the other two lists, the stored data is the record's itemid rather than
                // its table key.
                uidt.Data = int.Parse(SkillData["itemid"].ToString());

                UISprite FollFrame = GameTools.GetComponent<UISprite>("Map_Skill_Item_FollFrame", map_Skill_Item);
                UISprite FollImg = GameTools.GetComponent<UISprite>("Map_Skill_Item_FollImg", map_Skill_Item);
                UIImageButton FollFrameHight = GameTools.GetComponent<UIImageButton>("Map_Skill_Item_FollHight", map_Skill_Item);
                UILabel labelNum = GameTools.GetComponent<UILabel>("Map_Skill_Item_LabelNum", map_Skill_Item);
                UILabel nameLabel = GameTools.GetComponent<UILabel>("Map_Skill_Item_Name", map_Skill_Item);

                int qualityTemp = int.Parse(SkillData["quality"].ToString());
                labelNum.text = "No." + g;
                nameLabel.text = GameTools.GetColorByQuality(qualityTemp) + SkillData["name"].ToString();
                resid = int.Parse(SkillData["id"].ToString());

                int SKILLId = int.Parse(SkillData["itemid"].ToString());

                // Every skill entry with a positive collection number needs a mix record for its
                // itemid, found before the ownership check. Its own "itemid" chooses the icon, so
                // the icon can differ from the skill that was matched.
                IDictionary NextData = BaseData.GetInst().GetMixData(SKILLId);
                int NEXTSKILLId = int.Parse(NextData["itemid"].ToString());

                for (int k = 0; k < MapSkillList.Count; k++)
                {
                    // Ownership is tested against SKILLId, the record's itemid, not against resid.
                    if (MapSkillList[k] == SKILLId)
                    {
                        GameTools.SetQualitySprite(FollFrame, qualityTemp, 1);
                        GameTools.SetQualityBtnSprite(FollFrameHight, qualityTemp);
                        GameTools.SetSkillSMSprite(FollImg, NEXTSKILLId, 1);
                    }
                }

                GameTools.EventClick("Map_Skill_Item_FollHight", map_Skill_Item, wndObject, "OnItemBtnClick");
            }
        }

        skillGrid.sorted = true;
        skillGrid.Reposition();
    }

    /// <summary>
    /// Destroys the built disciple entries and resets the flag and follListkey together. Without
    /// the follListkey reset, AddFollItem would skip every id it had handled before.
    /// </summary>
    private void ClearDiscipleList()
    {
        if (follGrid != null)
        {
            GameTools.DestroyChildren(follGrid.transform);
        }
        follListkey.Clear();
        isDiscipleLoaded = false;
    }

    /// <summary>
    /// Resetting the flag makes the next ShowEquipPanel build the grid again.
    /// </summary>
    private void ClearEquipList()
    {
        if (equipGrid != null)
        {
            GameTools.DestroyChildren(equipGrid.transform);
        }
        isEquipLoaded = false;
    }

    private void ClearSkillList()
    {
        if (skillGrid != null)
        {
            GameTools.DestroyChildren(skillGrid.transform);
        }
        isSkillLoaded = false;
    }

    /// <summary>
    /// Maps a tab type to its panel; None gives null.
    /// </summary>
    public GameObject GetPanelByType(OptType panelType)
    {
        GameObject panel = null;
        switch (panelType)
        {
            case OptType.Disciple:
                panel = disciplePanel;
                break;
            case OptType.Equip:
                panel = equipPanel;
                break;
            case OptType.Skill:
                panel = skillPanel;
                break;
            default:
                break;
        }
        return panel;
    }

    public OptType GetCurrType()
    {
        return currType;
    }

}
