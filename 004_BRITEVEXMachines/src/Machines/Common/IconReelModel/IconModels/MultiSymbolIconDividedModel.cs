/*
 * Extends the symbol icon model so one icon index uses a separate static node per reel. Nodes are
 * found at construction by formatting the pattern with the reel number and are then wrapped; a
 * reel whose node is missing keeps a null entry. Non-animated requests for that index on a reel
 * inside the array return that reel's entry, and all other requests go to the base model.
 */
using System;
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconModels
{
    public class MultiSymbolIconDividedModel : SymbolIconModel
    {
        private readonly int _iconIndex;
        private readonly ReferenceNode[] _icons;

        public MultiSymbolIconDividedModel(AbstractNode iconsScene, AbstractNode soundsScene, int iconsCount,
            IIconNameConvention nameConvention, List<Symbol> superSymbols, int iconIndex, string iconPattern,
            int reelsCount, params string[] animationNames)
            : base(iconsScene, soundsScene, iconsCount, nameConvention, superSymbols, animationNames)
        {
            _iconIndex = iconIndex;
            _icons = new ReferenceNode[reelsCount];
            for (var r = 0; r < reelsCount; r++)
            {
                var node = iconsScene.FindById(String.Format(iconPattern, r));
                if (node != null)
                {
                    // The found node must be a ContainerNode, or the cast throws
                    // InvalidCastException during construction.
                    _icons[r] = WrapIcon((ContainerNode) node);
                }

            }
        }

        protected override AbstractNode GetIconInternal(int reelIndex, int iconIndex, bool animated)
        {
            // No fallback to the base model here, so a reel whose node was missing returns null
            // for this icon.
            if (iconIndex == _iconIndex && !animated && reelIndex < _icons.Length)
            {
                return _icons[reelIndex];
            }
            return base.GetIconInternal(reelIndex, iconIndex, animated);
        }
    }
}
