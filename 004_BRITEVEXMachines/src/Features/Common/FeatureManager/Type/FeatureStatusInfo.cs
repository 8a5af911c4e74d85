/*
 * Read-only view of a FeatureStatus; State is read on each access, so it follows later changes.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Type
{
    public class FeatureStatusInfo
    {
        private readonly FeatureStatus _featureStatus;

        public FeatureStatusInfo(FeatureStatus featureStatus)
        {
            _featureStatus = featureStatus;
        }

        public FeatureState State => _featureStatus.State;
    }
}
