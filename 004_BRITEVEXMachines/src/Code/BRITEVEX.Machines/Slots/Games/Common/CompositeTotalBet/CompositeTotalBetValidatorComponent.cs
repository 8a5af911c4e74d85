/*
 * Decides whether the current composite bet may be played. It is valid when the display balance is
 * effectively zero, when the composite bet equals the plain total bet, or when the balance covers
 * the composite bet.
 */
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet
{
	public class CompositeTotalBetValidatorComponent : SlotComponentBase, ICompositeTotalBetValidator
	{
		private readonly ICompositeTotalBet _compositeTotalBet;
		private readonly IBalanceProvider _balanceProvider;
		private readonly BetManager _betManager;

		public CompositeTotalBetValidatorComponent(ICompositeTotalBet compositeTotalBet,  IBalanceProvider balanceProvider, BetManager betManager)
		{
			_compositeTotalBet = compositeTotalBet;
			_balanceProvider = balanceProvider;
			_betManager = betManager;
		}

		public bool IsValid()
		{
			// The first two checks use a tolerance of 0.00001 instead of exact equality because
			// the values are doubles.
			return Math.Abs(_balanceProvider.Balance.DisplayBalance) < .00001f
				|| Math.Abs(_compositeTotalBet.CurrentTotalBet - _betManager.TotalBet) < .00001f
                || _balanceProvider.Balance.DisplayBalance >= _compositeTotalBet.CurrentTotalBet;
		}
	}
}
