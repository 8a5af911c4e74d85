/*
 * Spin sounds alternate between names built from "reels_spin_{0}" with "spin_stop" in regular
 * play; free spins use one "reels_free_spin" model.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game283
{
    internal class DragonWaysReelSoundModelComponent : AlternatingReelSoundModelComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.RegularSpinSoundModel = CreateAltSoundModel(GameEnvironment.Sounds, "reels_spin_{0}", "spin_stop");
            GameEnvironment.FreeSpinSoundModel = CreateSoundModel(GameEnvironment.Sounds, "reels_free_spin");

        }
    }
}
