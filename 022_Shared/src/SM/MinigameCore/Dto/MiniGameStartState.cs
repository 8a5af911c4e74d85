/*
 * Start aliases NewGame; None is 0 and the default.
 */
namespace SM.MinigameCore.Dto
{
    public enum MiniGameStartState
    {
        None,
        NewGame,
        Restore,

        Start = NewGame
    }
}
