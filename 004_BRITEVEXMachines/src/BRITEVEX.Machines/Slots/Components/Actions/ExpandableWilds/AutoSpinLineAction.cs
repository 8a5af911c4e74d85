/*
 * Adds expandable wild animation to the auto-spin win presentation for lines. The constructor
 * works out once which reels hold expandable wilds, using ExpandableWildHelper with the view reels
 * and the win lines. Build runs three steps in series: the wild expansion, the base win
 * presentation and stopping the wild animation. The blink override wraps the base blink in wild
 * handling and then clears the drawn lines. Both overrides replace _reelActivatorParameters with
 * what the helper returns, and each later step reads the newest list.
 */
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using Evtero.Actions;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.ExpandableWilds
{
	internal class AutoSpinLineAction : BRITEVEX.Machines.Slots.Components.Actions.Lines.AutoSpinLineAction
	{
		private List<ReelActivatorParameters> _reelActivatorParameters;
		private readonly List<List<int>> _viewReels;
		private readonly List<int> _wildIcons;
		private readonly IWildEnumerator _wildEnumerator;
		private readonly IReelAnimationActivator _wildActivator;
		private List<int> _wildReels;
		private readonly int _reelCount;

		public AutoSpinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, List<int> wildIcons, BaseSoundSceneObject winSound, IWildEnumerator wildEnumerator, IReelAnimationActivator wildActivator)
			: base(engine, winLines, lineModel, lineRenderer, config, winSound)
		{
			_viewReels = viewReels;
			_wildIcons = wildIcons;
			_wildEnumerator = wildEnumerator;
			_wildActivator = wildActivator;

			_reelActivatorParameters = new List<ReelActivatorParameters>();
			_reelCount = Engine.ReelConfig.ReelCount;
			// Computed once here, so the wild reel set is fixed for this action's lifetime and
			// shared by Build and the blink step.
			_wildReels = ExpandableWildHelper.GetExpandableWildReels(_viewReels, WinLines, _wildIcons, _wildEnumerator, _reelCount);
		}

		protected override AbstractIntervalAction Build()
		{
			var wildInfo = ExpandableWildHelper.ExpandWildAction(_viewReels, _wildIcons, _wildEnumerator, _wildActivator, _wildReels);
			// Assigned before base.Build() runs, because base.Build() calls the AllLineBlinkAction
			// override, which passes this list to the helper.
			_reelActivatorParameters = wildInfo.Item1;
			// Arguments are evaluated left to right. When there are win lines, base.Build() has
			// already reassigned _reelActivatorParameters, so the stop action gets the list that
			// the blink helper returned.
			return new SeriesAction(wildInfo.Item2, base.Build(),
				ExpandableWildHelper.GetStopWildAction(_wildActivator, _reelActivatorParameters));
		}

		protected override AbstractIntervalAction AllLineBlinkAction(bool fade)
		{
			// The base blink fades only when no reel holds an expandable wild, whatever value the
			// caller passed for fade.
			var wildInfo = ExpandableWildHelper.AllLinesBlinkAction(base.AllLineBlinkAction(_wildReels.Count == 0),
				_reelActivatorParameters, _viewReels, WinLines, _wildIcons, _wildEnumerator, _wildActivator, _wildReels,
				_reelCount);
			_reelActivatorParameters = wildInfo.Item1;
			return new SeriesAction(wildInfo.Item2, new ClearLinesAction(LineRenderer));
		}
	}
}
