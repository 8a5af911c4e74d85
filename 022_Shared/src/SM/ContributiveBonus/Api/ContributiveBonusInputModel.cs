/*
 * Immutable input of a feature name, a machine id and a module resource id, each stored as given
 * with no null or range check.
 */
namespace SM.ContributiveBonus.Api
{
    public class ContributiveBonusInputModel
    {
        public ContributiveBonusInputModel(string featureName, int machineId, int moduleResourceId)
        {
            FeatureName = featureName;
            MachineId = machineId;
            ModuleResourceId = moduleResourceId;
        }

        public string FeatureName { get; }
        public int MachineId { get; }
        public int ModuleResourceId { get; }
    }
}
