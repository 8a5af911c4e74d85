/*
 * Shows every given line at once and blinks it. The action clears the renderer's current lines,
 * adds drawable versions of the given lines, then fades them out and in for the configured number
 * of iterations.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    class AllLinesBlinkAction : BaseLineAction
    {
        private AbstractIntervalAction _action;
        public IEnumerable<ColoringLine> Lines { get; private set; }

        public AllLinesBlinkAction(ReelEngine engine, IEnumerable<ColoringLine> lines, IReelsLinesObject lineRenderer, ISpinConfig config)
            : base(engine, lineRenderer, config)
        {
            Lines = lines;
            // The action is built once here, after Lines is set, and Build returns that same
            // instance each time it is called.
            _action = Create();
        }

        protected override AbstractIntervalAction Build()
        {
            return _action;
        }

        protected virtual AbstractIntervalAction Create()
        {
            // No lines gives an empty action, so nothing is cleared, added or blinked.
            if (!Lines.Any())
            {
                return new EmptyAction();
            }

            var clear = new ClearLinesAction(LineRenderer);
            var add = AddDrawableLines(Lines);

            return new SequenceAction(clear, add, new LineBlinkAction(LineRenderer, Config.BlinkDuration, Config.BlinkIterations));
        }
    }
}
