/*
 * Defines the named, ordered step lists used to build reel start and stop animations. Each step
 * function takes the engine DTO plus the previous, current and next reel info, and returns zero or
 * more interval action builders. The lists are created on initialization and recreated by
 * RebuildReelActions. Subclasses can reorder them by overriding the Create methods, or change a
 * single step by overriding its function. The stop steps cooperate: a reel with Acceleration skips
 * the fixed start and end delays, waits on the previous reel, accelerates and plays its sound. It
 * later has that sound stopped in StopReelSoundsFunc.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Actions;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StartReel;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions.Dto.StopReel;
using Core.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.DefaultBehavior
{
    public class ReelsActionSourceComponent : SlotComponentBase
    {
        /// <summary>
        /// Each pair holds a readable label and a step function. The array keeps the order written
        /// in CreateStartReelActions; CreateStopReelActions does the same for the stop array.
        /// </summary>
        public KeyValuePair<string, ReelStartFunc>[] StartReelActions { get; private set; }
        public KeyValuePair<string, ReelStopFunc>[] StopReelActions { get; private set; }

        protected override void OnInitialize()
        {
            // The base initialization runs first, then both arrays are built from the virtual
            // factories, so subclass overrides take part.
            base.OnInitialize();
            StopReelActions = CreateStopReelActions();
            StartReelActions = CreateStartReelActions();
        }

        /// <summary>
        /// Replaces both arrays with fresh results from the factories. Changes that affect what the
        /// overridden Create methods return apply only after this call or after initialization.
        /// </summary>
        protected void RebuildReelActions()
        {
            StopReelActions = CreateStopReelActions();
            StartReelActions = CreateStartReelActions();
        }

        public virtual KeyValuePair<string, ReelStartFunc>[] CreateStartReelActions()
        {
            return new [] 
            {
                new KeyValuePair<string, ReelStartFunc>("Do Stop Highlight", StopHighlightFunc),
                new KeyValuePair<string, ReelStartFunc>("Delay Before Start Reel", DelayStartReelFunc),
                new KeyValuePair<string, ReelStartFunc>("Do Start Reel", StartReelFunc),
                new KeyValuePair<string, ReelStartFunc>("Wait Reel Accelerated", WaitReelAcceleratedFunc),
                new KeyValuePair<string, ReelStartFunc>("Delay After Accelerated Reel", DelayAcceleratedReelFunc),
            };
        }

        public virtual KeyValuePair<string, ReelStopFunc>[] CreateStopReelActions()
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
                new KeyValuePair<string, ReelStopFunc>("Do Blink Icons", BlinkIconsFunc),
                new KeyValuePair<string, ReelStopFunc>("Delay After Stopped Reel", DelayStoppedReelFunc),
            };
        }

        /// <summary>
        /// Clears any highlight left on reels the anticipation config marks as anticipating. When
        /// the config lists no such reels, the step adds nothing. It passes -1 where HighlightFunc
        /// passes a specific failed trigger index.
        /// </summary>
        public virtual IIntervalActionBuilder[] StopHighlightFunc(EngineReelsStartAnimationDto engineReelsStartAnimationDto, ReelStartAnimationInfo previousReelStartAnimationInfo, ReelStartAnimationInfo currentReelStartAnimationInfo, ReelStartAnimationInfo nextReelStartAnimationInfo)
        {
            int[] anticipatingReelNumbers = ReelsStartAnimationDtoAnalyzer.GetAnticipatingReelNumbersInConfig(engineReelsStartAnimationDto.AnticipationConfig);
            if (anticipatingReelNumbers.Length > 0)
            {
                return new[]
                {
                    new StopReelHighlightIntervalActionBuilder(engineReelsStartAnimationDto.AnticipatorActivator, anticipatingReelNumbers, -1),
                };
            }
            return Array<IIntervalActionBuilder>.Empty;
        }

        /// <summary>
        /// Pause taken after the reel reports it is accelerated, read from the reel's
        /// AfterReelAcceleratedDelay.
        /// </summary>
        protected virtual IIntervalActionBuilder[] DelayAcceleratedReelFunc(EngineReelsStartAnimationDto engineReelsStartAnimationDto, ReelStartAnimationInfo previousReelStartAnimationInfo, ReelStartAnimationInfo currentReelStartAnimationInfo, ReelStartAnimationInfo nextReelStartAnimationInfo)
        {
            return new[]
            {
                new DelayIntervalActionBuilder(currentReelStartAnimationInfo.Reel.AfterReelAcceleratedDelay),
            };
        }

        public virtual IIntervalActionBuilder[] StartReelFunc(EngineReelsStartAnimationDto engineReelsStartAnimationDto, ReelStartAnimationInfo previousReelStartAnimationInfo, ReelStartAnimationInfo currentReelStartAnimationInfo, ReelStartAnimationInfo nextReelStartAnimationInfo)
        {
            // Starts the current reel with its configured speed and acceleration duration; the
            // previous and next infos are not used.
            return new[]
            {
                new StartReelActionBuilder(engineReelsStartAnimationDto.ReelEngine, currentReelStartAnimationInfo.Reel.ReelNumber, currentReelStartAnimationInfo.Reel.Speed, currentReelStartAnimationInfo.Reel.AccelerationDuration),
            };
        }

        protected virtual IIntervalActionBuilder[] DelayStartReelFunc(EngineReelsStartAnimationDto engineReelsStartAnimationDto, ReelStartAnimationInfo previousReelStartAnimationInfo, ReelStartAnimationInfo currentReelStartAnimationInfo, ReelStartAnimationInfo nextReelStartAnimationInfo)
        {
            return new[]
            {
                new DelayIntervalActionBuilder(currentReelStartAnimationInfo.Reel.ReelStartDelay),
            };
        }
            
        /// <summary>
        /// Blocks until the reel engine reports that this reel finished accelerating, so the delay
        /// step after it counts from that point.
        /// </summary>
        protected virtual IIntervalActionBuilder[] WaitReelAcceleratedFunc(EngineReelsStartAnimationDto engineReelsStartAnimationDto, ReelStartAnimationInfo previousReelStartAnimationInfo, ReelStartAnimationInfo currentReelStartAnimationInfo, ReelStartAnimationInfo nextReelStartAnimationInfo)
        {
            return new[]
            {
                new WaitReelAcceleratedIntervalActionBuilder(engineReelsStartAnimationDto.ReelEngine, currentReelStartAnimationInfo.Reel.ReelNumber),
            };
        }

        public virtual IIntervalActionBuilder[] DelayStoppedReelFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            // An accelerated reel already waited its AccelerationDuration in PreviousReelStopFunc,
            // so the normal after-stop delay is skipped.
            if (currentReelStopAnimationInfo.Acceleration != null)
            {
                return Array<IIntervalActionBuilder>.Empty;
            }
            return new[]
            {
                new DelayIntervalActionBuilder(currentReelStopAnimationInfo.Reel.AfterReelStopDelay),
            };
        }

        /// <summary>
        /// With no BlinkIcon this returns an empty array. Otherwise it plays "twink" on the icon
        /// and then always sets the icon back to "default".
        /// </summary>
        protected virtual IIntervalActionBuilder[] BlinkIconsFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            var rez = new List<IIntervalActionBuilder>();
            if (currentReelStopAnimationInfo.BlinkIcon != null)
            {
                if (currentReelStopAnimationInfo.BlinkIcon.StopSound != null)
                {
                    // With a stop sound, the sound and the "twink" state run in parallel.
                    // StopReelSoundsFunc then leaves out the reel's own stop sound, so only one of
                    // the two sounds plays.
                    rez.Add(new ParallelIntervalActionBuilder(
                        new PlaySoundWaitIntervalActionBuilder(currentReelStopAnimationInfo.BlinkIcon.StopSound, true),
                        new ChangeStateIntervalActionBuilder(currentReelStopAnimationInfo.BlinkIcon.IconSceneObject, "twink", false, false, true)));
                }
                else
                {
                    rez.Add(new ChangeStateIntervalActionBuilder(currentReelStopAnimationInfo.BlinkIcon.IconSceneObject, "twink", true, false, true));
                }
                rez.Add(new ChangeStateIntervalActionBuilder(currentReelStopAnimationInfo.BlinkIcon.IconSceneObject, "default", false, false, true));
            }
            return rez.ToArray();
        }

        /// <summary>
        /// Either starts a highlight for this reel's configured icon, or, for an anticipated reel
        /// without one, removes highlights that can no longer pay. A reel that is neither gets an
        /// empty array.
        /// </summary>
        protected virtual IIntervalActionBuilder[] HighlightFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            var rez = new List<IIntervalActionBuilder>();
            if (currentReelStopAnimationInfo.Highlight != null)
            {
                rez.Add(
                    new StartReelHighlightIntervalActionBuilder(
                        engineReelsStopAnimationDto.AnticipatorActivator,
                        currentReelStopAnimationInfo.Reel.ReelNumber,
                        currentReelStopAnimationInfo.Highlight.IconPositionInReelIcons,
                        currentReelStopAnimationInfo.Highlight.IconIndex));
            }
            else if (currentReelStopAnimationInfo.Reel.IsAnticipatedInConfig)
            {
                // Trigger indexes of win combinations that, after this reel, can no longer be
                // completed, per the analyzer's reading of all stop animations and the config.
                List<int> failedWinCombinationTriggerIndexes = ReelsStopAnimationDtoAnalyzer.GetFailedWinCombinationTriggerIndexes(engineReelsStopAnimationDto.ReelStopAnimations, engineReelsStopAnimationDto.AnticipationConfig, currentReelStopAnimationInfo.Reel);
                if (failedWinCombinationTriggerIndexes.Count > 0)
                {
                    // One stop builder is added per failed index, each covering every highlighted
                    // reel. For example, failed indexes {0, 2} and highlighted reels {1, 2} give
                    // two builders, both targeting reels 1 and 2.
                    int[] highlightedReels = ReelsStopAnimationDtoAnalyzer.GetHighlightedReels(engineReelsStopAnimationDto.ReelStopAnimations);
                    if (highlightedReels.Length > 0)
                    {
                        for (int i = 0; i < failedWinCombinationTriggerIndexes.Count; i++)
                        {
                            rez.Add(
                                new StopReelHighlightIntervalActionBuilder(
                                    engineReelsStopAnimationDto.AnticipatorActivator,
                                    highlightedReels, failedWinCombinationTriggerIndexes[i]));
                        }
                    }
                }
            }
            return rez.ToArray();
        }

        public virtual IIntervalActionBuilder[] WaitReelStoppedFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            return new[]
            {
                new WaitReelStoppedIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, currentReelStopAnimationInfo.Reel.ReelNumber),
            };
        }

        protected virtual IIntervalActionBuilder[] StopReelSoundsFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            var rez = new List<IIntervalActionBuilder>();
            // The acceleration sound is stopped only when the hook allows it. By default that
            // means the current reel had Acceleration, so its sound was started in
            // PreviousReelStopFunc.
            if (IsNeedToStopAccelerationSound(currentReelStopAnimationInfo, nextReelStopAnimationInfo))
            {
                rez.Add(new StopSoundIntervalActionBuilder(currentReelStopAnimationInfo.Acceleration.AccelerationSound));
            }
            // The reel's own stop sound is skipped when BlinkIconsFunc plays the blink icon's stop
            // sound.
            if (currentReelStopAnimationInfo.BlinkIcon == null || currentReelStopAnimationInfo.BlinkIcon.StopSound == null)
            {
                rez.Add(new PlaySoundIntervalActionBuilder(currentReelStopAnimationInfo.Reel.StopSound, true, false));
            }
            return rez.ToArray();
        }

        /// <summary>
        /// Override hook; the default ignores the next reel's info and depends only on the current
        /// reel's acceleration.
        /// </summary>
        protected virtual bool IsNeedToStopAccelerationSound(ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            return currentReelStopAnimationInfo.Acceleration != null;
        }

        /// <summary>
        /// Waits until the engine reports that this reel's direction changed, which follows the
        /// stop command issued just before it.
        /// </summary>
        protected virtual IIntervalActionBuilder[] WaitReelDirectionChangedFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            return new[]
            {
                new WaitReelDirectionChangedIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, currentReelStopAnimationInfo.Reel.ReelNumber),
            };
        }

        public virtual IIntervalActionBuilder[] StopReelFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            return new[]
            {
                new StopReelIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, currentReelStopAnimationInfo.Reel.ReelNumber, currentReelStopAnimationInfo.Reel.ReelIcons),
            };
        }

        public virtual IIntervalActionBuilder[] DelayStopReelFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            // Accelerated reels skip the start-of-stop delay, because their own delay comes from
            // the acceleration steps earlier in the stop list.
            if (currentReelStopAnimationInfo.Acceleration != null)
            {
                return Array<IIntervalActionBuilder>.Empty;
            }
            return new[]
            {
                new DelayIntervalActionBuilder(currentReelStopAnimationInfo.Reel.BeginReelStopDelay),
            };
        }

        protected virtual IIntervalActionBuilder[] PreviousReelStopFunc(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo previousReelStopAnimationInfo, ReelStopAnimationInfo currentReelStopAnimationInfo, ReelStopAnimationInfo nextReelStopAnimationInfo)
        {
            var rez = new List<IIntervalActionBuilder>();
            // If any earlier reel accelerated, this reel first waits for the previous reel to
            // stop, so stops after an accelerated reel happen one at a time.
            if (ReelsStopAnimationDtoAnalyzer.IsAnyPreviousReelAccelerated(engineReelsStopAnimationDto.ReelStopAnimations, currentReelStopAnimationInfo.Reel.ReelNumber))
            {
                rez.Add(new WaitReelStoppedIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, previousReelStopAnimationInfo.Reel.ReelNumber));
            }

            // For an accelerated reel, the steps run in this order: wait for the previous reel (if
            // there is one), speed up, optionally play the sound, then hold for
            // AccelerationDuration.
            if (currentReelStopAnimationInfo.Acceleration != null)
            {
                if (previousReelStopAnimationInfo != null)
                {
                    rez.Add(new WaitReelStoppedIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, previousReelStopAnimationInfo.Reel.ReelNumber));
                }
                rez.Add(new ReelAccelerationIntervalActionBuilder(engineReelsStopAnimationDto.ReelEngine, currentReelStopAnimationInfo.Reel.ReelNumber, currentReelStopAnimationInfo.Acceleration.ReelSpeed, currentReelStopAnimationInfo.Acceleration.AccelerateTime));
                if (IsNeedToPlayAccelerationSound(engineReelsStopAnimationDto, currentReelStopAnimationInfo))
                {
                    rez.Add(new PlaySoundIntervalActionBuilder(currentReelStopAnimationInfo.Acceleration.AccelerationSound, false, false));
                }
                rez.Add(new DelayIntervalActionBuilder(currentReelStopAnimationInfo.Acceleration.AccelerationDuration));
            }
            return rez.ToArray();
        }

        /// <summary>
        /// Override hook that can suppress the acceleration sound; the default always plays it.
        /// </summary>
        protected virtual bool IsNeedToPlayAccelerationSound(EngineReelsStopAnimationDto engineReelsStopAnimationDto, ReelStopAnimationInfo currentReelStopAnimationInfo)
        {
            return true;
        }
    }
}
