/*
 * Returns an action that removes a resource node, found through the message, from its holder. When
 * the condition evaluated against the message is false, it returns an empty action instead.
 */
using XLog;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.AnimationActions.Hierarchy;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class RemoveExec : BaseActionExec
    {
        private readonly string _condition;
        private readonly string _resId;

        public RemoveExec(string condition, string resId)
        {
            _condition = condition;
            _resId = resId;
        }

        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            var conditionResult = _condition.GetCondition(context.Message);
            if (!conditionResult)
            {
                return new EmptyIntervalAction();
            }
            var res = GetResource<AbstractNode>(_resId, context.Message);
            // The resource is passed to the action as found, without a null check here.
            return new RemoveChildFromHolderAction(res, true);
        }

        /// <summary>
        /// Logger named "RemoveExec"; no shown code in this class writes to it.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger("RemoveExec");
    }
}
