namespace Evtero.Layouts
{
    /// <summary>What a layout sees of an element: the size it asks for, and the rect the layout gives it.</summary>
    public interface ILayoutElement
    {
        Size PrefferedSize { get; }

        Rectangle ElementRect { get; set; }
    }
}
