namespace BRITEVEX.Machines.MiniGames.MiniGame327
{
    /// <summary>What a pick of mini game 327 wins, as Utils.ToWinType reads the server's item (-1 multiplier, 0 lightning, else a creature).</summary>
    public enum WinType
    {
        // values chosen: no file of the first commit gives them
        Creature = 0,
        Lightning = 1,
        Multiplier = 2
    }
}
