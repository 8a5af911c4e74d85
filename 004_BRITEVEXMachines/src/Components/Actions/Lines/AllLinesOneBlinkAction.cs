/*
 * A single-blink variant of the all-lines blink. It clears the renderer, adds the lines, blinks
 * them using the config's duration and iteration count, and clears again. When there are no lines,
 * it returns an empty zero-length action.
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
    internal class AllLinesOneBlinkAction : AllLinesBlinkAction
    {
        public AllLinesOneBlinkAction(ReelEngine engine, IEnumerable<ColoringLine> lines, IReelsLinesObject lineRenderer, ISpinConfig config)
            : base(engine, lines, lineRenderer, config)
        {
        }

        protected override AbstractIntervalAction Create()
        {
            if (!Lines.Any())
            {
                return new EmptyIntervalAction(0);
            }
            // Clearing before drawing keeps earlier lines off screen during the blink, and
            // clearing afterwards leaves nothing drawn.
            return new SequenceInterval(new ClearLinesAction(LineRenderer),
                AddDrawableLines(Lines),
                new LineOneBlinkAction(LineRenderer, Config.BlinkDuration, Config.BlinkIterations),
                new ClearLinesAction(LineRenderer));
        }
    }
}
