/*
 * Pairs an Index with the rectangle it occupies visually, as a plain mutable value.
 */
using Evtero.MVC;

namespace Evtero.Scene.V3.Widgets
{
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
