/*
 * Relays a popup's balance update signal as its own event, carrying the popup's balance animation
 * duration.
 */
using System;

namespace BRITEVEX.Shared.Common.Views
{
    public class PopupBalanceIndication<T>
    {
        private readonly BalanceIndicationPopupBase<T> _popup;

        /// <summary>
        /// Starting from an empty delegate lets OnPopupUpdateBalance invoke the event with no
        /// subscribers and without a null check.
        /// </summary>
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
