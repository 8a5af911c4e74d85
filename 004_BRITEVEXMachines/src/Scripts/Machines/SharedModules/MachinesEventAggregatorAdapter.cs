/*
 * Relays three MachinesEventAggregator events onto the event bus as MachinesActivity messages.
 * Bind subscribes the handlers and keeps the tokens, which Dispose releases. The bottom panel show
 * and hide events map to one message carrying true or false.
 */
using System;
using System.Collections.Generic;
using Core.Events;
using EventBus;
using EventBus.Extensions;
using Evtero.Ext;

namespace BRITEVEX.Machines
{
    public class MachinesEventAggregatorAdapter : IDisposable
    {
        private readonly IEventBusService _busService;
        /// <summary>
        /// Each Bind call adds three more tokens, and every one of them is released on Dispose.
        /// </summary>
        private readonly List<SubscriptionToken> _sourceTokens = new List<SubscriptionToken>();

        public MachinesEventAggregatorAdapter(IEventBusService busService)
        {
            _busService = busService;
        }

        public void Bind(MachinesEventAggregator eventAggregator)
        {
            _sourceTokens.Add(eventAggregator.ShowBottomPanel.SubscribeWithToken(OnShowBottomPanel));
            _sourceTokens.Add(eventAggregator.HideBottomPanel.SubscribeWithToken(OnHideBottomPanel));
            _sourceTokens.Add(eventAggregator.EnteringIdle.SubscribeWithToken(OnEnteringIdle));
        }

        private void OnShowBottomPanel()
        {
            _busService.Publish("BRITEVEX.Machines:MachinesActivity", "BottomPanelVisibilityChanged", true);
        }

        private void OnHideBottomPanel()
        {
            _busService.Publish("BRITEVEX.Machines:MachinesActivity", "BottomPanelVisibilityChanged", false);
        }

        private void OnEnteringIdle()
        {
            _busService.PublishSimple("BRITEVEX.Machines:MachinesActivity", "OnEnteringIdle");
        }

        public void Dispose()
        {
            // Ends every subscription made by Bind, so the aggregator stops feeding the bus.
            _sourceTokens.DisposeAll();
        }
    }
}
