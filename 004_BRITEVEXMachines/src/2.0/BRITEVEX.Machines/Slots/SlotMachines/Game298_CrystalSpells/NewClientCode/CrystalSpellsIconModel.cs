/*
 * Serves one fixed non-animated bonus icon object per reel and loads icon and bang sounds for ids
 * 0 to 29. Icons with no sound get null.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game298
{
    internal class CrystalSpellsIconModel : BRITEVEX.Machines.Slots.FreeFallSlot.FreeFallIconModel
    {
        private const int BonusId = 0;
        private readonly SceneObject[] _bonusIcons;

        public CrystalSpellsIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, params FastString[] animNames) :
            base(icons, soundsScene, nameConvention, animNames)
        {
            // Five objects are named from the bonus id's name plus a reel suffix; for example,
            // reel 2 gives "<name>_2". So GetIconInternal accepts only reel indices 0 to 4 for
            // this icon.
            _bonusIcons = new SceneObject[5];
            for (int reelIndex = 0; reelIndex < _bonusIcons.Length; reelIndex++)
            {
                _bonusIcons[reelIndex] = icons.FindById<SceneObject>(In.A.String($"{nameConvention.GetName(BonusId, false)}_{reelIndex}"));
            }
        }

        protected override void CreateIconSounds(SceneObject soundsScene, IIconNameConvention nameConvention)
        {
            for (int iconIndex = 0; iconIndex < 30; ++iconIndex)
            {
                // The "_0" variant goes to the icon sounds and "_1" to the bang sounds. Ids
                // without a matching scene object are skipped.
                AddSoundToDictionaryIfExists(soundsScene.FindById<SceneObject>(In.A.String(nameConvention.GetSoundName(iconIndex) + "_0")), _iconSounds, iconIndex);
                AddSoundToDictionaryIfExists(soundsScene.FindById<SceneObject>(In.A.String(nameConvention.GetSoundName(iconIndex) + "_1")), _bangSounds, iconIndex);
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            if (iconIndex == BonusId && !animated)
            {
                return _bonusIcons[reelIndex];
            }

            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }

        private void AddSoundToDictionaryIfExists(ComplexGameComponent soundParent, Dictionary<int, BaseSoundSceneObject> dict, int index)
        {
            if (soundParent == null || soundParent.Components.All.Count == 0)
            {
                return;
            }

            // Only the first component is used, and it is added only if it is a sound object.
            BaseSoundSceneObject sound = soundParent.Components.All[0] as BaseSoundSceneObject;

            if (sound != null)
            {
                dict.Add(index, sound);
            }
        }

        protected override BaseSoundSceneObject GetIconSoundInternal(int iconIndex)
        {
            BaseSoundSceneObject result;
            // TryGetValue leaves result null when the id has no sound.
            _iconSounds.TryGetValue(iconIndex, out result);
            return result;
        }


    }
}
