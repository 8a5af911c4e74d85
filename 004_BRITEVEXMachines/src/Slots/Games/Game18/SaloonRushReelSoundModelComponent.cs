/*
 * Reel sound component that builds the regular and free-spin sound models from the shared sound
 * scene by name and stores both on the game environment.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game18
{
    class SaloonRushReelSoundModelComponent : ReelSoundModelComponent
    {
        protected override void OnInitialize()
        {
            // Regular spins use the two-argument CreateSoundModel. Free spins use the
            // three-argument version below, which adds a dedicated stop sound.
            GameEnvironment.RegularSpinSoundModel = CreateSoundModel(GameEnvironment.Sounds, "reels_spin_1");
            GameEnvironment.FreeSpinSoundModel = CreateSoundModel(GameEnvironment.Sounds, "reels_free_spin", "free_spins_stop");
        }

        private IReelSoundModel CreateSoundModel(Evtero.Scene.SceneObject soundScene, string spinSoundName, string spinStopSoundName)
        {
            // One stop sound is fetched per reel, using the reel count from the shared reel
            // config.
            var soundsReel = GetReelStopSounds(soundScene, GameEnvironment.ReelConfig.ReelCount, spinStopSoundName);
            var spinSound = GetSoundByName(soundScene, spinSoundName);
            var winSound = GetWinSound(soundScene);
            var anticipatorSounds = GetAnticipatorSounds(soundScene);
            var speedUpSound = GetSpeedUpSound(soundScene);

            return new DefaultReelSoundModel(soundsReel, spinSound, winSound, anticipatorSounds, speedUpSound);
        }
    }
}
