/*
 * Free-spin variant that switches to the wild animation when a wild icon sits on any winning line.
 * That animation is framed by lowering and replaying the free-spin sound. In every other case it
 * defers to FreeSpinNoWinLineAction.Build, which also covers the no-lines case.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines
{
	class FreeSpinNoWinLineWildsAction : FreeSpinNoWinLineAction
	{
		/// <summary>
		/// fsSound is private in the base and is kept again here; _viewReels is inherited, since
		/// the base declares it protected.
		/// </summary>
		readonly BaseSoundSceneObject _fsSound;
		readonly FastString _animation;
		readonly List<int> _wilds;

		public FreeSpinNoWinLineWildsAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, BaseSoundSceneObject winSound, BaseSoundSceneObject fsSound, FastString animation, List<int> wilds) : base(engine, viewReels, winLines, lineModel, lineRenderer, config, winSound, fsSound)
		{
			_fsSound = fsSound;
			_animation = animation;
			_wilds = wilds;
		}

		protected override AbstractIntervalAction Build()
		{
			// The length test short-circuits the wild scan when there are no winning lines.
			if (WinLines.Length > 0 && NoWinLinesUtils.IsWildOnWinLines(WinLines, _viewReels, _wilds))
			{
				var wildAction = new WildAnimationBuilder(Engine, LineRenderer, Config, LineModel, WinSound, WinLines, _viewReels, _wilds, _animation);
				return new SeriesAction(new LowSoundAction(_fsSound),
					wildAction.BuildWildAnimation(),
					new PlaySoundAction(_fsSound));
			}
			return base.Build();
		}
	}
}
