/*
 * Free spin modes whose numbers come from the RiverCommon surprise-type constants, the same ones
 * RiverFeatureType uses.
 */
namespace BRITEVEX.Machines.Slots.Games.Game339
{
    internal enum FreeSpinModes
    {
        None = RiverCommon.SurpriseTypeNothing,
        Multi = RiverCommon.SurpriseTypeBrilliant,
        Wild = RiverCommon.SurpriseTypeRandomWild,
        Multipler = RiverCommon.SurpriseTypeMultiplier
    }
}
