namespace SM.MinigameCore.Dto
{
    // What a pick in a mini game leads to: nothing, more picks, or the end of the game.
    public enum MiniGameClickState
    {
        None,
        Continue,
        FinishGame,

        // the BRITEVEX.MinigameCore generation's name (BonusDataBuilderBase)
        Finished = FinishGame
    }
}
