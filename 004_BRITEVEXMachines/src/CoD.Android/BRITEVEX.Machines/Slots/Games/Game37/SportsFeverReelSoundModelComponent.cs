using Evtero.Scene;
using Evtero.SceneV2;
using BRITEVEX.Machines.Slots.Components.Sounds;
// using BRITEVEX.Machines.Slots.Sounds; (another version's namespace, nothing taken from it; not declared: BRITEVEX.Machines.Slots.Sounds would capture `Sounds.Play` etc. in the machines' code)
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
