/*
 * Builds the line-win presentation for a free fall auto spin. With no winning lines it only waits
 * the configured no-win delay. Otherwise it pauses the free spin sound, restarts the win sound and
 * blinks all winning lines at once.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Animations;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents.Actions
{
    internal class FreeFallAutoSpinAction : AutoSpinNoWinLineAction
    {
        /// <summary>
        /// Free spin sound is kept here so that Build can pause it while the win sound plays.
        /// </summary>
        protected readonly SoundPlayerNode _fsSound;

        public FreeFallAutoSpinAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config,
            SoundPlayerNode winSound, SoundPlayerNode fsSound)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, winSound, fsSound)
        {
            _fsSound = fsSound;
        }

        protected override AbstractIntervalAction Build()
        {
            if (WinLines.Length == 0)
            {
                return new DelayAction(Config.NoWinDelay); 
            }

            // The steps run in order. Stopping the win sound before playing it restarts the sound
            // from the beginning if an earlier win is still playing, and the free spin sound is
            // already paused by then.
            return new SequenceInterval(
                new PauseSoundAction(_fsSound),
                new StopSoundAction(WinSound),
                new PlaySoundAction(WinSound), 
                new AutoSpinAllLinesBlinkAction(Engine, GetColoringLines(), LineRenderer, Config, true)
            );
        }
    }
}
