/*
 * Swaps the sprites of two background widgets between the pressed and normal names on NGUI press
 * events, giving the item a pressed look.
 */
using UnityEngine;

public class LineUpSkillItemAndEquipItemClick : MonoBehaviour
{
    public GameObject Bg_Bottom;
    public GameObject Bg_Top;

    public string Image_Bg_Bottom_Normal = string.Empty;
    public string Image_Bg_Bottom_Pressed = string.Empty;
    public string Image_Bg_Top_Normal = string.Empty;
    public string Image_Bg_Top_Pressed = string.Empty;

    /// <summary>
    /// Both Bg_Bottom and Bg_Top must carry a UISprite. An unset name field assigns an empty sprite
    /// name.
    /// </summary>
    public void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            this.setPressImg(this.Bg_Bottom.GetComponent<UISprite>(), this.Image_Bg_Bottom_Pressed);
            this.setPressImg(this.Bg_Top.GetComponent<UISprite>(), this.Image_Bg_Top_Pressed);
        }
        else
        {
            this.setPressImg(this.Bg_Bottom.GetComponent<UISprite>(), this.Image_Bg_Bottom_Normal);
            this.setPressImg(this.Bg_Top.GetComponent<UISprite>(), this.Image_Bg_Top_Normal);
        }
    }

    private void setPressImg(UISprite sp, string imgName)
    {
        sp.spriteName = imgName;
    }
}
