/*
 * Builds a DefaultIconModel from the icons and sounds nodes with the default name convention, an
 * empty string and the given icon limit, which defaults to 33; symbols and long icons are not
 * used.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public class DefaultIconModelFactory : IIconModelFactory
    {
        private readonly int _maxIconCount;

        public DefaultIconModelFactory(int maxIconCount = 33)
        {
            _maxIconCount = maxIconCount;
        }

        public IIconModel Create(List<Symbol> symbols, List<LongIcon> longIcons, AbstractNode icons, AbstractNode sounds)
        {
            return new DefaultIconModel(icons, sounds, IconModelFactoryUtils.CreateDefaultIconNameConvention(), string.Empty, _maxIconCount);
        }
    }
}
