/*
 * Holds win data for line actions. The win lines are copied into an array once, in the
 * constructor. GetColoringLines drops lines with LineIndex 0 and maps each other line to
 * LineModel.GetLine(LineIndex - 1), so LineIndex 1 becomes the model's first line.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
	internal abstract class BaseWinLineAction : BaseLineAction
	{
		public BaseSoundSceneObject WinSound { get; private set; }
		public Line[] WinLines;
		public ILineModel LineModel;

		protected BaseWinLineAction(ReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, BaseSoundSceneObject winSound)
			: base(engine, lineRenderer, config)
		{
			WinSound = winSound;
			WinLines = winLines.ToArray();
			LineModel = lineModel;
		}

		protected virtual IEnumerable<ColoringLine> GetColoringLines()
		{
			// ToList evaluates the mapping immediately, so later changes to LineModel do not
			// affect lines already returned.
			return WinLines.Where(line => line.LineIndex != 0).Select(line => LineModel.GetLine(line.LineIndex - 1)).ToList();
		}
	}
}
