/*
 * Produces a delay action whose length comes from the message, or an empty action when the
 * condition evaluated against the message is false.
 */
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class DelayExec : BaseActionExec
    {
        private readonly string _delay;
        private readonly string _condition;

        public DelayExec(string condition, string delay)
        {
            _delay = delay;
            _condition = condition;
        }

        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            var conditionResult = _condition.GetCondition(context.Message);

            if (!conditionResult)
            {
                return new EmptyIntervalAction();
            }

            // The delay text goes through ModifyName and is then parsed with int.Parse. A result
            // such as "500" gives DelayAction(500), and non-integer text throws FormatException.
            return new DelayAction(int.Parse(_delay.ModifyName(context.Message)));
        }
    }
}
