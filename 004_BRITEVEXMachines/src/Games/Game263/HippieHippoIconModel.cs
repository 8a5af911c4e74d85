/*
 * Icon model that substitutes per-reel wrapper objects for two icons. At construction it looks up
 * an animated scatter object and a fixed bonus object for each reel by id. Each object found is
 * moved under a new ReferenceModelSceneObject that takes its place beneath the old parent. The
 * wrappers are stored by reel, and icon lookups for the animated scatter or the static bonus icon
 * return them instead of the default icons.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using Evtero.ComponentVisitor;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
    internal class HippieHippoIconModel : DefaultIconModel
    {
        /// <summary>
        /// Icon index whose static (non-animated) form is served from _bonusIcons.
        /// </summary>
        private readonly int _bonusIconIndex;
        /// <summary>
        /// Icon index whose animated form is served from _animScatterIcons.
        /// </summary>
        private readonly int _scatterIconIndex;
        private readonly Dictionary<int, ReferenceModelSceneObject> _animScatterIcons;
        private readonly Dictionary<int, ReferenceModelSceneObject> _bonusIcons;

        public HippieHippoIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention,
            FastString animationName, int reelsCount, int bonusIconIndex, int scatterIconIndex) : base(icons, soundsScene, nameConvention, animationName)
        {
            _bonusIconIndex = bonusIconIndex;
            _scatterIconIndex = scatterIconIndex;

            _animScatterIcons = new Dictionary<int, ReferenceModelSceneObject>(reelsCount);
            _bonusIcons = new Dictionary<int, ReferenceModelSceneObject>(reelsCount);

            for (int reel = 0; reel < reelsCount; reel++)
            {
                var scatterAnimatedIcon =
                    icons.FindById<SceneObject>(string.Format("anim_{0}_{1}", _scatterIconIndex, reel));

                if (scatterAnimatedIcon != null)
                {
                    var reference = new ReferenceModelSceneObject(scatterAnimatedIcon.Game, null);
                    // The parent is cast to SceneObject, so a parent of another type throws here.
                    var icon = (SceneObject)scatterAnimatedIcon.Parent;

                    icon.RemoveChild(scatterAnimatedIcon);

                    reference.AddChild(scatterAnimatedIcon);
                    icon.AddChild(reference);

                    // Only the scatter wrapper collects actions under animationName; the bonus
                    // wrapper below does not.
                    CollectActions(reference, animationName);

                    _animScatterIcons[reel] = reference;
                }

                var bonusFixedIcon =
                    icons.FindById<SceneObject>(string.Format("bonus_{0}", reel));

                if (bonusFixedIcon != null)
                {
                    var reference = new ReferenceModelSceneObject(bonusFixedIcon.Game, null);
                    var icon = (SceneObject)bonusFixedIcon.Parent;

                    icon.RemoveChild(bonusFixedIcon);

                    reference.AddChild(bonusFixedIcon);
                    icon.AddChild(reference);

                    _bonusIcons[reel] = reference;
                }
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // The dictionary indexer throws KeyNotFoundException for a reel whose object was not
            // found during construction.
            if ((iconIndex == _scatterIconIndex) && animated) return _animScatterIcons[reelIndex];

            if ((iconIndex == _bonusIconIndex) && !animated) return _bonusIcons[reelIndex];

            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
