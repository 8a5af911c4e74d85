/*
 * Supplies the stop-reel step list for a flow in which reels are highlighted during anticipation
 * and the highlight is ended once a reel settles. Each step is a function that takes the stop DTO
 * plus the previous, current and next reel infos and returns interval action builders, possibly
 * none. The steps share the ReelStopAnimationInfo objects, and PreviousReelStopFunc sets
 * IsAcceleratedNow on them when its action runs. A highlight is started either in
 * PreviousReelStopFunc, for an accelerated reel that is not first triggered, or in HighlightFunc,
 * for a first-triggered reel. Each highlighted reel is therefore started by at most one of the
 * two.
 */
using System.Collections.Generic;
using Core.Utils;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.PreAnticipatingBehavior
{
    [System.Obsolete("Please, use NextReelHighlightReelsActionSourceComponent instead, for this behaviour")]
    public class PreAnticipatingReelsActionSourceComponent : ReelsActionSourceComponent
    {
        /// <summary>
        /// Steps are named and given in this order: wait on the previous reel, delay, stop, wait
        /// for direction change, stop sounds, wait for stop, highlight, end the current reel's
        /// anticipation, blink icons, final delay. A subclass changes a step by overriding its
        /// function, as StopReelAnticipatingReelsActionSourceComponent does.
        /// </summary>
        public override KeyValuePair<string, ReelStopFunc>[] CreateStopReelActions()
        {
            return new []
            {
                new KeyValuePair<string, ReelStopFunc>("On Previous Reel Stopped", PreviousReelStopFunc),
                new KeyValuePair<string, ReelStopFunc>("Delay Stop Reel", DelayStopReelFunc),
                new KeyValuePair<string, ReelStopFunc>("Do Stop Reel", StopReelFunc),
                new KeyValuePair<string, ReelStopFunc>("Wait For Reel Direction Changed", WaitReelDirectionChangedFunc),
                new KeyValuePair<string, ReelStopFunc>("Stop Reel Sounds", StopReelSoundsFunc),
                new KeyValuePair<string, ReelStopFunc>("Wait For Reel Stopped", WaitReelStoppedFunc),
                new KeyValuePair<string, ReelStopFunc>("Do Highlight", HighlightFunc),
                new KeyValuePair<string, ReelStopFunc>("Do Stop Current Reel Anticipation", StopCurrentReelAnticipationFunc),
                new KeyValuePair<string, ReelStopFunc>("Do Blink Icons", BlinkIconsFunc),
                new KeyValuePair<string, ReelStopFunc>("Delay After Stopped Reel", DelayStoppedReelFunc)
            };
        }

        protected virtual IIntervalActionBuilder[] StopCurrentReelAnticipationFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            List<IIntervalActionBuilder> intervalActionBuilders = new List<IIntervalActionBuilder>();

            // Acts only on a reel that has a highlight but no trigger icon; otherwise the result
            // is an empty array.
            if (currentReelStopAnimationInfo.TriggerIcon == null && currentReelStopAnimationInfo.Highlight != null)
            {
                // Each trigger index returned here gets its own stop-highlight builder over the
                // same array of highlighted reels, so two indexes give two builders.
                List<int> triggerIndexes = ReelsStopAnimationDtoAnalyzer.GetFailedWinCombinationTriggerIndexes(engineReelsStopAnimationDto.ReelStopAnimations, engineReelsStopAnimationDto.AnticipationConfig, currentReelStopAnimationInfo.Reel);
                if (triggerIndexes.Count > 0)
                {
                    int[] previousReelSymbols = ReelsStopAnimationDtoAnalyzer.GetHighlightedReels(engineReelsStopAnimationDto.ReelStopAnimations);
                    for (int index = 0; index < triggerIndexes.Count; index++)
                    {
                        intervalActionBuilders.Add(new StopReelHighlightIntervalActionBuilder(engineReelsStopAnimationDto.AnticipatorActivator, previousReelSymbols, triggerIndexes[index]));
                    }
                }
                else
                {
                    // With no such trigger index, only this reel's highlight is ended, with -1 in
                    // the slot used above for a trigger index.
                    intervalActionBuilders.Add(new StopReelHighlightIntervalActionBuilder(engineReelsStopAnimationDto.AnticipatorActivator, currentReelStopAnimationInfo.Reel.ReelNumber, -1));
                }
            }

            return intervalActionBuilders.ToArray();
        }

        #region Old methods
        protected override IIntervalActionBuilder[] PreviousReelStopFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            List<IIntervalActionBuilder> intervalActionBuilders = new List<IIntervalActionBuilder>();

            // If any earlier reel accelerated, this reel's steps wait until the previous reel has
            // stopped.
            if (ReelsStopAnimationDtoAnalyzer.IsAnyPreviousReelAccelerated(engineReelsStopAnimationDto.ReelStopAnimations, currentReelStopAnimationInfo.Reel.ReelNumber))
            {
                intervalActionBuilders.Add(new WaitReelStoppedIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, previousReelStopAnimationInfo.Reel.ReelNumber));
            }

            if (currentReelStopAnimationInfo.Acceleration != null)
            {
                if (previousReelStopAnimationInfo != null)
                {
                    // The first reel has no previous info, so an accelerated first reel starts
                    // without waiting.
                    intervalActionBuilders.Add(new WaitReelStoppedIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, previousReelStopAnimationInfo.Reel.ReelNumber));
                }

                // Highlights of reels that are not first triggered start here, before
                // acceleration. First-triggered ones start later, in HighlightFunc.
                if (currentReelStopAnimationInfo.Highlight != null && 
                    !ReelsStopAnimationDtoAnalyzer.IsReelFirstTriggered(engineReelsStopAnimationDto.ReelStopAnimations, currentReelStopAnimationInfo.Reel, currentReelStopAnimationInfo.TriggerIcon, engineReelsStopAnimationDto.AnticipationConfig))
                {
                    intervalActionBuilders.Add(new StartReelHighlightIntervalActionBuilder(engineReelsStopAnimationDto.AnticipatorActivator, currentReelStopAnimationInfo.Reel.ReelNumber, currentReelStopAnimationInfo.Highlight.IconPositionInReelIcons, currentReelStopAnimationInfo.Highlight.IconIndex));
                }

                intervalActionBuilders.Add(new ReelAccelerationIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, currentReelStopAnimationInfo.Reel.ReelNumber, currentReelStopAnimationInfo.Acceleration.ReelSpeed, currentReelStopAnimationInfo.Acceleration.AccelerateTime));
                // The flag is set when this action runs, not when the builders are made, so it
                // marks the reel as accelerating only from that point in the sequence.
                intervalActionBuilders.Add(new FuncIntervalActionBuilder(() =>
                {
                    currentReelStopAnimationInfo.Acceleration.IsAcceleratedNow = true;
                }));
                intervalActionBuilders.Add(new PlaySoundIntervalActionBuilder(currentReelStopAnimationInfo.Acceleration.AccelerationSound, false, false));
                // Holds the sequence for AccelerationDuration before the next stop steps run.
                intervalActionBuilders.Add(new DelayIntervalActionBuilder(currentReelStopAnimationInfo.Acceleration.AccelerationDuration));
            }

            return intervalActionBuilders.ToArray();
        }

        protected override IIntervalActionBuilder[] HighlightFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            List<IIntervalActionBuilder> intervalActionBuilders = new List<IIntervalActionBuilder>();

            if (currentReelStopAnimationInfo.Highlight != null)
            {
                // A first-triggered reel starts its highlight here, after it has stopped, at the
                // highlighted icon's position and index.
                if (ReelsStopAnimationDtoAnalyzer.IsReelFirstTriggered(engineReelsStopAnimationDto.ReelStopAnimations, currentReelStopAnimationInfo.Reel, currentReelStopAnimationInfo.TriggerIcon, engineReelsStopAnimationDto.AnticipationConfig))
                {
                    intervalActionBuilders.Add(new StartReelHighlightIntervalActionBuilder(engineReelsStopAnimationDto.AnticipatorActivator, currentReelStopAnimationInfo.Reel.ReelNumber, currentReelStopAnimationInfo.Highlight.IconPositionInReelIcons, currentReelStopAnimationInfo.Highlight.IconIndex));
                }
            }
            else if (currentReelStopAnimationInfo.Reel.IsAnticipatedInConfig)
            {
                int[] previousReelSymbols = ReelsStopAnimationDtoAnalyzer.GetHighlightedReels(engineReelsStopAnimationDto.ReelStopAnimations);
                if (previousReelSymbols.Length > 0)
                {
                    intervalActionBuilders.Add(new StopReelHighlightIntervalActionBuilder(engineReelsStopAnimationDto.AnticipatorActivator, previousReelSymbols, -1));
                }
            }

            return intervalActionBuilders.ToArray();
        }
        #endregion
    }
}
