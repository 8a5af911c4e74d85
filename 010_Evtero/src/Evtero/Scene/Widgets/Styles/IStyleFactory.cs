namespace Evtero.Scene.Widgets.Styles
{
    /// <summary>Gives a widget the style that draws it (by the widget's type).</summary>
    public interface IStyleFactory
    {
        Style GetStyle(Widget widget);
    }
}
