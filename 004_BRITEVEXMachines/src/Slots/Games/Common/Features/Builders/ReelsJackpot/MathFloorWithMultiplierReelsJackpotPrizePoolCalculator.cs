/*
 * Computes a jackpot prize pool as seed plus totalBet times totalBetMultiplier times
 * prizePoolMultiplier, rounded down; for example, 100 + 2 × 1.5 × 3 = 109.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot
{
    public class MathFloorWithMultiplierReelsJackpotPrizePoolCalculator : IReelsJackpotPrizePoolCalculator
    {
        public double CalculatePrizePool(double seed, double totalBet, double totalBetMultiplier, int prizePoolMultiplier)
        {
           return Math.Floor(seed + (totalBet * totalBetMultiplier * prizePoolMultiplier));
        }
    }
}
