/*
 * Bundles a feature name with an array of machine ids; the constructor stores both arguments as
 * given, keeping the array reference without checks.
 */
namespace BRITEVEX.Contracts.Games
{
    public class CustomizeGameIconViewParams
    {
        public string FeatureName;
        public int[] MachineIds;

        public CustomizeGameIconViewParams(string featureName, int[] machineIds)
        {
            FeatureName = featureName;
            MachineIds = machineIds;
        }
    }
}
