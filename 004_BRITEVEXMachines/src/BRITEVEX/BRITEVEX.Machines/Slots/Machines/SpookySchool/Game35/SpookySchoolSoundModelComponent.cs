/*
 * Builds and registers two reel sound models during initialization: one for regular spins from
 * "reels_spin" and one for free spins from "reels_free_spin".
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Game35
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class SpookySchoolSoundModelComponent : ReelSoundModelComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.RegularSpinSoundModel = CreateSoundModel(GameEnvironment.Sounds, "reels_spin");
            GameEnvironment.FreeSpinSoundModel = CreateSoundModel(GameEnvironment.Sounds, "reels_free_spin");
        }

        /// <summary>
        /// Assembles a DefaultReelSoundModel from per-reel stop sounds (one lookup per configured
        /// reel), the named spin sound, and the shared win, anticipator and speed-up sounds found
        /// in the given sound scene.
        /// </summary>
        private IReelSoundModel CreateSoundModel(SceneObject soundScene, string spinSoundName, string spinStopSoundName)
        {
            var reelStopSounds = GetReelStopSounds(soundScene, GameEnvironment.ReelConfig.ReelCount, spinStopSoundName);
            var spinSound = GetSoundByName(soundScene, spinSoundName);
            var winSound = GetWinSound(soundScene);
            var anticipators = GetAnticipatorSounds(soundScene);
            var speedUpSound = GetSpeedUpSound(soundScene);
            return new DefaultReelSoundModel(reelStopSounds, spinSound, winSound, anticipators, speedUpSound);
        }
    }
}
