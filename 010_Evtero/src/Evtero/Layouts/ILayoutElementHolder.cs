/*
 * Lets an object expose its ILayoutElement through one read-only property.
 */
namespace Evtero.Layouts
{
    public interface ILayoutElementHolder
    {
        ILayoutElement LayoutElementInterface { get; }
    }
}
