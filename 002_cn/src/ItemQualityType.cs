/// <summary>
/// The Prop table's "quality" column, as GameTools.GetColor and GetQualityFrameName number it
/// (1 white to 5 orange). Zero has no name.
/// </summary>
public enum ItemQualityType
{
    WHITE = 1,  //白
    GREEN,      //绿
    BLUE,       //蓝
    PURPLE,     //紫
    ORANGE      //橙
}
