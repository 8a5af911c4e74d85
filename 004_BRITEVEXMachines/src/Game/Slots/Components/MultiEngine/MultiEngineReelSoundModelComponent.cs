/*
 * Builds the reel sound model for a multi-engine game. The per-reel stop and anticipation sounds
 * are sized by the largest reel count among all engines, so engines share sounds by reel position.
 */
using System.Linq;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine
{
    public class MultiEngineReelSoundModelComponent : ReelSoundModelComponent
    {
        protected readonly MultiEngineReelConfigComponent ConfigComponent;

        public MultiEngineReelSoundModelComponent(MultiEngineReelConfigComponent configComponent)
        {
            ConfigComponent = configComponent;
        }

        protected override IReelSoundModel CreateSoundModel(ContainerNode soundScene, string spinSoundName, string reelStopSound)
        {
            // E.g. engines with 5 and 3 reels give 5 stop sounds; ReelConfigs must already have
            // been built by the config component's initialization.
            var reelCountMax = ConfigComponent.ReelConfigs.Max(c => c.ReelCount);
            var reelStopSounds = GetReelStopSounds(soundScene, reelCountMax, ReelSpinsStopSound);
            var spinSound = GetSoundByName(soundScene, spinSoundName);
            var winSound = GetWinSound(soundScene, GeneralWinSound);
            var anticipatorSounds = GetAnticipatorSounds(soundScene);
            var speedSound = GetSpeedUpSound(soundScene);
            return new DefaultReelSoundModel(reelStopSounds, spinSound, winSound, anticipatorSounds, speedSound);
        }

        protected override SoundPlayerNode[] GetAnticipatorSounds(ContainerNode soundScene)
        {
            int reelCountMax = ConfigComponent.ReelConfigs.Max(c => c.ReelCount);
            SoundPlayerNode[] result = new SoundPlayerNode[reelCountMax];
            for (int i = 0; i < reelCountMax; i++)
            {
                // Each sound is found by formatting the reel index into the anticipation template.
                result[i] = GetSoundByName(soundScene, string.Format(AnticipationSoundTemplate, i));
            }
            return result;
        }
    }
}
