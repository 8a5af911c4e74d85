/*
 * An auto-spin variant of the all-lines blink. Each Build call creates a fresh clear, add and
 * blink sequence with a single blink iteration. _fade decides whether the lines end faded out.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    class AutoSpinAllLinesBlinkAction : AllLinesBlinkAction
    {
        protected readonly bool _fade;

        public AutoSpinAllLinesBlinkAction(ReelEngine engine, IEnumerable<ColoringLine> lines, IReelsLinesObject lineRenderer, ISpinConfig config, bool fade)
            : base(engine, lines, lineRenderer, config)
        {
            _fade = fade;
        }

        protected override AbstractIntervalAction Build()
        {
            var clear = new ClearLinesAction(LineRenderer);
            var add = AddDrawableLines(Lines);

            // With no lines this sequence still runs, so the renderer is cleared even when there
            // is nothing to add.
            return new SequenceAction(clear, add, new LineBlinkAction(LineRenderer, Config.BlinkDuration, 1, _fade));
        }
    }
}
