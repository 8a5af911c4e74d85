namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    /// <summary>
    /// The server's bonus level of a pick: 1 is the intro's decade pick, then one level a musician on stage
    /// (the restore reads saved level i as musician i at level i + 2); the fourth one ends the band round.
    /// </summary>
    public enum LevelType : byte
    {
        DecadePick = 1,
        FirstOnStage = 2,
        SecondOnStage = 3,
        ThirdOnStage = 4,
        FourthOnStage = 5
    }
}
