/*
 * Shows another player's lineup as two linked lists built from the follower list that FriendsMgr
 * holds: a large detail card per follower in grdInfor and a small icon per follower in tableSm.
 * Show builds them only when that list is non-empty. isOtherSideLineUpLoad blocks a second build
 * until ClearOtherSideLineUpList, which Hide and Toggle run, destroys the items, empties the
 * shared list and resets the flag. ScrollLGItemList and SetCurIndex take 1-based positions to move
 * the card list or highlight the matching icon. InitEvent raises a camera depth and Close lowers
 * it; Show and Close flip a flag on the training window.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

public class OtherSideLineUpWnd : PopWndBase
{
    public UIGrid grdInfor;
    public UITable tableSm;
    public GameObject otherSideLineUpSm;
    private GameObject otherSideLGItem;
    /// <summary>
    /// Guard for showOtherSideLineUpPanel; true means the two lists already hold items for the
    /// current data.
    /// </summary>
    public bool isOtherSideLineUpLoad = false;
    private UIDraggablePanel lgList;
    public UIDraggablePanel pnlLG;
    public UIPanel pnlSM;
    /// <summary>
    /// Added to the icon table in InitEvent; SetFollSMActive points its centeredObject at the
    /// highlighted icon.
    /// </summary>
    private UILinUpSMSelect lineCenter;
    /// <summary>
    /// These four fields are shared: each pass of the build loop points them at the current card's
    /// stat sprites before SetQUailty colors them, so afterwards they refer to the last card built.
    /// </summary>
    private UISprite _sprtBlood;
    private UISprite _sprtAttack;
    private UISprite _sprtDefence;
    private UISprite _sprtAgility;
    private UICenterOnChild centerChild;

    public override void InitEvent()
    {
        base.InitEvent();
        grdInfor = GameTools.GetComponent<UIGrid>("OtherSideLineUp_Grid_Infor", wndObject);
        tableSm = GameTools.GetComponent<UITable>("OtherSideLineUp_Grid_Item", wndObject);
        // Taken from the same named object as grdInfor.
        lgList = GameTools.GetComponent<UIDraggablePanel>("OtherSideLineUp_Grid_Infor", wndObject);


        centerChild = grdInfor.GetComponent<UICenterOnChild>();
        lineCenter = tableSm.gameObject.AddComponent<UILinUpSMSelect>();

        pnlLG = GameTools.GetComponent<UIDraggablePanel>("OtherSideLineUp_Obj_Infor", wndObject);
        pnlSM = GameTools.GetComponent<UIPanel>("OtherSideLineUp_Obj_Item", wndObject);

        GameTools.EventClick("OtherSideLineUp_Btn_Close", wndObject, "OnCloseBtnClick");
        // Set to 4 here and to -3 in Close; change the pair together.
        GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", 4);
    }
    public override void Show()
    {
        // Set to false while this window is open and back to true in Close. The cast throws if the
        // window registered under WND_ID_TRAINING is not a TrainingWnd.
        TrainingWnd traingWnd = (TrainingWnd)(WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING));
        if (traingWnd != null)
        {
            traingWnd.SetSuppressObjectShowAndHide(false);
        }
        

        Show(wndObject, GameTools.GetGameObject("OtherSideLineUp_mask", wndObject));
        // With a null or empty list the window still shows, but no cards or icons are built.
        if (Manager<FriendsMgr>.GetIns().GetlistOtherPlayers() != null && Manager<FriendsMgr>.GetIns().GetlistOtherPlayers().Count != 0)
        {
            showOtherSideLineUpPanel();
        }
    }
    public override void  Hide()
    {
	    base.Hide();
        // Clearing after base.Hide also empties FriendsMgr's shared list, so the next Show builds
        // nothing until that list is filled again.
        ClearOtherSideLineUpList();
	}
    public override void  Toggle()
    {
	    base.Toggle();
        ClearOtherSideLineUpList();
	}
    public override void Close()
    {
        TrainingWnd traingWnd = (TrainingWnd)(WndMgr.Instance().GetWnd(WndID.WND_ID_TRAINING));
        if (traingWnd != null)
        {
            traingWnd.SetSuppressObjectShowAndHide(true);
        }
        GameTools.GetMain().GetComponent<Main>().SetCameraDepth("UICamera_L1+(3D)", -3);
        base.Close();
   
    }
    public void showOtherSideLineUpPanel()
    {
        List<PlayerInfo> pi = Manager<FriendsMgr>.GetIns().GetlistOtherPlayers();

        // Returning here stops a second call from adding duplicate cards and icons; only
        // ClearOtherSideLineUpList resets the flag.
        if (isOtherSideLineUpLoad == true)
        {
            return;
        }
        else
        {
            isOtherSideLineUpLoad = true;
        }
        for (int i = 0; i < pi.Count; ++i)
        {
            otherSideLGItem = NGUITools.AddChild(grdInfor.gameObject, PrefabMgr.Instance().GetPrefab("OtherSideLineUpFollLGItem"));
            otherSideLineUpSm = NGUITools.AddChild(tableSm.gameObject, PrefabMgr.Instance().GetPrefab("OtherSideLineUpFollSMItem"));

            // childCount already counts the new child, so the first icon gets the prefix 1, the
            // second 2, and so on, which gives each icon a distinct name.
            otherSideLineUpSm.name = tableSm.transform.childCount + otherSideLineUpSm.name;

            UITexture _sprtFollIcon = GameTools.GetComponent<UITexture>("OtherSideLineUpFollItem_Sprt_FollImg", otherSideLGItem);
            UILabel _lbFollName = GameTools.GetComponent<UILabel>("OtherSideLineUpFollItem_Lbl_Name", otherSideLGItem);
            UILabel _lbHp = GameTools.GetComponent<UILabel>("OtherSideLineUpFollItem_Lbl_Blood", otherSideLGItem);
            UILabel _lbAtt = GameTools.GetComponent<UILabel>("OtherSideLineUpFollItem_Lbl_Attack", otherSideLGItem);
            UILabel _lbDef = GameTools.GetComponent<UILabel>("OtherSideLineUpFollItem_Lbl_Defense", otherSideLGItem);
            UILabel _lbAgi = GameTools.GetComponent<UILabel>("OtherSideLineUpFollItem_Lbl_Agility", otherSideLGItem);
            ZhanLiPanel _lbGold = GameTools.GetComponent<ZhanLiPanel>("OtherSideLineUpFollItem_Lbl_Gold", otherSideLGItem);
            UILabel _lbLv = GameTools.GetComponent<UILabel>("OtherSideLineUpFollItem_Lbl_Lv", otherSideLGItem);
            UILabel _lbBreakLv = GameTools.GetComponent<UILabel>("OtherSideLineUpFollItem_Lbl_AddLv", otherSideLGItem);
            UILabel _lbAchieve = GameTools.GetComponent<UILabel>("OtherSideLineUpFollLGItem_Lbl_Achieve", otherSideLGItem);
            _sprtBlood = GameTools.GetComponent<UISprite>("OtherSideLineUpFollItem_Sprite_Hp", otherSideLGItem);
            _sprtAttack = GameTools.GetComponent<UISprite>("OtherSideLineUpFollItem_Sprite_attack", otherSideLGItem);
            _sprtDefence = GameTools.GetComponent<UISprite>("OtherSideLineUpFollItem_Sprite_defense", otherSideLGItem);
            _sprtAgility = GameTools.GetComponent<UISprite>("OtherSideLineUpFollItem_Sprite_agility", otherSideLGItem);

            int follId = pi[i].follower;
            IDictionary follData = BaseData.GetInst().GetMixData(follId);
            // Must come after the four sprite lookups above, because SetQUailty colors whatever
            // those shared fields hold at the time.
            SetQUailty(follId);
            setFollowerIcon(otherSideLineUpSm, follId);
            int _sex = int.Parse(follData["sexType"].ToString());

            Vector3 temp = _sprtFollIcon.transform.localPosition;
            float _iconScale = 1f;
            // A sexType of 1 puts the icon at z -10 and any other value at z 30000; in both cases
            // y is forced to -20 and x is kept.
            if (_sex == 1)
            {
                _iconScale = 0.75f;
                _sprtFollIcon.transform.localPosition = new Vector3(temp.x, -20, -10);
            }
            else
            {
                _sprtFollIcon.transform.localPosition = new Vector3(temp.x, -20, 30000);
           }
            GameTools.SetFollLGSprite(_sprtFollIcon, follId, 0.8f, "Camera_L1+(3D)", false); 

            // Each lineup entry fills one slot on the card. Ids below 70000 go to SetSkill and the
            // rest to SetEquip, and position picks the numbered slot.
            for (int j = 0; j < pi[i].Playerlist.Count; j++)
            {
                int _resid = pi[i].Playerlist[j].resid;
                int _position= pi[i].Playerlist[j].position;
                int _equipLv = pi[i].Playerlist[j].Typelv;


                if (_resid < 70000)
                {
                    SetSkill(otherSideLGItem, _position, _resid, pi[i].follLv);
                }
                else
                {
                    SetEquip(otherSideLGItem, _position, _resid, pi[i].follLv,_equipLv);
                }
           }
            _lbFollName.text = GameTools.GetColorByQuality(int.Parse(follData["CEDuality"].ToString())) + follData["name"].ToString();
			_lbHp.text = GameTools.FormatDigitText(pi[i].hp);
            _lbAtt.text = GameTools.FormatDigitText(pi[i].att);
            _lbDef.text = GameTools.FormatDigitText(pi[i].def);
            _lbAgi.text = GameTools.FormatDigitText(pi[i].agi);
            // When isTest is 1, price and level show ???; hp, attack, defense and agility stay
            // visible.
            if (Manager<FriendsMgr>.GetIns().isTest==1)
            {
                _lbGold.text = "???";
                _lbLv.text = "???";
            } else	
            {	
                _lbGold.text = pi[i].price.ToString();
            
                _lbLv.text = pi[i].follLv.ToString();
			}
            // The break count gets a leading plus, so 3 shows as +3.
            _lbBreakLv.text = "+" + pi[i].breakCount.ToString();

            String achieveString = string.Empty;

            // Reads achievement1 through achievement8. Each non-zero id adds the first character
            // of that record's name, so two non-zero entries give a two-character label and all
            // zeros give an empty one.
            for (int j = 0; j < 8; j++)
            {

                int _achi = int.Parse(follData["achievement" + (j + 1)].ToString());
                if (_achi !=0)
                {
                    IDictionary _achiData = BaseData.GetInst().GetMixData(_achi);
                    achieveString += _achiData["name"].ToString().Substring(0, 1);
                }
            }
            _lbAchieve.text = achieveString;
			// Clicks on each small icon are routed by name to OnDiscipleItemSMFrameClick on
			// wndObject.
			GameTools.EventClick("OtherSideLineUpFollSMItem_Btn_FollHight", otherSideLineUpSm, wndObject, "OnDiscipleItemSMFrameClick");
		}
        // Repositioned once, after every item is added, so both layouts arrange all the new
        // children together.
        grdInfor.Reposition();
        tableSm.Reposition();

    }
    /// <summary>
    /// Only ids up to 100 count. The result is the record's status minus the moving value of record
    /// 400001 + viplv, floored at zero. Example: status 5 and viplv 2 read record 400003; if its
    /// moving is 7, 5 - 7 = -2 becomes 0. Ids above 100 return 0.
    /// </summary>
    int GetTargeValue(int follVo, int viplv)
    {
        int val = follVo;
        if (val <= 100)
        {
            IDictionary follvo = BaseData.GetInst().GetMixData(val);
            IDictionary vipvo = BaseData.GetInst().GetMixData(400001 + viplv);
            int move = int.Parse(follvo["status"].ToString()) - int.Parse(vipvo["moving"].ToString());
            move = (move > 0) ? move : 0;

            return move;
        }
        return 0;
    }
    
    /// <summary>
    /// Each stat sprite gets a color index from FollowerMgr; the agility sprite uses the growth
    /// color.
    /// </summary>
    public void SetQUailty(int resid)
    {
        int _sprtHp = 1;
        int _sprtAtt = 1;
        int _sprtDef = 1;
        int _sprtAgi = 1;
      
        _sprtHp = Manager<FollowerMgr>.GetIns().GetHPColor(resid);
        _sprtAtt = Manager<FollowerMgr>.GetIns().GetAttColor(resid);
        _sprtDef = Manager<FollowerMgr>.GetIns().GetDefColor(resid);
        _sprtAgi = Manager<FollowerMgr>.GetIns().GetintGrowthColor(resid);
       
        GameTools.SetFollProImgColor(_sprtBlood, _sprtHp);
        GameTools.SetFollProImgColor(_sprtAttack, _sprtAtt);
        GameTools.SetFollProImgColor(_sprtDefence, _sprtDef);
        GameTools.SetFollProImgColor(_sprtAgility, _sprtAgi);
	}

    /// <summary>
    /// Sets the small icon's image from the follower id and its frame from the quality in that id's
    /// prop data; a null object is ignored.
    /// </summary>
    public void setFollowerIcon(GameObject obj, int followerid)
    {
        if (obj == null)
        {
            return;
        }
        UISprite _sprtDiscipleSMItemFrame = GameTools.GetComponent<UISprite>("OtherSideLineUpFollSMItem_Sprt_FollFrame", obj);
        UISprite _sprtDiscipleSMItemImg = GameTools.GetComponent<UISprite>("OtherSideLineUpFollSMItem_Sprt_FollImage2", obj);

        GameTools.SetFollSMSprite(_sprtDiscipleSMItemImg, followerid);
        IDictionary data = BaseData.GetInst().GetPropData(followerid);
        int _quality = int.Parse(data["quality"].ToString());
        GameTools.SetQualitySprite(_sprtDiscipleSMItemFrame, _quality);

    }
    /// <summary>
    /// Slot widgets are found by name with position + 1, so position 0 fills the objects ending in
    /// 1. The frame color and the name come from the item the skill's itemid points to. The level
    /// text uses the quality-2 color only when the level is exactly 10.
    /// </summary>
    public void SetSkill(GameObject obj, int position, int resid, int playerLv)
    {
        if (obj == null)
        {
            return;
        }
        UISprite _sprtSkillIcon = GameTools.GetComponent<UISprite>("OtherSideLineUpFollItem_Sprt_SkillImg" + (position+1), obj);
        UILabel _lbSkillName = GameTools.GetComponent<UILabel>("OtherSideLineUpFollItem_Lbl_SkillName" + (position + 1), obj);
        UILabel _lbSkillValue = GameTools.GetComponent<UILabel>("OtherSideLineUpFollItem_Lbl_SkillValue" + (position + 1), obj);
        UISprite _sprtSkillFrame = GameTools.GetComponent<UISprite>("OtherSideLineUpFollItem_Sprt_SkillFrame" + (position + 1), obj);

        IDictionary skillData = BaseData.GetInst().GetMixData(resid);
        int itemId = int.Parse(skillData["itemid"].ToString());
        IDictionary itemData = BaseData.GetInst().GetPropData(itemId);
        int skillQualty = int.Parse(itemData["quality"].ToString());

        _sprtSkillFrame.color = GameTools.GetColor(skillQualty) ;

        NGUITools.SetActive(_lbSkillValue.gameObject, true);
        GameTools.SetSkillSMSprite(_sprtSkillIcon, itemId, 0.7f);
        _lbSkillName.text = GameTools.GetColorByQuality(int.Parse(itemData["quality"].ToString())) + itemData["name"].ToString(); ;
        if (int.Parse(skillData["LV"].ToString()) == 10)
        {
            _lbSkillValue.text = GameTools.GetColorByQuality(2) + skillData["LV"].ToString();
        }
        else
        {
            _lbSkillValue.text = skillData["LV"].ToString();
        }
    }
    /// <summary>
    /// Uses the same slot naming as SetSkill, but icon and quality come from resid directly. The
    /// level is highlighted when it is at least ten above playerLv or equals 100: with playerLv 20,
    /// 30 is highlighted and 29 is not.
    /// </summary>
    public void SetEquip(GameObject obj,int position, int resid,int playerLv,int equipLv)
    {

        UISprite _sprtEquipIcon = GameTools.GetComponent<UISprite>("OtherSideLineUpFollItem_Sprt_EquipImg" + (position+1), obj);
        UILabel _lbEquipName = GameTools.GetComponent<UILabel>("OtherSideLineUpFollItem_Lbl_EquipName" + (position + 1), obj);
        UILabel _lbEquipValue = GameTools.GetComponent<UILabel>("OtherSideLineUpFollItem_Lbl_EquipValue" + (position + 1), obj);
        UISprite _sprtEquipFrame = GameTools.GetComponent<UISprite>("OtherSideLineUpFollItem_Sprt_EquipFrame" + (position + 1), obj);

        GameTools.SetIconSprite(_sprtEquipIcon, resid, 0.7f);
        IDictionary equipData = BaseData.GetInst().GetPropData(resid);
        int equipQualty = int.Parse(equipData["quality"].ToString());

        _sprtEquipFrame.color = GameTools.GetColor(equipQualty) ;

        NGUITools.SetActive(_lbEquipValue.gameObject, true);
        _lbEquipName.text = GameTools.GetColorByQuality(int.Parse(equipData["quality"].ToString())) + equipData["name"].ToString(); ;
        if (equipLv >= playerLv + 10 || equipLv == 100)
        {
            _lbEquipValue.text = GameTools.GetColorByQuality(2) + equipLv;
        }
        else
        {
            _lbEquipValue.text = equipLv.ToString();
        }
    }
    /// <summary>
    /// Moves by the gap between the current x and -660 * (index - 1), so the panel lands on that
    /// target from any start. Index 3 targets -1320, and from x = -660 the move is -660. A null
    /// panel is ignored.
    /// </summary>
    public void ScrollLGItemList(int index)
    {
        if (pnlLG == null)
            return;

        pnlLG.MoveRelative(new Vector3(-660 * (index - 1) - pnlLG.transform.localPosition.x, 0, 0));

    }
    /// <summary>
    /// index is 1-based and is shifted to a 0-based child index of tableSm.
    /// </summary>
    public void SetCurIndex(int index)
    {
        GDebug.Log5("index::" + index);
        SetFollSMActive(index - 1, true);
    }
    private void SetFollSMActive(int index, bool b)
    {
        if (tableSm == null)
        {
            return;
        }
        // Out-of-range indices are ignored, including the -1 that SetCurIndex(0) produces.
        if (index < 0 || index >= tableSm.transform.childCount)
        {
            return;
        }
        GameObject obj = tableSm.transform.GetChild(index).gameObject;
        if (obj != null)
        {
            SetFollSMActive(obj, b);
        }
    }
    /// <summary>
    /// Only b == true changes anything: the icon's button gets the highlighted sprites and
    /// lineCenter is pointed at the icon. b == false leaves the icon as it is.
    /// </summary>
    private void SetFollSMActive(GameObject obj, bool b)
    {
        UIImageButton imgFollSM = GameTools.GetComponent<UIImageButton>("OtherSideLineUpFollSMItem_Btn_FollHight", obj);
        if (b)
        {
            GDebug.Log5("bbb:" + b);
            GameTools.SetImgBtn(imgFollSM, "BXJG_AtlasToggle", "Qualitybox16", "Qualitybox16", "Qualitybox2", "Qualitybox2", true);
            lineCenter.centeredObject = obj;
        }
    }
    /// <summary>
    /// Besides destroying the items, this empties FriendsMgr's shared list and resets the load
    /// flag, so a later build uses whatever that list holds then.
    /// </summary>
    public void ClearOtherSideLineUpList()
    {
        GameTools.DestroyChildren(grdInfor.transform);
        // The small icons are the table's own children and are destroyed with it.
        if (tableSm != null)
            GameTools.DestroyChildren(tableSm.transform);

        Manager<FriendsMgr>.GetIns().GetlistOtherPlayers().Clear();
        isOtherSideLineUpLoad = false;//需要重新加载布阵
    }
}
