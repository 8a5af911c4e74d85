namespace BRITEVEX.Machines.MiniGames.Minigame317
{
    // An item's index paired with its value, as WindowsRound zips the restored icons with their values.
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
