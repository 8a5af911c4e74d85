/*
 * Re-exposes the progressive and checkpoint feature identifiers from CommonConstants under
 * networking names; being const, their values are copied into code that references them.
 */
namespace BRITEVEX.Machines.Networking.Model
{
    public static class ServerFeatureType
    {
        public const string PROGRESSIVE_FEATURE = BRITEVEX.Machines.Slots.Games.Common.CommonConstants.FeatureType.Progressive;
        public const string CHECKPOINT = BRITEVEX.Machines.Slots.Games.Common.CommonConstants.FeatureType.Checkpoint;
    }
}
