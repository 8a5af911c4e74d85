/*
 * Reads a feature state's PRIZE_POOL value as a double, converting with the invariant culture so
 * the result does not depend on the device locale.
 */
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model
{
    public static class ResponseFeatureExtensions
    {
        public static double GetPrizePoolAmount(this NreFeatureState featureState)
        {
            return featureState.GetFeatureStateValue<double>(
                "PRIZE_POOL",
                value => System.Convert.ToDouble(value,
                    System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
