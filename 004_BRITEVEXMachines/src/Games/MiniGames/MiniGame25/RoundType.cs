namespace BRITEVEX.Machines.MiniGames.MiniGame25
{
    /// <summary>
    /// Where a restored Fortune Files game stands: in the lobby of files (an even number of choices made) or inside a
    /// file's game (an odd number: the last choice is the open file). Values chosen: no file of the first commit gives them.
    /// </summary>
    public enum RoundType
    {
        Lobby,
        Game
    }
}
