/*
 * Builds the free-spin reel sound model from the sound scene under the name "reels_free_spin"; the
 * other sound models come from the base component.
 */
using Evtero.Scene;
using Evtero.SceneV2;
using BRITEVEX.Machines.Slots.Components.Sounds;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game37
{
    public class SportsFeverReelSoundModelComponent : NSoundsReelSoundModelComponent
    {
        protected override IReelSoundModel CreateFreeSpinSoundModel(SceneObject soundScene)
        {
            return CreateSoundModel(soundScene, "reels_free_spin");
        }
    }
}
