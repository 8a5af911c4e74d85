/*
 * Animates a progress bar between two values over a duration. The from, to, duration and size
 * texts are resolved through the message and parsed with the invariant culture, so "0.5" always
 * uses a dot. The interpolation callback both computes each value and writes it to the bar. _bar
 * and _size are fields set by the latest CreateAction and read by Interpolation.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using Evtero.Actions.Interval;
using Evtero.Scene.V3.Widgets;
using Evtero.Utils;
using Evtero;
using System.Globalization;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class ProgressBarInterpolatorExec : BaseActionExec
    {
        private readonly string _condition;
        private readonly string _resId;
        private readonly string _from;
        private readonly string _to;
        private readonly string _duration;
        private readonly string _sizeString;
        /// <summary>
        /// Set in CreateAction and read in Interpolation during the action's run.
        /// </summary>
        private ProgressBarNode _bar;
        private float _size;

        public ProgressBarInterpolatorExec(string condition, string resId, string fromValue, string toValue, string duration, string size)
        {
            _condition = condition;
            _resId = resId;
            _from = fromValue;
            _to = toValue;
            _duration = duration;
            _sizeString = size;
        }

        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            var conditionResult = _condition.GetCondition(context.Message);
            if (!conditionResult)
            {
                return new EmptyIntervalAction();
            }

            _bar = GetResource<ProgressBarNode>(_resId, context.Message);
            // Parsing with the invariant culture keeps decimal input the same whatever the device
            // locale, and text that is not a number throws FormatException.
            var fromValue = float.Parse(_from.ModifyName(context.Message), CultureInfo.InvariantCulture);
            var toValue = float.Parse(_to.ModifyName(context.Message), CultureInfo.InvariantCulture);
            var duration = float.Parse(_duration.ModifyName(context.Message), CultureInfo.InvariantCulture);
            // Stored in a field rather than a local because Interpolation needs it on every frame.
            _size = float.Parse(_sizeString.ModifyName(context.Message), CultureInfo.InvariantCulture);

            // Interpolation is passed as the callback, so every step of the action updates the bar
            // as a side effect.
            var action = new InterpolateIntervalAction<float>().WithParameters(
                duration, fromValue, toValue, Interpolation);
            return action;
        }

        /// <summary>
        /// Computes the value between the two endpoints for the given amount and pushes it to the
        /// bar's Numeric together with 0 and _size. It then returns the value to the action.
        /// </summary>
        private float Interpolation(float fromProgress, float toProgress, float amount)
        {
            var value = MathHelper.LinearInterpolation(fromProgress, toProgress, amount);
            _bar.Numeric.SetValues(0, value, _size);
            return value;
        }
    }
}
