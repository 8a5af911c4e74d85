/*
 * Reel sound model whose anticipation sounds depend on the icon as well as the reel. It passes
 * null for the base class's anticipator array and looks sounds up in a dictionary that maps each
 * icon index to an array of sounds per reel.
 */
using System.Collections.Generic;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Sounds
{
    public class AnticipatorReelSoundModel : DefaultReelSoundModel
    {
        public AnticipatorReelSoundModel(BaseSoundSceneObject[] stopReels, BaseSoundSceneObject startSpin, BaseSoundSceneObject win, Dictionary<int, BaseSoundSceneObject[]> anticipators, BaseSoundSceneObject speedUp) :
            base(stopReels, startSpin, win, null, speedUp)
        {
            _anticipators = anticipators;
        }

        public override BaseSoundSceneObject GetAnticipatorSound(int reel, int iconIndex)
        {
            // Icons that are not in the dictionary get null.
            if (_anticipators.ContainsKey(iconIndex))
            {
                // The reel must be within that icon's array, which holds one entry per slot
                // column.
                return _anticipators[iconIndex][reel];
            }
            return null;
        }

        private readonly Dictionary<int, BaseSoundSceneObject[]> _anticipators;
    }
}
