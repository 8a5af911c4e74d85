/*
 * Wraps up to five scene objects named bonus_0 to bonus_4 in reference wrappers and serves each
 * one as the still icon for symbol 0 on its reel. The constructor rewires the scene tree once.
 * After that, GetIconInternal only reads the dictionary and defers every other request to the base
 * model.
 */
using System.Collections.Generic;
using ReelsEngine;
using Evtero;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class MultiBonusIconModel : DefaultIconModel
    {
        private const int ReelsCount = 5;
        private readonly Dictionary<int, ReferenceModelSceneObject> _bonusIcons;

        public MultiBonusIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention,
            Evtero.FastString animationName)
            : base(icons, soundsScene, nameConvention, animationName)
        {
            _bonusIcons = new Dictionary<int, ReferenceModelSceneObject>(ReelsCount);

            for (var i = 0; i < ReelsCount; i++)
            {
                var bonusIconModel = icons.FindById<SceneObject>((FastString)$"bonus_{i}");
                // A reel with no bonus object gets no entry, so it keeps the base icon for symbol
                // 0.
                if (bonusIconModel == null)
                    continue;
                var bonusIcon = new ReferenceModelSceneObject(bonusIconModel.Game);
                var parent = bonusIconModel.Parent as SceneObject;
                // The wrapper takes the model's former place under the same parent, and the model
                // becomes the wrapper's child.
                parent.RemoveChild(bonusIconModel);
                bonusIcon.AddChild(bonusIconModel);
                parent.AddChild(bonusIcon);
                _bonusIcons[i] = bonusIcon;
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // Only non-animated requests for symbol 0 are redirected. Animated requests, and reels
            // without a wrapper, fall through to the base lookup.
            if (iconIndex == 0 && !animated && _bonusIcons.TryGetValue(reelIndex, out var bonusIcon))
            {
                return bonusIcon;
            }
            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
