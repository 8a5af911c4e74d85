/*
 * Overrides the free-spin reel sound model: reel stop sounds are looked up for the configured reel
 * count, the spin and win sounds use the free-spin names, and the anticipator and speed-up sounds
 * come from the shared lookups.
 */
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Sounds
{
    public class ExtendedReelSoundModelComponent : ReelSoundModelComponent
    {
        protected override IReelSoundModel CreateFreeSpinSoundModel(ContainerNode soundScene)
        {
            var reelStopSounds = GetReelStopSounds(soundScene, GameEnvironment.ReelConfig.ReelCount, ReelFreeSpinsStopSound);
            var reelSpinSound = GetSoundByName(soundScene, ReelFreeSpinsSound);
            var winSound = GetWinSound(soundScene, GeneralFreeSpinsWinSound);
            var anticipatorSounds = GetAnticipatorSounds(soundScene);
            var speedUpSound = GetSpeedUpSound(soundScene);
            return new DefaultReelSoundModel(reelStopSounds, reelSpinSound, winSound, anticipatorSounds, speedUpSound);
        }
    }
}
