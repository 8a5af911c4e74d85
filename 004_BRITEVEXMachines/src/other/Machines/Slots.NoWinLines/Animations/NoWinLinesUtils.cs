/*
 * Shared helpers for the no-win-lines actions. They turn winning lines into colored symbol
 * outlines, pick a symbol's outline color from the line model, and test whether a wild symbol lies
 * on any winning line. Cells are numbered row-major across reels and split back into reel and row
 * by modulo and division.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines
{
	internal static class NoWinLinesUtils
	{
		public static IEnumerable<ColoringLine> GetColoringLines(IEnumerable<Line> winLines, List<List<int>> viewReels, ReelEngine engine, ILineModel lineModel)
		{			
			var coloringLines = new List<ColoringLine>();

			// Distinct gives a cell shared by several winning lines only one outline.
			var icons = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();

			foreach (var icon in icons)
			{
				// Example with 5 reels: cell 7 maps to reel 7 % 5 = 2 and row 7 / 5 = 1, so it
				// reads viewReels[2][1].
				var iconID = viewReels[icon % engine.ReelConfig.ReelCount][icon / engine.ReelConfig.ReelCount];
				var boundColor = GetBoundColor(iconID, lineModel);
				coloringLines.Add(new ColoringLine(boundColor, lineModel.GetSymbolBoundLine(icon).Line));
			}

			return coloringLines;
		}

		public static Color GetBoundColor(this int index, ILineModel lineModel)
		{			
			var noWinLinesLineModel = lineModel as NoWinLinesLineModel;
			// Any line model other than NoWinLinesLineModel, including null, gives white outlines.
			if (noWinLinesLineModel == null)
				return Color.White;
			// Takes the first color entry of the symbol's color data, so that data must hold at
			// least one entry.
			return noWinLinesLineModel.GetColorData(index)[0].Color;
		}

		public static bool IsWildOnWinLines(IEnumerable<Line> winLines, IReadOnlyList<List<int>> viewReels, IReadOnlyList<int> wilds)
		{
			// The reel count here is viewReels.Count rather than the engine's ReelCount, so
			// viewReels must hold exactly one list per reel for the cell mapping to match
			// GetColoringLines.
			return winLines.Any(winLine => winLine.IconsIndexes.Any(icon => wilds.Contains(viewReels[icon % viewReels.Count][icon / viewReels.Count])));
		}
	}
}
