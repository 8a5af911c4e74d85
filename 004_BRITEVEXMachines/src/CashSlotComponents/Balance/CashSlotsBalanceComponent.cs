/*
 * Narrows the base balance updates by spin type. Experience is added only when the current
 * response was not a respin. The bet is subtracted only for a regular spin that was also not a
 * respin.
 */
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.AutofacExtensions.Factories;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.Balance
{
    // XP must not be added for Respin
    // the subtraction of the bet must not occur for Respin and Free Spin
    internal class CashSlotsBalanceComponent : BalanceComponent
    {
        public CashSlotsBalanceComponent(
            IUserInfoService userInfoService,
            IBalanceProvider balanceProvider,
            BetManager betManager,
            ICommandFactory commandFactory
        )
            :
                base(userInfoService, balanceProvider, betManager, commandFactory)
        {
        }

        protected override void AddExperience(SpinResponseEx current, SpinResponseEx previous)
        {
            if (!current.Respin.WasRespin)
            {
                base.AddExperience(current, previous);
            }
        }

        protected override void SubstractBet(SpinResponseEx current, SpinResponseEx previous)
        {
            // Both conditions must hold. A response flagged as a regular spin and as a respin
            // leaves the balance unchanged.
            if (current.Spin.WasRegularSpin && !current.Respin.WasRespin)
            {
                base.SubstractBet(current, previous);
            }
        }
    }
}
