/*
 * Describes an inclusive run of positions from Start to End, with its place on the reel. Length is
 * End - Start + 1 for valid runs, so 2..4 gives 3, while Invalid (-1, -1, None) gives 0.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ReelSegmentation
{
    public class SegmentDescription
    {
        public readonly int Start;
        public readonly int End;
        public readonly SegmentLocation Location;

        public SegmentDescription(int start, int end, SegmentLocation location)
        {
            Start = start;
            End = end;
            Location = location;
        }

        public int Length => IsValid ? End - Start + 1 : 0;

        public bool IsValid => Start >= 0 && End >= 0 && Location != SegmentLocation.None;

        public static readonly SegmentDescription Invalid = new SegmentDescription(-1, -1, SegmentLocation.None);
    }
}
