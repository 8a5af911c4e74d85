/*
 * Extends the per-reel icon model so icons can be added to and removed from the base model's
 * static and animated dictionaries after construction. The ExternalIcons flags chosen at
 * construction decide which of the two dictionaries each call touches. UpdateExternalIcons looks
 * up each index's node in the given scene by the convention's static or animated name and adds it
 * wrapped. DeleteExternalIcons removes the same indexes from the enabled dictionaries.
 */
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.Utils;
using Evtero.Utils;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
    public class ExternalPerReelIconModel : PerReelIconModel
    {
        private readonly IIconNameConvention _nameConvention;
        private readonly ExternalIcons _externalIcons;

        public ExternalPerReelIconModel(
            AbstractNode icons,
            AbstractNode soundsScene,
            IIconNameConvention nameConvention,
            string[] animationNames,
            PerReelIconParam[] perReelIcons,
            ExternalIcons externalIcons = ExternalIcons.Both)
            : base(
                icons,
                soundsScene,
                nameConvention,
                animationNames,
                perReelIcons)
        {
            _nameConvention = nameConvention;
            _externalIcons = externalIcons;
        }

        public virtual void UpdateExternalIcons(AbstractNode externalIcons, int[] iconIndexes)
        {
            // Each index is handled on its own; an index whose node is missing from the scene is
            // skipped without error.
            for (int i = 0; i < iconIndexes.Length; ++i)
            {
                AddIcon(externalIcons, iconIndexes[i]);
            }
        }

        public virtual void DeleteExternalIcons(int[] iconIndexes)
        {
            for (int i = 0; i < iconIndexes.Length; ++i)
            {
                DeleteIcon(iconIndexes[i]);
            }
        }

        private void AddIcon(AbstractNode externalIcons, int currentIndex)
        {
            // The test needs every bit of Static to be set, so a value holding both flags runs
            // both the static and the animated branch.
            if ((_externalIcons & ExternalIcons.Static) == ExternalIcons.Static)
            {
                AddStaticIcon(externalIcons, currentIndex);
            }

            if ((_externalIcons & ExternalIcons.Anim) == ExternalIcons.Anim)
            {
                AddAnimIcon(externalIcons, currentIndex);
            }
        }

        private void DeleteIcon(int currentIndex)
        {
            if ((_externalIcons & ExternalIcons.Static) == ExternalIcons.Static)
            {
                DeleteStaticIcon(currentIndex);
            }

            if ((_externalIcons & ExternalIcons.Anim) == ExternalIcons.Anim)
            {
                DeleteAnimIcon(currentIndex);
            }
        }

        private void AddAnimIcon(AbstractNode externalIcons, int currentIndex)
        {
            var iconNode = externalIcons.FindById(_nameConvention.GetName(currentIndex, isAnim: true));
            if (iconNode != null)
            {
                // Going by the helper's name, an index already present keeps its current node, so
                // replacing an icon means deleting it first.
                AnimIcons.AddIfKeyNotExistsAndValueNotNull(currentIndex, WrapIcon(iconNode, string.Empty));
            }
        }

        private void DeleteAnimIcon(int currentIndex)
        {
            // Removal is by key alone, so it also drops a node the base model loaded under the
            // same index.
            AnimIcons.Remove(currentIndex);
        }

        private void AddStaticIcon(AbstractNode externalIcons, int currentIndex)
        {
            var iconNode = externalIcons.FindById(_nameConvention.GetName(currentIndex, isAnim: false));
            if (iconNode != null)
            {
                StaticIcons.AddIfKeyNotExistsAndValueNotNull(currentIndex, WrapIcon(iconNode, string.Empty));
            }
        }

        private void DeleteStaticIcon(int currentIndex)
        {
            StaticIcons.Remove(currentIndex);
        }
    }
}
