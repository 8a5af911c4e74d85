/*
 * Gathers every icon position from a set of win-line combinations into one array, with duplicates
 * removed, so a position shared by several lines appears once.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines
{
    public class GetIconPositionsFromWinLinesCombinationCommand : ICommandWithResult<int[]>
    {
        private readonly IEnumerable<CombinationInfo> _winLines;

        public GetIconPositionsFromWinLinesCombinationCommand(IEnumerable<CombinationInfo> winLines)
        {
            _winLines = winLines;
        }

        public void Execute()
        {
            var winLinesPositions = new List<int>();
            foreach (var winLine in _winLines)
            {
                // Each line adds the Position of each of its icons.
                winLinesPositions.AddRange(winLine.Icons.Select(p => p.Position));
            }

            Result = winLinesPositions.Distinct().ToArray();
        }

        public int[] Result { get; private set; }
    }
}
