namespace Evtero.Layouts
{
    /// <summary>A view that takes part in a layout through one of its nodes.</summary>
    public interface ILayoutElementHolder
    {
        ILayoutElement LayoutElementInterface { get; }
    }
}
