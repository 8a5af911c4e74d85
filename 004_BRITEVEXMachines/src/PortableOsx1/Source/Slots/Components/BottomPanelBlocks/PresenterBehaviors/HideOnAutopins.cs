/*
 * Wraps a presenter so its item is hidden while autospins run. The item is shown again both on
 * StopAutospins and on the aggregator's EndAutoSpin event. Dispose removes the two reel state
 * handlers and disposes the wrapped presenter.
 */
using JetBrains.Annotations;
using Evtero;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.PresenterBehaviors
{
    internal class HideOnAutopins : IBottomPanelButtonsPresenter
    {
        private readonly IBottomPanelButtonsPresenter _presenter;
        private readonly IReelStateProvider _stateProvider;

        public HideOnAutopins([NotNull] IBottomPanelButtonsPresenter presenter, [NotNull] IReelStateProvider stateProvider,
            [NotNull] MachinesEventAggregator eventAggregator)
        {
            _presenter = presenter;
            _stateProvider = stateProvider;
            Item = presenter.Item;

            _stateProvider.StartAutospins += Item.Hide;
            _stateProvider.StopAutospins += Item.Show;

            // Weak subscription that passes the presenter in as the handler's first argument.
            // Item.Show re-applies the recorded enabled state as well as unhiding the item.
            eventAggregator.EndAutoSpin.WeakSubscribe(this, (o, _) => o.Item.Show());
        }

        public void Dispose()
        {
            _stateProvider.StartAutospins -= Item.Hide;
            _stateProvider.StopAutospins -= Item.Show;
            _presenter.Dispose();
        }

        public BottomPanelItem Item { get; private set; }
    }
}
