/*
 * Builds a LongIconModel from the icons and sounds nodes with the given icon count (30 by
 * default), the default name convention, the long icon list and a one-element array holding an
 * empty string; symbols are not used.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public class LongIconModelFactory : IIconModelFactory
    {
        private readonly int _iconsCount;

        public LongIconModelFactory(int iconsCount = 30)
        {
            _iconsCount = iconsCount;
        }

        public IIconModel Create(List<Symbol> symbols, List<LongIcon> longIcons, AbstractNode icons, AbstractNode sounds)
        {
            return new BRITEVEX.Machines.Slots.Games.Common.IconModels.LongIconModel(
                icons,
                sounds,
                _iconsCount,
                IconModelFactoryUtils.CreateDefaultIconNameConvention(),
                longIcons,
                new[] { string.Empty });
        }
    }
}
