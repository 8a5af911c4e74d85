namespace BRITEVEX.Machines.Slots.Games.Game337
{
    public enum ScatterIconType
    {
        // value chosen: no file of the sources gives it (the one pick that is neither free-spin mode)
        Bonus = 0,
        FreeSpins1 = DogShowConstants.WildReelScatter,
        FreeSpins2 = DogShowConstants.RandomWildScatter,
    }
}
