using System.Linq;
using Linq.Extras;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Icon.EntityReplacement
{
    /// <summary>
    /// Replace the first icon with the IconId and replace the rest icons with the empty icon
    /// <remarks>IMPORTANT: the IconModel should be hidden (alpha = 0) during execution, otherwise the icon's images visibility won't change</remarks>
    /// </summary>
    public class ReplaceSymbolIconEntitiesByPositionsCommand : ICommand
    {
        private readonly ReelEngine _reelEngine;
        private readonly int _iconId;
        private readonly int[] _positionsInRow;

        public ReplaceSymbolIconEntitiesByPositionsCommand(ReelEngine reelEngine, int iconId, int[] positionsInRow)
        {
            _reelEngine = reelEngine;
            _iconId = iconId;
            _positionsInRow = positionsInRow;
        }

        public void Execute()
        {
            new ReplaceIconEntitiesByPositionsCommand(_reelEngine, _iconId, new[] {_positionsInRow[0]}).Execute();
            new ReplaceIconEntitiesByPositionsCommand(_reelEngine, -1, _positionsInRow.Skip(1).ToArray()).Execute();
        }
    }
}
