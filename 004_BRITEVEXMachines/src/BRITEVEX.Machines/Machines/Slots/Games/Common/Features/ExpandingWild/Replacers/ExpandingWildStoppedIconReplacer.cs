/*
 * Restores the pre-replacement icon ids in the view reels when expanded wilds exist and at least
 * one win line touches them. It returns true only when it wrote cells. This is the counterpart of
 * ExpandingWildIconReplacer, which acts when no win line touches them.
 */
using System.Linq;

using Linq.Extras;

using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild.Replacers
{
    public class ExpandingWildStoppedIconReplacer : IIconReplacer
    {
        private readonly int _expandedWild;
        private readonly bool _combinations;

        public ExpandingWildStoppedIconReplacer(int expandedWild, bool combinations = true)
        {
            this._expandedWild = expandedWild;
            this._combinations = combinations;
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            bool result = false;

            var expandedInfos = ExpandingWildUtil.GetExpandedInfos(iconReplaceContext.SpinResponse,
                this._expandedWild);

            // Not negated, unlike ExpandingWildIconReplacer, so the two replacers never both act
            // on the same response.
            if (!expandedInfos.IsNullOrEmpty()
                && ExpandingWildUtil.WinLinesContainsExpandingWildIcons(iconReplaceContext.SpinResponse,
                    expandedInfos,
                    this._combinations))
            {
                result = true;

                foreach (var expandedInfo in expandedInfos)
                {
                    // Finds the cell through the response's icon list. First() throws if no icon
                    // sits at that position.
                    ReelLinePositionIconInfo iconPosition = iconReplaceContext.SpinResponse
                        .Icons.ByPositions(expandedInfo.position).First();

                    // Indexes ViewReels by reel, then line, and writes back the icon the cell held
                    // before replacement.
                    iconReplaceContext.ViewReels[iconPosition.ReelIndex][iconPosition.LineIndex] = expandedInfo.fromIcon;
                }
            }

            return result;
        }
    }
}
