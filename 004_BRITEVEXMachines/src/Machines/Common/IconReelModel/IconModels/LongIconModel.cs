/*
 * Extends the abstract icon model with long icons that span several parts, each stored under the
 * composite key index * 100 + part. At construction, each long icon's static node is moved from
 * StaticIcons into LongStaticIcons under part 1. Animated part nodes, named by the convention's
 * animated name plus an underscore and the part number, are collected into LongAnimIcons. Lookups
 * try the ordinary dictionaries first and then fall back to the long ones, so callers may pass a
 * plain index or a composite key.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
    public class LongIconModel : AbstractIconModel
    {
        public readonly List<LongIcon> LongIcons;
        protected readonly Dictionary<int, AbstractNode> LongAnimIcons = new Dictionary<int, AbstractNode>();
        protected readonly Dictionary<int, AbstractNode> LongStaticIcons = new Dictionary<int, AbstractNode>();

        public LongIconModel(AbstractNode iconsScene, AbstractNode soundsScene, int iconsCount,
            IIconNameConvention nameConvention, List<LongIcon> longIcons, params string[] animationNames)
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
            AbstractNode node;
            if (StaticIcons.TryGetValue(index, out node))
            {
                // Example: static icon 7 moves to key 701 and is no longer found under 7. Keys
                // stay distinct only while part numbers are below 100. Each long icon may appear
                // only once in LongIcons, since Dictionary.Add throws on a repeated key.
                LongStaticIcons.Add(index * 100 + 1, node);
                StaticIcons.Remove(index);
            }
        }

        private void ProcessLongIcon(int index, AbstractNode icons, IIconNameConvention nameConvention, string[] animationNames)
        {
            if (LongIcons.Any(longIcon => longIcon.Icon == index))
            {
                // Uses the longest length across all long icons, so every long icon is probed for
                // parts 0 through that maximum. For example, with lengths 3 and 5, parts 0 to 5
                // are probed for both, and parts with no node are skipped.
                int maxLength = LongIcons.Max(i => i.Length);
                for (int i = 0; i <= maxLength; i++)
                {
                    var iconNode = icons.FindById<ControlNode>(nameConvention.GetName(index, true) + "_" + i);
                    if (iconNode != null)
                    {
                        int iconIndex = index * 100 + i;
                        var referenceNode = WrapIcon(iconNode, animationNames);
                        LongAnimIcons.Add(iconIndex, referenceNode);
                    }
                }
            }
        }

        protected override AbstractNode GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            AbstractNode icon;
            if (animated)
            {
                // The plain animated entry is tried first. For a long icon the key then switches
                // to part 1, so animated icon 7 with no plain entry returns LongAnimIcons[701].
                AnimIcons.TryGetValue(iconIndex, out icon);
                if (LongIcons.Any(longIcon => longIcon.Icon == iconIndex))
                {
                    iconIndex = iconIndex * 100 + 1;
                }
                if (icon == null)
                {
                    LongAnimIcons.TryGetValue(iconIndex, out icon);
                }
            }
            else
            {
                StaticIcons.TryGetValue(iconIndex, out icon);
                if (icon == null)
                {
                    // First tries the index exactly as given, which serves a composite key such as
                    // 701 passed in directly, and then tries the part-1 key, so static icon 7
                    // resolves to 701.
                    LongStaticIcons.TryGetValue(iconIndex, out icon);
                    if (icon == null)
                    {
                        LongStaticIcons.TryGetValue(iconIndex * 100 + 1, out icon);
                    }
                }
            }
            return icon;
        }

        /// <summary>
        /// Sounds come only from the plain dictionary; an index with no sound yields null.
        /// </summary>
        protected override SoundPlayerNode GetIconSoundInternal(int iconIndex)
        {
            SoundPlayerNode soundNode;
            Sounds.TryGetValue(iconIndex, out soundNode);
            return soundNode;
        }
    }
}
