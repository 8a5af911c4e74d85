/*
 * Controller with a boolean result that reflects feature offer purchases seen while it runs.
 * Starting subscribes one handler to three purchase events on the offer topic, and any of them
 * calls Complete(true). Stopping disposes those subscriptions and calls Complete(false).
 */
using System;
using System.Collections.Generic;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.FeatureOffer.API.EventBus;

namespace BRITEVEX.FeatureOffer.Controller
{
    public class FeatureOfferController : ControllerWithResultBase<bool>
    {
        private readonly IEventBusSubscriber _subscriber;
        /// <summary>
        /// Holds one subscription per event name. It is disposed and cleared on stop, so a later
        /// start begins with an empty list.
        /// </summary>
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        public FeatureOfferController(IEventBusSubscriber subscriber)
        {
            _subscriber = subscriber;
        }

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // All three event variants reach the same payload-less handler, so any quantity or
            // price they carry is not read here.
            foreach (var eventName in new[]
                     {
                         FeatureOfferEventBus.FeatureOfferBoughtSuccessfully,
                         FeatureOfferEventBus.FeatureOfferBoughtSuccessfullyWithQuantity,
                         FeatureOfferEventBus.FeatureOfferBoughtSuccessfullyWithPrice
                     })
            {
                _subscriptions.Add(_subscriber.SubscribeSimple(FeatureOfferEventBus.FeatureOfferTopic, eventName, OnOfferBought));
            }
        }

        protected override void OnStop()
        {
            // Disposing before clearing makes sure no handler stays attached once the list is
            // emptied.
            _subscriptions.DisposeAll();
            _subscriptions.Clear();
            Complete(false);
        }

        protected override void OnDispose()
        {
        }

        private void OnOfferBought()
        {
            Complete(true);
        }
    }
}
