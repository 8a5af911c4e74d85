/*
 * Base icon model that looks up, at construction, a static node, an animated node and a sound for
 * each icon index through the name convention, and stores what it finds. Each item found is also
 * recorded in a mapping from its index to itself. MapAll can redirect an index to another one.
 * Icon and GetIconSound pass the requested index through the matching mapping before calling the
 * abstract getters that subclasses implement, and indexes with no mapping are used as they are.
 * The explicit IIconModel members forward to the public ones.
 */
using System.Collections.Generic;
using Evtero.Scene;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
    public abstract class AbstractIconModel : IconModelBase, IIconModel
    {
        public Dictionary<int, int> StaticIconsMapping { get; private set; }

        public Dictionary<int, int> AnimatedIconsMapping { get; private set; }

        public Dictionary<int, int> SoundsMapping { get; private set; }

        protected readonly Dictionary<int, AbstractNode> StaticIcons = new Dictionary<int, AbstractNode>();

        protected readonly Dictionary<int, AbstractNode> AnimIcons = new Dictionary<int, AbstractNode>();

        protected readonly Dictionary<int, SoundPlayerNode> Sounds = new Dictionary<int, SoundPlayerNode>();

        protected AbstractIconModel(AbstractNode icons, AbstractNode sounds, IIconNameConvention nameConvention, string[] animationNames, int iconsCount)
            : this(icons, sounds, nameConvention, animationNames, iconsCount, 0)
        {
        }

        protected AbstractIconModel(AbstractNode icons, AbstractNode sounds, IIconNameConvention nameConvention, string[] animationNames, int iconsCount, int startIndex)
        {
            StaticIconsMapping = new Dictionary<int, int>();
            AnimatedIconsMapping = new Dictionary<int, int>();
            SoundsMapping = new Dictionary<int, int>();

            // With startIndex 1 and iconsCount 3, indexes 1, 2 and 3 are processed.
            for (var i = startIndex; i < startIndex + iconsCount; i++)
            {
                // ProcessIcon is virtual and runs inside the base constructor, so an override runs
                // before the derived class's constructor body has set its own fields.
                ProcessIcon(i, icons, sounds, nameConvention, animationNames);
            }
        }

        protected abstract AbstractNode GetIconInternal(int reelIndex, int iconIndex, bool animated);

        protected abstract SoundPlayerNode GetIconSoundInternal(int iconIndex);

        protected virtual void ProcessIcon(int index, AbstractNode icons, AbstractNode sounds, IIconNameConvention nameConvention, string[] animationNames)
        {
            ProcessStatic(index, icons, nameConvention);
            ProcessAnimated(index, icons, nameConvention, animationNames);
            ProcessSound(index, sounds, nameConvention);
        }

        protected virtual void ProcessStatic(int index, AbstractNode icons, IIconNameConvention nameConvention)
        {
            var icon = FindNode(icons, nameConvention.GetName(index, false));
            if (icon != null)
            {
                StaticIcons.Add(index, WrapIcon(icon));
                StaticIconsMapping.Add(index, index);
            }
        }

        protected virtual void ProcessAnimated(int index, AbstractNode icons, IIconNameConvention nameConvention, string[] animationNames)
        {
            var icon = FindNode(icons, nameConvention.GetName(index, true));
            if (icon != null)
            {
                AnimIcons.Add(index, WrapIcon(icon, animationNames));
                AnimatedIconsMapping.Add(index, index);
            }
        }

        protected virtual void ProcessSound(int index, AbstractNode sounds, IIconNameConvention nameConvention)
        {
            // An icon without a sound node gets no entry in Sounds or SoundsMapping.
            var sound = GetSound(FindNode(sounds, nameConvention.GetSoundName(index)));
            if (sound != null)
            {
                Sounds.Add(index, sound);
                SoundsMapping.Add(index, index);
            }
        }

        public virtual AbstractNode Icon(int reelIndex, int iconIndex, bool animated = true)
        {
            // The animated flag picks which mapping is used, so static and animated indexes can be
            // redirected separately, although MapAll sets both.
            return GetIconInternal(reelIndex, GetMappedIndex(iconIndex, animated ? AnimatedIconsMapping : StaticIconsMapping), animated);
        }

        public virtual SoundPlayerNode GetIconSound(int iconIndex)
        {
            return GetIconSoundInternal(GetMappedIndex(iconIndex, SoundsMapping));
        }

        SceneObject IIconModel.Icon(int reelIndex, int iconIndex, bool animated)
        {
            return Icon(reelIndex, iconIndex, animated);
        }

        BaseSoundSceneObject IIconModel.GetIconSound(int iconIndex)
        {
            return GetIconSound(iconIndex);
        }

        public void MapAll(int key, int value)
        {
            // The indexer overwrites existing entries, replacing the identity mapping set during
            // construction; for example, MapAll(7, 2) makes requests for index 7 reach the getters
            // as index 2.
            AnimatedIconsMapping[key] = value;
            StaticIconsMapping[key] = value;
            SoundsMapping[key] = value;
        }

        private static int GetMappedIndex(int index, Dictionary<int, int> mapping)
        {
            int result;
            return mapping.TryGetValue(index, out result) ? result : index;
        }
    }
}
