/*
 * Two outcomes of the level-up flow: a plain close, or a close followed by sharing.
 */
namespace BRITEVEX.LevelUp
{
    public enum LevelUpResult
    {
        Close,
        CloseAndShare
    }
}
