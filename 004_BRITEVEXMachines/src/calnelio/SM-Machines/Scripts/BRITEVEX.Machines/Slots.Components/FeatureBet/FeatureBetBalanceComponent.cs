/*
 * Balance component for games whose stake is a composite total bet: when the balance is debited,
 * it charges the composite bet's current total in place of the base deduction.
 */
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;

namespace BRITEVEX.Machines.Slots.Components.FeatureBet
{
    public class FeatureBetBalanceComponent : BalanceComponent
    {
        private readonly ICompositeTotalBet _compositeTotalBet;

        public FeatureBetBalanceComponent(IUserInfoService userInfoService, IBalanceProvider balanceProvider,
            BetManager betManager, ICommandFactory commandFactory, ICompositeTotalBet compositeTotalBet) : base(userInfoService, balanceProvider, betManager, commandFactory)
        {
            _compositeTotalBet = compositeTotalBet;
        }

        /// <summary>
        /// The amount is read at call time, so whatever the composite total is when this runs is
        /// what gets charged.
        /// </summary>
        protected override void DecreaseBalance()
        {
            BalanceProvider.Balance.DecreaseBalance(_compositeTotalBet.CurrentTotalBet);
        }
    }
}
