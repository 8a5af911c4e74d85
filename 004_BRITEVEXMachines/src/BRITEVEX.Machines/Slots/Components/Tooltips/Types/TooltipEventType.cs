/*
 * Two tooltip event kinds, Open (0) and Close (1).
 */
namespace BRITEVEX.Machines.Slots.Components.Tooltips.Types
{
    public enum TooltipEventType
    {
        Open,
        Close
    }
}
