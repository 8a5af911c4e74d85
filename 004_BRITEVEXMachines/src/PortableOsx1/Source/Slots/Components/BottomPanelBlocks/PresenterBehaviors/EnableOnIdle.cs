/*
 * Wraps a presenter so its item is enabled only while the reels are idle. It starts disabled, is
 * enabled on StartIdle and disabled on StopIdle. Dispose unsubscribes both handlers and disposes
 * the wrapped presenter.
 */
using JetBrains.Annotations;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.PresenterBehaviors
{
    internal class EnableOnIdle : IBottomPanelButtonsPresenter
    {
        private readonly IBottomPanelButtonsPresenter _presenter;
        private readonly IReelStateProvider _stateProvider;

        public EnableOnIdle([NotNull] IBottomPanelButtonsPresenter presenter, [NotNull] IReelStateProvider stateProvider)
        {
            _presenter = presenter;
            _stateProvider = stateProvider;
            Item = presenter.Item;

            _stateProvider.StartIdle += Item.Enable;
            _stateProvider.StopIdle += Item.Disable;
            // The item stays disabled until the first StartIdle.
            Item.Disable();
        }

        public void Dispose()
        {
            _stateProvider.StartIdle -= Item.Enable;
            _stateProvider.StopIdle -= Item.Disable;
            _presenter.Dispose();
        }

        public BottomPanelItem Item { get; private set; }
    }
}
