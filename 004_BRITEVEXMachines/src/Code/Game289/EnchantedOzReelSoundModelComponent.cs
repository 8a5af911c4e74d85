/*
 * Replaces the regular and free-spin reel sound models with alternating models that share the
 * "spin_stop" stop sound; regular spins use the "reels_spin_{0}" sound pattern, and free spins use
 * the free-spin reel idle prefix.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    class EnchantedOzReelSoundModelComponent : AlternatingReelSoundModelComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.RegularSpinSoundModel = CreateAltSoundModel(GameEnvironment.Sounds, "reels_spin_{0}", "spin_stop");
            GameEnvironment.FreeSpinSoundModel = CreateAltSoundModel(GameEnvironment.Sounds, SoundPrefixes.FreespinReelIdle, "spin_stop");
        }
    }
}
