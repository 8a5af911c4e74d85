namespace BRITEVEX.Machines.Slots.Games.Game337
{
    /// <summary>
    /// The feature a DogShow scatter pick gives (the id of the server's scatter feature).
    /// </summary>
    public enum ScatterIconType
    {
        // value chosen: no file of the first commit gives it (the one pick that is neither free-spin mode).
        Bonus = 0,
        // The free-spin modes: the picked id becomes the action plan builder's ScatterType.
        FreeSpins1 = DogShowConstants.WildReelScatter,
        FreeSpins2 = DogShowConstants.RandomWildScatter,
    }
}
