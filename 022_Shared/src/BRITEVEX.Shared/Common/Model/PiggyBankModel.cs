/*
 * Holds a piggy-bank balance and raises an event on every write to Balance, plus a separate
 * "changing" event that callers trigger by hand.
 */
using System;

namespace BRITEVEX.Shared.Common.Model
{
    public class PiggyBankModel 
    {
        private double _piggyBankBalance;
        public double PromotionBalance;
        public double Capacity;

        /// <summary>
        /// Both events start with an empty handler, so they can be invoked without a null check
        /// even when nobody has subscribed.
        /// </summary>
        public event Action BalanceChanging = () => {};
        public event Action BalanceChanged = () => { };
        public double Balance
        {
            get => _piggyBankBalance;
            set
            {
                _piggyBankBalance = value;
                // Fires on every assignment, including one that writes the same value again.
                BalanceChanged();
            }
        }

        public void NotifyPiggyBankBalanceChanging()
        {
            BalanceChanging();
        }
    }
}
