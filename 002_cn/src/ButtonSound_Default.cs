/// <summary>
/// Supplies the Default sound type to ButtonSoundBase's click playback.
/// </summary>
public class ButtonSound_Default : ButtonSoundBase
{
    protected override ButtonSoundType getButtonSoundType()
    {
        return ButtonSoundType.Default;
    }
}
