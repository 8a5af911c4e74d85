/*
 * Enumerates the two modes a button widget can be set to.
 */
namespace Evtero.SceneV2.Widgets
{
    public enum ButtonMode
    {
        Default,
        LostWhenOutSide
    }
}
