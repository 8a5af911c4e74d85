/*
 * Computes a feature bet value from a multiplier, either alone or with an explicit total bet. It
 * also derives a feature bet from a composite total bet and the current feature bet.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureBet.Contracts
{
    public interface IFeatureBetCalculator
    {
        double CalculateFeatureBetValue(double featureBetMultiplier);
        double CalculateFeatureBetValueByTotalBet(double featureBetMultiplier, double totalBet);

        double GetFeatureBetByCompositeTotalBet(double compositeTotalBet, double currentFeatureBet);
    }
}
