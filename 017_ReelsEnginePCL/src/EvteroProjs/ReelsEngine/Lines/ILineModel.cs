/*
 * Returns a ColoringLine and its PolylineData by index in three families: plain lines,
 * symbol-bound lines and reel-bound lines, the last also keyed by icon.
 */
using Evtero.Graphics;

namespace ReelsEngine.Lines
{
    public interface ILineModel
    {
        ColoringLine GetLine(int index);
        PolylineData GetLineData(int index);

        ColoringLine GetSymbolBoundLine(int index);
        PolylineData GetSymbolBoundLineData(int index);

        ColoringLine GetReelBoundLine(int index, int icon);
        PolylineData GetReelBoundLineData(int reelIndex, int icon);
    }
}
