/*
 * Finished aliases FinishGame; None is 0 and the default.
 */
namespace SM.MinigameCore.Dto
{
    public enum MiniGameClickState
    {
        None,
        Continue,
        FinishGame,

        Finished = FinishGame
    }
}
