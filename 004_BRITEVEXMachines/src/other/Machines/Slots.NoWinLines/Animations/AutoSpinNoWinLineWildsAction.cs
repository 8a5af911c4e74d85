/*
 * Auto-spin variant that gives wild symbols their own animation. When any winning line holds a
 * wild icon, it builds the WildAnimationBuilder animation, framed by lowering and replaying the
 * free-spin sound. Otherwise it falls back to AutoSpinNoWinLineAction.Build, which handles both
 * the empty case and plain lines.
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
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines
{
	internal class AutoSpinNoWinLineWildsAction : AutoSpinNoWinLineAction
	{
		/// <summary>
		/// The base keeps its viewReels and fsSound fields private, so the same references are
		/// stored again here for Build.
		/// </summary>
		readonly List<List<int>> _viewReels;
		readonly BaseSoundSceneObject _fsSound;
		readonly List<int> _wildIcons;
		readonly FastString _animation;

		public AutoSpinNoWinLineWildsAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, BaseSoundSceneObject winSound, BaseSoundSceneObject fsSound, List<int> wildIcons, FastString animation) : 
		base(engine, viewReels, winLines, lineModel, lineRenderer, config, winSound, fsSound)
		{			
			_viewReels = viewReels;
			_fsSound = fsSound;
			_wildIcons = wildIcons;
			_animation = animation;
		}

		protected override AbstractIntervalAction Build()
		{
			// The length test comes first, so the wild scan is skipped when nothing won.
			if (WinLines.Length > 0 && NoWinLinesUtils.IsWildOnWinLines(WinLines, _viewReels, _wildIcons))
			{
				var wildAction = new WildAnimationBuilder(Engine, LineRenderer, Config, LineModel, WinSound, WinLines, _viewReels, _wildIcons, _animation);
				return new SeriesAction(new LowSoundAction(_fsSound),
					wildAction.BuildWildAnimation(),
					new PlaySoundAction(_fsSound));
			}
			return base.Build();
		}
	}
}
