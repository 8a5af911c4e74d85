/*
 * Begin-free-spin line action for free fall slots. It changes only how each single winning line is
 * animated with its sound and blink.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents.Actions
{
    internal class FreeFallBeginFreeSpinLineAction : BeginFreeSpinNoWinLineAction
    {
        public FreeFallBeginFreeSpinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer,
            ISpinConfig config, string animation, SoundPlayerNode winLinesSound, SoundPlayerNode spinSound, IEnumerable<int> scatterIcons) : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, winLinesSound, spinSound, scatterIcons)
        {
        }

        /// <summary>
        /// Called for each animation item. The line action gets an empty int array and the shared
        /// FreeFallConstants.AnimationName, so every single-line blink built here uses the same
        /// animation name whatever the line.
        /// </summary>
        protected override AbstractIntervalAction CreateSingleLineSoundBlinkAction(AnimationLinesDataItem animationItem)
        {
            return new SingleLineSoundBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config,
                Animation,
                animationItem,
                new int[] { }, FreeFallConstants.AnimationName);
        }
    }
}
