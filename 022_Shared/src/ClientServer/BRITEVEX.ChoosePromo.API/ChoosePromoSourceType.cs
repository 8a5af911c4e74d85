namespace BRITEVEX.ChoosePromo.API
{
    public enum ChoosePromoSourceType
    {
        Piggy = 0,
        LevelUp = 1,
        MiniGameAfterPurchase = 2,
        SnakeAndLadders = 3,
        Quest = 4,
        InApp = 5,
        Restoring = 6,

        // the popup box the trivia teaser posts its poll answer from (TriviaTeaserRootController);
        // value chosen: no file of the sources gives it (the next free one)
        POPUP = 7
    }
}
