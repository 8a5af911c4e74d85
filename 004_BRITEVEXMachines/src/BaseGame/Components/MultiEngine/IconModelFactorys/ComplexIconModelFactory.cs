/*
 * Combines several icon model factories: each parameter pairs a factory with the icon indexes it
 * covers, and Create asks every factory in array order with the same arguments, then wraps all
 * resulting models in one ComplexIconModel.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.IconModels;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public class ComplexIconModelFactoryParam
    {
        public readonly IIconModelFactory IconModelFactory;
        /// <summary>
        /// The array is stored by reference, not copied.
        /// </summary>
        public readonly int[] IconIndexes;
        
        public ComplexIconModelFactoryParam(IIconModelFactory iconModelFactory, int[] iconIndexes)
        {
            IconModelFactory = iconModelFactory;
            IconIndexes = iconIndexes;
        }
    }

    public class ComplexIconModelFactory : IIconModelFactory
    {
        private readonly ComplexIconModelFactoryParam[] _iconModelFactoryParams;

        public ComplexIconModelFactory(ComplexIconModelFactoryParam[] iconModelFactoryParams)
        {
            _iconModelFactoryParams = iconModelFactoryParams;
        }

        public IIconModel Create(
            List<Symbol> symbols,
            List<LongIcon> longIcons,
            AbstractNode icons,
            AbstractNode sounds)
        {
            // An empty parameter array gives a ComplexIconModel with no parts; a null one makes
            // the foreach throw NullReferenceException.
            var param = new List<ComplexIconModelParam>();
            foreach (var factoryParam in _iconModelFactoryParams)
            {
                param.Add(new ComplexIconModelParam(
                    factoryParam.IconModelFactory.Create(symbols, longIcons, icons, sounds),
                    factoryParam.IconIndexes
                ));
            }

            return new ComplexIconModel(param.ToArray());
        }
    }
}
