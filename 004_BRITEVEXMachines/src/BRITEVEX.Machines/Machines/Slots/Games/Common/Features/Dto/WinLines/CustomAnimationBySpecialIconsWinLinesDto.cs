/*
 * Extends the win-line DTO with a list of icons that need a custom animation. The base constructor
 * stores the shared animation, line-config and sound data.
 */
using System.Collections.Generic;

using ReelsEngine;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines
{
    public class CustomAnimationBySpecialIconsWinLinesDto : WinLineDto
    {
        /// <summary>
        /// Each pair's int key groups a list of icon indexes. The setter is private, so the list
        /// reference is fixed by the constructor.
        /// </summary>
        public List<KeyValuePair<int, List<IconIndex>>> CustomAnimatedIcons { get; private set; }

        public CustomAnimationBySpecialIconsWinLinesDto(
            AnimationLinesDataItem animationAllLinesDataItem,
            IReadOnlyList<AnimationLinesDataItem> animationFramedLinesDataItems,
            string animationName,
            LineConfigInfo lineConfigInfo,
            IReelSoundModel reelSoundModel,
            List<KeyValuePair<int, List<IconIndex>>> customAnimatedIcons)
            : base(animationAllLinesDataItem, animationFramedLinesDataItems, animationName, lineConfigInfo, reelSoundModel)
        {
            this.CustomAnimatedIcons = customAnimatedIcons;
        }
    }
}
