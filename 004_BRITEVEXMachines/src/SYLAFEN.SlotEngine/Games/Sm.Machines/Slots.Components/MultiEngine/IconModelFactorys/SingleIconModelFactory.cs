/*
 * Wraps another icon-model factory and caches the first model it creates, so every later Create
 * call returns that same instance.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public class SingleIconModelFactory : IIconModelFactory
    {
        private readonly IIconModelFactory _iconModelFactory;
        private IIconModel _iconModel = null;

        public SingleIconModelFactory(IIconModelFactory iconModelFactory)
        {
            _iconModelFactory = iconModelFactory;
        }

        public IIconModel Create(List<Symbol> symbols, List<LongIcon> longIcons, AbstractNode icons, AbstractNode sounds)
        {
            // Once a model is cached, later calls get it back even if they pass different symbols,
            // long icons or nodes.
            if (_iconModel != null)
            {
                return _iconModel;
            }

            _iconModel = _iconModelFactory.Create(symbols, longIcons, icons, sounds);
            return _iconModel;
        }
    }
}
