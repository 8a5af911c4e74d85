/*
 * Win-line action whose Build wraps a single SingleLineBlinkAction in a SeriesAction inside a
 * RepeatInterval with count 0, inside an outer SeriesAction. CreateAnimationItem gives that blink
 * its content. It turns each distinct cell index on the win lines into a reel and a row, and keeps
 * only the cells whose view symbol is 0. For each kept cell it adds a yellow bound line and an
 * icon entry.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Bonus
{
	class SilentLoopPostBonusBlinkingLineAction : BaseAnimWinLineAction
	{
		public SilentLoopPostBonusBlinkingLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, string animation, SoundPlayerNode winSound) : base(engine, winLines, viewReels, lineModel, lineRenderer, config, winSound, animation)
		{
		}

		/// <summary>
		/// Takes a FastString animation name and forwards its String to the string constructor.
		/// </summary>
		public SilentLoopPostBonusBlinkingLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, SoundPlayerNode winSound) : this(engine, viewReels, winLines, lineModel, lineRenderer, config, animation.String, winSound)
		{
		}

		protected override AbstractIntervalAction Build()
		{
			var blinkAction = new List<AbstractIntervalAction>
			{
				new SingleLineBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config, Animation, CreateAnimationItem())
			};

			return new SeriesAction(new RepeatInterval(new SeriesAction(blinkAction), 0));
		}

		private AnimationLinesDataItem CreateAnimationItem()
		{
			var result = new AnimationLinesDataItem();

            
			// Distinct makes a cell shared by several win lines add its line and icon only once.
			foreach (var lineIndex in WinLines.SelectMany(p => p.IconsIndexes).Distinct())
			{
				// Cell indexes run row by row. Example with 5 reels: index 12 gives reel 12 % 5 =
				// 2 and row 12 / 5 = 2.
				var reelId = lineIndex % Engine.ReelConfig.ReelCount;
				var row = lineIndex / Engine.ReelConfig.ReelCount;
				var index = ViewReels[reelId][row];

				// Only cells showing symbol id 0 are highlighted; all others are skipped.
				if (index == 0)
				{
					result.LinesBatch.Add(new ColoringLine(Color.Yellow, LineModel.GetSymbolBoundLine(lineIndex).Line));
					result.IconsBatch.Add(new IconIndex(reelId, row, index, true));
				}
			}

			return result;
		}
	}
}
