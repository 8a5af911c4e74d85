/*
 * Builds the timed action trees that present winning lines on the reels: a named table maps each
 * animation set to a factory that reads the current WinLineDto and returns an interval action.
 * OnInitialize must run before any factory, since the factories use the slot parameters, line
 * renderer and reel engine it stores. The all-lines path draws every winning line at once and
 * blinks it, while the framed path plays one data item at a time. Each framed item combines a line
 * blink, icon animations and an icon sound that share the longest icon animation duration of that
 * item. Helper methods pick which icon's sound plays and which line a tall icon is animated from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.SpecialIcons;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Winlines;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Info;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines
{
    /// <summary>
    /// Subclasses extend the set table through FillAnimationSets and can replace the virtual
    /// factories and the icon start/stop hooks.
    /// </summary>
    public class DefaultWinLinesFeatureActionSource : FeatureActionSourceBase
    {
        protected SlotParams SlotParams;
        /// <summary>
        /// Drawable indexes treated as tall icons by GetLeadIconLine; never null after
        /// construction.
        /// </summary>
        protected int[] TallIcons;
        protected ReelEngine ReelEngine;
        private IReelsLinesObject _lineRenderObject;
        /// <summary>
        /// Drawable indexes whose sound may be chosen even when they are wilds; a non-special icon
        /// still takes priority over one of these in GetWinLineIconId.
        /// </summary>
        private readonly int[] _specialIconsWithSound;

        public DefaultWinLinesFeatureActionSource(int[] specialIconsWithSound = null,
            int[] tallIcons = null)
        {
            // Null arguments become empty arrays, so the later IndexOf, Length and Contains calls
            // need no null checks.
            _specialIconsWithSound = specialIconsWithSound ?? global::Core.Utils.Array<int>.Empty;

            TallIcons = tallIcons ?? global::Core.Utils.Array<int>.Empty;
        }

        /// <summary>
        /// A fresh dictionary is returned on each call, so a subclass can add its own sets to the
        /// result of the base call.
        /// </summary>
        protected override Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>> FillAnimationSets()
        {
            return new Dictionary<string, Func<IFeatureBuilderViewInfo, IActionFeatureContext, AbstractIntervalAction>>
            {
                {"General win lines Set", GeneralWinLinesAnimationFunc},
                {"All win lines animation Set", AllWinLinesAnimationFunc},
                {"All win lines sound Set", AllWinLinesSoundFunc},
                {"Repeated per win line silent animation Set", RepeatedPerWinLineSilentAnimationFunc},
                {"Unrepeated per win line silent animation Set", UnrepeatedPerWinLineSilentAnimationFunc},
                {"Per win line animation with sounds Set", PerWinLineWithSoundAnimationFunc},
                {"Per win line silent animation Set", PerWinLineSilentAnimationFunc},
                {"Per win line without special icons animation Set", PerWinLineWithOutSpecialAnimationFunc},
                {"Special icons win line animation Set", SpecialWinLineAnimationFunc},
            };
        }

        protected override void OnInitialize(IFeatureInitializeContext featureInitializeContext)
        {
            // The cast throws InvalidCastException if a different IFeatureInitializeContext
            // implementation is passed in.
            var initializeState = (FeatureInitializeContext)featureInitializeContext;

            SlotParams = initializeState.SlotParams;
            _lineRenderObject = initializeState.LineRenderObject;
            ReelEngine = initializeState.ReelEngine;
        }

        protected virtual AbstractIntervalAction GeneralWinLinesAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // Line animation and win sound start together; when the all-lines batch has no lines,
            // both halves are empty actions.
            return new ParallelInterval(
                AllWinLinesAnimationFunc(featureBuilderViewInfo, featureContext)
                , GetAllWinLinesSound(featureBuilderViewInfo));
        }

        protected AbstractIntervalAction AllWinLinesSoundFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            // Passes false so the win sound plays even when the all-lines batch has no lines,
            // unlike in the general set.
            return GetAllWinLinesSound(featureBuilderViewInfo, false);
        }

        private AbstractIntervalAction GetAllWinLinesSound(IFeatureBuilderViewInfo featureBuilderViewInfo, bool allowLineCountCheck = true)
        {
            var winLineDto = (WinLineDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            // The sound is skipped when there are no lines to show, but only if the caller allows
            // the check.
            if (allowLineCountCheck && winLineDto.AnimationAllLinesDataItem.LinesBatch.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            // This blink plan is built only to read its duration, which sets how long the win
            // sound plays before it is stopped.
            var blink = global::ReelsEngine.BaseGame.ActionPlans.Line.Blink(_lineRenderObject, winLineDto.LineConfigInfo.BlinkDuration, winLineDto.LineConfigInfo.BlinkIterations);

            return new SeriesAction(
                global::ReelsEngine.BaseGame.ActionPlans.Sounds.Play(winLineDto.ReelSoundModel.GetWinSound())
                , new EmptyIntervalAction().WithDuration(blink.DurationInMilliseconds)
                , global::ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(winLineDto.ReelSoundModel.GetWinSound())
                );
        }

        protected AbstractIntervalAction AllWinLinesAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            AbstractIntervalAction result = null;
            var winLineDto = (WinLineDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            // With no lines there is nothing to draw, and the method falls through to an empty
            // action.
            if (winLineDto.AnimationAllLinesDataItem.LinesBatch.Count > 0)
            {
                var generalWinLinesAnimation = GetAllWinLineAnimation(winLineDto);

                if (winLineDto.AnimationAllLinesDataItem.IconsBatch.Count > 0)
                {
                    var specialIconAnimations = new List<AbstractIntervalAction>();

                    // Only icons flagged IsAnimated get an animation, each lasting its own
                    // duration under the DTO's animation name and running alongside the line
                    // blink.
                    for (var i = 0; i < winLineDto.AnimationAllLinesDataItem.IconsBatch.Count; i++)
                    {
                        if (winLineDto.AnimationAllLinesDataItem.IconsBatch[i].IsAnimated)
                        {
                            int durationAnim = new GetIconAnimationDurationCommand(ReelEngine,
                                winLineDto.AnimationAllLinesDataItem.IconsBatch[i].DrawableIndex, winLineDto.AnimationName)
                                .GetCommandResult<int>();

                            specialIconAnimations.Add(GetWinLineIconAnimation(winLineDto, winLineDto.AnimationAllLinesDataItem.IconsBatch[i], durationAnim));
                        }
                    }

                    result = new ParallelInterval(
                        generalWinLinesAnimation
                        , new ParallelInterval(specialIconAnimations));
                }
                else
                {
                    // When there are no icons, the line animation alone is wrapped in a one-item
                    // series.
                    result = new SeriesAction(generalWinLinesAnimation);
                }
            }

            return result ?? new EmptyIntervalAction();
        }

        private AbstractIntervalAction GetAllWinLineAnimation(WinLineDto winLineDto)
        {
            // Lines are added to the renderer, blinked and then cleared, so the next line
            // animation starts from an empty renderer.
            return new SeriesAction(
                global::ReelsEngine.BaseGame.ActionPlans.Line.AddLinesToDraw(_lineRenderObject, winLineDto.AnimationAllLinesDataItem.LinesBatch)
                , new GeneralWinBlinkAction(_lineRenderObject, winLineDto.LineConfigInfo.BlinkDuration,
                    winLineDto.LineConfigInfo.BlinkIterations)
                , global::ReelsEngine.BaseGame.ActionPlans.Line.ClearLines(_lineRenderObject)
                );
        }

        protected AbstractIntervalAction PerWinLineWithOutSpecialAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            var winLineDto = (WinLineDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var framedWinLinesAnimations = new List<AbstractIntervalAction>();

            // Starts at index 1, leaving item 0 to SpecialWinLineAnimationFunc; with one item or
            // fewer the result is an empty action.
            for (int i = 1; i < winLineDto.AnimationFramedLinesDataItems.Count; i++)
            {
                var animationLinesDataItem = winLineDto.AnimationFramedLinesDataItems[i];
                framedWinLinesAnimations.Add(GetFramedWinLinesAnimation(winLineDto, animationLinesDataItem));
            }

            if (framedWinLinesAnimations.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            return new SeriesAction(framedWinLinesAnimations);
        }

        protected AbstractIntervalAction SpecialWinLineAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo, IActionFeatureContext featureContext)
        {
            var winLineDto = (WinLineDto)featureBuilderViewInfo.CurrentFeatureViewDto;

            return GetSpecialFramedWinLinesAnimation(winLineDto);
        }

        protected virtual AbstractIntervalAction GetSpecialFramedWinLinesAnimation(WinLineDto winLineDto)
        {
            // Item 0 is taken as the special line, so the list needs at least one item here.
            AnimationLinesDataItem animationLinesDataItem = winLineDto.AnimationFramedLinesDataItems[0];
            return GetFramedWinLinesAnimation(winLineDto, animationLinesDataItem);
        }

        protected virtual AbstractIntervalAction PerWinLineWithSoundAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo
            , IActionFeatureContext featureContext)
        {
            var winLineDto = (WinLineDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var framedWinLinesAnimations = new List<AbstractIntervalAction>();

            // Every framed item plays with its icon sound, one item after another in a
            // QuickSeriesAction; an empty list yields an empty action.
            for (int i = 0; i < winLineDto.AnimationFramedLinesDataItems.Count; i++)
            {
                var animationLinesDataItem = winLineDto.AnimationFramedLinesDataItems[i];
                framedWinLinesAnimations.Add(GetFramedWinLinesAnimation(winLineDto, animationLinesDataItem));
            }

            if (framedWinLinesAnimations.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            return new QuickSeriesAction(framedWinLinesAnimations);
        }

        protected virtual AbstractIntervalAction RepeatedPerWinLineSilentAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo
            , IActionFeatureContext featureContext)
        {
            // Repeats one pass that blinks all lines and then plays each framed line without
            // sound.
            return new RepeatInterval(UnrepeatedPerWinLineSilentAnimationFunc(featureBuilderViewInfo, featureContext));
        }

        protected virtual AbstractIntervalAction UnrepeatedPerWinLineSilentAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo
            , IActionFeatureContext featureContext)
        {
            var iterationActions = new List<AbstractIntervalAction>();

            // All lines blink first, then the framed items play one at a time without sound.
            iterationActions.Add(AllWinLinesAnimationFunc(featureBuilderViewInfo, featureContext));
            iterationActions.Add(PerWinLineSilentAnimationFunc(featureBuilderViewInfo, featureContext));

            if (iterationActions.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            return new QuickSeriesAction(iterationActions);
        }

        protected virtual AbstractIntervalAction PerWinLineSilentAnimationFunc(IFeatureBuilderViewInfo featureBuilderViewInfo
            , IActionFeatureContext featureContext)
        {
            var winLineDto = (WinLineDto)featureBuilderViewInfo.CurrentFeatureViewDto;
            var framedWinLinesAnimations = new List<AbstractIntervalAction>();

            for (int i = 0; i < winLineDto.AnimationFramedLinesDataItems.Count; i++)
            {
                var animationLinesDataItem = winLineDto.AnimationFramedLinesDataItems[i];
                // Passing false drops only the sound action; the line blink and icon animations
                // still run.
                framedWinLinesAnimations.Add(GetFramedWinLinesAnimation(winLineDto, animationLinesDataItem, false));
            }

            if (framedWinLinesAnimations.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            return new QuickSeriesAction(framedWinLinesAnimations);
        }

        protected AbstractIntervalAction GetFramedWinLinesAnimation(WinLineDto winLineDto, AnimationLinesDataItem animationLinesDataItem
            , bool playSound = true, bool isAddWinLineAnimation = true, bool hasSpecialSymbolIconAnimation = true)
        {
            // The icon id and duration are computed once and shared by every part of this item, so
            // the blink, the icon animations and the sound all last the same time.
            var iconId = GetWinLineIconId(animationLinesDataItem);
            // For example, icons whose animations last 800, 1200 and 500 make every part of the
            // item run for 1200.
            var durationAnim = GetWinLineDuration(winLineDto, animationLinesDataItem);
            var actions = new List<AbstractIntervalAction>();

            if (isAddWinLineAnimation)
            {
                actions.Add(GetWinLineAnimation(winLineDto, animationLinesDataItem, durationAnim));
            }

            if (hasSpecialSymbolIconAnimation)
            {
                for (int i = 0; i < animationLinesDataItem.IconsBatch.Count; i++)
                {
                    // Every icon in the batch is animated here, whether or not it is flagged
                    // IsAnimated.
                    actions.Add(GetWinLineIconAnimation(winLineDto, animationLinesDataItem.IconsBatch[i], durationAnim));
                }
            }

            if (playSound)
            {
                actions.Add(GetWinLineSoundAction(winLineDto, iconId, durationAnim));
            }

            // The result is empty only when the flags exclude every part, or when the item has no
            // icons and the other flags are off.
            if (actions.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            // All parts start at the same moment.
            return new ParallelInterval(actions);
        }

        private AbstractIntervalAction GetWinLineAnimation(WinLineDto winLineDto, AnimationLinesDataItem animationLinesDataItem
            , float durationAnim)
        {
            // A positive duration limits the blink to the icon animation length through
            // TimedIntervalAction; zero, as with an empty icon batch, lets the blink run its
            // configured duration and iterations.
            var blink = global::ReelsEngine.BaseGame.ActionPlans.Line.Blink(_lineRenderObject, winLineDto.LineConfigInfo.BlinkDuration, winLineDto.LineConfigInfo.BlinkIterations);
            return new SeriesAction(
                  global::ReelsEngine.BaseGame.ActionPlans.Line.AddLinesToDraw(_lineRenderObject, animationLinesDataItem.LinesBatch)
                , (durationAnim > 0) ? new TimedIntervalAction(blink, durationAnim) : blink
                , global::ReelsEngine.BaseGame.ActionPlans.Line.ClearLines(_lineRenderObject)
                );
        }

        protected AbstractIntervalAction GetWinLineSoundAction(WinLineDto winLineDto, int iconId, int durationAnim)
        {
            // The same GetIconSound lookup is used for play and stop, so the sound that is stopped
            // is the one that was started after the delay.
            return new SeriesAction(
                global::ReelsEngine.BaseGame.ActionPlans.Sounds.Play(ReelEngine.IconModel.GetIconSound(iconId))
                , global::ReelsEngine.BaseGame.ActionPlans.Delay(durationAnim)
                , global::ReelsEngine.BaseGame.ActionPlans.Sounds.Stop(ReelEngine.IconModel.GetIconSound(iconId))
                );
        }

        protected virtual bool ShouldSetWinLineIconId(int iconId, int targetId)
        {
            // An unset id (-1) always accepts the next candidate.
            var precondition = (iconId == -1);
            
            if (_specialIconsWithSound.Length > 0)
            {
                // if not contains special icon
                var specialIconsRule = Array.IndexOf(_specialIconsWithSound, iconId) != -1
                    && Array.IndexOf(_specialIconsWithSound, targetId) == -1;

                // With special icons configured, a non-special target also replaces a special one
                // already chosen; once a non-special id is set, nothing replaces it.
                precondition = precondition || specialIconsRule;
            }

            return precondition;
        }

        protected virtual List<int> GetSoundlessIconIndexes()
        {
            // Wild icons count as soundless unless they are also in the special list; the result
            // is a new list on each call, so SlotParams.WildIcons itself is not changed.
            var skipWildIcons = new List<int>(SlotParams.WildIcons);

            if (_specialIconsWithSound.Length > 0)
            {
                skipWildIcons.RemoveAll(i => Array.IndexOf(_specialIconsWithSound, i) != -1);
            }

            return skipWildIcons;
        }

        protected int GetWinLineIconId(AnimationLinesDataItem animationLinesDataItem)
        {
            var iconId = -1;

            // Example with special icons {10} and no wilds among the drawables 10, 3 and 5: 10 is
            // taken first because the id is unset, 3 replaces it because a special icon gives way
            // to a non-special one, and 5 is refused because 3 is not special, giving 3.
            for (var i = 0; i < animationLinesDataItem.IconsBatch.Count; i++)
            {
                var target = animationLinesDataItem.IconsBatch[i].DrawableIndex;

                // Soundless wild targets are never picked; GetSoundlessIconIndexes runs only when
                // ShouldSetWinLineIconId returns true.
                if (ShouldSetWinLineIconId(iconId, target) && !GetSoundlessIconIndexes().Contains(target))
                {
                    iconId = target;
                }
            }

            // Stays -1 when the batch is empty or every icon in it is soundless.
            return iconId;
        }

        private int GetWinLineDuration(WinLineDto winLineDto, AnimationLinesDataItem animationLinesDataItem)
        {
            // Keeps the largest icon animation duration in the batch; because it starts at 0, an
            // empty batch or only non-positive durations give 0.
            int winLineDuration = 0;
            for (var i = 0; i < animationLinesDataItem.IconsBatch.Count; i++)
            {
                var iconIndex = animationLinesDataItem.IconsBatch[i];

                int durationAnim = new GetIconAnimationDurationCommand(ReelEngine, iconIndex.DrawableIndex, winLineDto.AnimationName)
                    .GetCommandResult<int>();
                if (durationAnim > winLineDuration)
                {
                    winLineDuration = durationAnim;
                }
            }

            return winLineDuration;
        }

        // Optional - if you want to override animation or keep it as is
        protected virtual AbstractIntervalAction StartAnimationOnIcon(WinLineDto winLineDto, IconIndex iconIndex, int leadIconLine)
        {
            // The icon is addressed by its reel and the lead line rather than iconIndex.Line, so
            // overrides receive the line chosen by GetLeadIconLine.
            return global::ReelsEngine.BaseGame.ActionPlans.Line.StartAnimationOnIcon(ReelEngine
                                , iconIndex.Reel, leadIconLine, winLineDto.AnimationName);
        }

        // Optional - if you want to override animation or keep it as is
        protected virtual AbstractIntervalAction StopAnimationOnIcon(WinLineDto winLineDto, IconIndex iconIndex, int leadIconLine)
        {
            return global::ReelsEngine.BaseGame.ActionPlans.Line.StopAnimationOnIcon(ReelEngine
                                , iconIndex.Reel, leadIconLine, winLineDto.AnimationName);
        }

        protected AbstractIntervalAction GetWinLineIconAnimation(WinLineDto winLineDto, IconIndex iconIndex, int durationAnim)
        {
            // Start and stop both use the lead line, so a tall icon is started and stopped on the
            // same cell, whichever of its rows was matched.
            int leadIconLine = GetLeadIconLine(winLineDto, iconIndex);

            return new SeriesAction(
                        StartAnimationOnIcon(winLineDto, iconIndex, leadIconLine)
                        ,  new EmptyIntervalAction().WithDuration(durationAnim)
                        , StopAnimationOnIcon(winLineDto, iconIndex, leadIconLine)
                        );
        }

        private int GetLeadIconLine(WinLineDto winLineDto, IconIndex iconIndex)
        {
            // Icons that are not tall keep their own line.
            int leadIconLine = iconIndex.Line;
            if (TallIcons.Contains(iconIndex.DrawableIndex))
            {
                for (int iAnimation = 0; iAnimation < winLineDto.AnimationFramedLinesDataItems.Count; iAnimation++)
                {
                    var animationLinesDataItem = winLineDto.AnimationFramedLinesDataItems[iAnimation];
                    var iconIndexes = animationLinesDataItem.IconsBatch;
                    for (int iIndex = 0; iIndex < iconIndexes.Count; iIndex++)
                    {
                        var currentIconIndex = iconIndexes[iIndex];
                        if (currentIconIndex.Reel == iconIndex.Reel && TallIcons.Contains(currentIconIndex.DrawableIndex))
                        {
                            int currentIconLine = currentIconIndex.Line;
                            if (currentIconLine < leadIconLine)
                            {
                                leadIconLine = currentIconLine;
                            }
                        }
                    }
                }
            }

            return leadIconLine;
        }
    }
}
