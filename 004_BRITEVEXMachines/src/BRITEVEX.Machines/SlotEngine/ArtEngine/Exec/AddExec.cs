/*
 * Art-engine step that attaches one art resource node to a container node when its condition holds
 * for the current message. Both ids go through BaseExec.GetResource, so message-dependent names
 * resolve before lookup; BaseActionExec then runs the returned action over frames.
 */
using Evtero.Actions.Interval;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.AnimationActions.Hierarchy;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class AddExec : BaseActionExec
    {
        private readonly string _condition;
        private readonly string _resId;
        private readonly string _holderId;

        public AddExec(string condition, string resId, string holderId)
        {
            _condition = condition;
            _resId = resId;
            _holderId = holderId;
        }

        protected override Evtero.Actions.AbstractIntervalAction CreateAction(AnimationContext context)
        {
            // A false condition yields an empty action rather than null, so it still runs through
            // the frame pulse before finishing.
            if (!_condition.GetCondition(context.Message))
                return new EmptyIntervalAction();

            var res = GetResource<AbstractNode>(_resId, context.Message);
            var holder = GetResource<ContainerNode>(_holderId, context.Message);
            // The message names whichever lookup failed, checking the resource first; when both
            // are missing only the resource id is named.
            if (res == null || holder == null)
                throw new ArtEngineException($"AddExec: no '{(res == null ? _resId : _holderId)}' among the art resources");
            return new AddChildToHolderAction(holder, res, true);
        }
    }
}
