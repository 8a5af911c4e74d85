/*
 * Placeholder visibility states, including the transitional Hiding and Showing; Hidden is the
 * default.
 */
namespace BRITEVEX.Arena.Panels.UI
{
    public enum ScoreboardPlaceholderState
    {
        Hidden,

        Hiding,

        Showing,

        Shown
    }
}
