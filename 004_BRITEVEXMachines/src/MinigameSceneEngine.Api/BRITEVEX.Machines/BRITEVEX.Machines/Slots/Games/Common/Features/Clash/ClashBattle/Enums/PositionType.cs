namespace BRITEVEX.Machines.Slots.Games.Common.Features.Clash.ClashBattle.Enums
{
    public enum PositionType
    {
        Hero = -1 // value chosen: no file of the sources gives it (outside the monsters' progressive ids 0..n)
    }
}
