/*
 * Animation step that starts a named feature through the slot event dispatcher when its condition
 * holds against the message. Otherwise it plays an empty action, so the sequence continues with no
 * effect.
 */
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using EventBus;
using Evtero;
using Evtero.Actions.Interval;
using BRITEVEX.SlotEventDispatcher;
using FeatureStart = BRITEVEX.Machines.Slots.Games.Common.FeatureManager.AbstractAction.StartFeatureAction;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class StartFeatureExecutor : BaseActionExec
    {
        private readonly ISlotEventDispatcher _slotEventDispatcher;
        private readonly string _featureName;
        private readonly int _featureId;
        private readonly string _condition;

        /// <summary>
        /// The base receives null for its first argument, and the frame pulse for its second.
        /// </summary>
        public StartFeatureExecutor(string condition, string featureName, int featureId, ISlotEventDispatcher slotEventDispatcher, IFramePulse pulse) : base(null, pulse)
        {
            _condition = condition;
            _featureName = featureName;
            _featureId = featureId;
            _slotEventDispatcher = slotEventDispatcher;
        }

        /// <summary>
        /// Called for each run, so every run gets a new action built from the stored name, id and
        /// dispatcher.
        /// </summary>
        protected override AbstractIntervalAction CreateAction(AnimationContext context)
        {
            if (_condition.GetCondition(context.Message) == false)
            {
                return new EmptyIntervalAction();
            }

            return new FeatureStart(_featureName, _featureId, _slotEventDispatcher);
        }
    }
}
