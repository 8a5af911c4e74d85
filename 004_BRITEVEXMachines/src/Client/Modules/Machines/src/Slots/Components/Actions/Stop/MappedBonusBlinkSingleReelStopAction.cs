/*
 * Builds the stop sequence for one reel as a single series of steps. The steps are an optional
 * delay, the stop request, then either anticipation effects or silencing the acceleration sound,
 * and finally a speed change with its sound handling. Most inputs come from the base reel-stop
 * action. This subclass adds a normal spin speed and a flag that skips the initial delay.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Actions.Interval;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

namespace BRITEVEX.Machines.Slots.Components.Actions.Stop
{
    class MappedBonusBlinkSingleReelStopAction : SingleReelStopAction
    {
        private readonly int _normalSpinSpeed;
        private readonly bool _breakImmediately;

        public MappedBonusBlinkSingleReelStopAction(ReelEngine engine, int reelId, IEnumerable<int> iconsOnReel, int stopDelay, bool showAnticipation, IAnticipationConfig config,
                                              bool accelerateReel, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators, int normalSpinSpeed, bool breakImmediately)
            : base(engine, reelId, iconsOnReel, stopDelay, showAnticipation, config, accelerateReel, sounds, anticipatorActivators)
        {
            _normalSpinSpeed = normalSpinSpeed;
            _breakImmediately = breakImmediately;
        }

        protected override AbstractIntervalAction Build()
        {
            var actions = new List<AbstractIntervalAction>();
            // When breaking immediately, no StopDelay step is added, so the stop request comes
            // first.
            if (!_breakImmediately)
            {
                actions.Add(new DelayAction(StopDelay));
            }

            actions.Add(new ReelStopAction(Engine, ReelId, IconsOnReel));
            if (ShowAnticipation)
            {
                // Anticipation waits until the reel has actually stopped. Then one group of steps
                // is added for each entry of Config.AnticipationIcons, in index order.
                actions.Add(new WaitForReelStop(Engine, ReelId));
                for (var symbolIndex = 0; symbolIndex < Config.AnticipationIcons.Length; symbolIndex++)
                {
                    actions.AddRange(ShowAnticipator(symbolIndex));
                }
            }
            else
            {
                // Without anticipation, the acceleration sound is stopped right after the stop
                // request.
                actions.Add(new FuncIntervalAction(() => Sounds.GetReelAccelerationSound().Stop()));
            }

            if (AccelerateReel)
            {
                // An accelerated reel plays the acceleration sound and changes to
                // Config.AnticipatedSpinSpeed over Config.AcceleratedDuration. The vector's first
                // component is zero.
                var acceleratedSpinSpeed = new Vector2D(0, Config.AnticipatedSpinSpeed);
                actions.Add(new PlaySoundAction(Sounds.GetReelAccelerationSound()));
                actions.Add(new ChangeVelocityFromReelAction(Engine, ReelId, acceleratedSpinSpeed, Config.AcceleratedDuration));
            }
            else
            {
                // Otherwise the reel changes to the supplied normal speed over the same duration,
                // and the acceleration sound is stopped after that change.
                var normalSpinSpeed = new Vector2D(0, _normalSpinSpeed);
                actions.Add(new ChangeVelocityFromReelAction(Engine, ReelId, normalSpinSpeed, Config.AcceleratedDuration));
                actions.Add(new FuncIntervalAction(() => Sounds.GetReelAccelerationSound().Stop()));
            }


            // All collected steps are wrapped in one SeriesAction in the order they were added.
            return new SeriesAction(actions);
        }
    }
}
