/*
 * Stops the regular spin sound for game 269 once anticipation runs on two or more reels at the
 * same time. The activator tracks reels between Start and Stop. When a second distinct reel
 * starts, it finds a scene ancestor of the start-spin sound that has a stop_sound state and posts
 * that event to it. The component combines this activator with the base anticipator activator in a
 * CompositeReelAnimationActivator.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game269
{
    class TalesAndFablesAnticipatorActivator : IReelAnimationActivator
    {
        private const string StopSoundEventName = "stop_sound";

        /// <summary>
        /// Holds the reels currently anticipating; because it is a set, starting the same reel
        /// twice counts once.
        /// </summary>
        private readonly HashSet<int> _anticipatedReels = new HashSet<int>();
        private readonly IReelSoundModel _reelSoundModel;

        public ReelEngine Engine
        {
            get; set;
        }

        public TalesAndFablesAnticipatorActivator(IReelSoundModel reelSoundModel)
        {
            _reelSoundModel = reelSoundModel;
        }

        public void Start(IReelActivatorParameters parameters)
        {
            _anticipatedReels.Add(parameters.ReelNumber);

            // For example, Start on reel 1 gives a count of 1 and nothing happens, then Start on
            // reel 3 gives 2 and the sound is stopped. Every later Start while two or more reels
            // are held posts the event again.
            if (_anticipatedReels.Count > 1)
            {
                StopReelSound();
            }
        }

        public void Stop(IReelActivatorParameters parameters)
        {
            // Removing a reel that was never added leaves the set unchanged.
            _anticipatedReels.Remove(parameters.ReelNumber);
        }

        public float AnimationDuration(IReelActivatorParameters parameters)
        {
            // This activator takes no animation time of its own.
            return 0;
        }

        private void StopReelSound()
        {
            var rollupSound = _reelSoundModel.GetStartSpinSound();
            // The event name also serves as the state id that the ancestor's state machine must
            // contain.
            var stateObject = GetParentWithRequiredState(rollupSound, StopSoundEventName);

            stateObject.PostStateMachineEvent(StopSoundEventName);
        }

        private static SceneObject GetParentWithRequiredState(BaseSoundSceneObject sound, string stateName)
        {
            // At most three ancestors are checked: the sound's parent, grandparent and
            // great-grandparent. The sound object itself is never checked.
            const int maxLevel = 3;

            int level = 0; // to avoid infinite loops because of some structure error

            var parent = sound.Parent as SceneObject;

            while (level < maxLevel)
            {
                // A missing parent, or one that is not a SceneObject, ends the search with null.
                if (parent == null)
                {
                    return null;
                }

                // Only an ancestor whose state machine has a state with this id is returned.
                if (parent.StateMachine != null && parent.StateMachine.FindStateById(stateName) != null)
                {
                    return parent;
                }

                parent = parent.Parent as SceneObject;
                level++;
            }

            return null;
        }
    }

    class TalesAndFablesAnticipatorActivatorComponent : AnticipatorActivatorComponent
    {
        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            // The base activator and the sound-stopping activator are combined here; the latter
            // gets the regular spin sound model from GameEnvironment.
            return new CompositeReelAnimationActivator(
                new IReelAnimationActivator[]
                {
                    base.CreateAnticipatorActivator(rootScene),
                    new TalesAndFablesAnticipatorActivator(GameEnvironment.RegularSpinSoundModel)
                }
            );
        }
    }
}
