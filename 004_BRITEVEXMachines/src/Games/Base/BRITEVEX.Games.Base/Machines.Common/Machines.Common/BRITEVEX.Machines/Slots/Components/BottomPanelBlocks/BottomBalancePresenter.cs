/*
 * Shows the real balance in the bottom block and updates it whenever the balance changes. The
 * handler is removed on Dispose.
 */
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelBlocks
{
    public class BottomBalancePresenter : IBottomPanelPresenter
    {
        private readonly IBalance _balance;
        private readonly IBottomBalanceBlock _block;

        public BottomBalancePresenter(IBottomBalanceBlock block, IBalance balance)
        {
            _block = block;
            _balance = balance;

            _balance.Changed += UpdateBalance;
            // The second argument is true when the balance is below 10,000,000: 9,999,999 gives
            // true and 10,000,000 gives false. The third argument is false at startup.
            _block.SetBalance(balance.RealBalance, balance.RealBalance < 10000000, false);
        }

        private void UpdateBalance(double prev, double current)
        {
            // The third argument is true only when the balance went up. For example, 500 to 750
            // gives true, while 750 to 500 or an unchanged balance gives false.
            _block.SetBalance(current, current < 10000000, prev < current);
        }

        public void Dispose()
        {
            _balance.Changed -= UpdateBalance;
        }
    }
}
