/*
 * Exposes bounds as a Rectangle. ITooltip and ITooltipContent both extend it, so both answer the
 * same size query.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Contracts
{
    public interface IRectangle
    {
        Rectangle Size { get; }
    }
}
