using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game44
{
    internal class TemplRushIconModelComponent : MultiBonusIconModelComponent
    {
        public override string IconsPath { get { return "icons/icons.object"; } }
        public override string SoundsPath { get { return "sounds/sounds.object"; } } //Load sound model from my target path, not from hardcoded one
    }
}
