/// <summary>
/// 按钮音效管理器
/// </summary>
public class ButtonSoundManager
{
    /// <summary>
    /// Every case, including default, returns MusicNames_Sound.BUTTON, so any ButtonSoundType
    /// value, including values that have no case of their own, maps to the same "button" sound
    /// name.
    /// </summary>
    public static string GetSoundName(ButtonSoundType buttonSoundType)
    {
        switch (buttonSoundType)
        {
            case ButtonSoundType.Default:
                return MusicNames_Sound.BUTTON;
            case ButtonSoundType.OperationWindow:
                return MusicNames_Sound.BUTTON;
            case ButtonSoundType.TabButton:
                return MusicNames_Sound.BUTTON;
            case ButtonSoundType.MainSystemButton:
                return MusicNames_Sound.BUTTON;
            default:
                return MusicNames_Sound.BUTTON;
        }
    }
}
