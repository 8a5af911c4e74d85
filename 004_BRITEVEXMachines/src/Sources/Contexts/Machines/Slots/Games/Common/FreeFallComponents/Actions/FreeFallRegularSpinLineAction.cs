/*
 * Reduces the regular no-win line action to a single pass. The constructor converts the animation
 * name to FastString for the base, and Build replaces the base sequence with the win sound played
 * around one blink of all lines.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

namespace BRITEVEX.Machines.Slots.Games.Common.FreeFallComponents.Actions
{
    internal class FreeFallRegularSpinLineAction : RegularSpinNoWinLineAction
    {
        public FreeFallRegularSpinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel,
            IReelsLinesObject lineRenderer, ISpinConfig config, string animation, List<int> wildIcons, BaseSoundSceneObject sound)
            : base(engine, viewReels, winLines, lineModel, lineRenderer, config, (FastString)animation, wildIcons, sound)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            // With no winning lines an EmptyAction is returned, so the win sound is not started at
            // all.
            if (WinLines.Length == 0)
                return new EmptyAction();

            // The win sound is started before the blink and stopped after it, so it is heard only
            // for the length of the blink.
            return new SeriesAction(
                new PlaySoundAction(WinSound),
                AllLineBlinkAction(),
                new StopSoundAction(WinSound));
        }
    }
}
