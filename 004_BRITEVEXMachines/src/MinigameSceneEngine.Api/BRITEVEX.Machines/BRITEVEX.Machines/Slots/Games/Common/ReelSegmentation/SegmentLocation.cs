/*
 * Position of a segment: start, middle or end; None is the default.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ReelSegmentation
{
    public enum SegmentLocation
    {
		None,
		Start,
		Middle,
		End
    }
}
