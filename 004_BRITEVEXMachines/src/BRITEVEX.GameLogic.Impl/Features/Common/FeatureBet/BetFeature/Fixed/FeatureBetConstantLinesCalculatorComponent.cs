/*
 * Computes feature bet amounts as base bet × feature multiplier × the bet manager's current
 * multiplier. The base bet comes either from the bet manager's current bet or from the bet
 * calculator's mapping of a given total bet. A composite total bet can also be split back into its
 * feature-bet share using the current line count.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureBet
{
    using Contracts;
    using Machines.Slots.Components;
    using System;

    public class FeatureBetConstantLinesCalculatorComponent : SlotComponentBase, IFeatureBetCalculator
    {
        private readonly BetManager _betManager;
        private readonly BetCalculator _betCalculator;

        public FeatureBetConstantLinesCalculatorComponent(BetManager betManager, BetCalculator betCalculator)
        {
            _betManager = betManager;
            _betCalculator = betCalculator;
        }

        /// <summary>
        /// Reads the live current bet on each call, so nothing is cached; e.g. bet 2, multiplier
        /// 0.5 and current multiplier 1 give 1.
        /// </summary>
        public double CalculateFeatureBetValue(double featureBetMultiplier)
        {
            return CalculateFeatureTotalBetCore(_betManager.CurrentBet.Value, featureBetMultiplier);
        }

        public double CalculateFeatureBetValueByTotalBet(double featureBetMultiplier, double totalBet)
        {
            // A multiplier within MinDiff of zero returns 0 before the total bet is mapped to a
            // bet.
            if (Math.Abs(featureBetMultiplier) < Evtero.Constants.Constants.MinDiff)
            {
                return 0;
            }
            var bet = _betCalculator.GetBetForTotalBet(totalBet);
            return CalculateFeatureTotalBetCore(bet, featureBetMultiplier);
        }

        public double GetFeatureBetByCompositeTotalBet(double compositeTotalBet, double currentFeatureBet)
        {
            // Treats the composite bet as spread over feature bet plus lines; e.g. composite 30,
            // feature bet 5 and 25 lines give 30 / 30 × 5 = 5.
            return (compositeTotalBet / (currentFeatureBet + _betManager.CurrentLines)) * currentFeatureBet;
        }

        private double CalculateFeatureTotalBetCore(double bet, double featureBetMultiplier)
        {
            return bet * featureBetMultiplier * _betManager.CurrentMultiplier.Value;
        }
    }
}
