/*
 * Holds one string key whose value is the same as its constant name.
 */
namespace BRITEVEX.Machines.Slots.Components.Segmentation
{
    public  static class SegmentationTotalBetConstants
    {
        public const string UpdatedSegmentationTotalBet = "UpdatedSegmentationTotalBet";
    }
}
