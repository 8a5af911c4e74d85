namespace BRITEVEX.Analytics.FeaturesTracking
{
    public enum GameFeatureTypes
    {
        LottoBonusPremium = 1,
        MysteryGift = 2,
        Collectibles = 204,
    }
}
