using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game41
{
    internal class FairyWingsIconModelComponent : MultiBonusIconModelComponent
    {
        public override string SoundsPath { get { return "sounds/sounds.object"; } } //Load sound model from my target path, not from hardcoded one
    }
}
