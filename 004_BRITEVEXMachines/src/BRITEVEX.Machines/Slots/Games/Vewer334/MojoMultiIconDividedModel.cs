/*
 * Gives selected icon indices one scene object per reel instead of the icon the base model
 * returns. The constructor finds each numbered child named by a MultiIcon pattern, wraps it in a
 * ReferenceModelSceneObject placed where the child was, and stores the wrappers per icon index.
 * GetIconInternal then hands out the wrapper at the requested reel position and defers every other
 * index to DefaultIconModel.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using Evtero.Content;
using NewMinigameEngine.Helpers;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
    public class MojoMultiIconDividedModel : DefaultIconModel
    {
        private readonly Dictionary<int, List<ReferenceModelSceneObject>> _icons;
        public MojoMultiIconDividedModel(SceneObject icons,
            SceneObject soundsScene, IIconNameConvention nameConvention,
            FastString animationName, MultiIcon[] multiIcons)
            : base(icons, soundsScene, nameConvention, animationName)
        {
            _icons = new Dictionary<int, List<ReferenceModelSceneObject>>(multiIcons.Length);
            for (int i = 0; i < multiIcons.Length; i++)
            {
                // A repeated IconIndex is ignored, so the first MultiIcon entry for an index
                // decides its wrappers.
                if (!_icons.ContainsKey(multiIcons[i].IconIndex))
                {
                    List<ReferenceModelSceneObject> list = new List<ReferenceModelSceneObject>(multiIcons[i].Count);
                    for (int j = 0; j < multiIcons[i].Count; j++)
                    {
                        // The position is passed as argument {0}, so a pattern of "sym_{0}" with
                        // Count 3 looks up sym_0, sym_1 and sym_2.
                        var iconName = string.Format(multiIcons[i].IconPattern, j);
                        var child = icons.FindById<SceneObject>(iconName);
                        if (child != null)
                        {
                            var iconClone = new ReferenceModelSceneObject(child.Game);
                            var parentChild = child.Parent as SceneObject;
                            // The child is detached first, then put inside the wrapper, which
                            // takes its place under the same parent; ids with no scene object are
                            // skipped, so the list can hold fewer than Count entries.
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
            if (_icons.ContainsKey(iconIndex))
            {
                // The list position is used as the reel index, so the wrapper at list position 2
                // serves reel 2.
                return _icons[iconIndex][reelIndex];
            }
            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
