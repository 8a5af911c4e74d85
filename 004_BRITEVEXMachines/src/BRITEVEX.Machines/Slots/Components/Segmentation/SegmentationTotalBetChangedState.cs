/*
 * Outcome of comparing the bet to a segment. None is the default value 0.
 */
namespace BRITEVEX.Machines.Slots.Components.Segmentation
{
    public enum SegmentationTotalBetChangedState
    {
        None,
        AboveSegment,
        BelowSegment,
        EqualSegment,
        EmptySegment
    }
}
