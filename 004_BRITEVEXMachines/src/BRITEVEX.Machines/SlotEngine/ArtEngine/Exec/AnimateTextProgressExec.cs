/*
 * Art-engine step that animates a text node's displayed number from one value to another over a
 * duration. The from, to and duration strings may carry message-dependent names, are resolved with
 * ModifyName and evaluated as arithmetic by MathParser, and the resulting action is run by
 * BaseActionExec on the frame pulse.
 */
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using BRITEVEX.AnimationActions.Text;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using SM.TextValueFormatter.Contracts;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class AnimateTextProgressExec : BaseActionExec
    {
        private readonly string _resId;
        private readonly string _fromValue;
        private readonly string _toValue;
        private readonly string _duration;
        private readonly string _condition;
        /// <summary>
        /// Optional formatter handed to the action; null passes through unchanged.
        /// </summary>
        private readonly IValueFormatter _valueFormatter;
        private readonly bool _immediately;
        private readonly bool _alwaysAnim;

        public AnimateTextProgressExec(string resId, string fromValue, string toValue, string duration, string condition,
            IValueFormatter valueFormatter = null, bool immediately = false, bool alwaysAnim = false)
        {
            _resId = resId;
            _fromValue = fromValue;
            _toValue = toValue;
            _duration = duration;
            _condition = condition;
            _valueFormatter = valueFormatter;
            _immediately = immediately;
            _alwaysAnim = alwaysAnim;
        }

        protected override Evtero.Actions.AbstractIntervalAction CreateAction(AnimationContext context)
        {
            if (!_condition.GetCondition(context.Message))
                return new EmptyIntervalAction();

            var node = GetResource<AbstractNode>(_resId, context.Message);
            if (node == null)
                throw new ArtEngineException($"AnimateTextProgressExec: no '{_resId}' among the art resources");

            // Values are expressions, not just numbers: if ModifyName turns the text into "100*3",
            // from becomes 300.
            var from = MathParser.Process(_fromValue.ModifyName(context.Message));
            var to = MathParser.Process(_toValue.ModifyName(context.Message));
            // A null or empty duration means 0 seconds; otherwise the evaluated double is narrowed
            // to float.
            var duration = string.IsNullOrEmpty(_duration)
                ? 0f
                : (float)MathParser.Process(_duration.ModifyName(context.Message));
            // Equal endpoints collapse the duration to 0 unless alwaysAnim is set, so 300 to 300
            // jumps straight to its end state.
            if (!_alwaysAnim && from.Equals(to))
                duration = 0f;

            // The last argument is the inverse of the immediately flag.
            return new AnimateTextProgressAction(node, from, to, duration, _valueFormatter, !_immediately);
        }
    }
}
