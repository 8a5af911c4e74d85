/*
 * Finds vertical runs of wild icons that take part in a win by chaining the smaller query
 * commands. It picks wilds by icon id, keeps those at a position named by any win line, and groups
 * them by reel. It then splits each reel's wilds into runs of consecutive LineIndex values. Each
 * run of two or more wilds becomes one list in Result. Reels are visited in the order they first
 * appear among the winning wilds, and Result is null until Execute runs.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using ReelsEngine.BaseGame.ReelNetAPI;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild.Commands
{
    public class JoiningExpandingWildCommand : ICommandWithResult<List<List<ReelLinePositionIconInfo>>>
    {
        private readonly IReadOnlyList<ReelLinePositionIconInfo> _icons;
        private readonly IReadOnlyList<Line> _winLines;
        private readonly int _wildIconId;

        public JoiningExpandingWildCommand(
            IReadOnlyList<ReelLinePositionIconInfo> icons, 
            IReadOnlyList<Line> winLines,
            int wildIconId)
        {
            _icons = icons;
            _winLines = winLines;
            _wildIconId = wildIconId;
        }

        public List<List<ReelLinePositionIconInfo>> Result { get; private set; }

        public void Execute()
        {
            var stacks = new List<List<ReelLinePositionIconInfo>>();

            var wilds = GetWildIcons(_icons, _wildIconId);
            // A wild counts if its Position appears in any line's IconsIndexes. Scatter lines are
            // included, since the positions command is built with its filter left at false.
            var wildsInWinLines = GetWildsInWinLines(wilds, _winLines);

            // Distinct gives each reel once, so all runs from one reel are added together. For
            // example, winning wilds on reels 2, 0, 2 are visited as reel 2 and then reel 0.
            foreach (var reel in wildsInWinLines.Select(w => w.ReelIndex).Distinct().ToArray())
            {
                var wildsPerReel = GetWildsPerReel(wildsInWinLines, reel);

                // A single wild on a reel cannot make a run of two, so grouping is skipped for it.
                if (wildsPerReel.Length <= 1)
                {
                    continue;
                }

                var wildStacksPerReel = GetWildStacksPerReel(wildsPerReel);

                if (wildStacksPerReel.Count <= 0)
                {
                    continue;
                }

                stacks.AddRange(wildStacksPerReel);
            }

            Result = stacks;
        }

        private ReelLinePositionIconInfo[] GetWildIcons(
            IReadOnlyList<ReelLinePositionIconInfo> icons, 
            int targetIconId)
        {
            return new GetByIdIReelLinePositionIconInfosCommand(icons, targetIconId).GetCommandResult();
        }

        private ReelLinePositionIconInfo[] GetWildsInWinLines(
            IReadOnlyList<ReelLinePositionIconInfo> wilds, 
            IReadOnlyList<Line> winLines)
        {
            // Positions are deduplicated first, so a wild lying on several win lines is still
            // matched only once.
            var positions = new GetUniqueIconPositionsFromWinLinesCommand(winLines).GetCommandResult();
            return new GetByPositionReelLinePositionIconInfosCommand(wilds, positions).GetCommandResult();
        }

        private ReelLinePositionIconInfo[] GetWildsPerReel(
            IReadOnlyList<ReelLinePositionIconInfo> wilds, 
            int reel)
        {
            return new GetPerReelReelLinePositionIconInfosCommand(wilds, reel).GetCommandResult();
        }

        private List<List<ReelLinePositionIconInfo>> GetWildStacksPerReel(
            IReadOnlyList<ReelLinePositionIconInfo> icons)
        {
            return new GetNeighboringReelLinePositionIconInfosCommand(icons).GetCommandResult();
        }
    }
}
