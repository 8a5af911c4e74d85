/*
 * Feature ids: 1 and 2, then 204 to 207 with no gaps; 0 has no name.
 */
namespace BRITEVEX.Analytics.FeaturesTracking
{
    public enum GameFeatureTypes
    {
        LottoBonusPremium = 1,
        MysteryGift = 2,
        Collectibles = 204,
        // value chosen
        SpecialOffer = 205,
        // value chosen
        FriendsScoreboardNotification = 206,
        // value chosen
        Bank = 207,
    }
}
