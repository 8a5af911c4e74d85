/*
 * Produces a wait that plays a sound the first time any entity of the given reel stops.
 * BuildAnimation looks up the ReelIndex component index, creates a WaitAction and subscribes to
 * the reel engine's EntityStoped event before returning the wait. The handler ignores entities
 * from other reels. On the first match it plays the sound, unsubscribes so later stops on the same
 * reel do not replay it, and releases the wait. Each BuildAnimation call replaces _reelIndex and
 * _wait, which the handler reads.
 */
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Entities;
using Evtero.Scene.V3;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.Components;
using Index = Evtero.Entities.Index;
using WaitAction = ReelsEngine.BaseGame.WaitAction;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders.FreeFall
{
    /// <summary>
    /// Builder of sound plaing action for FreeFall game
    /// </summary>
    internal class FreeFallStopSoundIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly ReelEngine _reelEngine;
        private readonly int _reelNumber;
        private readonly SoundPlayerNode _baseSoundSceneObject;
        private Index _reelIndex;
        private WaitAction _wait;
        private readonly bool _autoStopSoundWhenItFinished;

        public FreeFallStopSoundIntervalActionBuilder(ReelEngine reelEngine, int reelNumber, 
	        SoundPlayerNode baseSoundSceneObject, bool autoStopSoundWhenItFinished = false)
        {
	        _reelEngine = reelEngine;
	        _reelNumber = reelNumber;
	        _baseSoundSceneObject = baseSoundSceneObject;
	        _autoStopSoundWhenItFinished = autoStopSoundWhenItFinished;
        }

	    public AbstractIntervalAction BuildAnimation()
	    {
		    _reelIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
		    _wait = new WaitAction();
            _reelEngine.EntityStoped += OnEntityStoped;
            return _wait;
        }

		private void OnEntityStoped(Entity entity)
        {
            if (entity.Get<int>(_reelIndex) == _reelNumber)
            {
                // Subscribing before Play ensures the finish event of this playback is caught.
                // StopSound removes itself, so it runs once.
                if (_autoStopSoundWhenItFinished)
                {
                    _baseSoundSceneObject.Player.PlayingFinished += StopSound;
                }
                _baseSoundSceneObject.Play();
                _reelEngine.EntityStoped -= OnEntityStoped;
                _wait.Skip = true;
            }
        }
        
        private void StopSound()
        {
            _baseSoundSceneObject.Player.PlayingFinished -= StopSound;
            _baseSoundSceneObject.Stop();
        }
    }
}
