namespace BRITEVEX.Machines.MiniGames.MiniGame341
{
    public enum ScenarioType
    {
        // value chosen: no file of the sources gives it (the room that is not the scatter's)
        BonusGame = 0,
        FreeSpin = 1
    }
}
