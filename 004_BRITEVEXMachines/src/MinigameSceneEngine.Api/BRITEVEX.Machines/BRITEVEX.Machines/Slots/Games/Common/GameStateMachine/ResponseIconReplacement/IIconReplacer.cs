/*
 * Tries icon replacement with a context and reports success as a bool.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public interface IIconReplacer
    {
        bool TryReplaceIcons(IconReplaceContext iconReplaceContext);
    }
}
