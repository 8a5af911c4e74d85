/*
 * Builds the timed stop sequence for one reel. After a delay it stops the reel on the given icons,
 * waits until the reel has halted, ends that reel's anticipation animation and the acceleration
 * sound, and, when acceleration is requested, hands the anticipation on to the next reel. All
 * steps run in order inside one SeriesAction, so each step begins only after the previous one
 * finishes.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components.Actions;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;
using BRITEVEX.Machines.Slots.Components.Actions.Stop;

namespace BRITEVEX.Machines.Slots.Games.Game340.Animations
{
    /// <summary>
    /// Action which indicates stopping animation of the reel.
    /// </summary>
    internal class MoonHuntressReelStopAction : BaseAction
    {
        /// <summary>
        /// Formatted with the reel id to find the per-reel scene object whose first component is
        /// the stop sound played when a scatter stops.
        /// </summary>
        private const string StopSoundTemplate = "stop_reel_{0}_anticipator_0";

        private readonly ReelEngine _engine;
        private readonly int _reelId;
        private readonly IEnumerable<int> _iconsOnReel;
        private readonly int _stopDelay;
        private readonly IAnticipationConfig _config;
        private readonly bool _accelerateReel;
        private readonly IReelSoundModel _sounds;
        private readonly IReelAnimationActivator _anticipatorActivators;
        private readonly SceneObject _soundsScene;
        private readonly bool _isScatter;

        /// <summary>
        /// Initializes a new instance of the <see cref="MoonHuntressReelStopAction"/> class.
        /// </summary>
        /// <param name="engine">The engine.</param>
        /// <param name="reelId">The reel id.</param>
        /// <param name="iconsOnReel">The icons on reel.</param>
        /// <param name="stopDelay">The stop delay.</param>
        /// <param name="config">The anticipation config.</param>
        /// <param name="accelerateReel">if set to <c>true</c> we need to accelerate the reel.</param>
        /// <param name="sounds">The sounds.</param>
        /// <param name="anticipatorActivators">The anticipator activators.</param>
        /// <param name="soundsScene">The sounds scene.</param>
        /// <param name="isScatter">A scatter stoped flag</param>
        internal MoonHuntressReelStopAction(ReelEngine engine, int reelId, IEnumerable<int> iconsOnReel, int stopDelay, IAnticipationConfig config, bool accelerateReel, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivators, SceneObject soundsScene, bool isScatter)
        {
            _engine = engine;
            _reelId = reelId;
            _iconsOnReel = iconsOnReel;
            _stopDelay = stopDelay;
            _config = config;
            _accelerateReel = accelerateReel;
            _sounds = sounds;
            _anticipatorActivators = anticipatorActivators;
            _soundsScene = soundsScene;
            _isScatter = isScatter;
        }

        #region Overrides of BaseAction

        /// <summary>
        /// Must return actual action.
        /// </summary>
        /// <returns>Action.</returns>
        protected override AbstractIntervalAction Build()
        {
            // Only the first configured anticipation icon is used. It is passed as both icon
            // arguments when this reel's anticipator is stopped and when the next one is started.
            // An empty AnticipationIcons list throws here, before any action runs.
            int icon = _config.AnticipationIcons[0];
            // These base steps run for every reel: delay, stop on the supplied icons, wait for the
            // halt, stop this reel's anticipator, then stop the acceleration sound that an earlier
            // reel may have started.
            var actions = new List<AbstractIntervalAction>
            {
                new DelayAction(_stopDelay),
                new ReelStopAction(_engine, _reelId, _iconsOnReel),
                new WaitForReelStop(_engine, _reelId),
                new FuncAction(()=> _anticipatorActivators.Stop(new ReelActivatorParameters(_reelId, 0, icon, icon)), true),                
                new StopSoundAction(_sounds.GetReelAccelerationSound())                
            };

            // Without acceleration the sequence ends after the base steps and no anticipation is
            // passed on.
            if (_accelerateReel)
            {
                // Only the Y component carries the anticipated spin speed, so the change applies
                // along the reel's vertical spin axis.
                var velocity = new Vector2D(0, (float)_config.AnticipatedSpinSpeed);
                actions.Add(new ChangeVelocityFromReelAction(_engine, _reelId, velocity, _config.AcceleratedDuration));
                if (_isScatter)
                {
                    var stopReelSound = _soundsScene.FindById<SceneObject>(string.Format(StopSoundTemplate, _reelId));
                    // The first component of the found object is cast to BaseSoundSceneObject. A
                    // missing object or a component of another type fails here.
                    actions.Add(new PlaySoundAction((BaseSoundSceneObject)stopReelSound.Components.All[0]));
                }

                // Skips the last reel, which has no neighbour to anticipate. With ReelCount 5,
                // reels 0 to 3 pass this test and reel 4 does not.
                if (_reelId < _engine.ReelConfig.ReelCount - 1)
                {
                    actions.Add(new PlaySoundAction(_sounds.GetReelAccelerationSound()));
                    // Starts the anticipator on reel _reelId + 1 with the same icon. The base
                    // steps of an action built for that reel stop it again.
                    actions.Add(new FuncAction(() => _anticipatorActivators.Start(new ReelActivatorParameters(_reelId + 1, 0, icon, icon)), true));
                }
            }

            return new SeriesAction(actions);
        }

        #endregion
    }
}
