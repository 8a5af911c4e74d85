namespace SM.MinigameCore.Dto
{
    // How a mini game opens: not at all, as a new game, or restored where the player left it.
    public enum MiniGameStartState
    {
        None,
        NewGame,
        Restore,

        // the BRITEVEX.MinigameCore generation's name (BonusDataBuilderBase)
        Start = NewGame
    }
}
