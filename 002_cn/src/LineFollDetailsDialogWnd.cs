/*
 * Dialog showing one follower's stats. Show opens the panel and looks up the ten labels each time,
 * so SetFoll works only after Show has run. SetFoll writes nine numbers through getStrValue, which
 * shortens large values into units of 万. It also reads the follower's religion type from the mixed
 * data to choose the PianXiang text and colour.
 */
using System;
using UnityEngine;


public class LineFollDetailsDialogWnd : SmallPopWndBase
{
    private UILabel _lblLineFollDetailsDialog_FangBao;
    private UILabel _lblLineFollDetailsDialog_FangYu;
    private UILabel _lblLineFollDetailsDialog_GongJi;
    private UILabel _lblLineFollDetailsDialog_MingZhong;
    private UILabel _lblLineFollDetailsDialog_MinJie;
    private UILabel _lblLineFollDetailsDialog_PoFang;
    private UILabel _lblLineFollDetailsDialog_ShanBi;
    private UILabel _lblLineFollDetailsDialog_XueLiang;
    private UILabel _lblLineFollDetailsDialog_PianXiang;
    private UILabel _lblLineFollDetailsDialog_BaoJi;
    
    /// <summary>
    /// The labels are found here rather than in InitEvent, so before the first Show they are null.
    /// </summary>
    public override void Show()
    {
        Show(GameTools.GetGameObject("LineFollDetailsDialog_panel", wndObject));
        _lblLineFollDetailsDialog_FangBao = GameTools.GetComponent<UILabel>("LineFollDetailsDialog_FangBao", wndObject);
        _lblLineFollDetailsDialog_FangYu = GameTools.GetComponent<UILabel>("LineFollDetailsDialog_FangYu", wndObject);
        _lblLineFollDetailsDialog_GongJi = GameTools.GetComponent<UILabel>("LineFollDetailsDialog_GongJi", wndObject);
        _lblLineFollDetailsDialog_MingZhong = GameTools.GetComponent<UILabel>("LineFollDetailsDialog_MingZhong", wndObject);
        _lblLineFollDetailsDialog_MinJie = GameTools.GetComponent<UILabel>("LineFollDetailsDialog_MinJie", wndObject);
        _lblLineFollDetailsDialog_PoFang = GameTools.GetComponent<UILabel>("LineFollDetailsDialog_PoFang", wndObject);
        _lblLineFollDetailsDialog_ShanBi = GameTools.GetComponent<UILabel>("LineFollDetailsDialog_ShanBi", wndObject);
        _lblLineFollDetailsDialog_XueLiang = GameTools.GetComponent<UILabel>("LineFollDetailsDialog_XueLiang", wndObject);
        _lblLineFollDetailsDialog_PianXiang = GameTools.GetComponent<UILabel>("LineFollDetailsDialog_PianXiang", wndObject);
        _lblLineFollDetailsDialog_BaoJi = GameTools.GetComponent<UILabel>("LineFollDetailsDialog_BaoJi", wndObject);
    }

    public override void Close()
    {
        delayClose();
    }

    public void SetFoll(FollowerVo followerVo)
    {
        _lblLineFollDetailsDialog_FangBao.text = getStrValue(followerVo.riot);
        _lblLineFollDetailsDialog_FangYu.text = getStrValue(followerVo.defValue);
        _lblLineFollDetailsDialog_GongJi.text = getStrValue(followerVo.attValue);
        _lblLineFollDetailsDialog_MingZhong.text = getStrValue(followerVo.hit);
        _lblLineFollDetailsDialog_MinJie.text = getStrValue(followerVo.dexValue);
        _lblLineFollDetailsDialog_PoFang.text = getStrValue(followerVo.ingore);
        _lblLineFollDetailsDialog_ShanBi.text = getStrValue(followerVo.avoid);
        _lblLineFollDetailsDialog_XueLiang.text = getStrValue(followerVo.hpValue);
        _lblLineFollDetailsDialog_BaoJi.text = getStrValue(followerVo.hitValue);
        // The religion field of the follower's resource data is parsed as an integer; a
        // non-numeric value makes int.Parse throw FormatException. The same type drives both the
        // text and the colour.
        int type = int.Parse(BaseData.GetInst().GetMixData(followerVo.resId)["religion"].ToString());
        _lblLineFollDetailsDialog_PianXiang.text = getPianXiangByType(type);
        _lblLineFollDetailsDialog_PianXiang.color = getPianXiangColorByType(type);
    }

    private String getStrValue(int value)
    {
        // Only values above 1,000,000 are shortened. For example, 1,234,567 / 10000 = 123.4567,
        // which rounds to 123 and gives "123万", while 1,000,000 itself stays "1000000". Math.Round
        // rounds halves to even, so 1,225,000 gives 122.5 and then "122万".
        if (value > 1000000)
        {
            int tempValue = Convert.ToInt32(Math.Round(value * 1.0 / 10000));
            return tempValue + "万"; ;
        }
        else
        {
            return value.ToString();
        }
    }


    /// <summary>
    /// Types 1 to 4 each get a colour, with case 4 converting Color32 bytes to a Color. Any other
    /// type gets the default Color, with all components zero.
    /// </summary>
    private Color getPianXiangColorByType(int type)
    {
        switch (type)
        {
            case 1: 
                return new Color(0, 255, 0, 255);
            case 2: 
                return new Color(255, 255, 0, 255) ;
            case 3: 
                return new Color(255, 0, 0, 255);
            case 4: 
                return new Color32(0, 160, 255, 255);
            default: 
                return new Color();
        }
    }

    private string getPianXiangByType(int type)
    {
        // Types 1 to 4 match the colour cases above, and any other type gives an empty label.
        // Adding a type means updating both switches.
        switch (type)
        {
            case 1:
                return "攻击";;
            case 2:
                return "防御";
            case 3:
                return "耐久";
            case 4:
                return "速度";
            default: return string.Empty;
        }
    }
}
