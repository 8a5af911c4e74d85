/*
 * Builds a PerReelIconModel from the icons and sounds nodes, the default name convention, a
 * one-element empty-string array and the per-reel icon parameters.
 */
using System;
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common.IconModels;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public class PerReelIconModelFactory : IIconModelFactory
    {
        private readonly PerReelIconParam[] _perReelIcons;

        public PerReelIconModelFactory(PerReelIconParam[] perReelIcons)
        {
            _perReelIcons = perReelIcons;
        }

        public IIconModel Create(
            List<Symbol> symbols,
            List<LongIcon> longIcons,
            AbstractNode icons,
            AbstractNode sounds)
        {
            // The constructor accepts a null array and only this check rejects it, so the
            // InvalidOperationException surfaces on the first Create call.
            if (_perReelIcons == null)
            {
                throw new InvalidOperationException("PerReelIcons array is null.");
            }

            return new PerReelIconModel(icons, sounds, IconModelFactoryUtils.CreateDefaultIconNameConvention(), new[] { string.Empty }, _perReelIcons);
        }
    }
}
