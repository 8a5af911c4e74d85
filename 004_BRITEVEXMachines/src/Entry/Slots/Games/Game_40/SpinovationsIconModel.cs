/*
 * Adds per-reel scatter icons to the bonus icon handling. Scene objects named anim_1_0 to
 * anim_1_{reelCount-1} are wrapped and reparented the same way as the bonus icons. Every request
 * for scatter symbol 1 is answered from these wrappers, animated or not. All other symbols go
 * through MultiBonusIconModel.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game40
{
    internal class SpinovationsIconModel : MultiBonusIconModel
    {
        private const int ScatterIconIndex = 1; // the second symbol is a scatter symbol

        private readonly Dictionary<int, ReferenceModelSceneObject> _scatterIcons;

        public SpinovationsIconModel(SceneObject icons, SceneObject soundsScene, IIconNameConvention nameConvention,
            Evtero.FastString animationName, int reelCount) : base(icons, soundsScene, nameConvention, animationName)
        {
            _scatterIcons = new Dictionary<int, ReferenceModelSceneObject>(reelCount);
            for (var i = 0; i < reelCount; i++)
            {
                var scatterIconModel = icons.FindById<SceneObject>((FastString)$"anim_1_{i}");
                if (scatterIconModel == null)
                    continue;
                var scatterIcon = new ReferenceModelSceneObject(scatterIconModel.Game);
                var parent = scatterIconModel.Parent as SceneObject;
                parent.RemoveChild(scatterIconModel);

                scatterIcon.AddChild(scatterIconModel);
                parent.AddChild(scatterIcon);

                // Keys are doubled: anim_1_0 goes to key 0, anim_1_1 to key 2 and anim_1_2 to key
                // 4, so only even reel indexes have their own entry.
                _scatterIcons[i*2] = scatterIcon;
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // The animated flag is ignored for symbol 1, so the base bonus lookup never sees a
            // scatter request.
            if (iconIndex == ScatterIconIndex)
            {
                // A reel without its own entry, such as reel 1, gets the wrapper the dictionary
                // enumerates first.
                if (!_scatterIcons.ContainsKey(reelIndex))
                    return _scatterIcons[_scatterIcons.Keys.First()];
                return _scatterIcons[reelIndex];
            }
            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
