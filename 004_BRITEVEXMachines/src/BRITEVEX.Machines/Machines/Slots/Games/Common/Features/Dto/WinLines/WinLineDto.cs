/*
 * Bundles what a view needs to show one win line: the animation data for all lines, the per-frame
 * data, the animation name, the blink settings and the reel sound model. The class serves as both
 * the model DTO and the view DTO, so the data builder can pass the same object to the view
 * unchanged. Subclasses add feature-specific data through the same constructor.
 */
using System.Collections.Generic;

using ReelsEngine;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines
{
    public class WinLineDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly AnimationLinesDataItem AnimationAllLinesDataItem;
        /// <summary>
        /// A read-only list of framed-line animation items, kept next to the single item that
        /// covers all lines.
        /// </summary>
        public readonly IReadOnlyList<AnimationLinesDataItem> AnimationFramedLinesDataItems;
        public readonly string AnimationName;
        public readonly LineConfigInfo LineConfigInfo;
        public readonly IReelSoundModel ReelSoundModel;

        public WinLineDto(AnimationLinesDataItem animationAllLinesDataItem,
            IReadOnlyList<AnimationLinesDataItem> animationFramedLinesDataItems,
            string animationName,
            LineConfigInfo lineConfigInfo,
            IReelSoundModel reelSoundModel)
        {
            AnimationAllLinesDataItem = animationAllLinesDataItem;
            AnimationFramedLinesDataItems = animationFramedLinesDataItems;
            AnimationName = animationName;
            LineConfigInfo = lineConfigInfo;
            ReelSoundModel = reelSoundModel;
        }
    }
}
