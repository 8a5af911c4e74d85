/*
 * Builds the free-spin win-line animation for the no-win-lines slot. When there are winning lines,
 * the base animation is wrapped between lowering the free-spin sound and playing it again. With no
 * lines, the base result is returned as is. Outlines are colored per symbol through
 * NoWinLinesUtils.
 */
using System.Collections.Generic;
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
	class FreeSpinNoWinLineAction : FreeSpinLineAction
	{
		/// <summary>
		/// Protected rather than private so FreeSpinNoWinLineWildsAction can use it in its wild
		/// check.
		/// </summary>
		protected readonly List<List<int>> _viewReels;
		private readonly BaseSoundSceneObject _fsSound;

		public FreeSpinNoWinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			ISpinConfig config, BaseSoundSceneObject winSound, BaseSoundSceneObject fsSound)
			: base(engine, winLines, lineModel, lineRenderer, config, winSound)
		{			
			_viewReels = viewReels;
			_fsSound = fsSound;
		}

		protected override AbstractIntervalAction Build()
		{
			if (WinLines.Length == 0)
				return base.Build();

			// The sound is lowered first and played again only after the whole base animation has
			// finished.
			return new SeriesAction(new LowSoundAction(_fsSound),
				base.Build(),
				new PlaySoundAction(_fsSound));
		}

		protected override IEnumerable<ColoringLine> GetColoringLines()
		{
			return NoWinLinesUtils.GetColoringLines(WinLines, _viewReels, Engine, LineModel);
		}
	}
}
