/*
 * Extends the default win-line action source with fast-cash playback. Its win-line DTOs are
 * expected to be FastCashWinLineDto, whose fast-cash line data is played before the regular
 * all-lines and per-line animations in the repeated silent loop, and on its own through an extra
 * named animation set. The general animation wraps the all-lines animation between starting and
 * stopping the reel win sound.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.RepeatedWinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.PlugIns;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines
{
    public class FastCashWinLinesFeatureActionSource : DefaultWinLinesFeatureActionSource
    {
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            var result = base.FillAnimationSets();
            // Dictionary.Add throws ArgumentException if the base already registered this key, so
            // the name must stay unique among the sets.
            result.Add("FastCash win line animation Set", FastCashWinLineAnimationFunc);
            return result;
        }

        protected override AbstractIntervalAction GeneralWinLinesAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            WinLineDto viewDto = (WinLineDto) featureBuilderViewInfo.CurrentFeatureViewDto;
            // Series order means the win sound is stopped only after the all-lines animation has
            // finished.
            return new SeriesAction(
                global::ReelsEngine.BaseGame.ActionPlans.Sounds.Play(viewDto.ReelSoundModel.GetWinSound()),
                AllWinLinesAnimationFunc(featureBuilderViewInfo, featureContext),
                global::ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(viewDto.ReelSoundModel.GetWinSound()));
        }

        protected override AbstractIntervalAction RepeatedPerWinLineSilentAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            WinLineDto winLineDto = (WinLineDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            List<AbstractIntervalAction> animationActions = new List<AbstractIntervalAction>();

            // The cast throws InvalidCastException for a plain WinLineDto, so this source must be
            // paired with a builder that produces FastCashWinLineDto.
            FastCashWinLineDto fastCashWinLineDto = (FastCashWinLineDto) winLineDto;
            // Each part is added only when it has lines, so an empty part adds no step; the loop
            // plays fast cash, then all lines, then each framed line.
            if (fastCashWinLineDto.FastCashAnimationLineData.LinesBatch.Count != 0)
            {
                animationActions.Add(GetFramedWinLinesAnimation(winLineDto, fastCashWinLineDto.FastCashAnimationLineData, false, true, true));
            }

            if (winLineDto.AnimationAllLinesDataItem.LinesBatch.Count != 0)
            {
                animationActions.Add(AllWinLinesAnimationFunc(featureBuilderViewInfo, featureContext));
            }

            for (int i = 0; i < winLineDto.AnimationFramedLinesDataItems.Count; i++)
            {
                global::ReelsEngine.BaseGame.AnimationLinesDataItem lineDataItem = winLineDto.AnimationFramedLinesDataItems[i];
                animationActions.Add(GetFramedWinLinesAnimation(winLineDto, lineDataItem, false, true, true));
            }


            // With nothing to show, an empty action is returned instead of repeating an empty
            // series.
            if (animationActions.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }


            return new RepeatInterval(new SeriesAction(animationActions), 0);
        }

        private AbstractIntervalAction FastCashWinLineAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            FastCashWinLineDto viewDto = (FastCashWinLineDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            // Plays the same data as the first step of the repeated loop, but with the first flag
            // true instead of false.
            return GetFramedWinLinesAnimation(viewDto, viewDto.FastCashAnimationLineData, true, true, true);
        }
    }
}
