/*
 * Gathers the icon positions covered by a set of winning lines into one array with no repeats.
 * With the filter flag set, only scatter lines contribute; by default every line does.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild.Commands
{
    public class GetUniqueIconPositionsFromWinLinesCommand : ICommandWithResult<int[]>
    {
        private readonly IReadOnlyList<Line> _winLines;
        private readonly bool _scatterLinesFilter;

        public GetUniqueIconPositionsFromWinLinesCommand(
            IReadOnlyList<Line> winLines,
            bool scatterLinesFilter = false)
        {
            _winLines = winLines;
            _scatterLinesFilter = scatterLinesFilter;
        }

        public void Execute()
        {
            var positions = new List<int>();

            foreach (var line in _winLines)
            {
                // When the flag is false this test is false for every line, so scatter and
                // non-scatter lines alike are included.
                if (_scatterLinesFilter && !line.IsScatter)
                {
                    continue;
                }

                positions.AddRange(line.IconsIndexes);
            }

            // Distinct keeps first-seen order: lines [2,5,8] and [5,6] give [2,5,8,6].
            Result = positions.Distinct().ToArray();
        }

        public int[] Result { get; private set; }
    }
}
