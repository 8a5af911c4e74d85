namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    /// <summary>What a pick in Save Wendy's fight wins (the server's value; the scene's states are "win_{value}").</summary>
    public enum WinTypes
    {
        NoAnything = 0,
        GoldenBrick = 1,
        HookBeat = 2,
        PeterBeat = 3,
        Pixy = 4
    }
}
