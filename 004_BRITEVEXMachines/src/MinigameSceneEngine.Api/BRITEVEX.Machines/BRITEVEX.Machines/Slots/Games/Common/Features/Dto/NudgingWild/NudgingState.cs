/*
 * Up, down or no nudging; None is zero and the default.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.NudgingWild
{
    public enum NudgingState
    {
        None,
        NudgingUp,
        NudgingDown
    }
}
