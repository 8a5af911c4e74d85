using Evtero.MVC;

namespace Evtero.Scene.V3.Widgets
{
    /// <summary>A cell of a table and the rectangle it takes in the table's content.</summary>
    public struct VisualIndex
    {
        public Index Index;
        public RectangleF VisualRect;

        public VisualIndex(Index index, RectangleF visualRect)
        {
            Index = index;
            VisualRect = visualRect;
        }
    }
}
