namespace SM.ContributiveBonus.Api
{
    // The request a machine sends to set up its contributive bonus feature ("InitContributiveBonusFeature"): the feature,
    // the machine, and the module resource the feature's art comes from. The answer (an InitializeType) comes on
    // "Initialized.<feature name>".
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
