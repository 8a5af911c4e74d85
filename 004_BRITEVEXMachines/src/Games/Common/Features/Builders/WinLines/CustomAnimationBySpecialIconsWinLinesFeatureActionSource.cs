/*
 * Extends the default win-line action source with one extra animation set that plays animations
 * and sounds only for a list of icons supplied by the view DTO. The set hands the building work to
 * a command and passes it the base class's duration, icon-animation and icon-sound helpers as
 * callbacks, so timing and per-icon behaviour match the default sets.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions.Interval;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines
{
    public class CustomAnimationBySpecialIconsWinLinesFeatureActionSource : DefaultWinLinesFeatureActionSource
    {
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> featureActionSets = base.FillAnimationSets();

            // The key is new to the base table; Dictionary.Add throws if a key is already present,
            // so a base set with this name would break construction of the table.
            featureActionSets.Add("Custom Icons Animation With Sound Set", IconsAnimationWithSoundFunc);

            return featureActionSets;
        }

        private AbstractIntervalAction IconsAnimationWithSoundFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // The view DTO must be the custom subtype; any other WinLineDto makes this cast throw
            // InvalidCastException.
            var winLineDto = (CustomAnimationBySpecialIconsWinLinesDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            // CustomAnimatedIcons chooses which icons are animated, and the three method groups
            // let the command reuse the base duration lookup, icon start/hold/stop animation and
            // sound play/hold/stop.
            return new BuildCustomWinLinesIconsCommand(winLineDto, winLineDto.CustomAnimatedIcons, GetIconAnimationDuration, GetWinLineIconAnimation, GetWinLineSoundAction)
                .GetCommandResult<AbstractIntervalAction>();
        }

        private int GetIconAnimationDuration(WinLineDto winLineDto, int drawableIndex)
        {
            // Uses the ReelEngine stored by the base OnInitialize, so initialization must happen
            // before this set is built.
            return new GetIconAnimationDurationCommand(ReelEngine, drawableIndex,
                winLineDto.AnimationName).GetCommandResult<int>();
        }
    }
}
