/*
 * Part of the progress panel balance component: a protected constructor that hands its services to
 * the base, and a helper that routes a client balance update.
 */
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.UserInfo;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
	internal partial class ProgressPaneldBalanceComponent
	{
		protected ProgressPaneldBalanceComponent(IUserInfoService userInfoService, IBalanceProvider balanceProvider, BetManager betManager, ICommandFactory commandFactory)
			: base(userInfoService, balanceProvider, betManager, commandFactory)
		{
		}

		private void SetClientBalance(double amount)
		{
			// With a game session, the amount goes to the session's Balance. Only without a
			// session is the real balance set on the balance provider.
			if (_gameSession != null)
			{
				_gameSession.Balance = amount;
				return;
			}

			BalanceProvider.Balance.SetRealBalance(amount);
		}
	}
}
