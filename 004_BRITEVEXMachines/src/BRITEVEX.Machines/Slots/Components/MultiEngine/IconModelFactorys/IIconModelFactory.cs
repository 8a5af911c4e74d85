/*
 * Assembles an icon model from symbol definitions, long icons, and the scene nodes that hold icon
 * visuals and icon sounds.
 */
using System.Collections.Generic;
using Evtero.Scene.V3;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.IconModelFactorys
{
    public interface IIconModelFactory
    {
        IIconModel Create(
            List<Symbol> symbols,
            List<LongIcon> longIcons,
            AbstractNode icons,
            AbstractNode sounds);
    }
}
