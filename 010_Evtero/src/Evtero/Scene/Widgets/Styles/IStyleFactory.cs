/*
 * Resolves the Style to apply to a given Widget.
 */
namespace Evtero.Scene.Widgets.Styles
{
    public interface IStyleFactory
    {
        Style GetStyle(Widget widget);
    }
}
