/*
 * Wraps another button presenter and shares its Item, keeping it hidden except during autospin:
 * StartAutospins shows it, while StopAutospins or an EndAutoSpin event hides it. Dispose removes
 * the two reel state handlers and disposes the wrapped presenter; the EndAutoSpin subscription is
 * made with WeakSubscribe and is not removed there.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.PresenterBehaviors
{
    internal class ShowOnAutospins : IBottomPanelButtonsPresenter
    {
        private readonly IBottomPanelButtonsPresenter _presenter;
        private readonly IReelStateProvider _stateProvider;

        public ShowOnAutospins(IBottomPanelButtonsPresenter presenter, IReelStateProvider stateProvider, MachinesEventAggregator eventAggregator)
        {
            _presenter = presenter;
            _stateProvider = stateProvider;
            Item = presenter.Item;

            stateProvider.StartAutospins += Item.Show;
            stateProvider.StopAutospins += Item.Hide;
            eventAggregator.EndAutoSpin.WeakSubscribe(this, (o, _) => o.Item.Hide());
            // Hidden from the start, so the item appears only once autospins begin.
            Item.Hide();
        }

        public void Dispose()
        {
            _stateProvider.StartAutospins -= Item.Show;
            _stateProvider.StopAutospins -= Item.Hide;
            _presenter.Dispose();
        }

        public BottomPanelItem Item { get; private set; }
    }
}
