namespace Evtero.Scene.Widgets
{
    /// <summary>A widget that shows one of its child components per button state, through its StackedLayout.</summary>
    public interface IStacked
    {
        StackedLayout Layout { get; }
    }
}
