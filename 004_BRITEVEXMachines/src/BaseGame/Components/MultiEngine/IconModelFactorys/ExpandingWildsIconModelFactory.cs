/*
 * Builds an expanding-wilds icon model from the given nodes, the wild icon ids, the row count and
 * the symbols, using the expanding-wilds name convention.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    using ExpandingWildsIconModel = BRITEVEX.Machines.Slots.Components.ExpandingWilds.V3.ExpandingWildsIconModel;
    public class ExpandingWildsIconModelFactory : IIconModelFactory
    {
        private readonly IEnumerable<int> _wilds;
        private readonly int _slotRows;

        public ExpandingWildsIconModelFactory(IEnumerable<int> wilds, int slotRows)
        {
            // The wilds sequence is stored, not copied, and reaches the model as passed.
            _wilds = wilds;
            _slotRows = slotRows;
        }

        public IIconModel Create(List<Symbol> symbols, List<LongIcon> longIcons, AbstractNode icons, AbstractNode sounds)
        {
            // The as casts pass null, rather than throwing here, when icons or sounds is not a
            // ContainerNode.
            return new ExpandingWildsIconModel(
                icons as ContainerNode,
                sounds as ContainerNode,
                IconModelFactoryUtils.CreateExpandingWildsIconNameConvention(),
                string.Empty,
                _wilds,
                _slotRows,
                symbols);
        }
    }
}
