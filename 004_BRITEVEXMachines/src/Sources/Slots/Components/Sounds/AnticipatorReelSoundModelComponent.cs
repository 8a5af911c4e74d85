/*
 * Builds AnticipatorReelSoundModel instead of the default model. Stop, spin, win and speed-up
 * sounds are gathered as in the base class, while anticipation sounds are gathered for each
 * configured icon on every column.
 */
using System.Collections.Generic;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.Sounds
{
    public class AnticipatorReelSoundModelComponent : ReelSoundModelComponent
    {
        /// <summary>
        /// Must be set before initialization builds the models. A duplicate icon makes
        /// Dictionary.Add throw ArgumentException.
        /// </summary>
        public int[] AnticipatorIcons;

        protected override IReelSoundModel CreateSoundModel(SceneObject soundScene, string spinSoundName)
        {
            var reelSounds = GetReelStopSounds(soundScene, GameEnvironment.ReelConfig.ReelCount);
            var spinSound = GetSoundByName(soundScene, spinSoundName);
            var winSound = GetWinSound(soundScene);
            var anticipators = GetAnticipatorsSounds(soundScene);
            var speedUp = GetSpeedUpSound(soundScene);
            return new AnticipatorReelSoundModel(reelSounds, spinSound, winSound, anticipators, speedUp);
        }

        private Dictionary<int, BaseSoundSceneObject[]> GetAnticipatorsSounds(SceneObject soundScene)
        {
            var result = new Dictionary<int, BaseSoundSceneObject[]>(AnticipatorIcons.Length);
            for (int i = 0; i < AnticipatorIcons.Length; i++)
            {
                var icons = new BaseSoundSceneObject[Params.SlotColumns];
                for (int j = 0; j < Params.SlotColumns; j++)
                {
                    // Ids combine the icon and the column; for example, icon 7 on column 2 gives
                    // "anticipation_sound_7_2". Sounds that are not found stay null.
                    icons[j] = GetSoundByName(soundScene, string.Format("anticipation_sound_{0}_{1}", AnticipatorIcons[i], j));
                }
                result.Add(AnticipatorIcons[i], icons);
            }
            return result;
        }
    }
}
