/*
 * Makes every scatter icon id resolve to one pre-wrapped scene object per reel, while other icons
 * go through the default lookup. The constructor fills the per-reel dictionary that
 * GetIconInternal later indexes by reel.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game303
{
    internal class ChiliLocoIconModel : DefaultIconModel
    {
        private readonly Dictionary<int, SceneObject> _scatterIcons;
        private readonly List<int> _scatterIds;
        public ChiliLocoIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention, FastString animationName, List<int> scatterIcons, int reelCount)
            : base(icons, soundsScene, nameConvention, animationName)
        {
            _scatterIds = scatterIcons;
            _scatterIcons = new Dictionary<int, SceneObject>(reelCount);
            for (var reelId = 0; reelId < reelCount; reelId++)
            {
                // The object is found by the first scatter id's name plus "_reelId", so every
                // scatter id in the list shares this one object on each reel.
                var scatter = icons.FindById<SceneObject>(string.Format("{0}_{1}", nameConvention.GetName(scatterIcons[0], false), reelId));
                var model = new ReferenceModelSceneObject(scatter.Game);
                // The scatter is moved under a new wrapper, and the wrapper is added to the
                // scatter's old parent, so the icon stays under that parent.
                var parent = (SceneObject)scatter.Parent;
                parent.RemoveChild(scatter);
                model.AddChild(scatter);
                parent.AddChild(model);
                CollectActions(model, animationName);
                _scatterIcons[reelId] = model;
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            return _scatterIds.Contains(iconIndex)
                       ? _scatterIcons[reelIndex]
                       : base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
