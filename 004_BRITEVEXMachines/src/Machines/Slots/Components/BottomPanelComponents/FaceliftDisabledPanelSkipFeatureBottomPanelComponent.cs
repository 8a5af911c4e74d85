/*
 * Facelift bottom panel component that adds a skip-feature handler and narrows its configuration.
 * The handler is created after base initialization, because it needs BottomPanel, the slot event
 * dispatcher and the aggregator. It is started after the base start and stopped before the base
 * stop. Events pass through the handler before the base sees them. InitData replaces the base
 * version completely: it reads the custom spin flag and the "presenterFactory" choice, but not the
 * lock manager setting or the multiplier factory.
 */
using System.Collections.Generic;
using EventBus;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.EventBus.SlotSyncPoints.Contract;
using BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using Core.Controllers.Infra.Events;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    internal class FaceliftDisabledPanelSkipFeatureBottomPanelComponent : FaceliftBottomPanelComponent
    {
        /// <summary>
        /// Created in OnInitialize, so OnStart, OnStop and HandleEvent depend on initialization
        /// having run.
        /// </summary>
        private SkipFeatureHandler _skipFeatureHandler;

        public FaceliftDisabledPanelSkipFeatureBottomPanelComponent(Game game, BetManager betManager,
          UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider,
          MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher, 
          AutospinFeature autospinFeature, ICompositeTotalBet compositeTotalBet, IEventBusService eventBusSubscriber)
          : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator, eventBusPublisher, autospinFeature, compositeTotalBet, eventBusSubscriber)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _skipFeatureHandler = new SkipFeatureHandler(GameEnvironment.SlotEventDispatcher, BottomPanel, MachinesEventAggregator);
        }

        protected override void OnStart()
        {
            base.OnStart();
            _skipFeatureHandler.Start();
        }
        
        protected override void OnStop()
        {
            _skipFeatureHandler.Stop();
            base.OnStop();
        }

        protected override bool HandleEvent(IEvent e)
        {
            // The base only sees the event when the handler returns true. A false result also
            // hides win amounts and load and unload events from the base panel.
            var isHandled = _skipFeatureHandler.HandleEvent(e);
            if (isHandled)
            {
                isHandled = base.HandleEvent(e);
            }

            return isHandled;
        }

        /// <summary>
        /// Like the base, this ignores dictionaries with one or fewer entries, but it does not call
        /// the base version.
        /// </summary>
        public override void InitData(Dictionary<string, object> data)
        {
            if (data == null || data.Count <= 1)
            {
                return;
            }

            _customSpinStop = data.ContainsKey("CustomSpinStop") && System.Convert.ToBoolean(data["CustomSpinStop"]);

            // This uses the indexer, so any dictionary with two or more entries must contain
            // "presenterFactory", or a KeyNotFoundException is thrown. Any other value leaves
            // PresenterFactory unset, and the default factory is chosen at initialization.
            if (data["presenterFactory"].ToString() == "FaceliftDisabledPanelSkipFeatureBottomPanelComponentPresenterFactory")
            {
                PresenterFactory = new FaceliftDisabledPanelSkipFeatureBottomPanelComponentPresenterFactory();
            }
        }
    }
}
