/*
 * Combines super-symbol icon lookup with per-reel icon wrappers for the indices listed in
 * MultiIcon entries. Construction first runs SymbolIconModel with an icon count of 40. It then
 * wraps each pattern-named child of the icons scene in a ReferenceModelSceneObject kept at the
 * child's place, grouping the wrappers by icon index. GetIconInternal serves index 1 from those
 * wrappers for both static and animated requests, other grouped indices only for static ones, and
 * everything else through SymbolIconModel.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
    public class MojoMultiSymbolIconDividedModel : SymbolIconModel
    {
        private readonly Dictionary<int, List<ReferenceModelSceneObject>> _icons;
       
        public MojoMultiSymbolIconDividedModel(SceneObject iconsScene, SceneObject soundsScene, 
            IIconNameConvention nameConvention, IList<Symbol> superSymbols, MultiIcon[] multiIcons,
            params FastString[] animationNames)
            : base(iconsScene, soundsScene, 40, nameConvention, superSymbols, animationNames)
        {
            _icons = new Dictionary<int, List<ReferenceModelSceneObject>>(multiIcons.Length);
            for (int i = 0; i < multiIcons.Length; i++)
            {
                // Only the first entry for an icon index is used; later duplicates are skipped.
                if (!_icons.ContainsKey(multiIcons[i].IconIndex))
                {
                    List<ReferenceModelSceneObject> list = new List<ReferenceModelSceneObject>(multiIcons[i].Count);
                    for (int j = 0; j < multiIcons[i].Count; j++)
                    {
                        var iconName = string.Format(multiIcons[i].IconPattern, j);
                        var child = iconsScene.FindById<SceneObject>(iconName);
                        if (child != null)
                        {
                            var iconClone = new ReferenceModelSceneObject(child.Game);
                            var parentChild = child.Parent as SceneObject;
                            // Detach, wrap, then attach the wrapper under the old parent, so the
                            // scene position is kept while callers receive the wrapper; ids that
                            // are not found add nothing.
                            parentChild.RemoveChild(child);
                            iconClone.AddChild(child);
                            parentChild.AddChild(iconClone);
                            list.Add(iconClone);
                        }
                    }
                    _icons.Add(multiIcons[i].IconIndex, list);
                }
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // Index 1 is read without a key check, so the constructor must have received a
            // MultiIcon entry for index 1.
            if (iconIndex == 1)
            {
                return _icons[iconIndex][reelIndex];
            }
            else if (_icons.ContainsKey(iconIndex) && !animated)
            {
                return _icons[iconIndex][reelIndex];
            }
            // Animated requests for grouped indices other than 1, and all ungrouped indices, reach
            // SymbolIconModel's lookup here.
            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
