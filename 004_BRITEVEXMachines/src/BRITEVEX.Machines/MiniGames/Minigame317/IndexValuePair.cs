/*
 * Immutable generic pair tying an index to a value; both properties are set only by the
 * constructor, and default(IndexValuePair) holds the defaults of both types.
 */
namespace BRITEVEX.Machines.MiniGames.Minigame317
{
    public struct IndexValuePair<TIndex, TValue>
    {
        public IndexValuePair(TIndex index, TValue value)
        {
            Index = index;
            Value = value;
        }

        public TIndex Index { get; }

        public TValue Value { get; }
    }
}
