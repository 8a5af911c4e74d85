namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    /// <summary>
    /// Where Save Wendy goes after a round: the game builds round (int)state next (0 WendyRound, 1 PeterWinRound,
    /// 2 HookWinRound) until a round ends it.
    /// </summary>
    public enum WendyGameState
    {
        Continue = 0,
        WendyWin = 1,
        WendyLose = 2,
        GameFinished = 3,
        Finish = GameFinished
    }
}
