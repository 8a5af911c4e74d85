/*
 * Builds an AnticipationIconModel for the icon index given at construction, using the icons and
 * sounds nodes, the default icon name convention and an empty string; symbols and long icons are
 * ignored.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public class AnticipationIconModelFactory : IIconModelFactory
    {
        private readonly int _iconIndex;
        public AnticipationIconModelFactory(int iconIndex)
        {
            _iconIndex = iconIndex;
        }

        public IIconModel Create(List<Symbol> symbols, List<LongIcon> longIcons, AbstractNode icons, AbstractNode sounds)
        {
            return new BRITEVEX.Machines.Slots.Games.AnticipationIconModel(_iconIndex, icons, sounds, IconModelFactoryUtils.CreateDefaultIconNameConvention(), string.Empty);
        }
    }
}
