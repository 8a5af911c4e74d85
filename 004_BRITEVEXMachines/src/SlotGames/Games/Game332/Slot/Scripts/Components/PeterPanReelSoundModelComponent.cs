/*
 * Builds the reel sound models for regular spins and free spins during initialization and stores
 * them on the game environment. The three-argument helper collects one stop sound per configured
 * reel, the named spin sound, and the shared win, anticipation and speed-up sounds into a single
 * DefaultReelSoundModel.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    class PeterPanReelSoundModelComponent : ReelSoundModelComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.RegularSpinSoundModel = CreateSoundModel(GameEnvironment.Sounds, "reels_spin");
            // Free spins use the reel-stop sounds named free_spin_stop.
            GameEnvironment.FreeSpinSoundModel = CreateSoundModel(GameEnvironment.Sounds, string.Empty, "free_spin_stop");
        }

        IReelSoundModel CreateSoundModel(SceneObject soundScene, string spinSoundName, string spinStopSoundName)
        {
            var stopSounds = GetReelStopSounds(soundScene,
               GameEnvironment.ReelConfig.ReelCount, spinStopSoundName);
            var spinSound = GetSoundByName(soundScene, spinSoundName);
            var winSound = GetWinSound(soundScene);
            
            var anticipatorSounds = GetAnticipatorSounds(soundScene);
            var speedUpSound = GetSpeedUpSound(soundScene);

            return new DefaultReelSoundModel(stopSounds, spinSound, winSound, anticipatorSounds, speedUpSound);
        }
    }
}
