/*
 * Outcome a wand popup closes with. Nothing is 0, so it is the default value.
 */
namespace BRITEVEX.ShinyWand.View
{
    public enum ShinyWandResult
    {
        Nothing,
        Close,
        Accept
    }
}
