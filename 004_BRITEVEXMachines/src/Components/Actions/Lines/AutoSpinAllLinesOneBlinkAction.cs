/*
 * Uses the same clear, draw, blink, clear sequence as the all-lines one-blink action, but the
 * blink runs exactly once whatever Config.BlinkIterations says. _fade is passed on, so a closing
 * fade-out can follow the blink. When there are no lines, an empty zero-length action is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions.Interval;
using ReelsEngine;
using ReelsEngine.Lines;
using SM.ReelsEngine;
using ReelsEngine.BaseGame.Config;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    internal class AutoSpinAllLinesOneBlinkAction : AutoSpinAllLinesBlinkAction
    {
        public AutoSpinAllLinesOneBlinkAction(ReelEngine engine, IEnumerable<ColoringLine> lines,
            IReelsLinesObject lineRenderer, ISpinConfig config, bool fade)
            : base(engine, lines, lineRenderer, config, fade)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            if (!Lines.Any())
            {
                return new EmptyIntervalAction(0);
            }
            return new SequenceInterval(new ClearLinesAction(LineRenderer),
                AddDrawableLines(Lines),
                new LineOneBlinkAction(LineRenderer, Config.BlinkDuration, 1, _fade),
                new ClearLinesAction(LineRenderer));
        }
    }
}
