/*
 * Marks an object that exposes a StackedLayout through its Layout property.
 */
namespace Evtero.Scene.Widgets
{
    public interface IStacked
    {
        StackedLayout Layout { get; }
    }
}
