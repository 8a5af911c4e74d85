/*
 * Two bottom-panel components built on FaceliftBottomPanelComponentOld that expose SetTotalWin by
 * forwarding the amount to ShowTotalWinInfo. The second component also builds a
 * SkipButtonPresenter during initialization. That presenter is wired to the bottom panel and to a
 * separately supplied event aggregator, which gives the panel a skip button.
 */
using Evtero;
using Evtero.Starling.GUI.Engine;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using EventBus;
using BRITEVEX.Machines.Slots.Components.Autospins;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel.Facelift
{
    public class ProgressPanelFaceliftBottomPanelComponent : FaceliftBottomPanelComponentOld, IBottomPanelTotalWinSettable
    {
        public ProgressPanelFaceliftBottomPanelComponent(Game game, BetManager betManager, UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider,
            MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher,
            AutospinFeature autospinFeature, ICompositeTotalBet compositeTotalBet)
            : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator, eventBusPublisher, autospinFeature, compositeTotalBet)
        {
        }

        public void SetTotalWin(double winAmount)
        {
            ShowTotalWinInfo.SetTotalWin(winAmount);
        }
    }

    internal class ProgressPanelSkipFaceliftBottomPanelComponent : FaceliftBottomPanelComponentOld, ISkipButtonPresenterAvailable, IBottomPanelTotalWinSettable
    {
        /// <summary>
        /// A second aggregator argument, kept apart from the one handed to the base constructor;
        /// only the skip presenter uses it.
        /// </summary>
        private readonly MachinesEventAggregator _aggregator;

        /// <summary>
        /// Stays null until OnInitialize runs, so the SkipButtonPresenter property must not be
        /// relied on before initialization.
        /// </summary>
        private SkipButtonPresenter _skipButtonPresenter;
        public SkipButtonPresenter SkipButtonPresenter { get { return _skipButtonPresenter; } }

        public ProgressPanelSkipFaceliftBottomPanelComponent(
            Game game,
            BetManager betManager,
            UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            IPropertyProvider propertyProvider,
            MachinesEventAggregator machinesEventAggregator,
            IEventBusPublisher eventBusPublisher,
            AutospinFeature autospinFeature,
            ICompositeTotalBet compositeTotalBet,
            MachinesEventAggregator aggregator)
            : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator, eventBusPublisher, autospinFeature, compositeTotalBet)
        {
            _aggregator = aggregator;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Created only after base.OnInitialize has run. BottomPanel is passed for both of the
            // first two arguments.
            _skipButtonPresenter = new SkipButtonPresenter(BottomPanel, BottomPanel, _aggregator);
        }

        public void SetTotalWin(double winAmount)
        {
            // Same forwarding as in the component above; formatting and display are left to
            // ShowTotalWinInfo.
            ShowTotalWinInfo.SetTotalWin(winAmount);
        }
    }

}
