/// <summary>
/// Sound categories for buttons: Default at 0, then three more counting upward.
/// </summary>
public enum ButtonSoundType
{
    Default = 0,
    OperationWindow,
    TabButton,
    MainSystemButton
}
