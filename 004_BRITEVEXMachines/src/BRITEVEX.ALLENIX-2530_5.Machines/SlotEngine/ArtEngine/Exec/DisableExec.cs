/*
 * Sets a widget's Disabled flag from an expression once the condition on the message holds. The
 * widget id and the expression are both resolved through the message, and the step always
 * completes synchronously within Exec.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using Evtero.Scene.V3.Widgets;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class DisableExec : BaseExec
    {
        private readonly string _condition;
        private readonly string _resId;
        private readonly string _disabled;

        public DisableExec(string condition, string resId, string disabled)
            : base(null)
        {
            _condition = condition;
            _resId = resId;
            _disabled = disabled;
        }

        public override void Exec(AnimationContext context)
        {
            var conditionResult = _condition.GetCondition(context.Message);
            if (!conditionResult)
            {
                context.Ended();
                return;
            }
            base.Exec(context);

            // A missing widget still ends the step, so the chain moves on without changing
            // anything.
            var res = GetResource<WidgetNode>(_resId, context.Message);
            if (res == null)
            {
                Ended(context);
                return;
            }
            var disabled = _disabled.ModifyName(context.Message);
            // The expression text comes from ModifyName and is evaluated by MathParser.ProcessIf.
            // That result becomes the widget's Disabled value.
            res.Disabled = MathParser.ProcessIf(disabled);
            Ended(context);
        }

        /// <summary>
        /// Runs on both paths after base.Exec. It signals completion first and then unregisters
        /// this executor from Executing.
        /// </summary>
        private void Ended(AnimationContext context)
        {
            context.Ended();
            context.Executing.Remove(this);
        }
    }
}
