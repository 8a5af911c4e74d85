/*
 * Wraps another presenter and shares its item, locking the item when autospins start and restoring
 * it when they stop. Dispose unsubscribes and then disposes the wrapped presenter.
 */
using JetBrains.Annotations;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.PresenterBehaviors
{
    internal class DisableOnAutopins : IBottomPanelButtonsPresenter
    {
        private readonly IBottomPanelButtonsPresenter _presenter;
        private readonly IReelStateProvider _stateProvider;

        public DisableOnAutopins([NotNull] IBottomPanelButtonsPresenter presenter, [NotNull] IReelStateProvider stateProvider)
        {
            _presenter = presenter;
            _stateProvider = stateProvider;
            // The same item instance is shared, so this behaviour stacks with other wrappers
            // around the same presenter.
            Item = presenter.Item;

            _stateProvider.StartAutospins += Item.LockAndDisable;
            _stateProvider.StopAutospins += Item.Restore;
        }

        public void Dispose()
        {
            // Removal works because Item never changes after construction, so the delegates match
            // the ones that were added.
            _stateProvider.StartAutospins -= Item.LockAndDisable;
            _stateProvider.StopAutospins -= Item.Restore;
            _presenter.Dispose();
        }

        public BottomPanelItem Item { get; private set; }
    }
}
