/*
 * Produces an action that plays a sound node, with its flag taken from playSoundOnEnd. When
 * auto-stop is on, BuildAnimation subscribes StopSound to the player's PlayingFinished at build
 * time, not at play time. The next finish of that player after the build therefore stops the node.
 * StopSound unsubscribes itself, so each subscription fires once. Every build with auto-stop adds
 * one more subscription.
 */
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of sound plaing action.
    /// </summary>
    public class PlaySoundIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly SoundPlayerNode _baseSoundSceneObject;
        private readonly bool _autoStopSoundWhenItFinished;
        private readonly bool _playSoundOnEnd;

        public PlaySoundIntervalActionBuilder(SoundPlayerNode baseSoundSceneObject,
            bool autoStopSoundWhenItFinished = false, bool playSoundOnEnd = false)
        {
            if (baseSoundSceneObject == null)
            {
                throw new InvalidOperationException("SoundPlayerSceneObject can't be null.");
            }

            _baseSoundSceneObject = baseSoundSceneObject;
            _autoStopSoundWhenItFinished = autoStopSoundWhenItFinished;
            _playSoundOnEnd = playSoundOnEnd;
        }

        public AbstractIntervalAction BuildAnimation()
        {
            if (_autoStopSoundWhenItFinished)
            {
                _baseSoundSceneObject.Player.PlayingFinished += StopSound;
            }
            return new FuncIntervalAction(() => _baseSoundSceneObject.Play(), _playSoundOnEnd);
        }

        private void StopSound()
        {
            _baseSoundSceneObject.Player.PlayingFinished -= StopSound;
            _baseSoundSceneObject.Stop();
        }
    }
}
