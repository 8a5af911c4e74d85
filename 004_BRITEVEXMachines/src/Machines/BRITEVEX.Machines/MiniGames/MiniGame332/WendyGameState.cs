/*
 * Round outcomes of the Wendy game; Finish is an alias with the same value as GameFinished.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame332
{
    public enum WendyGameState
    {
        Continue = 0,
        WendyWin = 1,
        WendyLose = 2,
        GameFinished = 3,
        Finish = GameFinished
    }
}
