/*
 * Keeps a combination if it sits on a numbered line, or, for line id 0, if its first icon is a
 * scatter or bonus icon of the slot parameters; First throws on an empty icon list.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination
{
    using System.Linq;
    using Contract;
    using Networking.Infos;
    using Slots.Info;

    internal class IgnoreNoSpecialZeroWinLineFilter : IWinLineCombinationFilter
    {
        public bool Filter(CombinationInfo line, SlotParams slotParams)
        {
            var icon = line.Icons.First().IconId;
            return 
                line.LineId != 0 
                || slotParams.ScatterIcons.Contains(icon) 
                || slotParams.BonusIcons.Contains(icon);
        }
    }
}
