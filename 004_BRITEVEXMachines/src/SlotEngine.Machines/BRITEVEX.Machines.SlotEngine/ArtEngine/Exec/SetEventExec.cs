/*
 * Announces the start of a feature animation on the event bus and can wait for a matching finish
 * event before reporting completion. Each run creates a fresh GUID hash and packs it into a
 * FeatureDtoEvent with the configured ids, the animation set and the context's feature id and
 * trigger, then publishes it on the start event. In waiting mode it subscribes to the finish event
 * and completes only when an event with the same hash arrives. Cancellation or a failed condition
 * completes at once without publishing.
 */
using System;
using EventBus;
using Evtero.Ext;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    /// <summary>
    /// Payload used on both the start and the finish events. Hash ties a finish event to the start
    /// that produced it.
    /// </summary>
    public class FeatureDtoEvent
    {
        public SimpleEventWithId SimpleEventData;
        public string Hash;
        public string DDFeatureId;
        public string FeatureId;
        public string AnimationSet;
        public string TriggerId;
        public SYDENOR.Common.UI.OperationResult<CommonViews.Contracts.SharingPopupResult> Result;
    }
    
    public class SetEventExec : BaseExec
    {
        private readonly string _DDFeatureId;
        private readonly string _animationSet;
        private readonly IEventBusService _eventBus;
        private readonly bool _isWait;
        private readonly string _condition;
        private readonly string _topics;
        private readonly string _startEvents;
        private readonly string _finishEvents;
        /// <summary>
        /// Subscription to the finish event, kept so that both the handler and Dispose can release
        /// it.
        /// </summary>
        private IDisposable disposable;
        
        public SetEventExec(string condition,
            string dDFeatureId,
            string animationSet,
            IEventBusService eventBus,
            bool isWait,
            string topics,
            string startEvents,
            string finishEvents) : base(null)
        {
            _DDFeatureId = dDFeatureId;
            _animationSet = animationSet;
            _eventBus = eventBus;
            _isWait = isWait;
            _condition = condition;
            _topics = topics;
            _startEvents = startEvents;
            _finishEvents = finishEvents;
        }
        
        public override void Exec(AnimationContext context)
        {

            if (context.CancellationContext.IsCancelled ||
                !_condition.GetCondition(context.Message))
            {
                context.Ended();
                return;
            }

            base.Exec(context);

            var hash = Guid.NewGuid().ToString();
            
            var dto = SetFeatureEventDto(hash, context.FeatureId, context.Trigger);

            _eventBus.Publish(_topics, _startEvents, dto);

            EndEventExec(hash, context.Ended);
        }

        private void EndEventExec(string hash, Action ended)
        {
            if (_isWait)
            {
                disposable = _eventBus.Subscribe<FeatureDtoEvent>(_topics,
                _finishEvents,
                dtoEvent =>
                {
                    // Finish events from other runs are ignored, and the subscription stays active
                    // until its own hash arrives.
                    if(dtoEvent.Hash == hash)
                    {
                        // Unsubscribes before reporting completion, so later finish events with
                        // the same hash reach no handler.
                        disposable.Dispose();
                        ended();
                    }
                });
                return;
            }
            
            // In non-waiting mode the step completes right after publishing.
            ended();
        }
        
        public override void Dispose()
        {
            // Releases a pending subscription if the step is disposed before its finish event
            // arrived. Does nothing when no subscription was made.
            disposable.DisposeIfNotNull();
        }

        private FeatureDtoEvent SetFeatureEventDto(string hash, string featureId, string triggerId)
        {
            return new FeatureDtoEvent
            {
                Hash = hash,
                DDFeatureId = _DDFeatureId,
                FeatureId = featureId,
                AnimationSet = _animationSet,
                TriggerId = triggerId
            };
        }
    }
}
