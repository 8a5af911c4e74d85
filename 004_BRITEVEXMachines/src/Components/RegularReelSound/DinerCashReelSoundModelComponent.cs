/*
 * Builds the free-spin reel sound model from the environment's Sounds instead of the sound scene
 * passed in.
 */
using BRITEVEX.Machines.Slots.Components;
using Evtero.Scene;
using ReelsEngine;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game268
{
    class DinerCashReelSoundModelComponent : AlternatingReelSoundModelComponent
    {
        protected override IReelSoundModel CreateFreeSpinSoundModel(SceneObject soundScene) {
            return CreateSoundModel(GameEnvironment.Sounds, "");
        }
    }
}
