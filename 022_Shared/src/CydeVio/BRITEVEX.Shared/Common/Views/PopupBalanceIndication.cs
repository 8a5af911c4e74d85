using System;

namespace BRITEVEX.Shared.Common.Views
{
    // The balance update of an older balance indication popup as the newer BalanceIndicationAnimator tells it
    // (TournamaniaWinMonitorController): RunUpdateBalance, with the duration to count the balance up in, when the popup's
    // get-coins flow reaches its balance update (the popup's BalanceAnimDuration).
    public class PopupBalanceIndication<T>
    {
        private readonly BalanceIndicationPopupBase<T> _popup;

        public event Action<int> RunUpdateBalance = delegate { };

        public PopupBalanceIndication(BalanceIndicationPopupBase<T> popup)
        {
            _popup = popup;
            _popup.RunUpdateBalance += OnPopupUpdateBalance;
        }

        private void OnPopupUpdateBalance()
        {
            RunUpdateBalance(_popup.BalanceAnimDuration);
        }
    }
}
