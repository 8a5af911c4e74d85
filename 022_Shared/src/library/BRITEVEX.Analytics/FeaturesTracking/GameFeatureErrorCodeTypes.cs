namespace BRITEVEX.Analytics.FeaturesTracking
{
    public enum GameFeatureErrorCodeTypes
    {
        Unknown,
        // the lotto bonus found no offer to show in game (LottoBonusControllerBase)
        NoOffersGeneratedIngame,
    }
}
