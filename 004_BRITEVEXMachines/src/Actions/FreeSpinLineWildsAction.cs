/*
 * Chooses between a wild-specific animation and the ordinary free-spin line animation. When there
 * is at least one win line and any of the given wild ids lies on a win line in the view reels,
 * WildAnimationBuilder builds the animation from the same engine, renderer, config, model, sound
 * and lines. Otherwise the base Build runs unchanged.
 */
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using SM.ReelsEngine;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;
using ReelsEngine.BaseGame.Config;
using Evtero.Scene.V3;
using Evtero.Actions.Interval;
using ReelsEngine.BaseGame;
using BRITEVEX.AnimationActions;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    internal class FreeSpinLineWildsAction : FreeSpinLineAction
    {
        private readonly string _animation;
        private readonly List<List<int>> _viewReels;
        private readonly List<int> _wilds;
        /// <summary>
        /// This is optional and may stay null; it is passed to WildAnimationBuilder as is.
        /// </summary>
        private readonly List<int> _playedNonWilds;

        public FreeSpinLineWildsAction(ReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, SoundPlayerNode winSound, List<List<int>> viewReels,
            string animation, List<int> wilds, List<int> playedNonWilds = null)
            : base(engine, winLines, lineModel, lineRenderer, config, winSound)
        {
            _viewReels = viewReels;
            _animation = animation;
            _wilds = wilds;
            _playedNonWilds = playedNonWilds;
        }

        protected override AbstractIntervalAction Build()
        {
            // The length test comes first, so the wild scan is skipped entirely when there are no
            // win lines.
            if (WinLines.Length != 0 && NoWinLinesUtils.IsWildOnWinLines(WinLines, _viewReels, _wilds))
            {
                WildAnimationBuilder wildAnimationBuilder = new WildAnimationBuilder(Engine, LineRenderer,
                    Config, LineModel, WinSound, WinLines, _viewReels, _wilds,
                    _animation, _playedNonWilds, false);
                return wildAnimationBuilder.BuildWildAnimation(false);
            }
            return base.Build();
        }
    }
}
