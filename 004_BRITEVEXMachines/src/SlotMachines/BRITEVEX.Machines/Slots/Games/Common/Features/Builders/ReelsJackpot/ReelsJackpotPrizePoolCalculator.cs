/*
 * Computes a prize pool as the seed plus total bet times multiplier, rounded to a whole number:
 * seed 1000, bet 50 and multiplier 0.5 give 1025.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.ReelsJackpot
{
    using Evtero.Ext;

    using System;

    using JetBrains.Annotations;

    [UsedImplicitly]
    public class ReelsJackpotPrizePoolCalculator : IReelsJackpotPrizePoolCalculator
    {
        public double CalculatePrizePool(double seed, double totalBet, double totalBetMultiplier, int prizePoolMultiplier = 1)
        {
            return Math.Round(seed + totalBet * totalBetMultiplier);           
        }
    }
}
