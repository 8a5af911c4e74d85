/*
 * Immutable generic pair of a reels value and an index, both set once in the constructor.
 */
namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class ReelIndexPair<TReels, TIndex>
    {
        public ReelIndexPair(TReels reels, TIndex index)
        {
            Reels = reels;
            Index = index;
        }

        public TReels Reels { get; }

        public TIndex Index { get; }
    }
}
