/*
 * Produces a play-once sound action for a SoundPlayerNode found through the message. The result is
 * an empty action when the condition is false or no such node is found, so the step still
 * completes.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.Slots.Components.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class PlaySoundExec : BaseActionExec
    {
        private readonly string _resId;
        private readonly string _condition;

        public PlaySoundExec(string condition, string resId)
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

            var res = GetResource<SoundPlayerNode>(_resId, context.Message);
            if(res == null)
                return new EmptyIntervalAction();

            // The action receives the node through a lambda that returns the node captured here.
            return new PlaySoundOnceAction(() => res);
        }
    }
}
