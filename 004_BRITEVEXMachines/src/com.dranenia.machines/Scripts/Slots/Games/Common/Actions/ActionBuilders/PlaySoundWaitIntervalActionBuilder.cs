/*
 * Produces a three-step series: start the sound, wait until the player reports it finished, then
 * stop the node. BuildAnimation subscribes PlayerOnPlayingFinished before building the series so
 * the finish event is not missed. The handler sets Skip on the wait and removes itself. Unlike
 * PlaySoundIntervalActionBuilder, playSoundOnEnd defaults to true here.
 */
using System;
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;
using ReelsEngine.BaseGame;
using WaitAction = ReelsEngine.BaseGame.WaitAction;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of sound plaing action.
    /// </summary>
    public class PlaySoundWaitIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly SoundPlayerNode _baseSoundSceneObject;
        /// <summary>
        /// Replaced on each build, so the finish handler releases the wait from the most recent
        /// build.
        /// </summary>
        private WaitAction _waitSoundAction;
        private readonly bool _playSoundOnEnd;

        public PlaySoundWaitIntervalActionBuilder(SoundPlayerNode baseSoundSceneObject, bool playSoundOnEnd = true)
        {
            if (baseSoundSceneObject == null)
            {
                throw new InvalidOperationException("SoundPlayerSceneObject can't be null.");
            }

            _baseSoundSceneObject = baseSoundSceneObject;
            _playSoundOnEnd = playSoundOnEnd;
        }

        public AbstractIntervalAction BuildAnimation()
        {
            SoundPlayerNode soundPlayerWrapper = _baseSoundSceneObject;
            soundPlayerWrapper.Player.PlayingFinished += PlayerOnPlayingFinished;
            _waitSoundAction = new WaitAction();
            
            return new SeriesAction(new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(() => soundPlayerWrapper.Play(), _playSoundOnEnd),
                _waitSoundAction,
                new FuncIntervalAction(() => soundPlayerWrapper.Stop(), true)
            });
        }

        private void PlayerOnPlayingFinished()
        {
            _waitSoundAction.Skip = true;
            _baseSoundSceneObject.Player.PlayingFinished -= PlayerOnPlayingFinished;
        }
    }
}
