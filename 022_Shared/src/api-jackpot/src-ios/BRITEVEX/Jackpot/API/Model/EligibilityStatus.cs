/*
 * Immutable result of an eligibility check, holding an index, the total bet and the status
 * reached.
 */
using System;

namespace BRITEVEX.Jackpot.API.Model
{
	public class EligibilityResult
	{
		public readonly int Index;
		public readonly double TotalBet;
		public readonly EligibilityStatus Status;

		public EligibilityResult(int index, double totalBet, EligibilityStatus status)
		{
			Index = index;
			TotalBet = totalBet;
			Status = status;
		}
	}
}
