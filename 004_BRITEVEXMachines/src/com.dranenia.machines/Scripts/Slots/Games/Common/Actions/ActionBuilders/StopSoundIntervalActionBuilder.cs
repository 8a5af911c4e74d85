/*
 * Produces an action that stops the given sound node, with the flag set to true. The constructor
 * rejects a null node, so the lambda always has a node to call Stop on.
 */
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders
{
    /// <summary>
    /// Builder of StopSoundAction.
    /// </summary>
    public class StopSoundIntervalActionBuilder : IIntervalActionBuilder
    {
        private readonly SoundPlayerNode _baseSoundSceneObject;

        public StopSoundIntervalActionBuilder(SoundPlayerNode baseSoundSceneObject)
        {
            if (baseSoundSceneObject == null)
            {
                throw new InvalidOperationException("SoundPlayerSceneObject can't be null.");
            }

            _baseSoundSceneObject = baseSoundSceneObject;
        }

        public AbstractIntervalAction BuildAnimation()
        {
            return new FuncIntervalAction( () => _baseSoundSceneObject.Stop(), true);            
        }
    }
}
