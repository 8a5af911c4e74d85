/*
 * Swaps individual cells by position. For each cell of the context grid, it takes the first
 * ReplaceIconInfo that matches on all four conditions: the current icon equals FromIcon,
 * GameFieldIndex is in the allowed list, ReelIndex equals the cell's reel and LineIndex equals the
 * cell's row. The cell then gets that entry's ToIcon.
 */
using System.Linq;

using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconReplacement;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class DefaultIconReplacer : IIconReplacer
    {
        private readonly ReplaceIconInfo[] _icons;
        private readonly int[] _allowedGameFields;

        public DefaultIconReplacer(ReplaceIconInfo[] icons, int[] allowedGameFields)
        {
            _icons = icons;
            _allowedGameFields = allowedGameFields;
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            var hasChanges = false;

            for (var reelIndex = 0; reelIndex < iconReplaceContext.ViewReels.Count; reelIndex++)
            {
                for (var lineIndex = 0; lineIndex < iconReplaceContext.ViewReels[reelIndex].Count; lineIndex++)
                {
                    // The match compares against the context grid, not the response, so icons
                    // written by earlier replacers can trigger a swap. When several entries match,
                    // FirstOrDefault picks the earliest in the array. The whole array is scanned
                    // once per cell.
                    var replaceIcon = _icons.FirstOrDefault(a => a.FromIcon == iconReplaceContext.ViewReels[reelIndex][lineIndex] &&
                        _allowedGameFields.Contains(a.GameFieldIndex) &&
                        a.ReelIndex == reelIndex &&
                        a.LineIndex == lineIndex);

                    if (replaceIcon != null)
                    {
                        iconReplaceContext.ViewReels[reelIndex][lineIndex] = replaceIcon.ToIcon;
                        hasChanges = true;
                    }
                }
            }

            return hasChanges;
        }
    }
}
