/*
 * Declares an empty internal class in this namespace.
 */
namespace Assets.Game.ResFile.UI.GUI.DialogElement
{
    internal class CustomBaseLabel
    {
    }
}
