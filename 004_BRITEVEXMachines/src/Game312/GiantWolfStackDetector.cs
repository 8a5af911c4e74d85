using System.Collections.Generic;
using System.Linq;
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    /// <summary>
    /// Для стеков, в определении которых важно учитывать индексы 
    /// линий для предотвращения ложных стеков (3-name, 2,3-mask)
    /// </summary>
    public class GiantWolfStackDetector : SuperStackDetector
    {
        public GiantWolfStackDetector(Size minStackSize, Size reelAreaSize, IList<int> wildIconIds) : base(minStackSize, reelAreaSize, wildIconIds)
        {
        }

        protected override bool WinLinesContainStackIcons(IEnumerable<IconInfo> stack)
        {
            return stack.Any(p => IsWinLineIcon(p.OrdinalNumber));
        }
    }
}
