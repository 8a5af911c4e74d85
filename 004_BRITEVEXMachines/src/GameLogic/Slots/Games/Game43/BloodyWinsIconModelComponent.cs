using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game43
{
    internal class BloodyWinsIconModelComponent : MultiBonusIconModelComponent
    {
        public override string SoundsPath { get { return "sounds/sounds.object"; } } //Load sound model from my target path, not from hardcoded one
    }
}
