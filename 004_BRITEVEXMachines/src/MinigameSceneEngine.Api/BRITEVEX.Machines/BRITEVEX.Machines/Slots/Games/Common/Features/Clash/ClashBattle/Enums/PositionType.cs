namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Enums
{
    // The battle block's item types: monsters come as their progressive ids (0, 1, ...; ClashBattle*MonstersDataBuilder),
    // the hero stands apart from them.
    public enum PositionType
    {
        Hero = -1 // value chosen: no file of the first commit gives it (outside the monsters' progressive ids 0..n)
    }
}
