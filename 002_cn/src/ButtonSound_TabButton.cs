/// <summary>
/// Supplies the TabButton sound type to ButtonSoundBase's click playback.
/// </summary>
public class ButtonSound_TabButton : ButtonSoundBase
{
    protected override ButtonSoundType getButtonSoundType()
    {
        return ButtonSoundType.TabButton;
    }
}
