namespace BRITEVEX.Machines.MiniGames.MiniGame336
{
    /// <summary>What a picked star gives, from the pick's level amount (PickConverter.GetWinType): coins for a positive
    /// amount, a negative amount marks a big win (-1 more picks, as StarsRound.ProcessRestore counts them).</summary>
    public enum WinType
    {
        Normal = 0,
        Picks = -1,
        Multiplier = -2 // value chosen: no file of the first commit gives it
    }
}
