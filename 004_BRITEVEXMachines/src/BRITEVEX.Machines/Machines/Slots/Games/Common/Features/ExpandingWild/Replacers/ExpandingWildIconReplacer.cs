/*
 * Rewrites the view reels when expanded wilds exist but no win line touches them. A cell that came
 * from the expanding wild gets a random simple icon. Any other cell gets back the icon it held
 * before replacement. It returns true only when it rewrote cells.
 */
using System;

using Linq.Extras;

using BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.ExpandingWild.Replacers
{
    public class ExpandingWildIconReplacer : IIconReplacer
    {
        private readonly int _expandingWild;
        private readonly int _expandedWild;
        private readonly int[] _simpleIcons;
        private readonly bool _combinations;

        /// <summary>
        /// One generator per replacer instance, used only by GetSimpleIconId.
        /// </summary>
        private readonly Random _random;

        public ExpandingWildIconReplacer(int expandingWild,
            int expandedWild,
            int[] simpleIcons,
            bool combinations = true)
        {
            this._expandingWild = expandingWild;
            this._expandedWild = expandedWild;
            _simpleIcons = simpleIcons;
            this._combinations = combinations;

            _random = new Random();
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            bool result = false;

            var expandedInfos = ExpandingWildUtil.GetExpandedInfos(iconReplaceContext.SpinResponse,
                this._expandedWild);

            // The win-line check is negated: this replacer acts only when the expanded wilds are
            // not part of a win. ExpandingWildStoppedIconReplacer handles the opposite case.
            if (!expandedInfos.IsNullOrEmpty()
                && !ExpandingWildUtil.WinLinesContainsExpandingWildIcons(iconReplaceContext.SpinResponse,
                    expandedInfos,
                    _combinations))
            {
                result = true;

                foreach (var expandedInfo in expandedInfos)
                {
                    int gameFieldIndex, reelIndex;

                    // Splits the linear position into the two indexes used on ViewReels, passing
                    // ViewReels.Count as the size.
                    LinearMatrixUtils.GetPositionFromLinearIndex(expandedInfo.position,
                        iconReplaceContext.ViewReels.Count,
                        out gameFieldIndex,
                        out reelIndex);

                    // Where the source was the expanding wild itself, it is replaced by a random
                    // simple icon instead of being restored.
                    int randomSimpleIconId = expandedInfo.fromIcon == _expandingWild 
                        ? GetSimpleIconId() : expandedInfo.fromIcon;

                    iconReplaceContext.ViewReels[gameFieldIndex][reelIndex] = randomSimpleIconId;
                }
            }

            return result;
        }

        private int GetSimpleIconId()
        {
            // Next's upper bound is exclusive, so every index is in range. An empty _simpleIcons
            // array makes the lookup at index 0 throw.
            return _simpleIcons[_random.Next(0, _simpleIcons.Length)];
        }
    }
}
