/*
 * Decorates another icon model factory: Create first builds the inner factory's model from the
 * same arguments, then wraps it in a MappedIconModel together with the symbols and the icon and
 * sound mappings given at construction. Factories can be nested this way, for example a mapped
 * default model.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.IconModels;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public class MappedIconModelFactory : IIconModelFactory
    {
        private readonly IIconModelFactory _iconModelFactory;
        private readonly KeyValuePair<int, int>[] _iconMapping;
        private readonly KeyValuePair<int, int>[] _soundMapping;
        
        /// <summary>
        /// The inner factory and both mapping arrays are stored as given, without copying.
        /// </summary>
        public MappedIconModelFactory(IIconModelFactory iconModelFactory, KeyValuePair<int, int>[] iconMapping, KeyValuePair<int, int>[] soundMapping)
        {
            _iconModelFactory = iconModelFactory;
            _iconMapping = iconMapping;
            _soundMapping = soundMapping;
        }

        public IIconModel Create(
            List<Symbol> symbols,
            List<LongIcon> longIcons,
            AbstractNode icons,
            AbstractNode sounds)
        {
            return new MappedIconModel(
                _iconModelFactory.Create(symbols, longIcons, icons, sounds),
                symbols,
                _iconMapping,
                _soundMapping
            );
        }
    }
}
