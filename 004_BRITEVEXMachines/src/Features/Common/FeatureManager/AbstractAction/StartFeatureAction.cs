/*
 * Runs a feature as an interval action. Begin dispatches a start-feature event that carries the
 * feature id, a finished-token source and a skip token. Update reports completion once whoever
 * handles the event cancels that finished source. End cancels the skip token, so a feature still
 * running is asked to skip.
 */
using System.Threading;
using Core.Controllers.Infra.Events;
using Evtero.Actions.Interval;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager.AbstractAction
{

    public class StartFeatureAction : Evtero.Actions.Interval.AbstractIntervalAction
    {
        private readonly FeatureIdentifier _featureIdentifier;
        private readonly ISlotEventDispatcher _slotEventDispatcher;

        private CancellationToken _featureFinishedToken;
        private CancellationTokenSource _featureSkipTokenSource;

        public StartFeatureAction(string featureName, int featureId, ISlotEventDispatcher slotEventDispatcher)
        {
            _featureIdentifier = new FeatureIdentifier(featureName, featureId);
            _slotEventDispatcher = slotEventDispatcher;
        }

        public override void Begin()
        {
            // Only the token is kept here; the source travels with the event, so the receiver
            // decides when this action completes.
            CancellationTokenSource featureFinishedTokenSource = new CancellationTokenSource();
            _featureFinishedToken = featureFinishedTokenSource.Token;
            _featureSkipTokenSource = new CancellationTokenSource();
            _slotEventDispatcher.Dispatch(new SimpleEventWithId(FeatureActivatorByEventComponent.StartFeatureEventId, new StartFeatureEventData(_featureIdentifier, featureFinishedTokenSource, _featureSkipTokenSource.Token)));
            base.Begin();
        }

        public override void End()
        {
            _featureSkipTokenSource.Cancel();
            _featureSkipTokenSource?.Dispose();
            base.End();
        }

        protected override bool Update(float elapsedtime, float lastupdatetime)
        {
            // True once the finished source has been cancelled.
            return _featureFinishedToken.IsCancellationRequested;
        }
    }
}
