/*
 * Wraps a presenter so its item is enabled only after a spin that returned win lines, was not a
 * bonus and left DonBalance below 0.01. The item starts disabled and is disabled at each spin
 * start. The latest spin response is stored from the SpinResponse event and read when the spin
 * ends. Free spins lock the item. Afterwards it is restored but left disabled until a spin
 * qualifies.
 */
using JetBrains.Annotations;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.PresenterBehaviors
{
    internal class EnableMultiplyWin : IBottomPanelButtonsPresenter
    {
        private readonly IBottomPanelButtonsPresenter _presenter;
        private readonly IReelStateProvider _stateProvider;

        private SpinResponseEx _response;


        public EnableMultiplyWin([NotNull] IBottomPanelButtonsPresenter presenter, [NotNull] IReelStateProvider stateProvider)
        {
            _presenter = presenter;
            _stateProvider = stateProvider;
            Item = _presenter.Item;

            _stateProvider.StartFreeSpins += Item.LockAndDisable;
            // After free spins the hold is released but the item is disabled again, so it stays
            // off until a qualifying spin ends.
            _stateProvider.EndFreeSpins += RestoreButDisable;

            _stateProvider.SpinResponse += OnSpinResponse;
            _stateProvider.StartSpins += Item.Disable;
            _stateProvider.EndSpins += OnEndSpins;
            // The item starts disabled and is only enabled through OnEndSpins.
            Item.Disable();
        }

        public void Dispose()
        {
            _stateProvider.SpinResponse -= OnSpinResponse;
            _stateProvider.EndSpins -= OnEndSpins;
            _presenter.Dispose();
        }

        private void RestoreButDisable()
        {
            Item.Restore();
            Item.Disable();
        }

        private void OnEndSpins()
        {
            // A bonus response never enables the item.
            if (_response.IsBonus)
            {
                return;
            }
            // For example, WinLines.Count of 2 with a DonBalance of 0 enables the item. The same
            // lines with a DonBalance of 5 leave it disabled.
            if (_response.WinLines.Count > 0 && _response.UserStatus.DonBalance < 0.01)
            {
                Item.Enable();
            }
        }

        private void OnSpinResponse([NotNull] SpinResponseEx spinResponseEx)
        {
            _response = spinResponseEx;
        }

        public BottomPanelItem Item { get; private set; }
    }
}
