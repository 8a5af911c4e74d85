/*
 * Builds an interval action that moves a node from a start node to a target node over a fixed
 * duration. When no start id is given, the moved node's own position is the start. The
 * interpolation defaults to linear, but a function stored in the message under _func can replace
 * it.
 */
using System;
using Evtero;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class MoveExec : BaseActionExec
    {
        private readonly string _condition;
        private readonly string _resId;
        private readonly string _fromId;
        private readonly string _toId;
        private readonly string _duration;
        private readonly string _func;

        public MoveExec(string condition, string resId, string toId, string duration, string fromId = null,
            string func = null)
        {
            _condition = condition;
            _resId = resId;
            _fromId = fromId;
            _toId = toId;
            _duration = duration;
            _func = func;
        }

        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            var conditionResult = _condition.GetCondition(context.Message);
            if (!conditionResult)
            {
                return new EmptyIntervalAction();
            }

            // A blank from-id leaves from null, and the constructor call below then falls back to
            // res itself.
            var from = string.IsNullOrWhiteSpace(_fromId) ? null : GetResource<AbstractNode>(_fromId, context.Message);
            var to = GetResource<AbstractNode>(_toId, context.Message);
            var res = GetResource<AbstractNode>(_resId, context.Message);
            // The duration is parsed from the raw text without ModifyName, so it must be a literal
            // integer.
            var duration = int.Parse(_duration);

            // Default linear blend: with a=(0,0), b=(10,20) and c=0.5, the result is (5,10).
            Func<Vector2D, Vector2D, float, Vector2D> inter =
                (a, b, c) => a + (b - a) * c;

            if (!string.IsNullOrEmpty(_func))
            {
                // A non-empty _func names a message entry of the same delegate type, which
                // replaces the default.
                inter = context.Message.GetMessage<Func<Vector2D, Vector2D, float, Vector2D>>(_func);
            }

            var act = new MoveFromToObjectAction(res, from ?? res, to);
            var action = act.WithInterpolateFunction(inter);
            var moveAction = action.WithDuration(duration);
            return moveAction;
        }
    }
}
