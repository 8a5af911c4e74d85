/*
 * Runs a feature that marks itself as ran and then publishes an open-map request on the event bus,
 * carrying the game id and a flag saying whether to suppress the popup. It goes back to idle in
 * two cases: the bus reports an active or mini-game map for the same game id, or a
 * "ProgressReseted" simple event passes through HandleEvent. The bus subscriptions are created in
 * OnInitialize and released in OnDispose. OnSpinResponse and TrySkip are left empty.
 */
using System;
using System.Collections.Generic;
using EventBus;
using Evtero.Ext;
using BRITEVEX.EventBusExtensions.Params;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Type;
using BRITEVEX.SlotEventDispatcher;
using Core.Controllers.Infra.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.MapProgressive {
    public class OpenProgressMapFeature : SlotComponentBase, IFeature {
        /// <summary>
        /// One domain is used both for the published request and for the two subscriptions, so the
        /// request and its replies meet on the same channel.
        /// </summary>
        private const string EventDomain = "BRITEVEX.ProgressMap";
        private const string EventName = "OpenProgressMap";

        public FeatureIdentifier Identifier { get; private set; }

        public FeatureStatus Status { get; private set; }

        private readonly IEventBusService _eventBusService;
        /// <summary>
        /// Keeps the subscription handles so that OnDispose can release them all in one call.
        /// </summary>
        private readonly List<IDisposable> _eventSubscriptions = new List<IDisposable>();
        /// <summary>
        /// Optional. While it is null, Run always publishes suppressPopup as false.
        /// </summary>
        private ISuppressPopupPredicate _suppressPopupPredicate;

        public OpenProgressMapFeature(IEventBusService eventBusService) {
            _eventBusService = eventBusService;
            Identifier = new FeatureIdentifier("OpenProgressMapFeature", 0);
            Status = new FeatureStatus();
        }

        public void SetSuppressPopupPredicate(ISuppressPopupPredicate suppressPopupPredicate) {
            _suppressPopupPredicate = suppressPopupPredicate;
        }

        public void OnSpinResponse(SpinResponseEx spinResponse) {
        }

        public void Run() {
            // Ran is set before publishing, so a reply delivered during Publish that sets Idle is
            // not overwritten afterwards.
            Status.State = FeatureState.Ran;

            // The && short-circuits, so the predicate is evaluated against CurrentResponse only
            // when one has been set.
            var suppressPopup = _suppressPopupPredicate != null && _suppressPopupPredicate.Evaluate(CurrentResponse);
            _eventBusService.Publish(EventDomain, EventName, new OpenProgressMapParams(GameId, suppressPopup));
        }

        public void TrySkip() {
        }

        protected override void OnInitialize() {
            base.OnInitialize();
            // Both reply events go to ContinueFeature, which compares the int payload with GameId.
            _eventSubscriptions.Add(_eventBusService.Subscribe(EventDomain, "ActiveProgressMap", new Action<int>(ContinueFeature)));
            _eventSubscriptions.Add(_eventBusService.Subscribe(EventDomain, "MiniGameProgressMap", new Action<int>(ContinueFeature)));
        }

        protected override void OnDispose() {
            _eventSubscriptions.DisposeAll();
            base.OnDispose();
        }

        protected override bool HandleEvent(IEvent e)
        {
            // This is true when e is a simple event with the id "ProgressReseted". A reset forces
            // Idle without checking the game id.
            var eventId = SimpleEventWithId.IsSimpleEvent(e, "ProgressReseted");
            if (eventId)
            {
                Status.State = FeatureState.Idle;
            }

            // The event is still passed to the base class, so the other handling stays as it was.
            return base.HandleEvent(e);
        }

        private void ContinueFeature(int skinId) {
            // Replies that carry a different id from GameId are ignored and leave the state as
            // Ran.
            if (GameId == skinId) {
                Status.State = FeatureState.Idle;
            }
        }
    }
}
