/*
 * Builds reel sound models whose spin sounds form a numbered series of scene objects rather than a
 * single sound. The regular-spin and free-spin factories differ only in the name pattern.
 * CreateAltSoundModel collects stop, spin, win, anticipator and speed-up sounds from the sound
 * scene and hands them to AlternatingReelSoundModel.
 */
using System.Collections.Generic;
using ReelsEngine;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    public class AlternatingReelSoundModelComponent : ReelSoundModelComponent   
    {
        protected override IReelSoundModel CreateRegularSpinSoundModel(SceneObject soundScene)
        {
            return CreateAltSoundModel(soundScene, "reels_spin_{0}");
        }

        protected override IReelSoundModel CreateFreeSpinSoundModel(SceneObject soundScene)
        {
            return CreateAltSoundModel(soundScene, "reels_free_spin_{0}");
        }

        /// <summary>
        /// The stop sounds are looked up per reel, using the reel count from the reel config. The
        /// optional customSounds are passed through unchanged, and may be null.
        /// </summary>
        protected virtual IReelSoundModel CreateAltSoundModel(SceneObject soundScene, string spinSoundName, string stopSoundName = "spin_stop", Dictionary<string, BaseSoundSceneObject> customSounds = null)
        {
            var wheelStopSounds = GetReelStopSounds(soundScene, GameEnvironment.ReelConfig.ReelCount, stopSoundName);
            var wheelSpinSounds = GetSoundListByName(soundScene, spinSoundName);
            var winSound = GetWinSound(soundScene);
            var anticipatorSounds = GetAnticipatorSounds(soundScene);
            var speedUpSound = GetSpeedUpSound(soundScene);

            return new AlternatingReelSoundModel(wheelStopSounds, wheelSpinSounds, winSound, anticipatorSounds,
                speedUpSound, customSounds);
        }

        /// <summary>
        /// An empty name gives an empty list. A name without a "{0}" placeholder gives a
        /// one-element list from GetSoundByName. A pattern is expanded with indexes 0, 1, 2 and so
        /// on.
        /// </summary>
        protected virtual List<BaseSoundSceneObject> GetSoundListByName(SceneObject soundScene, string name)
        {
            var sounds = new List<BaseSoundSceneObject>();
            if (name == "")
            {
                return sounds;
            }
            if (!name.Contains("{0}"))
            {
                return new List<BaseSoundSceneObject> { GetSoundByName(soundScene, name) };
            }
            var i = 0;
            // This is a do-while, so index 0 is always tried. For "reels_spin_{0}" it checks
            // reels_spin_0, then keeps going while an object with id reels_spin_1, reels_spin_2
            // and so on exists. It stops at the first missing index.
            do
            {
                var soundName = string.Format(name, i);
                var obj = soundScene.FindById<SceneObject>(soundName);
                // The sound is taken from the object's first component. If that is not a sound,
                // the first sound found by type search under the object is used. Objects with no
                // sound are skipped without shifting the remaining entries.
                var sound = obj?.Components.All[0] as BaseSoundSceneObject;
                if (sound == null && obj != null)
                {
                    var foundSounds = obj.FindByType<BaseSoundSceneObject>();
                    if (foundSounds.Count > 0)
                    {
                        sound = foundSounds[0];
                    }
                }
                if (sound != null)
                {
                    sounds.Add(sound);
                }
                i++;
            }
            while (soundScene.FindAllById<SceneObject>(string.Format(name, i)).Count > 0);
            return sounds;
        }
    }
}
