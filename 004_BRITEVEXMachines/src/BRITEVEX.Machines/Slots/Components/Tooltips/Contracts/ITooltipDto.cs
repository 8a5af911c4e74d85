/*
 * Minimal tooltip payload: an array of text strings.
 */
namespace BRITEVEX.Machines.Slots.Components.Tooltips.Contracts
{
    public interface ITooltipDto
    {
        string[] Texts { get; }
    }
}
