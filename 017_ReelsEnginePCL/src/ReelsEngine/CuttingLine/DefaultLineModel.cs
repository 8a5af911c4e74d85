/*
 * Turns three polyline sheets (paylines, symbol bounds and reel bounds) into drawable white
 * polylines once, at construction, and serves both the drawables and the raw point data by index.
 * Paylines are built open and both bound sets closed, all with the same width.
 */
using Evtero;
using Evtero.Graphics;


namespace ReelsEngine.Lines
{
	public class DefaultLineModel : ILineModel
	{
		
		protected ColoringLine[] _drawableLines;
		protected ColoringLine[] _drawableSymbolsBound;
		protected ColoringLine[] _drawableReelsBound;
		
		protected PolylineSheet _linesData;
		protected PolylineSheet _symbolsBoundData;
		protected PolylineSheet _reelsBoundData;
		
		
		public DefaultLineModel(PolylineSheet linesData, PolylineSheet symbolsBoundData, PolylineSheet reelsBoundData, float lineWidth)
		{
			_linesData = linesData;
			_drawableLines = MakeColoringLine(linesData, lineWidth, false);
			_symbolsBoundData = symbolsBoundData;
			_drawableSymbolsBound = MakeColoringLine(_symbolsBoundData, lineWidth, true);
			_reelsBoundData = reelsBoundData;
			_drawableReelsBound = MakeColoringLine(_reelsBoundData, lineWidth, true);
		}

		protected ColoringLine[] MakeColoringLine(PolylineSheet linesData, float lineWidth, bool isClosedLine)
		{
			var result = new ColoringLine[linesData.Count];
			for (var i = 0; i < linesData.Count; i++) 
			{
				result[i] = new ColoringLine(Color.White, new Polyline(linesData[i], lineWidth, isClosedLine));
			}
			return result;
		}
		
		/// <summary>
		/// Indexes into the arrays built above, so an out-of-range index throws
		/// IndexOutOfRangeException.
		/// </summary>
		public ColoringLine GetLine(int index)
		{
			return _drawableLines[index];
		}

		public PolylineData GetLineData(int index)
		{
			return _linesData[index];
		}

		public ColoringLine GetSymbolBoundLine(int index)
		{
			return _drawableSymbolsBound[index];
		}

		public PolylineData GetSymbolBoundLineData(int index)
		{
			return _symbolsBoundData[index];
		}

		/// <summary>
		/// The icon argument is ignored here, so every icon on a reel gets the same bound;
		/// overrides receive it.
		/// </summary>
		public virtual ColoringLine GetReelBoundLine(int index, int icon)
		{
			return _drawableReelsBound[index];
		}

		public virtual PolylineData GetReelBoundLineData(int reelIndex, int icon)
		{
			// Reads the source sheet, not the white drawable built from it.
			return _reelsBoundData[reelIndex];
		}
	}
}
