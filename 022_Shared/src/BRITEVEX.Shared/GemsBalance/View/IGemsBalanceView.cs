/*
 * View contract that shows a balance passed in as a string and raises an event when the balance is
 * clicked.
 */
using System;

namespace BRITEVEX.Viper.Extensions.GemsBalance.View
{
	public interface IGemsBalanceView
	{
		event Action BalanceClick;

		void SetBalance(string balance);
	}
}
