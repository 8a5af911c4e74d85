/*
 * Plays the free-spin win presentation: the win sound starts, all winning lines blink through an
 * overridable hook, and the sound stops. With no winning lines it only waits the configured no-win
 * delay.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    class FreeSpinLineAction : BaseWinLineAction
    {
        public FreeSpinLineAction(ReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, BaseSoundSceneObject winSound)
            : base(engine, winLines, lineModel, lineRenderer, config, winSound)
        {
        }

        protected override AbstractIntervalAction Build ()
        {

            // The blink hook is not called in this branch, so an override must not rely on running
            // for every spin.
            if (WinLines.Length == 0)
            {
                return new DelayAction(Config.NoWinDelay);
            }

            var lines = GetColoringLines();

            return new SequenceAction (
                new PlaySoundAction(WinSound),
                AllLineBlinkAction(lines),
                new StopSoundAction(WinSound)
                );
        }

        /// <summary>
        /// Overridden by the expanding-wild variant to run wild animations alongside the blink.
        /// </summary>
        protected virtual AbstractIntervalAction AllLineBlinkAction(IEnumerable<ColoringLine> lines)
        {
            return new AllLinesBlinkAction(Engine, lines, LineRenderer, Config);
        }
    }
}
