/*
 * Builds the free-spin reel sound model from the game's sounds under "reels_free_spin", without
 * using the passed sound scene.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game40
{
    public class SpinovationsReelSoundModelComponent : AlternatingReelSoundModelComponent
    {
        protected override IReelSoundModel CreateFreeSpinSoundModel(Evtero.Scene.SceneObject soundScene)
        {
            return CreateSoundModel(GameEnvironment.Sounds, "reels_free_spin");
        }
    }
}
