/*
 * Scatter-win animation for the no-win-lines slot. It splits the winning lines by LineIndex:
 * entries with index 0 draw the animation item's lines, and nonzero entries are treated as regular
 * lines. Everything is built as one series. The spin sound is stopped when no regular lines exist,
 * regular lines blink with the win sound, index-0 entries blink once, and the lines are cleared at
 * the end.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines
{
	class ScatterNoWinLineAction : ScatterLineAction
	{
		private readonly BaseSoundSceneObject _spinSound;

		public ScatterNoWinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, BaseSoundSceneObject winLinesSound, BaseSoundSceneObject spinSound, IEnumerable<int> scatterIcons) : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
		{			
			_spinSound = spinSound;
		}

		protected override AbstractIntervalAction Build()
		{
			if (WinLines.Length == 0)
				return new EmptyAction();

			var list = new List<AbstractIntervalAction>();

			// Example: indices {0, 3} set both flags, giving win sound, all-lines blink, stop
			// sound, item lines, one blink, clear. Only {0} gives stop spin sound, item lines, one
			// blink, clear.
			var containedIconIds = WinLines.Count(p => p.LineIndex == 0) > 0;
			var containedRegularIcons = WinLines.Count(p => p.LineIndex != 0) > 0;


			// The spin sound is stopped only when there are no regular lines; otherwise it is left
			// untouched.
			if (!containedRegularIcons)
			{
				list.Add(new StopSoundAction(_spinSound));
			}

			if (containedRegularIcons)
			{
				list.Add(new PlaySoundAction(WinSound));
				AllLinesBlinkAnimation(list);
				list.Add(new StopSoundAction(WinSound));
			}

			if (containedIconIds)
			{
				list.Add(AddDrawableLines(CreateAnimationItem().LinesBatch));
				// Blinks the freshly added item lines once for the configured BlinkDuration.
				list.Add(new LineBlinkAction(LineRenderer, Config.BlinkDuration, 1, false));
			}

			// The clear step is always last, whichever branches ran.
			list.Add(new ClearLinesAction(LineRenderer));

			return new SeriesAction(list);
		}

		/// <summary>
		/// Virtual hook for subclasses to change the blink step. By default it uses the per-symbol
		/// coloring from GetColoringLines.
		/// </summary>
		protected virtual void AllLinesBlinkAnimation(List<AbstractIntervalAction> actions)
		{						
			actions.Add(new AllLinesBlinkAction(Engine, GetColoringLines(), LineRenderer, Config));
		}
		
		protected override IEnumerable<ColoringLine> GetColoringLines()
		{
			return NoWinLinesUtils.GetColoringLines(WinLines, ViewReels, Engine, LineModel);
		}
	}
}
