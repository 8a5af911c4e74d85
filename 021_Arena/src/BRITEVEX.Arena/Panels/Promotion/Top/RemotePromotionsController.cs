/*
 * Shows top panel indications that other modules supply through the event bus. On start the
 * controller publishes itself as the registrator, and modules then call Register with selectors
 * that are kept in _storage. Each selector's activity change triggers the top panel update event.
 * ShowPromoBadges asks the highest-priority active selector to be shown by publishing
 * ShowIndication. Unregister events detach a selector and remove it from storage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using BRITEVEX.Analytics;
using BRITEVEX.Promotions.Contracts.View;
using BRITEVEX.Promotions.Indications;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
    public class RemotePromotionsController : TopPanelUpdatablePromotionControllerBase, ITopPanelIndicationRegistrator
    {
        private readonly IEventBusService _busService;
        private readonly IIndicationSelectorsStorage _storage;
        /// <summary>
        /// Bus subscriptions added in OnStart and disposed in OnStop.
        /// </summary>
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        public RemotePromotionsController(RenvatraAnalytics analytics, GameSession gameSession,
            IEventBusService busService, IIndicationSelectorsStorage storage) : base(analytics, gameSession)
        {
            _busService = busService;
            _storage = storage;
        }

        public override bool IsEnabled => true;

        protected override void OnStart()
        {
            base.OnStart();

            _busService.Publish("TopPanelIndication",
                "RegisterIndication", (ITopPanelIndicationRegistrator) this);

            _subscriptions.Add(_busService.Subscribe<ITopPanelIndicationSelector>("TopPanelIndication",
                "UnregisterIndication", OnUnregisterIndication));
        }

        protected override void OnStop()
        {
            _subscriptions.DisposeAll();
            base.OnStop();
        }

        /// <summary>
        /// Picks the first active selector by descending priority; the stable sort keeps storage
        /// order for ties. Example: priorities 5 (inactive), 3 (active) and 1 (active) show the
        /// selector with priority 3.
        /// </summary>
        public override bool ShowPromoBadges()
        {
            var selectors = _storage.GetAll().OrderByDescending(p => p.Priority);

            foreach (var selector in selectors)
            {
                if (selector.IsActive())
                {
                    IPromotionsView promotionsView = PropertyHolder.Get<IPromotionsView>();
                    _busService.Publish("TopPanelIndication",
                        "ShowIndication",
                        new TopPanelIndicationUpdateEventArg(selector.Indication, promotionsView));

                    return true;
                }
            }

            return false;
        }

        public override void ShowPromoIndication()
        {
        }

        public override void ResetPromoIndication()
        {
            HidePromoIndication();
        }

        /// <summary>
        /// Publishes a reset for every stored selector, whether it is active or not.
        /// </summary>
        public override void HidePromoIndication()
        {
            foreach (var selector in _storage.GetAll())
            {
                _busService.Publish("TopPanelIndication",
                    "ResetIndication",
                    selector.Indication);
            }
        }

        protected override void UpdatePromotionsState()
        {
        }

        /// <summary>
        /// Detaches the activity handler before removing the selector so it no longer triggers
        /// redraws.
        /// </summary>
        private void OnUnregisterIndication(ITopPanelIndicationSelector indication)
        {
            indication.ActivityStateChanged -= OnActivityStateChanged;
            _storage.Remove(indication);
        }

        /// <summary>
        /// The handler is attached and a redraw requested only when storage accepts the selector. A
        /// selector it rejects gets no handler.
        /// </summary>
        public void Register(ITopPanelIndicationSelector selector)
        {
            if (_storage.AddSelector(selector))
            {
                selector.ActivityStateChanged += OnActivityStateChanged;
                _busService.PublishSimple("TopPanelPromotionEvents",
                    "TopPanelPromotionEvents.Update");
            }
        }

        /// <summary>
        /// The new state is not used here; the redraw asks each selector for it again.
        /// </summary>
        private void OnActivityStateChanged(bool isActive)
        {
            _busService.PublishSimple("TopPanelPromotionEvents",
                "TopPanelPromotionEvents.Update");
        }
    }
}
