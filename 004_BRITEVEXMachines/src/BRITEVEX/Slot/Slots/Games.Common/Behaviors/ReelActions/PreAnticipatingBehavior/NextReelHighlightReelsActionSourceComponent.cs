/*
 * Builds the per-reel stop sequence for a spin in which reels after an accelerated reel also speed
 * up, get highlighted and play acceleration sounds. CreateStopReelActions names each step. Every
 * step function receives the whole stop DTO plus the previous, current and next reel infos, and
 * returns interval action builders for that reel. PreviousReelStopFunc feeds
 * AddAnticipateItemsForCurrentReel, which uses IsReelNeedHighlight and AddDelay. The optional
 * NotAnticipatingIconsIds list is filled by InitData and suppresses the highlight and the
 * acceleration delay on reels that show any listed icon, so InitData has to run before the actions
 * are built for that filter to apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using Core.Utils;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.PreAnticipatingBehavior
{
    public class NextReelHighlightReelsActionSourceComponent : PreAnticipatingReelsActionSourceComponent,IFeatureCore
    {
        #region Overrides of ReelsActionSourceComponent
        /// <summary>
        /// Icon ids that mark a reel as not anticipating. The field stays null when InitData gets
        /// no "NotAnticipatingIconsIds" entry, and null turns that check off.
        /// </summary>
        private int[] NotAnticipatingIconsIds;

        /// <summary>
        /// Each name is paired with the function that builds that step's actions. In this list the
        /// highlight stop comes after the wait for the reel to stop, and the post-stop delay comes
        /// last.
        /// </summary>
        public override KeyValuePair<string, ReelStopFunc>[] CreateStopReelActions()
        {
            return new[]
            {
                new KeyValuePair<string, ReelStopFunc>("On Previous Reel Stopped",            PreviousReelStopFunc),
                new KeyValuePair<string, ReelStopFunc>("Delay Stop Reel",                     DelayStopReelFunc),
                new KeyValuePair<string, ReelStopFunc>("Do Stop Reel",                        StopReelFunc),
                new KeyValuePair<string, ReelStopFunc>("Wait For Reel Direction Changed",     WaitReelDirectionChangedFunc),
                new KeyValuePair<string, ReelStopFunc>("Stop Reel Sounds",                    StopReelSoundsFunc),
                new KeyValuePair<string, ReelStopFunc>("Wait For Reel Stopped",               WaitReelStoppedFunc),
                new KeyValuePair<string, ReelStopFunc>("Do Highlight",                        HighlightFunc),
                new KeyValuePair<string, ReelStopFunc>("Delay After Stopped Reel",            DelayStoppedReelFunc),
            };
        }

        protected override IIntervalActionBuilder[] HighlightFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {

            // Only reels that were given highlight info when the data was built get a
            // stop-highlight action. Other reels get an empty array, so this step adds nothing for
            // them.
            if (currentReelStopAnimationInfo.Highlight != null)
            {
                var blinkAnimationBuilders = new IIntervalActionBuilder[]
                {
                  new StopReelHighlightIntervalActionBuilder(engineReelsStopAnimationDto.AnticipatorActivator, new[] { currentReelStopAnimationInfo.Reel.ReelNumber }, -1),
                };
                return blinkAnimationBuilders;
            }
            return Array<IIntervalActionBuilder>.Empty;
        }


        protected override IIntervalActionBuilder[] StopReelSoundsFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            // The acceleration sound is stopped only when the current reel has acceleration info
            // and is the last entry in ReelStopAnimations. For example, with reels 0 to 4
            // accelerated, the sound is stopped at reel 4.
            var reelAnimationBuilders = new List<IIntervalActionBuilder>();
            //stop reel acceleration sound
            if (currentReelStopAnimationInfo.Acceleration != null && engineReelsStopAnimationDto.ReelStopAnimations[engineReelsStopAnimationDto.ReelStopAnimations.Count - 1].Reel.ReelNumber == currentReelStopAnimationInfo.Reel.ReelNumber)
                reelAnimationBuilders.Add(new StopSoundIntervalActionBuilder(currentReelStopAnimationInfo.Acceleration.AccelerationSound));
            
            // The generic reel stop sound plays unless the blink icon brings its own stop sound; a
            // missing blink icon counts as having none.
            if (currentReelStopAnimationInfo.BlinkIcon== null||currentReelStopAnimationInfo.BlinkIcon.StopSound==null)
                reelAnimationBuilders.Add(new PlaySoundIntervalActionBuilder(currentReelStopAnimationInfo.Reel.StopSound, true, false));
            return reelAnimationBuilders.ToArray();
        }

        protected override IIntervalActionBuilder[] PreviousReelStopFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            var reelAnimationBuilders = new List<IIntervalActionBuilder>();

            // Looks up an earlier reel that has already accelerated. If one is found, this reel
            // waits for that acceleration to start, then spins up with the same speed and
            // accelerate time, then waits for the previous reel to stop.
            var firstPrevReelAccelerated = ReelsStopAnimationDtoAnalyzer.GetFirstPreviousAcceleratedReelInfo(engineReelsStopAnimationDto.ReelStopAnimations, currentReelStopAnimationInfo.Reel.ReelNumber);
            if (firstPrevReelAccelerated != null)
            {
                //wait reel start acceleration
                reelAnimationBuilders.Add(new WaitReelStartAccelerationIntervalActionBuilder(firstPrevReelAccelerated.Acceleration));
                //start reel acceleration
                reelAnimationBuilders.Add(new ReelAccelerationIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine,
                    currentReelStopAnimationInfo.Reel.ReelNumber, 
                    firstPrevReelAccelerated.Acceleration.ReelSpeed, 
                    firstPrevReelAccelerated.Acceleration.AccelerateTime));

                reelAnimationBuilders.Add(new WaitReelStoppedIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, previousReelStopAnimationInfo.Reel.ReelNumber));
            }
            // A reel with its own acceleration info gets the full anticipation set. Otherwise, any
            // acceleration sound from an earlier accelerated reel is stopped here.
            if (currentReelStopAnimationInfo.Acceleration != null)
            {
                AddAnticipateItemsForCurrentReel(engineReelsStopAnimationDto, previousReelStopAnimationInfo, currentReelStopAnimationInfo, reelAnimationBuilders);
            }

            else
            {
                // This is the same lookup as above with the same arguments.
                var firstReelAccelerated = ReelsStopAnimationDtoAnalyzer.GetFirstPreviousAcceleratedReelInfo(engineReelsStopAnimationDto.ReelStopAnimations, currentReelStopAnimationInfo.Reel.ReelNumber);
                if (firstReelAccelerated != null)
                {
                    reelAnimationBuilders.Add(new StopSoundIntervalActionBuilder(firstReelAccelerated.Acceleration.AccelerationSound));
                }
            }
            return reelAnimationBuilders.ToArray();
        }

        /// <summary>
        /// Appends these actions in order: a wait for the previous reel to stop (only if that reel
        /// exists and should stop), an optional highlight start, acceleration with this reel's own
        /// speed and time, the accelerated flag, the acceleration sound and the delay. It reads
        /// Acceleration without a check, which PreviousReelStopFunc tests before calling.
        /// </summary>
        protected void AddAnticipateItemsForCurrentReel(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, List<IIntervalActionBuilder> reelAnimationBuilders)
        {
            if (previousReelStopAnimationInfo != null && previousReelStopAnimationInfo.Reel.ShouldStop)
                reelAnimationBuilders.Add(new WaitReelStoppedIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, previousReelStopAnimationInfo.Reel.ReelNumber));

            if (IsReelNeedHighlight(engineReelsStopAnimationDto, currentReelStopAnimationInfo))
            {
                reelAnimationBuilders.Add(new StartReelHighlightIntervalActionBuilder(engineReelsStopAnimationDto.AnticipatorActivator,
                                            currentReelStopAnimationInfo.Reel.ReelNumber,
                                            currentReelStopAnimationInfo.Highlight.IconPositionInReelIcons,
                                            currentReelStopAnimationInfo.Highlight.IconIndex));
            }

            reelAnimationBuilders.Add(new ReelAccelerationIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, currentReelStopAnimationInfo.Reel.ReelNumber,
                currentReelStopAnimationInfo.Acceleration.ReelSpeed, currentReelStopAnimationInfo.Acceleration.AccelerateTime));

            // The flag is set inside a lambda, so it changes only when this action runs after the
            // acceleration action, not while the builders are being created.
            reelAnimationBuilders.Add(new FuncIntervalActionBuilder(() => currentReelStopAnimationInfo.Acceleration.IsAcceleratedNow = true));

            // The acceleration sound starts only when the analyzer reports no earlier accelerated
            // reel, so later reels in an accelerated run do not start it again.
            if (!ReelsStopAnimationDtoAnalyzer.IsAnyPreviousReelAccelerated(engineReelsStopAnimationDto.ReelStopAnimations, currentReelStopAnimationInfo.Reel.ReelNumber))
                reelAnimationBuilders.Add(new PlaySoundIntervalActionBuilder(currentReelStopAnimationInfo.Acceleration.AccelerationSound, false, false));

            AddDelay(currentReelStopAnimationInfo, reelAnimationBuilders);
        }

        /// <summary>
        /// Adds a delay of AccelerationDuration after the acceleration actions. Reels showing a
        /// not-anticipating icon get no delay.
        /// </summary>
        protected virtual void AddDelay(ReelStopAnimationInfo currentReelStopAnimationInfo, List<IIntervalActionBuilder> reelAnimationBuilders)
        {
            if (!IsNotAnticipatingReel(currentReelStopAnimationInfo))
            {
                reelAnimationBuilders.Add(new DelayIntervalActionBuilder(currentReelStopAnimationInfo.Acceleration.AccelerationDuration));
            }
        }

        /// <summary>
        /// A reel is highlighted only if it has highlight info, is not reported by
        /// IsReelFirstTriggered under the anticipation config, and shows no not-anticipating icon.
        /// </summary>
        protected virtual bool IsReelNeedHighlight(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo currentReelStopAnimationInfo)
        {
            return currentReelStopAnimationInfo.Highlight != null 
                && !ReelsStopAnimationDtoAnalyzer.IsReelFirstTriggered(engineReelsStopAnimationDto.ReelStopAnimations, currentReelStopAnimationInfo.Reel, currentReelStopAnimationInfo.TriggerIcon, engineReelsStopAnimationDto.AnticipationConfig)
                && !IsNotAnticipatingReel(currentReelStopAnimationInfo);
        }

        private bool IsNotAnticipatingReel(ReelStopAnimationInfo currentReelStopAnimationInfo)
        {
            // A null list means no filtering. Otherwise any shared id counts: reel icons {3, 7, 7}
            // with ids {7} give true, and with ids {5} give false.
            return NotAnticipatingIconsIds != null
                && currentReelStopAnimationInfo.Reel.ReelIcons.Intersect(NotAnticipatingIconsIds).Any();
        }
        #endregion

        #region Implementation of IFeatureCore
        /// <summary>
        /// Only the "NotAnticipatingIconsIds" key is read. A missing key leaves the field as it
        /// was, and other keys are ignored.
        /// </summary>
        public void InitData(Dictionary<string, object> data)
        {
            if (data.ContainsKey("NotAnticipatingIconsIds"))
            {
                NotAnticipatingIconsIds = SlotEngineExt.GetIntArr(data["NotAnticipatingIconsIds"]);
            }
        }
        #endregion
    }
}
