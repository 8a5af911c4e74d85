namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    /// <summary>American Eagle's two mini games, keyed by the spin's BonusChoosenRoom (MiniGameScenarioSwitcher).</summary>
    public enum ScenarioType
    {
        // value chosen: no file of the first commit gives it (the room that is not the scatter's)
        BonusGame = 0,
        // the scatter's room, AmericanEagleConstants.ScatterBonusNumber, whose end gives free spins
        FreeSpin = 1
    }
}
