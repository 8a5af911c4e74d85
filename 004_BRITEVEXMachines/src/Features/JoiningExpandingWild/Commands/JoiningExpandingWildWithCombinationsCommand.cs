/*
 * Finds vertical runs of winning wilds like the line-based version, but takes win positions from
 * CombinationInfo entries and works per game field. Wilds matched by id and by combination
 * position are grouped first by GameFieldIndex and then by ReelIndex within that field. Each
 * reel's wilds are then split into runs of consecutive LineIndex values, and runs of two or more
 * are kept. Fields, and reels within a field, are processed in the order they first appear, which
 * sets the order of Result. Result is null until Execute runs.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Networking.Infos;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JoiningExpandingWild.Commands
{
    public class JoiningExpandingWildWithCombinationsCommand : ICommandWithResult<List<List<ReelLinePositionIconInfo>>>
    {
        private readonly IReadOnlyList<ReelLinePositionIconInfo> _icons;
        /// <summary>
        /// Enumerated once, inside GetWildsInWinLines during Execute.
        /// </summary>
        private readonly IEnumerable<CombinationInfo> _combinationsInfos;
        private readonly int _wildIconId;

        public JoiningExpandingWildWithCombinationsCommand(
            IReadOnlyList<ReelLinePositionIconInfo> icons, 
            IEnumerable<CombinationInfo> combinationsInfos, 
            int wildIconId)
        {
            _icons = icons;
            _combinationsInfos = combinationsInfos;
            _wildIconId = wildIconId;
        }

        public List<List<ReelLinePositionIconInfo>> Result { get; private set; }

        public void Execute()
        {
            var stacks = new List<List<ReelLinePositionIconInfo>>();

            var wilds = GetWildIcons(_icons, _wildIconId);
            var wildsInWinLines = GetWildsInWinLines(wilds, _combinationsInfos);
            // Grouping by field first keeps wilds from different game fields out of the same run,
            // even when their reel and line indexes line up.
            var gameFieldIndexes = wildsInWinLines.Select(w => w.GameFieldIndex).Distinct().ToArray();

            foreach (var gamefield in gameFieldIndexes)
            {
                var wildsInWinLinesFromGameField = wildsInWinLines.Where(w => w.GameFieldIndex == gamefield).ToArray();
                // Reels are taken only from this field's wilds, so a reel number seen in another
                // field does not produce an empty pass here.
                var reels = wildsInWinLinesFromGameField.Select(w => w.ReelIndex).Distinct().ToArray();

                foreach (var reel in reels)
                {
                    var wildsPerReel = GetWildsPerReel(wildsInWinLinesFromGameField, reel);

                    // A lone wild on a reel cannot form a run of two, so grouping is skipped.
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
            IEnumerable<CombinationInfo> combinationsInfos)
        {
            var combinationsIcons = new List<int>();

            foreach (var combinationInfo  in combinationsInfos)
            {
                // Every icon in every combination adds its Position. These positions are later
                // matched against the wilds' Position values.
                combinationsIcons.AddRange(combinationInfo.Icons.Select(icon => icon.Position));
            }

            // An icon shared by several combinations is counted once. No combinations means no
            // positions, so no wild matches and Result is an empty list.
            var icons = combinationsIcons.Distinct().ToArray();

            return new GetByPositionReelLinePositionIconInfosCommand(wilds, icons).GetCommandResult();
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
