namespace BRITEVEX.Machines.MiniGames.MiniGames276
{
    // What the last pick of a Love Boat sub-game gave (LoveBoatGameBase.LastPickResult): nothing yet, a win,
    // a big win or a loss. Values chosen: no file of the first commit gives them.
    public enum PickResult
    {
        None = 0,
        Win = 1,
        BigWin = 2,
        Lose = 3
    }
}
