/*
 * Icon model that serves dedicated per-reel objects for anticipation icons when a non-animated
 * icon is requested, and the base model's icons otherwise. The constructor looks up each object by
 * name, wraps it in place and stores it by icon index and reel.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    class SeparateAnticipationIconModel : DefaultIconModel
    {
        private readonly IDictionary<int, ReferenceModelSceneObject[]> _anticipationIcons;

        private readonly int[] _anticipationIconIndex;

        public SeparateAnticipationIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName, int reelsCount, int[] anticipationIconIndex)
            : base(icons, soundsScene, nameConvention, animationName)
        {
            _anticipationIcons = new Dictionary<int, ReferenceModelSceneObject[]>(reelsCount);

            _anticipationIconIndex = anticipationIconIndex;

            foreach (var index in _anticipationIconIndex)
            {
                for (var reelIndex = 0; reelIndex < reelsCount; reelIndex++)
                {
                    ReferenceModelSceneObject[] arrayIcons;

                    _anticipationIcons.TryGetValue(index, out arrayIcons);

                    if (arrayIcons == null)
                    {
                        arrayIcons = new ReferenceModelSceneObject[reelsCount];
                        _anticipationIcons[index] = arrayIcons;
                    }

                    // With anticipation index 3 and five reels, this looks for ids
                    // anticipation_3_0 through anticipation_3_4. A missing id leaves a null slot,
                    // which GetIconInternal returns as is.
                    var wrap = CreateWrap(icons, string.Format("anticipation_{0}_{1}", index, reelIndex), animationName);

                    arrayIcons[reelIndex] = wrap;
                }
            }
        }

        protected ReferenceModelSceneObject CreateWrap(SceneObject icons, string id, FastString animationName)
        {
            var iconWrap = icons.FindById<SceneObject>(id);
            if (iconWrap == null) return null;

            var wrap = new ReferenceModelSceneObject(iconWrap.Game, default(IContentManager));

            var oldparrentScene = iconWrap.Parent as SceneObject;

            // The found object is moved under a new wrapper, and the wrapper is then added to the
            // old parent, so the object stays in the same part of the scene.
            oldparrentScene.RemoveChild(iconWrap);
            wrap.AddChild(iconWrap);

            // Runs on the wrapper once it holds the object, using the same animation name the base
            // model received.
            CollectActions(wrap, animationName);

            oldparrentScene.AddChild(wrap);

            return wrap;
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // Animated requests always go to the base model, even for anticipation icon indexes.
            if (animated)
                return base.GetIconInternal(reelIndex, iconIndex, true);

            if (_anticipationIconIndex.Contains(iconIndex))
                return _anticipationIcons[iconIndex][reelIndex];

            return base.GetIconInternal(reelIndex, iconIndex, false);
        }
    }
}
