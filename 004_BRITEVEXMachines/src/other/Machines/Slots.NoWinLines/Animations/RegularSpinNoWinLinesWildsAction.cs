/*
 * Regular-spin variant that replaces only the all-lines blink step. When a wild icon lies on a
 * winning line, the WildAnimationBuilder animation is used instead.
 * RegularSpinNoWinLineAction.Build reuses that step in its repeat cycle, so the wild animation
 * also replays each cycle.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines
{
	class RegularSpinNoWinLineWildsAction : RegularSpinNoWinLineAction
	{
		public RegularSpinNoWinLineWildsAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, List<int> wildIcons, BaseSoundSceneObject sound) : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIcons, sound)
		{
		}

		protected override Evtero.Actions.AbstractIntervalAction AllLineBlinkAction()
		{
			// The length test skips the wild scan when there are no winning lines.
			if (WinLines.Length > 0 && NoWinLinesUtils.IsWildOnWinLines(WinLines, ViewReels, WildIcons))
			{
				var wildAction = new WildAnimationBuilder(Engine, LineRenderer, Config, LineModel, WinSound, WinLines, ViewReels, WildIcons, Animation);
				return wildAction.BuildWildAnimation();
			}
			return base.AllLineBlinkAction();
		}
	}
}
