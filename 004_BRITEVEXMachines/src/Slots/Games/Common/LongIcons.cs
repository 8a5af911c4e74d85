/*
 * Icon model for symbols that span several reel cells. At construction, each long icon's static
 * image moves from the base static map to the key index × 100 + 1. Each numbered animated part is
 * wrapped in a new reference object, reparented, has its animation actions collected and is stored
 * under index × 100 + part. Lookups first try the base maps, then these composite keys.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class LongIconModel : AbstractIconModel
    {
        /// <summary>
        /// Each definition gives an icon index and a length, and the largest length of all of them
        /// bounds the part numbers searched.
        /// </summary>
        public readonly List<LongIcon> LongIcons;
        /// <summary>
        /// Keys are icon × 100 + part number, so icon 5 part 2 is 502; part numbers must stay below
        /// 100 to avoid overlapping keys.
        /// </summary>
        protected readonly Dictionary<int, SceneObject> longAnimIcons = new Dictionary<int, SceneObject>();
        protected readonly Dictionary<int, SceneObject> longStaticIcons = new Dictionary<int, SceneObject>();

        /// <summary>
        /// This overload uses 30 as the icon count.
        /// </summary>
        public LongIconModel(SceneObject iconsScene, SceneObject soundsScene, IIconNameConvention nameConvention, List<LongIcon> longIcons, params FastString[] animationNames)
            : this(iconsScene, soundsScene, 30, nameConvention, longIcons, animationNames)
        {
        }

        public LongIconModel(SceneObject iconsScene, SceneObject soundsScene, int iconsCount, IIconNameConvention nameConvention, List<LongIcon> longIcons, params FastString[] animationNames)
            : base(iconsScene, soundsScene, nameConvention, animationNames, iconsCount)
        {
            LongIcons = longIcons;
            foreach (var longIcon in LongIcons)
            {
                ProcessLongStatic(longIcon.Icon);
                ProcessLongIcon(longIcon.Icon, iconsScene, nameConvention, animationNames);
            }
        }

        private void ProcessLongStatic(int index)
        {
            SceneObject static1;
            if (StaticIcons.TryGetValue(index, out static1))
            {
                // The static image is removed from the base map and kept only under the part-1
                // key.
                longStaticIcons.Add(index * 100 + 1, static1);
                StaticIcons.Remove(index);
            }
        }

        private void ProcessLongIcon(int index, SceneObject icons, IIconNameConvention nameConvention, FastString[] animationNames)
        {
            // For calls from the constructor loop this is always true, because the index is taken
            // from LongIcons itself.
            if (LongIcons.Any(longIcon => longIcon.Icon == index))
            {
                // Parts from 0 up to the longest length of any long icon are searched, not this
                // icon's own length, and missing numbers are skipped.
                var maxLength = LongIcons.Max(i => i.Length);
                for (var i = 0; i <= maxLength; i++)
                {
                    // The name is the animated form from the naming convention plus an underscore
                    // and the part number, so part 2 ends in _2.
                    var sceneObject = icons.FindById<SceneObject>(nameConvention.GetName(index, true) + "_" + i);
                    if (sceneObject != null)
                    {
                        var key = index*100 + i;
                        // The part is removed from its parent and becomes the only child of this
                        // wrapper, which is then added to the same parent.
                        var clippedIcon = new ReferenceModelSceneObject(sceneObject.Game, null);
                        var parent = sceneObject.Parent as SceneObject;
                        parent.RemoveChild(sceneObject);
                        clippedIcon.AddChild(sceneObject);
                        parent.AddChild(clippedIcon);
                        foreach (var animationName in animationNames)
                            CollectActions(clippedIcon, animationName);
                        // A long icon listed twice would reach this Add again with the same key,
                        // and Dictionary.Add throws on a duplicate key.
                        longAnimIcons.Add(key, clippedIcon);
                    }
                }
            }
        }

        protected override SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            SceneObject icon;
            if (animated)
            {
                AnimIcons.TryGetValue(iconIndex, out icon);
                // For a long icon, the animated key becomes part 1, so icon 5 becomes 501; that
                // key is used only when the base animated map had nothing.
                if (LongIcons.Any(longIcon => longIcon.Icon == iconIndex))
                    iconIndex = iconIndex*100 + 1;
                if (icon == null)
                    longAnimIcons.TryGetValue(iconIndex, out icon);
            }
            else
            {
                // Static lookups try the base map, then the index itself as a composite key, then
                // index × 100 + 1. For example, 7 tries 7, then 7, then 701.
                StaticIcons.TryGetValue(iconIndex, out icon);
                if (icon == null)
                {
                    longStaticIcons.TryGetValue(iconIndex, out icon);
                    if (icon == null)
                    {
                        longStaticIcons.TryGetValue(iconIndex*100+1, out icon);
                    }
                }
            }

            return icon;
        }

        protected override BaseSoundSceneObject GetIconSoundInternal(int iconIndex)
        {
            BaseSoundSceneObject icon;
            // The result is null when no sound is registered for the icon.
            Sounds.TryGetValue(iconIndex, out icon);
            return icon;
        }
    }
}
