/*
 * States a tooltip reports. None is the default 0, followed by Show, Idle and Hide.
 */
namespace BRITEVEX.Machines.Slots.Components.Tooltips.Types
{
    public enum TooltipState
    {
        None,
        Show,
        Idle,
        Hide
    }
}
