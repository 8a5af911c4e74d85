/*
 * Works out one symbol cell's size from two frame nodes, or from a single frame's bounds.
 */
using Evtero;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Components.Utils
{
    public static class ReelConfigUtils
    {
        public static Vector2D SymbolSizeCalc(AbstractNode iconFrameStart, AbstractNode iconFrameEnd, int reelsCount, int lineCount)
        {
            // The cell size is the spacing between the first and last frames. For example, X
            // positions 0 and 400 over 5 reels give a width of 100.
            if (reelsCount > 1 && lineCount > 1)
            {
                var startVector = iconFrameStart.TransformModel.Position;
                var endVector = iconFrameEnd.TransformModel.Position;
                return new Vector2D((endVector.X - startVector.X) / (reelsCount - 1), (endVector.Y - startVector.Y) / (lineCount - 1));
            }
            // With a single reel or line there is no spacing to divide, so the start frame's
            // bounding rectangle gives the size.
            return new Vector2D((float) iconFrameStart.BoundingRect.Width, (float) iconFrameStart.BoundingRect.Height);
        }
    }
}
