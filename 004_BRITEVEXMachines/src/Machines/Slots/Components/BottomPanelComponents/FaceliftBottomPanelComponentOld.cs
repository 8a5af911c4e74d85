/*
 * Facelift bottom panel component whose only difference is clearing UseAccumulatedInitialWin in
 * its constructor. The base reads that flag later, in OnInitialize, OnStart and OnStop. So this
 * variant gets the default facelift presenter factory when no factory was supplied, and never
 * hooks the free-spin recovery total-win handler.
 */
using EventBus;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.EventBus.SlotSyncPoints.Contract;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    public class FaceliftBottomPanelComponentOld : FaceliftBottomPanelComponent
    {
        public FaceliftBottomPanelComponentOld(Game game, BetManager betManager,
           UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider,
           MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher, AutospinFeature autospinFeature, ICompositeTotalBet compositeTotalBet, IEventBusSubscriber eventBusSubscriber = null)
            : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator,eventBusPublisher, autospinFeature, compositeTotalBet, eventBusSubscriber)
        {
            UseAccumulatedInitialWin = false;
        }
    }
}
