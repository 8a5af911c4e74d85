/*
 * Draws win highlights around symbols, where the outer reels show tall symbols and the middle reel
 * can switch between tall and regular cells. The constructor derives a second set of bound
 * polylines from the regular symbol bounds, with each box's height doubled. It also builds
 * drawable lines from that set. Both getters consult the shared mode provider at call time, so the
 * box chosen follows the current middle-reel mode.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Polyline;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.ViewReels;

namespace BRITEVEX.Machines.Slots.Games.Common.FortuneReelSlotComponents.Components
{
	public class FortuneReelLineModel : DefaultLineModel
	{
		/// <summary>
		/// Drawable counterpart of _tallSymbolsBoundData, indexed the same way by icon index.
		/// </summary>
		private readonly ColoringLine[] _drawableTallSymbolsBound;
		private readonly FortuneReelModeViewReelProviderComponent _modeViewReelProviderComponent;
		private readonly PolylineSheet _tallSymbolsBoundData;

		public FortuneReelLineModel(PolylineSheet linesData, PolylineSheet symbolsBoundData, PolylineSheet reelsBoundData, float lineWidth, FortuneReelModeViewReelProviderComponent modeViewReelProviderComponent)
			: base(linesData, symbolsBoundData, reelsBoundData, lineWidth)
		{
			_modeViewReelProviderComponent = modeViewReelProviderComponent;
			_tallSymbolsBoundData = GetTallSymbolsBoundData(symbolsBoundData);
			_drawableTallSymbolsBound = MakeColoringLine(_tallSymbolsBoundData, lineWidth, true);
		}

		public ColoringLine GetTallSymbolBoundLine(int iconIndex, int reelIndex)
		{
			// In Fortune mode reel 2 holds regular-size symbols, so the ordinary bound is
			// returned. Every other reel, and reel 2 in any other mode, gets the tall bound.
			if (_modeViewReelProviderComponent.CurrentMiddleReelMode == FortuneReelMiddleReelMode.Fortune && reelIndex == 2)
			{
				return GetSymbolBoundLine(iconIndex);
			}

			return _drawableTallSymbolsBound[iconIndex];
		}

		public PolylinePoints GetTallSymbolBoundLineData(int iconIndex, int reelIndex)
		{
			if (_modeViewReelProviderComponent.CurrentMiddleReelMode == FortuneReelMiddleReelMode.Fortune && reelIndex == 2)
			{
				return GetSymbolBoundLineData(iconIndex);
			}

			return _tallSymbolsBoundData.Lines[iconIndex];
		}

		/// <summary>
		/// For each symbol-bound polyline, every point lying on the largest Y, within 1e-5, is
		/// moved down by the box's height. Other points keep their coordinates and colour. Example:
		/// Y values 10 and 50 give a height of 40, so points at 50 move to 90 and the box then
		/// spans 10 to 90. The output has the same number of lines and points as the input.
		/// </summary>
		private PolylineSheet GetTallSymbolsBoundData(PolylineSheet symbolsBoundData)
		{
			var length = symbolsBoundData.Lines.Length;
			var lines = new PolylinePoints[length];

			for (var linesCounter = 0; linesCounter < length; linesCounter++)
			{
				var polylinePoints = symbolsBoundData.Lines[linesCounter].Points;
				var newPolylinePoints = new PolylinePoint[polylinePoints.Length];
				var minValue = polylinePoints.Min(p => p.Point.Y);
				var maxValue = polylinePoints.Max(p => p.Point.Y);
				var baseDifference = maxValue - minValue;
				for (var pointsCounter = 0; pointsCounter < polylinePoints.Length; pointsCounter++)
				{
					var y = polylinePoints[pointsCounter].Point.Y;
					if (Math.Abs(polylinePoints[pointsCounter].Point.Y - maxValue) < 1e-5f)
					{
						y += baseDifference;
					}

					newPolylinePoints[pointsCounter] = new PolylinePoint(new Vector2D(polylinePoints[pointsCounter].Point.X, y), polylinePoints[pointsCounter].Color);
				}

				lines[linesCounter] = new PolylinePoints(newPolylinePoints);
			}

			return new PolylineSheet(lines);
		}
	}
}
