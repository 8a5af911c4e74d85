/*
 * Builds reel sound models from sound player nodes looked up by id in a sound scene.
 * CreateSoundModel gathers a stop sound for each reel, a spin sound, the general win sound, one
 * anticipation sound per slot column and a speed-up sound, and passes them to
 * DefaultReelSoundModel. Every lookup goes through GetSoundByName, which returns null instead of
 * throwing when the scene, name or node is missing. As a result, a missing sound yields null, or
 * an empty array for reel stops. The builders are virtual, so a subclass can replace any single
 * lookup.
 */
using Evtero.Scene;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class ReelSoundModelComponent
    {
        protected const string ReelSpinsStopSound = "spin_stop";
        protected const string ReelFreeSpinsSound = "reels_free_spin";
        protected const string ReelFreeSpinsStopSound = "free_spins_stop";
        protected const string GeneralWinSound = "general_win";
        protected const string GeneralFreeSpinsWinSound = "general_win_free_spin";
        protected const string AnticipationSoundTemplate = "anticipation_sound_0_{0}";
        protected const string SpeedUpSound = "anticipation_speed_up";

        /// <summary>
        /// Returns null when the scene object is not a NodeSceneObject or its node is not a
        /// ContainerNode. The lookups below then treat a null scene as having no sounds.
        /// </summary>
        protected static ContainerNode SoundSceneNode(SceneObject soundScene)
        {
            var host = soundScene as NodeSceneObject;
            return host != null ? host.Node as ContainerNode : null;
        }

        protected virtual IReelSoundModel CreateRegularSpinSoundModel(ContainerNode soundScene)
        {
            return CreateSoundModel(soundScene, ReelSpinsSound, ReelSpinsStopSound);
        }

        protected virtual IReelSoundModel CreateFreeSpinSoundModel(ContainerNode soundScene)
        {
            // The empty spin name makes GetSoundByName return null, so the free-spin model gets no
            // spin sound. Its reel stop sound is the same one regular spins use.
            return CreateSoundModel(soundScene, "", ReelSpinsStopSound);
        }

        protected virtual IReelSoundModel CreateSoundModel(ContainerNode soundScene, string spinSoundName, string reelStopSound)
        {
            var reelSounds = GetReelStopSounds(soundScene, GameEnvironment.ReelConfig.ReelCount, reelStopSound);
            var spinSound = GetSoundByName(soundScene, spinSoundName);
            var winSound = GetWinSound(soundScene, GeneralWinSound);
            var anticipators = GetAnticipatorSounds(soundScene);
            var speedUp = GetSpeedUpSound(soundScene);
            return new DefaultReelSoundModel(reelSounds, spinSound, winSound, anticipators, speedUp);
        }

        protected virtual SoundPlayerNode[] GetReelStopSounds(ContainerNode soundScene, int reelsCount, string soundName)
        {
            var sound = GetSoundByName(soundScene, soundName);
            // A missing stop sound gives an empty array rather than an array of nulls, so callers
            // see zero entries instead of one for each reel.
            if (sound == null)
            {
                return new SoundPlayerNode[0];
            }

            // Every reel shares the same node instance: with 5 reels the array holds that one node
            // 5 times.
            var result = new SoundPlayerNode[reelsCount];
            for (int i = 0; i < reelsCount; i++)
            {
                result[i] = sound;
            }
            return result;
        }

        protected virtual SoundPlayerNode GetWinSound(ContainerNode soundScene, string soundName)
        {
            return GetSoundByName(soundScene, soundName);
        }

        protected virtual SoundPlayerNode[] GetAnticipatorSounds(ContainerNode soundScene)
        {
            // Names come from the template and the column index, giving anticipation_sound_0_0,
            // anticipation_sound_0_1 and so on. A missing name leaves a null slot, so the array
            // length always equals Params.SlotColumns.
            var result = new SoundPlayerNode[Params.SlotColumns];
            for (int i = 0; i < Params.SlotColumns; i++)
            {
                result[i] = GetSoundByName(soundScene, string.Format(AnticipationSoundTemplate, i));
            }
            return result;
        }

        protected virtual SoundPlayerNode GetSpeedUpSound(ContainerNode soundScene)
        {
            return GetSoundByName(soundScene, SpeedUpSound);
        }

        protected SoundPlayerNode GetSoundByName(ContainerNode soundScene, string name)
        {
            // A null scene or an empty name short-circuits to null before any search, which is how
            // the free-spin model ends up with no spin sound.
            if (soundScene == null || string.IsNullOrEmpty(name))
            {
                return null;
            }

            var node = soundScene.FindById<AbstractNode>(name);
            if (node == null)
            {
                return null;
            }

            // The id may name a sound node directly, which is returned as it is.
            var sound = node as SoundPlayerNode;
            if (sound != null)
            {
                return sound;
            }

            // Otherwise the found node is treated as a container, and the first SoundPlayerNode
            // that FindByType returns beneath it is used; none gives null.
            var sounds = node.FindByType<SoundPlayerNode>();
            return sounds.Count > 0 ? sounds[0] : null;
        }
    }
}
