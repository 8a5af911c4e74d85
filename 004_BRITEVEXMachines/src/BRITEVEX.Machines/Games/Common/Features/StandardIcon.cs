namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    // value chosen: no file of the sources gives it
    public enum StandardIcon
    {
        Wild = 0,
        Multiplicator9x = 9,
    }
}
