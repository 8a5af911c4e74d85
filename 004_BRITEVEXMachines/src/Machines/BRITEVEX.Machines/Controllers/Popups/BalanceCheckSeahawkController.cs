/*
 * Reuses the classic balance-check flow but compares the balance with bet values passed in through
 * Parameters instead of the bet manager. A needed bet change is reported through that same object
 * rather than applied. SetParameters has to be called before the controller starts, because the
 * overridden checks read the fields of _parameters.
 */
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using SYDENOR.Common.View;
using BRITEVEX.PersonalOffers.API.Service;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.UI.Popups.OutOfCoins;
using BRITEVEX.Machines.UI.Popups.OutOfCoins.Uac;
using BRITEVEX.PiggyBank.API.Service;

namespace BRITEVEX.Machines.Controllers.Popups
{
    public class BalanceCheckSeahawkController : BalanceCheckClassicController
    {
        private Parameters _parameters;

        public class Parameters
        {
            public double MinTotalBet;
            public double TotalBet;
            public bool IsNeedChangeBet;
        }

        public BalanceCheckSeahawkController(
            IBalanceProvider balanceProvider,
            IPropertyProvider propertyProvider,
            BetManager betManager,
            BetCalculator betCalculator,
            UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory,
            CommandFactory commandFactory,
            IPersonalOffersService personalOffersService,
            IPiggyBankSettings piggyBankSettings)
            : base(balanceProvider, propertyProvider, betManager, betCalculator, uiFactory, loadingOverlayFactory, commandFactory, personalOffersService, piggyBankSettings)
        {
        }

        /// <summary>
        /// The caller keeps the same Parameters instance, so it can read IsNeedChangeBet after the
        /// controller completes.
        /// </summary>
        public void SetParameters(Parameters parameters)
        {
            _parameters = parameters;
        }

        protected override void DecreaseTotalBetToBalance()
        {
            // Only flags the change; in this subclass the bet calculator is never called.
            _parameters.IsNeedChangeBet = true;
        }

        protected override bool VerifyBalanceWithMinTotalBet()
        {
            // Example: MinTotalBet 100 with balance 150 takes the not-enough-coins branch of the
            // base flow, while balance 80 takes the out-of-coins branch.
            return BalanceProvider.Balance.DisplayBalance >= _parameters.MinTotalBet;
        }

        protected override bool VerifyBalanceWithTotalBet()
        {
            return BalanceProvider.Balance.DisplayBalance >= _parameters.TotalBet;
        }
    }
}
