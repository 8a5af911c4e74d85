/*
 * Feature types numbered by the RiverCommon surprise-type constants, matching FreeSpinModes member
 * for member.
 */
namespace BRITEVEX.Machines.Slots.Games.Game339
{
    public enum RiverFeatureType
    {
        ReguralFeature = RiverCommon.SurpriseTypeNothing,
        ScatterFinalCollect = RiverCommon.SurpriseTypeBrilliant,
        RandomWild = RiverCommon.SurpriseTypeRandomWild,
        RandomMultiplier = RiverCommon.SurpriseTypeMultiplier
    }
}
