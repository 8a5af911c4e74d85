/*
 * Extends the older facelift bottom panel with two event cases that are checked before the base
 * handler. A FeatureBuilderEvent stores its FeaturesEventDto and passes it to the SetFeaturesInfos
 * hook. A ManualWinAmountEvent writes its win amount straight to the total win display. Any other
 * event goes to the base HandleEvent.
 */
using Evtero;
using Evtero.Scene.V3;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.ManualBalance;
using EventBus;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    /// <summary>
    /// Represents FaceLift bottom panel component that handles feature events
    /// </summary>
    public class FaceLiftWithFeatureEventBottomPanelComponent : FaceliftBottomPanelComponentOld
    {
        /// <summary>
        /// Holds the last features payload received. It stays null until the first
        /// FeatureBuilderEvent arrives, and each later event replaces it.
        /// </summary>
        protected FeaturesEventDto FeaturesEventDto;

        public FaceLiftWithFeatureEventBottomPanelComponent(Game game, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider, MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher, AutospinFeature autospinFeature, ICompositeTotalBet compositeTotalBet, IEventBusSubscriber eventBusSubscriber = null)
            : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator, eventBusPublisher, autospinFeature, compositeTotalBet, eventBusSubscriber)
        {
        }

        protected override bool HandleEvent(IEvent e)
        {
            var featureEvent = e as FeatureBuilderEvent;
            if (featureEvent != null)
            {
                FeaturesEventDto = featureEvent.FeaturesEventDto;
                SetFeaturesInfos(FeaturesEventDto);
                // Returns false here instead of falling through, so the base handler never sees
                // feature builder events.
                return false;
            }

            var balanceEvent = e as ManualWinAmountEvent;
            if (balanceEvent != null)
            {
                ShowTotalWinInfo.SetTotalWin(balanceEvent.WinAmount);
                // Manual win events also stop here, but this branch returns true, and they never
                // reach the base handler.
                return true;
            }
            
            return base.HandleEvent(e);
        }

        /// <summary>
        /// Empty hook for subclasses. It runs after FeaturesEventDto has been updated, so the field
        /// and the argument are the same object.
        /// </summary>
        protected virtual void SetFeaturesInfos(FeaturesEventDto featuresEventDto)
        {
            
        }
    }
}
