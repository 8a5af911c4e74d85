/*
 * Promo source kinds with explicit numbers 0 through 7, POPUP being 7.
 */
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

        // value chosen
        POPUP = 7
    }
}
