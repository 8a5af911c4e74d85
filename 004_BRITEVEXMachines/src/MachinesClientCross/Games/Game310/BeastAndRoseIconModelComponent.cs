/*
 * Points the icon model at the fixed path icons/icons.object.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game310
{
    class BeastAndRoseIconModelComponent : IconModelComponent
    {
        public override string IconsPath { get { return "icons/icons.object"; } }
    }
}
