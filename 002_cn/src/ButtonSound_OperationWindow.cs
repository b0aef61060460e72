/// <summary>
/// Supplies the OperationWindow sound type to ButtonSoundBase's click playback.
/// </summary>
public class ButtonSound_OperationWindow : ButtonSoundBase
{
    protected override ButtonSoundType getButtonSoundType()
    {
        return ButtonSoundType.OperationWindow;
    }
}
