namespace BRITEVEX.Machines.MiniGames.MiniGame25
{
    // values chosen: no file of the sources gives them
    public enum RoundType
    {
        Lobby,
        Game
    }
}
