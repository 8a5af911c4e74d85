/*
 * Loads per-icon sounds and four explosion sounds from a sound scene, then picks an explosion
 * sound by icon category. CreateIconSounds fills _iconSounds by icon index and _bangSounds under
 * keys 0 to 3. GetExplodeSound maps an icon to one of those keys using the scatter and wild lists
 * given to the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.FreeFallSlot;

namespace BRITEVEX.Machines.Slots.Games.Game325
{
    internal class DragonLoreFreeFallIconModel : FreeFallIconModel
    {
        public DragonLoreFreeFallIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, List<int> scatterIcons, List<int> wildIcons, params FastString[] animNames) :
            base(icons, soundsScene, nameConvention, animNames)
        {
            _scatterIcons = scatterIcons;
            _wildIcons = wildIcons;
        }

        private readonly List<int> _scatterIcons;
        private readonly List<int> _wildIcons;

        protected override void CreateIconSounds(SceneObject soundsScene, IIconNameConvention nameConvention)
        {
            // Probes icon indices 0 to 29 by their convention sound name. Indices without a sound
            // are left out of the dictionary.
            for (int i = 0; i < 30; i++)
            {
                AddSoundToDictionaryIfExists(soundsScene.FindById<SceneObject>(nameConvention.GetSoundName(i)), _iconSounds, i);
            }

            // The keys are 0 for scatter, 1 for wild, 2 for high icons and 3 for all other icons,
            // matching GetExplodeSound.
            AddSoundToDictionaryIfExists(soundsScene.FindById<SceneObject>(string.Format("special_{0}", 0)), _bangSounds, 0);
            AddSoundToDictionaryIfExists(soundsScene.FindById<SceneObject>(string.Format("special_{0}", 1)), _bangSounds, 1);
            AddSoundToDictionaryIfExists(soundsScene.FindById<SceneObject>("hi"), _bangSounds, 2);
            AddSoundToDictionaryIfExists(soundsScene.FindById<SceneObject>("low"), _bangSounds, 3);
        }

        /// <summary>
        /// Uses only the holder's first component. A missing holder, an empty holder or a non-sound
        /// first component adds nothing. Dictionary.Add throws on a repeated key, so each index
        /// must be registered once.
        /// </summary>
        private void AddSoundToDictionaryIfExists(ComplexGameComponent soundParent, Dictionary<int, BaseSoundSceneObject> dict, int index)
        {
            if (soundParent == null || soundParent.Components.All.Count == 0)
                return;

            var sound = soundParent.Components.All[0] as BaseSoundSceneObject;
            if (sound != null)
                dict.Add(index, sound);
        }

        protected override BaseSoundSceneObject GetIconSoundInternal(int iconIndex)
        {
            BaseSoundSceneObject iconSound;
            // TryGetValue leaves null when the icon has no sound.
            _iconSounds.TryGetValue(iconIndex, out iconSound);
            return iconSound;
        }

        public override BaseSoundSceneObject GetExplodeSound(int iconIndex)
        {
            int soundIndex;
            // The checks run in order, so an icon in both the scatter and wild lists gets key 0.
            if (_scatterIcons.Contains(iconIndex))
                soundIndex = 0;
            else if (_wildIcons.Contains(iconIndex))
                soundIndex = 1;
            else if (DragonLoreConstants.HighIcons.Contains(iconIndex))
                soundIndex = 2;
            else
                soundIndex = 3;

            BaseSoundSceneObject bangSound;
            // Returns null when that explosion sound was not found in the scene.
            _bangSounds.TryGetValue(soundIndex, out bangSound);
            return bangSound;
        }
    }
}
