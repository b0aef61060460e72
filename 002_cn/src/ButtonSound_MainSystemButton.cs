/// <summary>
/// Supplies the MainSystemButton sound type to ButtonSoundBase's click playback.
/// </summary>
public class ButtonSound_MainSystemButton : ButtonSoundBase
{
    protected override ButtonSoundType getButtonSoundType()
    {
        return ButtonSoundType.MainSystemButton;
    }
}
