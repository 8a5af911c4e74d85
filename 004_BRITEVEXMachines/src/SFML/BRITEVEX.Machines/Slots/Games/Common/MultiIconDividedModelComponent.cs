/*
 * Lets one icon index have its own scene object on each reel. While the model is built, each
 * object in the icons scene whose id matches the pattern for a reel index is wrapped in place in a
 * ReferenceModelSceneObject and stored by reel. Still-icon requests for that index on such a reel
 * get the wrapper; every other request goes to the default model.
 */
using BRITEVEX.Machines.Slots.Components;
using Evtero.Scene;
using ReelsEngine;
using System.Collections.Generic;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    class MultiIconDividedModelComponent : DividedIconModelComponent
    {
        public int IconIndex;
        public string IconPattern;
        public int ReelsCount;

        protected override IIconModel CreateIconModel(SceneObject icons, SceneObject sounds)
        {
            // The animation name passed to the base model is an empty FastString.
            return new MultiIconDividedModel(icons, sounds, CreateIconNameConvention(), (FastString)"", IconIndex, IconPattern, ReelsCount);
        }
    }

    public class MultiIconDividedModel : DefaultIconModel
    {
        private readonly int _iconIndex;
        private readonly Dictionary<int, ReferenceModelSceneObject> _icons;

        public MultiIconDividedModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName, int iconIndex, string iconPattern, int reelsCount)
            : base(icons, soundsScene, nameConvention, animationName)
        {
            _iconIndex = iconIndex;
            _icons = new Dictionary<int, ReferenceModelSceneObject>(reelsCount);

            for (int i = 0; i < reelsCount; i++)
            {
                var rawIcon = icons.FindById<SceneObject>(string.Format(iconPattern, i));
                // A reel with no matching object keeps using the default icon.
                if (rawIcon == null) continue;

                var icon = new ReferenceModelSceneObject(rawIcon.Game);

                // The wrapper takes the raw icon's place under the same parent and holds the raw
                // icon as its child.
                var rawIconScene = rawIcon.Parent as SceneObject;
                rawIconScene.RemoveChild(rawIcon);
                icon.AddChild(rawIcon);

                rawIconScene.AddChild(icon);

                _icons[i] = icon;
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            ReferenceModelSceneObject icon;
            if (iconIndex == _iconIndex && !animated && _icons.TryGetValue(reelIndex, out icon))
            {
                return icon;
            }

            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
