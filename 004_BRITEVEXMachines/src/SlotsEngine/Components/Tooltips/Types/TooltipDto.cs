/*
 * Carries the text strings handed to a tooltip's SetInfo; calling it with no arguments gives an
 * empty array.
 */
using BRITEVEX.Machines.Slots.Components.Tooltips.Contracts;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Types
{
    public class TooltipDto : ITooltipDto
    {
        public TooltipDto(params string[] texts)
        {
            Texts = texts;
        }

        public string[] Texts { get; }
    }
}
