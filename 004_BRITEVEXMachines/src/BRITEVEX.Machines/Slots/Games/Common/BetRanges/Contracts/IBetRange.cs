/*
 * Bet ranges. It tracks the current range id and lists range values as doubles. It maps a total
 * bet to a range id and a range id to its minimum total bet, and exposes MinBetRange.
 */
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts
{
    public interface IBetRange
    {
        int CurrentBetRangeId { get; }
        IReadOnlyList<double> BetRangeInfos { get; }
        /// <summary>
        /// Returns a bool on refresh, which callers can use to react to the outcome.
        /// </summary>
        bool Update();
        int GetRangeIdByTotalBet(double totalBet);
        double GetMinTotalBetByRangeId(int betRangeId);
        double MinBetRange { get; }
    }
}
