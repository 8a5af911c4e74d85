/*
 * Plans and runs the stop of every reel for sequential anticipation, where a reel is anticipated
 * only while every reel up to it shows an anticipation icon. Build first marks which reels show
 * such an icon, then fills one parameter object per reel. It then links each reel to whether the
 * previous reel hands on acceleration and rewrites the delays; these passes read each other's
 * results, so their order matters. The result is a series: reel stop sounds, each reel's stop
 * action followed by its disable action, a wait for the whole slot to stop, then sound cleanup.
 */
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
    /// <summary>
    /// Per-reel settings filled by CollectParams and later adjusted by the backward passes; boolean
    /// fields not set by a constructor start false.
    /// </summary>
    internal class SequentialAnticipatedReelStopParams
    {
        public int Delay;
        public bool AddAccelerationFromNextReel;
        public bool ShowAnticipator;
        public bool ShowTwinkIcon;
        public bool CurrentReelHasAnticipatedIcon;
        public bool NextReelHasAnticipatedIcon;
        public bool NeedAccelerateNextReel;
        public bool PrevReelWasAnticipated;
        public AbstractIntervalAction DisableAnticipatorAction;

        public SequentialAnticipatedReelStopParams(int delay, AbstractIntervalAction disableAction)
        {
            Delay = delay;
            DisableAnticipatorAction = disableAction;
        }

        public SequentialAnticipatedReelStopParams(int delay, bool accelerate, bool showAnticipator, AbstractIntervalAction disableAction) : this(delay, disableAction)
        {
            AddAccelerationFromNextReel = accelerate;
            ShowAnticipator = showAnticipator;
        }
    }

    internal class SequentialAnticipatedSlotStopAction : BaseAction
    {
        public const int DefaultMinIconsCountForStartAnticipator = 1;
        protected bool[] ReelsHasAnticipatedIcon;
        protected SequentialAnticipatedReelStopParams[] ReelStopParamsList;

        protected ReelEngine Engine;
        protected List<List<int>> ViewReels;
        protected ISpinConfig SpinConfig;
        protected IAnticipationConfig AnticipationConfig;
        protected IReelSoundModel Sounds;
        protected IReelAnimationActivator AnticipatorActivators;

        internal SequentialAnticipatedSlotStopAction(
            ReelEngine engine,
            List<List<int>> viewReels,
            ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig,
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivators)
        {
            Engine = engine;
            ViewReels = viewReels;
            SpinConfig = spinConfig;
            AnticipationConfig = anticipationConfig;
            Sounds = sounds;
            AnticipatorActivators = anticipatorActivators;
        }

        protected override AbstractIntervalAction Build()
        {
            // Both arrays are rebuilt on every Build and sized by the engine's reel count.
            ReelsHasAnticipatedIcon = new bool[Engine.ReelConfig.ReelCount];
            ReelStopParamsList = new SequentialAnticipatedReelStopParams[Engine.ReelConfig.ReelCount];

            CollectAnticipatedReels();
            PrepareReelsData();
            MakeSequentialAnticipatedReels();
            CalculateSpinStopDelays();


            return new SeriesAction(
            new ReelStopSoundAction(Engine, Sounds.GetStopReelSounds()),
            GetReelsStopAction(),
            new WaitForSlotStop(Engine),
            GetProcessSoundsAction());
        }

        protected virtual AbstractIntervalAction GetReelsStopAction()
        {
            var actions = new List<AbstractIntervalAction>();

            // Reels are added to one series in index order, each stop action followed by that
            // reel's disable action.
            for (var reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
            {
                var parameters = ReelStopParamsList[reel];
                actions.Add(CreateReelStopAction(reel, parameters));
                actions.Add(parameters.DisableAnticipatorAction);
            }

            return new SeriesAction(actions);
        }

        protected virtual AbstractIntervalAction CreateReelStopAction(int reel, SequentialAnticipatedReelStopParams parameters)
        {
            var delayAction =
                new SequentialAnticipatedSingleReelStopAction(
                    Engine,
                    reel,
                    ViewReels[reel],
                    parameters.Delay,
                    parameters.ShowAnticipator,
                    SpinConfig,
                    AnticipationConfig,
                    parameters.AddAccelerationFromNextReel,
                    Sounds,
                    AnticipatorActivators,
                    parameters.NeedAccelerateNextReel,
                    parameters.CurrentReelHasAnticipatedIcon,
                    parameters.NextReelHasAnticipatedIcon,
                    parameters.PrevReelWasAnticipated);

            return delayAction;
        }

        protected virtual AbstractIntervalAction GetProcessSoundsAction()
        {
            // Stops the acceleration sound and fades out the start-spin sound after the slot has
            // stopped.
            return new SeriesAction(
                new StopSoundAction(Sounds.GetReelAccelerationSound()),
                new FadeStopSoundAction(Sounds.GetStartSpinSound()));
        }

        protected virtual SequentialAnticipatedReelStopParams CollectParams(int reel)
        {
            AbstractIntervalAction animation = new EmptyIntervalAction();

            // Anticipation is off
            if (!SpinConfig.UseAnticipation)
            {
                // With anticipation off, every reel gets the plain stop delay and all anticipation
                // flags stay false.
                return new SequentialAnticipatedReelStopParams(SpinConfig.SpinStopDelay, animation);
            }

            var needAnticipation = DoesReelNeedToBeAnticipated(reel);
            int delay = GetStopDelay(reel, needAnticipation);

            // The same flag drives acceleration, the anticipator and, below,
            // NeedAccelerateNextReel.
            var accAndAnticipator = needAnticipation;

            var parameters = new SequentialAnticipatedReelStopParams(delay, accAndAnticipator, accAndAnticipator, animation);

            parameters.NeedAccelerateNextReel = needAnticipation;
            parameters.CurrentReelHasAnticipatedIcon = ReelsHasAnticipatedIcon[reel];

            if (parameters.NeedAccelerateNextReel)
            {
                // On the last reel, nextReel is -1, so the > 0 test leaves
                // NextReelHasAnticipatedIcon false. For reel 1 of 5, it reads reel 2's flag.
                var nextReel = reel < Engine.ReelConfig.ReelCount - 1 ? reel + 1 : -1;

                if (nextReel > 0 && nextReel != reel)
                {
                    parameters.NextReelHasAnticipatedIcon = ReelsHasAnticipatedIcon[nextReel];
                }
            }

            return parameters;
        }

        protected virtual int GetStopDelay(int reel, bool needAnticipation)
        {
            var spinStopDelay = SpinConfig.SpinStopDelay;

            // Reel 0 keeps the plain delay even when anticipated. In Build's order, this value
            // survives only for reel 0, because CalculateSpinStopDelays rewrites every later
            // reel's Delay.
            if (needAnticipation)
            {
                spinStopDelay = AnticipationConfig.ContinueDurationAnticipating;

                if (reel == 0)
                {
                    spinStopDelay = SpinConfig.SpinStopDelay;
                }
            }

            return spinStopDelay;
        }

        protected virtual bool DoesReelNeedToBeAnticipated(int reel)
        {
            var anticipatedReelCount = 0;
            var checkedReelCount = 0;

            // Counts reels 0 through reel and anticipates only if all of them show an icon. With
            // flags true, true, false, true, reel 1 gives 2 of 2 and is anticipated, while reel 3
            // gives 3 of 4 and is not.
            for (var r = 0; r <= reel && r < ReelsHasAnticipatedIcon.Length; r++)
            {
                checkedReelCount++;

                if (ReelsHasAnticipatedIcon[r])
                {
                    anticipatedReelCount++;
                }
            }

            // The minimum is compared with the number of anticipated reels; with the default of 1,
            // the check fails only when no reel was checked.
            return anticipatedReelCount == checkedReelCount && !(anticipatedReelCount < MinIconsCountForStartAnticipator());
        }

        /// <summary>
        /// Raising this in a subclass delays anticipation until that many leading reels show an
        /// icon, since the count equals reel + 1 when all of them do.
        /// </summary>
        protected virtual int MinIconsCountForStartAnticipator()
        {
            return DefaultMinIconsCountForStartAnticipator;
        }

        protected virtual void CollectAnticipatedReels()
        {
            for (var reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
            {
                ReelsHasAnticipatedIcon[reel] = ReelContainsAnticipatorIcon(reel);
            }
        }

        protected virtual bool ReelContainsAnticipatorIcon(int reelIndex)
        {
            // Subclasses can change which icons count by overriding GetAnticipationIcons.
            var anticipationIcons = GetAnticipationIcons();

            return ReelsProbe.HasIntersection(ViewReels[reelIndex], anticipationIcons);
        }

        protected virtual int[] GetAnticipationIcons()
        {
            return AnticipationConfig.AnticipationIcons;
        }

        protected virtual void PrepareReelsData()
        {
            for (var reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
            {
                var parameters = CollectParams(reel);
                ReelStopParamsList[reel] = parameters;
            }
        }

        protected virtual void MakeSequentialAnticipatedReels()
        {
            // Walks from the last reel down to reel 1, so reel 0 keeps PrevReelWasAnticipated
            // false.
            for (var reel = Engine.ReelConfig.ReelCount - 1; reel > 0; reel--)
            {
                var currentReel = ReelStopParamsList[reel];
                var prevReel = ReelStopParamsList[reel - 1];

                currentReel.PrevReelWasAnticipated = prevReel.NeedAccelerateNextReel;
            }
        }

        protected virtual void CalculateSpinStopDelays()
        {
            for (var reel = Engine.ReelConfig.ReelCount - 1; reel > 0; reel--)
            {
                var currentReel = ReelStopParamsList[reel];
                var prevReel = ReelStopParamsList[reel - 1];

                // A reel that follows a reel handing on acceleration waits the anticipation
                // duration; every other reel from 1 on waits the plain delay.
                if (prevReel.NeedAccelerateNextReel)
                {
                    currentReel.Delay = AnticipationConfig.ContinueDurationAnticipating;
                }
                else
                {
                    currentReel.Delay = SpinConfig.SpinStopDelay;
                }
            }
        }
    }
}
