/*
 * Implements the reel sound model with every getter returning null. A reel engine given this model
 * receives no stop, spin start, win, anticipator or acceleration sound.
 */
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
    internal class DummySoundModel : IReelSoundModel
    {
        /// <summary>
        /// Returns null, not an empty array, for the stop-sound list as well.
        /// </summary>
        public BaseSoundSceneObject[] GetStopReelSounds()
        {
            return null;
        }

        public BaseSoundSceneObject GetStopReelSound(int reel)
        {
            return null;
        }

        public BaseSoundSceneObject GetStartSpinSound()
        {
            return null;
        }

        public BaseSoundSceneObject GetWinSound()
        {
            return null;
        }

        public BaseSoundSceneObject GetAnticipatorSound(int reel, int anticipator)
        {
            return null;
        }

        public BaseSoundSceneObject GetReelAccelerationSound()
        {
            return null;
        }
    }
}
