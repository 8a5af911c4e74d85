namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    /// <summary>The band's four musicians in the order they go on stage (scene ids "musician_{n}").</summary>
    public enum MusicianType : byte
    {
        First = 0,
        Second = 1,
        Third = 2,
        Fourth = 3
    }
}
