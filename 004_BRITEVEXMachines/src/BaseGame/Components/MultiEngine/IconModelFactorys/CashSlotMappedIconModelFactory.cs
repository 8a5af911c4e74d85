/*
 * Builds a CashSlotSymbolIconModel from the icons and sounds nodes with the stored icon limit and
 * sound mapping, the default name convention, the current symbols and a one-element array holding
 * an empty string. Long icons are not used.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public class CashSlotMappedIconModelFactory : IIconModelFactory
    {
        private readonly int _maxIconCount;
        private readonly KeyValuePair<int, int>[] _soundMapping;

        public CashSlotMappedIconModelFactory(
            int maxIconCount,
            KeyValuePair<int, int>[] soundMapping)
        {
            // Both values are stored as given; the mapping array is shared, not copied.
            _soundMapping = soundMapping;
            _maxIconCount = maxIconCount;
        }

        public IIconModel Create(List<Symbol> symbols, List<LongIcon> longIcons, AbstractNode icons, AbstractNode sounds)
        {
            return new BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.IconHandling.CashSlotSymbolIconModel(
                icons,
                sounds,
                _maxIconCount,
                IconModelFactoryUtils.CreateDefaultIconNameConvention(),
                symbols,
                _soundMapping,
                new[] { string.Empty });
        }
    }
}
