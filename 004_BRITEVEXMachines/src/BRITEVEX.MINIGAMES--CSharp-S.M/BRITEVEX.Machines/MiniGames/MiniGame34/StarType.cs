namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    /// <summary>What a star of the free-spin pick game holds: more picks, or free spins (a positive icon value).</summary>
    public enum StarType
    {
        Picks,
        FreeSpins
    }
}
