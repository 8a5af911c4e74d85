/*
 * Builds the stop sequence for one reel: wait the stop delay, stop the reel on its target icons,
 * run an optional blink, then either hand anticipation on to the next reel or return to normal
 * speed. All inputs are fixed at construction and read when Build runs. The anticipator Start and
 * Stop calls happen only when their FuncIntervalActions are executed. Subclasses can change the
 * blink, the anticipator show and hide steps, and the anticipated reel through the virtual
 * methods.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
    public class SequentialAnticipatedSingleReelStopAction : BaseAction
    {
        protected readonly ReelEngine _engine;

        protected readonly int _reelId;
        protected readonly IEnumerable<int> _iconsOnReel;
        protected readonly int _stopDelay;
        protected readonly bool _showAnticipation;
        protected readonly ReelsEngine.BaseGame.Config.ISpinConfig _spinConfig;
        protected readonly ReelsEngine.BaseGame.Config.IAnticipationConfig _config;
        protected readonly bool _accelerateReel;

        protected readonly IReelSoundModel _sounds;
        protected readonly IReelAnimationActivator _anticipatorActivators;

        protected readonly bool _needStartAnticipatorOnNextReel;
        protected readonly bool _currentReelHasAnticipatedIcon;
        protected readonly bool _nextReelHasAnticipatedIcon;
        protected readonly bool _prevReelWasAnticipated;

        public SequentialAnticipatedSingleReelStopAction(
            ReelEngine engine,
            int reelId,
            IEnumerable<int> iconsOnReel,
            int stopDelay,
            bool showAnticipation,
            ReelsEngine.BaseGame.Config.ISpinConfig spinConfig,
            ReelsEngine.BaseGame.Config.IAnticipationConfig config,
            bool accelerateReel,
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivators,
            bool needStartAnticipatorOnNextReel,
            bool currentReelHasAnticipatedIcon,
            bool nextReelHasAnticipatedIcon,
            bool prevReelWasAnticipated)
        {
            _engine = engine;

            _reelId = reelId;
            _iconsOnReel = iconsOnReel;
            _stopDelay = stopDelay;
            _showAnticipation = showAnticipation;
            _spinConfig = spinConfig;
            _config = config;
            _accelerateReel = accelerateReel;

            _sounds = sounds;
            _anticipatorActivators = anticipatorActivators;

            _needStartAnticipatorOnNextReel = needStartAnticipatorOnNextReel;
            _currentReelHasAnticipatedIcon = currentReelHasAnticipatedIcon;
            _nextReelHasAnticipatedIcon = nextReelHasAnticipatedIcon;
            _prevReelWasAnticipated = prevReelWasAnticipated;
        }

        protected override AbstractIntervalAction Build()
        {
            var actions = new List<AbstractIntervalAction>();

            // wait reel delay before stopping.
            var delayAction = new DelayAction(_stopDelay);
            actions.Add(delayAction);

            // 2. stop reel.
            var stopAction = new ReelStopAction(_engine, _reelId, _iconsOnReel);
            actions.Add(stopAction);

            // 3. blink action.
            actions.Add(GetBlinkAction());

            // 4 run action
            if (_needStartAnticipatorOnNextReel)
            {
                // When this reel hands anticipation on, the anticipators on this reel are stopped
                // first, once it has stopped spinning.
                actions.Add(GetHideAnticipatorsAction());

                var showAllAnticipatorsActions = new List<AbstractIntervalAction>();
                // GetAnticipatedReelIndex does not depend on index, so every pass targets the same
                // reel. On the last reel it returns -1 and nothing is shown.
                for (var index = 0; index < _config.AnticipationIcons.Length; index++)
                {
                    var currentAnticipated = GetAnticipatedReelIndex();

                    if (currentAnticipated >= 0)
                    {
                        showAllAnticipatorsActions.AddRange(ShowAnticipator(index, currentAnticipated));
                    }
                }

                var anticipatorsActions = new ParallelInterval(showAllAnticipatorsActions);

                // Only the second component carries the anticipated spin speed from the
                // anticipation config.
                var acceleration =
                     new Vector2D(0, _config.AnticipatedSpinSpeed);

                // The acceleration sound is stopped before the parallel block plays it again, so
                // it starts from a stopped state.
                var repeatStopSndAction = new StopSoundAction(_sounds.GetReelAccelerationSound());
                actions.Add(repeatStopSndAction);
                var repeatPlaySndAction = new PlaySoundAction(_sounds.GetReelAccelerationSound());

                var repeatAccelerationAction = new ChangeVelocityFromReelAction(
                    _engine,
                    _reelId,
                    acceleration,
                    _config.AcceleratedDuration);

                var showNewIconAndStartAnticipationsAction =
                    new ParallelInterval(repeatPlaySndAction,
                        repeatAccelerationAction);

                // The anticipator starts, the replayed sound and the speed change run side by
                // side, after the stop and blink steps in the series.
                actions.Add(
                    new ParallelInterval(
                        anticipatorsActions,
                        showNewIconAndStartAnticipationsAction));
            }
            else
            {
                if (_prevReelWasAnticipated)
                {
                    // A reel that follows an anticipated reel clears the anticipators on its own
                    // index before returning to normal speed.
                    actions.Add(GetHideAnticipatorsAction());
                }
                var acceleration =
                     new Vector2D(0, _spinConfig.SpinSpeed);

                var normAccSound = new StopSoundAction(_sounds.GetReelAccelerationSound());
                actions.Add(normAccSound);
                // The speed change here uses a duration of 0, unlike the AcceleratedDuration used
                // in the anticipated branch.
                var normAcceleration = new ChangeVelocityFromReelAction(_engine, _reelId, acceleration, 0);
                actions.Add(normAcceleration);
            }

            return new SeriesAction(actions);
        }

        protected virtual AbstractIntervalAction GetBlinkAction()
        {
            // The default adds no blink; subclasses override this to animate icons after the stop.
            return new EmptyIntervalAction();
        }

        protected virtual IEnumerable<AbstractIntervalAction> ShowAnticipator(int index, int reel)
        {
            var actions = new List<AbstractIntervalAction>();

            var anticipatedIconId = _config.AnticipationIcons[index];

            // This checks this reel's own icons, not the target reel's; if the icon is absent,
            // nothing is started for this index.
            if (!_iconsOnReel.Contains(anticipatedIconId))
            {
                return actions;
            }

            actions.Add(GetShowAnticipatorAction(index, anticipatedIconId, reel));

            // The anticipator sound waits for the engine's next reel direction change instead of
            // playing now.
            if (_nextReelHasAnticipatedIcon)
            {
                var repeatShowSoundAction =
                    new ReelDirectionChangeSoundAction(
                        _engine,
                        _sounds.GetAnticipatorSound(reel, anticipatedIconId));

                actions.Add(repeatShowSoundAction);
            }

            return actions;
        }

        protected virtual AbstractIntervalAction GetShowAnticipatorAction(int anticipatorId, int anticipatorIconId, int reel)
        {
            // The position is the first occurrence of the icon on this reel, found when the action
            // is built. It would be -1 if the icon were absent, but ShowAnticipator calls this
            // only after a Contains check.
            var iconPosition = _iconsOnReel.ToList().IndexOf(anticipatorIconId);

            return new FuncIntervalAction(
                () =>
                {
                    _anticipatorActivators.Start(new ReelActivatorParameters(reel, iconPosition, anticipatorIconId,
                        anticipatorId));
                },
                true);
        }

        protected virtual AbstractIntervalAction GetHideAnticipatorsAction()
        {
            var actions = new List<AbstractIntervalAction>();
            var waitForReelStop = new WaitForReelStop(_engine, _reelId);
            actions.Add(waitForReelStop);

            for (var index = 0; index < _config.AnticipationIcons.Length; index++)
            {
                int anticipatedIconId = _config.AnticipationIcons[index];
                // Copying the loop variable gives each closure its own index; capturing index
                // directly would make every Stop call see the final loop value.
                var ind = index;
                var hideAnticipatorAction = new FuncIntervalAction(
                    () => { _anticipatorActivators.Stop(new ReelActivatorParameters(_reelId, 0, anticipatedIconId, ind)); },
                    true);

                actions.Add(hideAnticipatorAction);
            }

            return new SeriesAction(actions);
        }

        /// <summary>
        /// Example with 5 reels: reel 2 handing on returns 3, and reel 4 returns -1 because no reel
        /// follows. Without a hand-on, it returns this reel.
        /// </summary>
        protected virtual int GetAnticipatedReelIndex()
        {
            if (_needStartAnticipatorOnNextReel)
            {
                if (_reelId < _engine.ReelConfig.ReelCount - 1)
                {
                    return _reelId + 1;
                }

                return -1;
            }

            return _reelId;
        }
    }
}
