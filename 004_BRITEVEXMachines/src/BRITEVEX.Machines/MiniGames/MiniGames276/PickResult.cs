namespace BRITEVEX.Machines.MiniGames.MiniGames276
{
    // values chosen: no file of the sources gives them
    public enum PickResult
    {
        None = 0,
        Win = 1,
        BigWin = 2,
        Lose = 3
    }
}
