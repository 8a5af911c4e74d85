/*
 * Style directions; only left-to-right is defined.
 */
namespace Evtero.Scene.Widgets.Styles
{
    public enum StyleDirection
    {
        LeftToRight
    }
}
