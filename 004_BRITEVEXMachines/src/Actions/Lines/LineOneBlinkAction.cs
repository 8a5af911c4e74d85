/*
 * Blinks the line renderer by interpolating from 0 to 255 and back to 0, repeated _iterations
 * times. When fade is set, one more 255-to-0 fade is appended, so the lines end fully faded out.
 */
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using SM.AnimationActions.Sprite;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
    internal class LineOneBlinkAction : LineBlinkAction
    {
        public LineOneBlinkAction(IReelsLinesObject renderer, float duration, int iterations, bool fade = false)
            : base(renderer, duration, iterations, fade)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            InterpolateIntervalAction<byte> fadeIn = CreateInterpolateAction(0, 255);
            InterpolateIntervalAction<byte> fadeOut = CreateInterpolateAction(255, 0);

            AbstractIntervalAction animateBlink = new RepeatInterval(new SequenceInterval(fadeIn, fadeOut), _iterations);
            if (!_fade)
            {
                return animateBlink;
            }
            // With fade on and, for example, 2 iterations, the steps are in, out, in, out, out.
            return new SequenceInterval(animateBlink, fadeOut);
        }
    }
}
