/*
 * Implements ILineModel for a slot without pay lines. Every line and reel-bound query returns one
 * shared transparent single-point line or its data, and both of those counts are zero. Only the
 * symbol-bound outlines are real; they are built once in the constructor as closed white
 * polylines, one per entry of the symbol-bounds sheet. Colour data is read per icon index from the
 * first entry of the colour sheet, and excluded icons get the empty data instead.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Graphics;
using ReelsEngine.Lines;

namespace BRITEVEX.Machines.Slots.NoWinLinesSlot
{
    public class NoWinLinesLineModel : ILineModel
    {
       private readonly PolylineData EmptyPolylineData;

       private readonly ColoringLine EmptyLine;

       private ColoringLine[] _drawableSymbolsBound;
       private PolylineSheet _symbolsBoundData;
       private PolylineData _colorData;
       private List<int> _excludedIcons;

       public NoWinLinesLineModel(PolylineSheet symbolsBoundData, PolylineSheet colorData, float lineWidth, List<int> excludedIcons)
       {
          _excludedIcons = excludedIcons;
          _symbolsBoundData = symbolsBoundData;
          // Only entry 0 of the colour sheet is kept; GetColorData indexes into it by icon.
          _colorData = colorData[0];

          _drawableSymbolsBound = MakeColoringLine(_symbolsBoundData, lineWidth, true);

          // A single point at the origin, paired with a transparent colour, so line queries return
          // a valid but invisible line.
          EmptyPolylineData = new PolylineData(new PolylineDataItem(Vector2D.Zero));
          EmptyLine = new ColoringLine(Color.Transparent, new Polyline(EmptyPolylineData, lineWidth));
       }

       private ColoringLine[] MakeColoringLine(PolylineSheet linesData, float lineWidth, bool isClosedLine)
       {
          // One outline per sheet entry, in sheet order; an empty sheet gives an empty array and a
          // SymbolBoundLineCount of 0.
          var result = new ColoringLine[linesData.Count];
          for (int i = 0; i < linesData.Count; i++)
          {
             result[i] = new ColoringLine(Color.White, new Polyline(linesData[i], lineWidth, isClosedLine));
          }
          return result;
       }
       #region ILineModel implementation

       public ColoringLine GetLine(int index)
       {
          return EmptyLine;
       }

       public PolylineData GetLineData(int index)
       {
          return EmptyPolylineData;
       }

       public int LineCount
       {
          get { return 0; }
       }

       public virtual ColoringLine GetSymbolBoundLine(int index)
       {
          // There is no bounds check, so index must lie between 0 and SymbolBoundLineCount - 1.
          return _drawableSymbolsBound[index];
       }

       public PolylineData GetSymbolBoundLineData(int index)
       {
          return _symbolsBoundData[index];
       }

       public int SymbolBoundLineCount
       {
          get { return _drawableSymbolsBound.Length; }
       }

       public ColoringLine GetReelBoundLine(int index, int icon)
       {
          return EmptyLine;
       }

       public PolylineData GetReelBoundLineData(int reelIndex, int icon)
       {
          return EmptyPolylineData;
       }

       public int ReelBoundLineCount
       {
          get { return 0; }
       }

       public PolylineData GetColorData(int index)
       {
          // With excluded icons {3}, index 3 yields the shared empty data, while index 2 yields a
          // new PolylineData wrapping _colorData[2], created on each call.
          return _excludedIcons.Contains(index) ? EmptyPolylineData : new PolylineData(_colorData[index]);
       }

       #endregion
    }
}
