/*
 * Gives one game's icons their sounds. CreateIconSounds takes the first component of the sound
 * objects named from icons 1 and 2 with a _0 suffix as the bonus sound and the common icon sound.
 * It then registers a bang sound for each icon from 0 to 29 whose _1 object exists and holds a
 * sound component. GetIconSoundInternal hands out the two shared sounds.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.FreeFallSlot;

namespace BRITEVEX.Machines.Slots.Games.Game292
{
    internal class JosephineIconModel : FreeFallIconModel
    {
        private BaseSoundSceneObject _bonusSound;
        private BaseSoundSceneObject _iconSound;

        public JosephineIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, params FastString[] animNames) : base(icons, soundsScene, nameConvention, animNames)
        {
        }

        protected override void CreateIconSounds(SceneObject soundsScene, IIconNameConvention nameConvention)
        {
            _bonusSound = soundsScene.FindById<SceneObject>((nameConvention.GetSoundName(1) + "_0").ToString()).Components.All[0] as BaseSoundSceneObject;
            _iconSound = soundsScene.FindById<SceneObject>((nameConvention.GetSoundName(2) + "_0").ToString()).Components.All[0] as BaseSoundSceneObject;

            for (var i = 0; i < 30; i++)
            {
                var iconObject = soundsScene.FindById<SceneObject>((nameConvention.GetSoundName(i) + "_1").ToString());
                if (iconObject != null)
                {
                    var iconSound = iconObject.Components.All[0] as BaseSoundSceneObject;
                    if (iconSound != null)
                    {
                        _bangSounds.Add(i, iconSound);
                    }
                }
            }
        }

        protected override BaseSoundSceneObject GetIconSoundInternal(int iconIndex)
        {
            // Icon 1 gets the bonus sound. Every other index, including one with no sound object
            // of its own, shares the sound found for icon 2.
            if (iconIndex != 1)
            {
                return _iconSound;
            }
            return _bonusSound;
        }
    }
}
