using System;

namespace BRITEVEX.Viper.Extensions.GemsBalance.View
{
	// The gems balance indicator: shows the balance text, reports a tap on it.
	public interface IGemsBalanceView
	{
		event Action BalanceClick;

		void SetBalance(string balance);
	}
}
