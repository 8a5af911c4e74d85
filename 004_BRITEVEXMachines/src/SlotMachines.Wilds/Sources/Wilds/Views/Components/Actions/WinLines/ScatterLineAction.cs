/*
 * Scatter presentation with expandable wilds. The constructor works out which reels hold
 * expandable wilds. Build runs the expand step, then the base scatter sequence, then a stop-wild
 * step. The overridden all-lines blink goes through ExpandableWildHelper, stores the parameters it
 * returns and adds a stop step for them. Activator parameters are held in a field that both steps
 * replace in turn.
 */
namespace BRITEVEX.Machines.Slots.Components.Actions.ExpandableWilds
{
    using System.Collections.Generic;
    using global::Evtero;
    using global::Evtero.Actions;
    using global::Evtero.Scene;
    using global::ReelsEngine;
    using global::ReelsEngine.BaseGame;
    using global::ReelsEngine.BaseGame.Config;
    using global::ReelsEngine.BaseGame.ReelNetAPI;
    using global::ReelsEngine.Lines;
    using global::ReelsEngine.ReelsSceneObjects;
    using Machines.Slots.Components.Actions.Lines;
    using Sounds;
    using Line = global::ReelsEngine.BaseGame.ReelNetAPI.Line;

    internal class ScatterLineAction : Lines.ScatterLineAction
    {
        /// <summary>
        /// Build first sets this from the expand step. AllLinesBlinkAction, called during
        /// base.Build, then replaces it with the parameters from the blink.
        /// </summary>
        private List<ReelActivatorParameters> _reelActivatorParameters;
        private readonly List<List<int>> _viewReels;
        private readonly List<int> _wildIcons;
		private readonly IWildEnumerator _wildEnumerator;
        private readonly IReelAnimationActivator _wildActivator;
        private List<int> _wildReels;
        private readonly int _reelCount;

		public ScatterLineAction(
			ReelEngine engine,
			List<List<int>> viewReels,
			IEnumerable<Line> winLines,
			ILineModel lineModel,
			IReelsLinesObject lineRenderer,
			ISpinConfig config,
			FastString animation,
			BaseSoundSceneObject winLinesSound,
			BaseSoundSceneObject spinSound,
			IEnumerable<int> scatterIcons,
			List<int> wildIcons,
			IWildEnumerator wildEnumerator,
			IReelAnimationActivator wildActivator)
			: base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
        {
            _viewReels = viewReels;
            _wildIcons = wildIcons;
            _wildEnumerator = wildEnumerator;
            _wildActivator = wildActivator;
            _reelCount = Engine.ReelConfig.ReelCount;
            _reelActivatorParameters = new List<ReelActivatorParameters>();
            // Computed once from the view reels and win lines that the base constructor holds.
            _wildReels = ExpandableWildHelper.GetExpandableWildReels(_viewReels, WinLines, _wildIcons, _wildEnumerator, _reelCount);
		}

        protected override AbstractIntervalAction Build()
        {
            var expandWildActions = ExpandableWildHelper.ExpandWildAction(_viewReels, _wildIcons, _wildEnumerator, _wildActivator, _wildReels);
            // This is set before base.Build, because the AllLinesBlinkAction override reached from
            // there passes this list to the helper.
            _reelActivatorParameters = expandWildActions.Item1;

            // C# evaluates arguments left to right, so base.Build runs before GetStopWildAction
            // reads the field. The final stop therefore uses the parameters that
            // AllLinesBlinkAction stored, not the ones from the expand step.
            return new SeriesAction(
                expandWildActions.Item2,
                base.Build(),
                ExpandableWildHelper.GetStopWildAction(_wildActivator, _reelActivatorParameters));
        }

        protected override AbstractIntervalAction AllLinesBlinkAction()
        {
            var blinkActions = ExpandableWildHelper.AllLinesBlinkAction(
                base.AllLinesBlinkAction(),
                _reelActivatorParameters,
                _viewReels,
                WinLines,
                _wildIcons,
                _wildEnumerator,
                _wildActivator,
                _wildReels,
                _reelCount);

            // Kept for the stop step just below and for the final stop step in Build.
            _reelActivatorParameters = blinkActions.Item1;
            // The wild animations started for the blink are stopped as soon as it ends, before the
            // win sound is stopped.
            return new SeriesAction(blinkActions.Item2, ExpandableWildHelper.GetStopWildAction(_wildActivator, _reelActivatorParameters));
        }
    }
}
