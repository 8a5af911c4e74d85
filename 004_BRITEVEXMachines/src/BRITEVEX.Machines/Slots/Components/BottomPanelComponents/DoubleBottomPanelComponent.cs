/*
 * Default bottom panel that also registers a multiply-win block, a DoublePresenter wrapped in
 * EnableMultiplyWin, added after all base panel blocks.
 */
using Evtero;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.PresenterBehaviors;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    class DoubleBottomPanelComponent : DefaultBottomPanelComponent
    {
        private readonly MachinesEventAggregator _machinesEventAggregator;
        public DoubleBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager, UIFactory uiFactory,
            MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession,
            MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) : base(game, betManager, resourceManager, uiFactory, machinesUIFactory, loadingOverlayFactory, gameSession, machinesEventAggregator, autospinFeature)
        {
            // The aggregator is kept here because the DoublePresenter created in
            // RegisterPanelBlocks needs it.
            _machinesEventAggregator = machinesEventAggregator;
        }
        protected override void RegisterPanelBlocks()
        {
            // Base blocks register first, so the multiply-win block is added alongside them rather
            // than replacing any.
            base.RegisterPanelBlocks();
            // EnableMultiplyWin receives this component along with the presenter.
            RegisterMultiplyWinBlock(new EnableMultiplyWin(new DoublePresenter(ItemFactory, BottomPanel, BottomPanelSounds, _machinesEventAggregator), this));
        }
    }
}
