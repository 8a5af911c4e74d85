using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.UserInfo;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
	// The newer form of the progress panel's balance component (BalanceComponent.2.cs): the player's coins in
	// IBalanceProvider's balance. JackpotJonesPromoBalanceComponent is built on it.
	internal partial class ProgressPaneldBalanceComponent
	{
		// Protected as the base's newer constructor: the container builds this class by its older one.
		protected ProgressPaneldBalanceComponent(IUserInfoService userInfoService, IBalanceProvider balanceProvider, BetManager betManager, ICommandFactory commandFactory)
			: base(userInfoService, balanceProvider, betManager, commandFactory)
		{
		}

		// Sets the player's coins to the server's figure; in the newer form the won coins still to be shown stay
		// as the balance's delta.
		private void SetClientBalance(double amount)
		{
			if (_gameSession != null)
			{
				_gameSession.Balance = amount;
				return;
			}

			BalanceProvider.Balance.SetRealBalance(amount);
		}
	}
}
