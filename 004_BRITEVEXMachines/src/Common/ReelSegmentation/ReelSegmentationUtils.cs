/*
 * Reports a reel as expanding when a valid segment touches the reel's start or end but its length
 * differs from reelLength.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ReelSegmentation
{
    public static class ReelSegmentationUtils
    {
        public static bool IsReelExpanding(SegmentDescription sequence, int reelLength)
        {
            return sequence.IsValid &&
                   sequence.Length != reelLength &&
                   sequence.Location != SegmentLocation.Middle;
        }
    }
}
