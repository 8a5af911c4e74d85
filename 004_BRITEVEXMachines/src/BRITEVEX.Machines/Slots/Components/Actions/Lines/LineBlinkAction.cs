/*
 * Blinks whatever lines are on the renderer by animating their alpha. Each iteration fades from
 * 0xff to 0x00 and back, and each half takes _duration. When _fade is set, a final fade-out leaves
 * the lines invisible. Every interpolation step raises ValueChange, and OnAlphaChanged writes that
 * alpha into each drawable line's color.
 */
using Evtero;
using Evtero.Actions;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    class LineBlinkAction : BaseAction
    {
        private readonly IReelsLinesObject _renderer;
        private readonly float _duration;
        protected readonly int _iterations;
        protected readonly bool _fade;

        public LineBlinkAction(IReelsLinesObject renderer, float duration, int iterations, bool fade = false)
        {
            _renderer = renderer;
            _duration = duration;
            _iterations = iterations;
            _fade = fade;
        }

        protected override AbstractIntervalAction Build()
        {
            var fadeOutAction = CreateInterpolateAction(0xff, 0x00);
            var fadeInAction = CreateInterpolateAction(0x00, 0xff);
            // Example: a duration of 0.5 with 3 iterations gives three 1-second out-and-in cycles.
            var repeat = new RepeatAction(new SequenceAction(fadeOutAction, fadeInAction), (uint) _iterations);

            // With _fade, the same fade-out instance runs once more after the repeat, so the
            // sequence ends at alpha 0.
            return _fade
                ? new SequenceAction(repeat, fadeOutAction)
                : repeat;
        }

        private void OnAlphaChanged(byte alpha)
        {
            foreach (var t in _renderer.DrawableLines)
            {
                var c = t.Color;
                t.Color = new Color(c.R, c.G, c.B, alpha);
            }
        }

        protected Evtero.Actions.Interval.InterpolateIntervalAction<byte> CreateInterpolateAction(byte from, byte to)
        {
            // Linear byte interpolation: from 255 to 0 at amount 0.5 gives 255 + (-255 * 0.5) =
            // 127.5, which the cast turns into 127.
            var result = new Evtero.Actions.Interval.InterpolateIntervalAction<byte>()
                .WithParameters(_duration, from, to, (v1, v2, amount) => (byte) (v1 + (v2 - v1)*amount));

            result.ValueChange += OnAlphaChanged;

            return result;
        }
    }
}
