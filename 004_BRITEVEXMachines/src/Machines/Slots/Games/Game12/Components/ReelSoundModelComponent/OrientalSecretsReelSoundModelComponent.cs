/*
 * Builds this game's free-spin reel sound model from the sound scene's win, anticipation and
 * speed-up sounds. It passes null for the model's first two constructor arguments.
 */
namespace BRITEVEX.Machines.Slots.Games.Game12
{
    using Evtero.Scene;
    using ReelsEngine;
    using Slots.Components;

    internal class OrientalSecretsReelSoundModelComponent : ReelSoundModelComponent
    {
        protected override IReelSoundModel CreateFreeSpinSoundModel(SceneObject soundScene)
        {
            var winSound = GetWinSound(soundScene);
            var anticipationSounds = GetAnticipatorSounds(soundScene);
            var speedUpSound = GetSpeedUpSound(soundScene);
            
            return new DefaultReelSoundModel(null, null, winSound, anticipationSounds, speedUpSound);
        }
    }
}
