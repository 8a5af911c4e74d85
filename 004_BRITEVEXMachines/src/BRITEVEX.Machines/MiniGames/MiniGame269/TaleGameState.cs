namespace BRITEVEX.Machines.MiniGames.MiniGame269
{
    /// <summary>
    /// Result of a tale round: Continue (a win: back to the books, reloading them), Start (the books
    /// round is already loaded), End (nothing won), BigWin (the last tale won).
    /// </summary>
    public enum TaleGameState
    {
        Continue = 0,
        Start,
        End,
        BigWin
    }
}
