/*
 * Creates a new SymbolIconModel on each call from the given symbols and icon and sound nodes. It
 * uses the icon count, start index and animation names fixed at construction, plus the default
 * icon name convention.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.IconModels;
using SymbolIconModel = BRITEVEX.Machines.Slots.Games.Common.SymbolIconModel;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public class SymbolIconModelFactory : IIconModelFactory
    {
        private readonly int _maxIconCount;
        private readonly int _startIndex;
        private readonly string[] _animationNames;

        public SymbolIconModelFactory(int maxIconCount = 33, int startIndex = 0, string[] animationNames = null)
        {
            _maxIconCount = maxIconCount;
            _startIndex = startIndex;
            _animationNames = animationNames;
        }


        public IIconModel Create(List<Symbol> symbols, List<LongIcon> longIcons, AbstractNode icons, AbstractNode sounds)
        {
            // A null animationNames becomes a one-element array holding string.Empty. Long icons
            // are not passed to the model.
            return new SymbolIconModel(icons, sounds, _maxIconCount, IconModelFactoryUtils.CreateDefaultIconNameConvention(), symbols, _animationNames ?? new[]{string.Empty}, _startIndex);
        }
    }
}
