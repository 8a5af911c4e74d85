/*
 * Builds the regular-spin win animation for Diamond Life. With no win lines it returns an empty
 * action. Otherwise it stops and replays the win sound, blinks all coloured lines together, then
 * blinks each win line on its own, except the one with index 0. Every single-line blink uses the
 * animation named "anim0".
 */
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Views.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.Lines;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Game318.Actions
{
    class DiamondLifeRegularSpinLineAction : RegularSpinNoWinLineAction
    {
        public DiamondLifeRegularSpinLineAction(ReelsEngine.ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ISpinConfig config, FastString animation, List<int> wildIcons, BaseSoundSceneObject sound) : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, wildIcons, sound)
        {

        }

        protected override AbstractIntervalAction Build()
        {
            if (WinLines.Length == 0)
            {
                // Unlike the free-spin builders, which wait for Config.NoWinDelay, a losing
                // regular spin gets only an empty action.
                return new EmptyAction();
            }
            var cLines = GetColoringLines();
            var allLinesAction = new AllLinesBlinkAction(Engine, cLines, LineRenderer, Config);
            var linesList = new List<AbstractIntervalAction>
            {
                new StopSoundAction(WinSound),
                new PlaySoundAction(WinSound),
                allLinesAction
            };
            linesList.AddRange(WinLines.Where(p => p.LineIndex != 0).Select(GetSingleLineWithSoundAction));
            return new SeriesAction(linesList);
        }

        protected override AbstractIntervalAction GetSingleLineWithSoundAction(Line line)
        {
            // Passes the configured WildIcons, along with the fixed "anim0" name, to every
            // single-line blink.
            return new SingleLineSoundBlinkAction(Engine, WinLines, LineModel, LineRenderer, Config, Animation, GetAnimationItem(line), WildIcons, singleAnimName: "anim0");
        }
    }
}
