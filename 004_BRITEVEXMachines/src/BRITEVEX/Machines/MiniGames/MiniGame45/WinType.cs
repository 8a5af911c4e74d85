namespace BRITEVEX.Machines.MiniGames.MiniGame45
{
    /// <summary>What a picked item of a round gives: coins (Win) or more picks (Picks); the server marks a win by a positive icon.</summary>
    public enum WinType
    {
        // values chosen: no file of the first commit gives them
        Win,
        Picks
    }
}
