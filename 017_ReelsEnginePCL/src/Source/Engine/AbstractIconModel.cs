/*
 * Builds per-index tables of static icons, animated icons and sounds found by name in two scene
 * trees, and serves them through an index remapping layer. Construction walks a range of indices
 * and asks the name convention for each name. It wraps every icon it finds in a reference
 * container and records an identity mapping for it. Icon and GetIconSound translate the requested
 * index through the matching mapping and pass the result to the subclass lookups. MapAll can later
 * point one index at another across all three mappings.
 */
using System.Collections.Generic;

using Evtero;
using Evtero.Actions;
using Evtero.Scene;

namespace ReelsEngine
{
    public abstract class AbstractIconModel : IIconModel
    {
        /// <summary>
        /// Filled with an identity entry for each static icon found, so lookups use the requested
        /// index unless MapAll redirects it.
        /// </summary>
        public Dictionary<int, int> StaticIconsMapping { get; private set; }

        public Dictionary<int, int> AnimatedIconsMapping { get; private set; }

        public Dictionary<int, int> SoundsMapping { get; private set; }

        /// <summary>
        /// Wrapped static icons, keyed by the index they were found under.
        /// </summary>
        protected readonly Dictionary<int, SceneObject> StaticIcons = new Dictionary<int, SceneObject>();

        protected readonly Dictionary<int, SceneObject> AnimIcons = new Dictionary<int, SceneObject>();

        protected readonly Dictionary<int, BaseSoundSceneObject> Sounds = new Dictionary<int, BaseSoundSceneObject>();

        /// <summary>
        /// ProcessIcon is virtual and runs from here, so overrides execute before the derived
        /// constructor body has run.
        /// </summary>
        protected AbstractIconModel(SceneObject icons, SceneObject sounds, IIconNameConvention nameConvention, FastString[] animationNames, int iconsCount)
        {
            StaticIconsMapping = new Dictionary<int, int>();
            AnimatedIconsMapping = new Dictionary<int, int>();
            SoundsMapping = new Dictionary<int, int>();

            ProcessIcons(iconsCount, icons, sounds, nameConvention, animationNames);
        }

        /// <summary>
        /// Scans indices startIndex through startIndex + iconsCount - 1; for example, startIndex 3
        /// and count 2 process indices 3 and 4.
        /// </summary>
        protected AbstractIconModel(SceneObject icons, SceneObject sounds, IIconNameConvention nameConvention, FastString[] animationNames, int iconsCount, int startIndex)
        {
            StaticIconsMapping = new Dictionary<int, int>();
            AnimatedIconsMapping = new Dictionary<int, int>();
            SoundsMapping = new Dictionary<int, int>();

            for (var i = startIndex; i < startIndex + iconsCount; i++)
            {
                ProcessIcon(i, icons, sounds, nameConvention, animationNames);
            }
        }

        protected abstract SceneObject GetIconInternal(int reelIndex, int iconIndex, bool animated);

        protected abstract BaseSoundSceneObject GetIconSoundInternal(int iconIndex);

        protected virtual ReferenceModelSceneObject WrapIcon(SceneObject icon, FastString[] animationNames, bool isAnimated)
        {
            // The icon is detached and moved under the wrapper, and the wrapper is attached to the
            // old parent last, so the wrapper takes the icon's place in the tree.
            var result = new ReferenceModelSceneObject(icon.Game, icon.ContentManager);

            //sacrifice readability of code for small optmization (call icon.SceneParent once)
            var parent = icon.SceneParent;
            parent.RemoveChild(icon);
            result.AddChild(icon);

            // Only animated wrappers get collected actions.
            if (isAnimated)
            {
                foreach (var name in animationNames)
                {
                    CollectActions(result, name);
                }
            }

            parent.AddChild(result);
            return result;
        }

        protected virtual void CollectActions(SceneObject icon, FastString animName)
        {
            // Removing the entry first keeps Add from meeting an existing action of the same name.
            var action = icon.CollectParallelAction(animName);
            icon.Actions.Remove(animName);
            icon.Actions.Add(animName, action);

            // Each name overwrites this entry, so after WrapIcon's loop it repeats the action of
            // the last animation name.
            icon.Actions["repeated"] = new RepeatAction(action);
        }

        protected virtual BaseSoundSceneObject GetSound(SceneObject sound)
        {
            // Takes the found object itself if it is a sound, else its first component if that is
            // one; otherwise the result is null and ProcessSound records nothing.
            if (sound != null)
                return sound as BaseSoundSceneObject ?? sound.Components.All[0] as BaseSoundSceneObject;
            return null;
        }

        private void ProcessIcons(int count, SceneObject icons, SceneObject sounds, IIconNameConvention nameConvention, FastString[] animationNames)
        {
            for (var i = 0; i < count; i++)
            {
                ProcessIcon(i, icons, sounds, nameConvention, animationNames);
            }
        }

        protected virtual void ProcessIcon(int index, SceneObject icons, SceneObject sounds, IIconNameConvention nameConvention, FastString[] animationNames)
        {
            // An index with no matching icon or sound gets no entry, and GetMappedIndex then
            // passes that index through unchanged.
            ProcessStatic(index, icons, nameConvention, animationNames);
            ProcessAnimated(index, icons, nameConvention, animationNames);
            ProcessSound(index, sounds, nameConvention);
        }

        protected virtual void ProcessStatic(int index, SceneObject icons, IIconNameConvention nameConvention, FastString[] animationNames)
        {
            var icon = icons.FindById<SceneObject>(nameConvention.GetName(index, false));
            if (icon != null)
            {
                StaticIcons.Add(index, WrapIcon(icon, animationNames, false));
                StaticIconsMapping.Add(index, index);
            }
        }

        protected virtual void ProcessAnimated(int index, SceneObject icons, IIconNameConvention nameConvention, FastString[] animationNames)
        {
            var icon = icons.FindById<SceneObject>(nameConvention.GetName(index, true));
            if (icon != null)
            {
                AnimIcons.Add(index, WrapIcon(icon, animationNames, true));
                AnimatedIconsMapping.Add(index, index);
            }
        }

        protected virtual void ProcessSound(int index, SceneObject sounds, IIconNameConvention nameConvention)
        {
            var sound = sounds.FindById<SceneObject>(nameConvention.GetSoundName(index));
            if (sound != null)
            {
                var soundObject = GetSound(sound);
                if (soundObject != null)
                {
                    Sounds.Add(index, soundObject);
                    SoundsMapping.Add(index, index);
                }
            }
        }

        public virtual SceneObject Icon(int reelIndex, int iconIndex, bool animated)
        {
            // Example: after MapAll(5, 2), Icon(r, 5, true) asks GetIconInternal for index 2.
            return GetIconInternal(reelIndex, GetMappedIndex(iconIndex, animated ? AnimatedIconsMapping : StaticIconsMapping), animated);
        }

        public virtual BaseSoundSceneObject GetIconSound(int iconIndex)
        {
            return GetIconSoundInternal(GetMappedIndex(iconIndex, SoundsMapping));
        }

        private static int GetMappedIndex(int index, Dictionary<int, int> mapping)
        {
            int result;

            // Indices absent from the mapping fall back to themselves.
            return mapping.TryGetValue(index, out result) ? result : index;
        }

        public void MapAll(int key, int value)
        {
            // Indexer assignment adds a new entry or overwrites an existing one, so an index never
            // found during construction can also be redirected.
            AnimatedIconsMapping[key] = value;
            StaticIconsMapping[key] = value;
            SoundsMapping[key] = value;
        }
    }
}
