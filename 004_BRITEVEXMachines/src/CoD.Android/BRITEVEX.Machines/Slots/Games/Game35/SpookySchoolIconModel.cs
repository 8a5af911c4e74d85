/*
 * Builds per-reel icon and sound lookups for this game on top of DefaultIconModel. The constructor
 * scans the sound scene for each reel's scatter click sound. It then wraps each reel's bonus icon
 * and scatter animation object in a new ReferenceModelSceneObject, which takes the original's
 * place under its parent. GetIconInternal serves static bonus icons and scatter icons from these
 * wrappers and passes every other request to the base model, and GetIconSoundInternal does the
 * same for the scatter sound. The lookups are filled once in the constructor and only read
 * afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Logging;
using Evtero.Scene;
using ReelsEngine;
using SYDENOR.Common.Logging;
using SM.Logging;
using BRITEVEX.Machines.Slots.Components;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Game35
{
    internal class SpookySchoolIconModel : DefaultIconModel
    {
        private const int ScatterIconIndex = 1;

        private const int ScatterBackgroundSoundId = 1;
        private const int ScatterClickSoundId = 2;

        private readonly Dictionary<int, BaseSoundSceneObject> _scatterIconSounds;
        private readonly Dictionary<int, ReferenceModelSceneObject> _bonusIcons;
        private readonly Dictionary<int, ReferenceModelSceneObject> _scatterIcons;

        public SpookySchoolIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention,
            FastString animationName, int reelCount)
            : base(icons, soundsScene, nameConvention, animationName)
        {
            // Keyed by reel index; a reel with no matching sound object in the scene has no entry.
            _scatterIconSounds = new Dictionary<int, BaseSoundSceneObject>(reelCount);

            for (var r = 0; r < reelCount; ++r)
            {
                var scatterSoundScene =
                    soundsScene.FindById<SceneObject>(string.Format("icon_{0}_{1}", ScatterIconIndex, r));

                if (scatterSoundScene == null)
                    continue;

                // Only the first component is considered; the as-cast yields null when that
                // component is not a sound, and that reel is skipped.
                var clickSound = scatterSoundScene.Components.All[0] as BaseSoundSceneObject;

                if (clickSound == null)
                    continue;

                _scatterIconSounds.Add(r, clickSound);
            }

            _bonusIcons = new Dictionary<int, ReferenceModelSceneObject>(reelCount);
            _scatterIcons = new Dictionary<int, ReferenceModelSceneObject>(reelCount);

            for (var r = 0; r < reelCount; ++r)
            {

                // Bonus icons use icon index 0, so reel 2 looks up the id "icon_0_2".
                var bonusSceneObject = icons.FindById<SceneObject>(string.Format("icon_{0}_{1}", 0, r));

                if (bonusSceneObject != null)
                {
                    var so = new ReferenceModelSceneObject(bonusSceneObject.Game, null);
                    var parent = bonusSceneObject.Parent as SceneObject;

                    // The icon is detached before it is re-added so it keeps a single parent: the
                    // wrapper takes its slot under the old parent and the icon becomes the
                    // wrapper's child, which lets GetIconInternal return the wrapper.
                    parent.RemoveChild(bonusSceneObject);

                    so.AddChild(bonusSceneObject);

                    parent.AddChild(so);

                    _bonusIcons[r] = so;
                }



                // Scatter objects use the "anim_" prefix rather than "icon_", so reel 3 looks up
                // "anim_1_3".
                var scatterSceneObject = icons.FindById<SceneObject>(string.Format("anim_{0}_{1}", ScatterIconIndex, r));

                if (scatterSceneObject != null)
                {
                    var so = new ReferenceModelSceneObject(scatterSceneObject.Game, null);
                    var parent = scatterSceneObject.Parent as SceneObject;

                    parent.RemoveChild(scatterSceneObject);

                    so.AddChild(scatterSceneObject);

                    parent.AddChild(so);
                    
                    _scatterIcons[r*2] = so;
                }
            }
        }

        public BaseSoundSceneObject GetScatterBackgroundSound()
        {
            return _scatterIconSounds[ScatterBackgroundSoundId];
        }
        public BaseSoundSceneObject GetScatterClickSound()
        {
            return _scatterIconSounds[ScatterClickSoundId];
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // Only the non-animated bonus icon comes from a wrapper, and an animated request for
            // icon 0 falls through to the base model; a reel with no bonus object throws
            // KeyNotFoundException here.
            if(iconIndex == 0 && !animated)
                return _bonusIcons[reelIndex];

            if (iconIndex == ScatterIconIndex)
            {
                // A reel with no stored wrapper borrows the one under the first key the dictionary
                // enumerates; if no scatter object was found at all, First throws
                // InvalidOperationException.
                if(!_scatterIcons.ContainsKey(reelIndex))
                    return _scatterIcons[_scatterIcons.Keys.First()];

                return _scatterIcons[reelIndex];
            }

            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }

        protected override BaseSoundSceneObject GetIconSoundInternal(int iconIndex)
        {
            // The scatter sound is the one found for reel 0, whatever reel asks; it throws
            // KeyNotFoundException if reel 0 had none.
            if (iconIndex== ScatterIconIndex)
                return _scatterIconSounds[0];

            return base.GetIconSoundInternal(iconIndex);
        }
    }
}
