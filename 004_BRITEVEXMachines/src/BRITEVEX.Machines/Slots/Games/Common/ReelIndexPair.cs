namespace BRITEVEX.Machines.Slots.Games.Common
{
    /// <summary>
    /// A reel's contents paired with the reel's index (the anticipation plans pick the reels holding an icon and keep their indexes).
    /// </summary>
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
