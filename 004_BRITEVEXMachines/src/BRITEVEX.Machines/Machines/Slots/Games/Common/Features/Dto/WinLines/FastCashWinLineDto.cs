/*
 * Extends the win-line DTO with one extra animation data item for a fast-cash line. All other data
 * is passed through to the base constructor.
 */
using System.Collections.Generic;

using ReelsEngine;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines
{
    public class FastCashWinLineDto : WinLineDto
    {
        /// <summary>
        /// Held separately from the base's AnimationAllLinesDataItem, so a view can play the two
        /// animations independently.
        /// </summary>
        public readonly AnimationLinesDataItem FastCashAnimationLineData;

        public FastCashWinLineDto(AnimationLinesDataItem fastCashAnimationLineData,
            AnimationLinesDataItem animationAllLinesDataItem,
            IReadOnlyList<AnimationLinesDataItem> animationFramedLinesDataItems,
            string animationName,
            LineConfigInfo lineConfigInfo,
            IReelSoundModel reelSoundModel)
            : base(animationAllLinesDataItem, animationFramedLinesDataItems, animationName, lineConfigInfo, reelSoundModel)
        {
            this.FastCashAnimationLineData = fastCashAnimationLineData;
        }
    }
}
