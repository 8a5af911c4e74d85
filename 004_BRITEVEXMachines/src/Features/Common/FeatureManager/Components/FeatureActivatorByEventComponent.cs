/*
 * Turns start-feature events into feature runs on the feature manager and links the feature's
 * Finished event back to the event's finished-token source. LazySubcriptionAction lets the
 * finished callback dispose its own subscription, whose token exists only after subscribing.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components
{
    using Machines.Slots.Components;
    using BRITEVEX.SlotEventDispatcher;
    using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.AbstractAction;
    using System;
    using Core.Controllers.Infra.Events;

    public class LazySubcriptionAction
    {
        public Action Action { private get; set; }

        /// <summary>
        /// Runs the stored action once and then clears it, so a second call throws
        /// InvalidOperationException.
        /// </summary>
        public void RunOnceAction()
        {
            if (Action == null)
            {
                throw new InvalidOperationException("Action can't be null.");
            }
            Action();
            Action = null;
        }
    }

    public class FeatureActivatorByEventComponent : SlotComponentBase
    {
        public const string StartFeatureEventId = "Start Feature";

        private readonly FeatureManagerComponent _featureManagerComponent;

		public FeatureActivatorByEventComponent(FeatureManagerComponent featureManagerComponent)
        {
            _featureManagerComponent = featureManagerComponent;
        }
        protected override bool HandleEvent(IEvent e)
        {
           // A matching event is consumed (returns true) and not passed to the base handler.
           if (SimpleEventWithId.TryGetSimpleEventData(e, StartFeatureEventId, out StartFeatureEventData featureData))
            {
                // Subscribing before RunFeature means a Finished raised during Run is still
                // observed.
                WaitFeature(featureData.FeatureIdentifier, featureData.FeatureFinishedTokenSource);
                _featureManagerComponent.RunFeature(featureData.FeatureIdentifier, featureData.FeatureSkipToken);
                return true;
            }
            return base.HandleEvent(e);
        }

        private void WaitFeature(FeatureIdentifier featureIdentifier, System.Threading.CancellationTokenSource featureFinishedTokenSource)
        {
            var subcriptionAction = new LazySubcriptionAction();
            var unsubscribeToken = _featureManagerComponent.SubscribeOnFeatureFinished(featureIdentifier, subcriptionAction.RunOnceAction);
            // Assigned only after subscribing because the closure needs unsubscribeToken. On the
            // first Finished it removes the handler and then cancels the source, which makes
            // StartFeatureAction.Update report completion.
            subcriptionAction.Action = () =>
            {
                unsubscribeToken.Dispose();
                featureFinishedTokenSource.Cancel();
            };
        }
    }
}
