/*
 * Four sticky phases; None is zero and so the default.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.StickyIcon
{
    public enum StickyState
    {
        None,
        TurnOn,
        Sticky,
        TurnOff
    }
}
