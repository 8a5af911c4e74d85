namespace BRITEVEX.Machines.Slots.Games.Common.Features
{
    // The icon ids a machine's data builders name by role (MirrorMeExpandingWildsDataBuilder: the wild, and the 9x
    // multiplier the wild expands into along its reel).
    // value chosen: no file of the first commit gives it (the wild is the first icon of the machines' icon sets).
    public enum StandardIcon
    {
        Wild = 0,
        Multiplicator9x = 9,
    }
}
