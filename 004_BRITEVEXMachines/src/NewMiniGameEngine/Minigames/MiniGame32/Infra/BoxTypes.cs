namespace BRITEVEX.Machines.MiniGames.MiniGame321
{
    /// <summary>What a box wins: points, or picks (the server then sends one value: the character's index).</summary>
    public enum BoxTypes
    {
        WinPoints = 0,
        WinPicks = 1
    }
}
