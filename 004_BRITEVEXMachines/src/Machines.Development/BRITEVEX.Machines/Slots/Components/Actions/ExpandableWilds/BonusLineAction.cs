/*
 * Adds expanding wilds to the bonus win-line presentation. The qualifying reels are fixed when the
 * action is constructed. Build starts their expand animations, runs the inherited bonus sequence,
 * then stops the wild animations. _reelActivatorParameters holds the animations currently running:
 * Build sets it, the AllLinesBlinkAction override replaces it, and Build reads it again, so the
 * order of these steps matters.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.ExpandableWilds
{
    class BonusLineAction : Lines.BonusLineAction
    {
        /// <summary>
        /// Running wild animations. Each step replaces this list and never changes it in place, so
        /// a stop action that captured an earlier list keeps that list.
        /// </summary>
        private List<ReelActivatorParameters> _reelActivatorParameters = new List<ReelActivatorParameters>();

        private readonly List<List<int>> _viewReels;
        private readonly List<int> _wildIcons;
        private readonly IWildEnumerator _wildEnumerator;
        private readonly IReelAnimationActivator _wildActivator;
        private readonly List<int> _wildReels;
        private readonly int _reelCount;

        public BonusLineAction(
            ReelEngine engine,
            List<List<int>> viewReels,
            IEnumerable<Line> winLines,
            ILineModel lineModel,
            IReelsLinesObject lineRenderer,
            ISpinConfig config,
            FastString animation,
            List<int> wildIcons,
            BaseSoundSceneObject winSound,
            IWildEnumerator wildEnumerator,
            IReelAnimationActivator wildActivator)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winSound)
        {
            _viewReels = viewReels;
            _wildIcons = wildIcons;
            _wildEnumerator = wildEnumerator;
            _wildActivator = wildActivator;
            _reelCount = Engine.ReelConfig.ReelCount;
            // Computed once from the win lines the base constructor stored; Build and the blink
            // override both reuse it.
            _wildReels = ExpandableWildHelper.GetExpandableWildReels(_viewReels, WinLines, _wildIcons, wildEnumerator, _reelCount);
        }

        protected override AbstractIntervalAction Build()
        {
            var expandWildAction = ExpandableWildHelper.ExpandWildAction(_viewReels, _wildIcons, _wildEnumerator, _wildActivator,
                _wildReels);
            // Must be stored before base.Build() runs, because that call invokes the
            // AllLinesBlinkAction override below, which treats this field as the set to stop and
            // then replaces it.
            _reelActivatorParameters = expandWildAction.Item1;
            // Arguments evaluate left to right, so the final stop receives the list set by the
            // override during base.Build(), not the expand set stored just above.
            return new SeriesAction(
                expandWildAction.Item2,
                base.Build(),
                ExpandableWildHelper.GetStopWildAction(_wildActivator, _reelActivatorParameters)
            );
        }

        protected override AbstractIntervalAction AllLinesBlinkAction()
        {
            var allLinesBlinkWildAction = ExpandableWildHelper.AllLinesBlinkAction(base.AllLinesBlinkAction(), _reelActivatorParameters, _viewReels, WinLines,
                _wildIcons, _wildEnumerator, _wildActivator, _wildReels, _reelCount);
            // The cycling animations started by the blink step become the current set, and the
            // stop appended next ends them after the blink.
            _reelActivatorParameters = allLinesBlinkWildAction.Item1;
            return new SeriesAction(
                allLinesBlinkWildAction.Item2,
                ExpandableWildHelper.GetStopWildAction(_wildActivator, _reelActivatorParameters)
            );
        }
    }
}
