/*
 * Error code kinds; Unknown, at 0, is the default value.
 */
namespace BRITEVEX.Analytics.FeaturesTracking
{
    public enum GameFeatureErrorCodeTypes
    {
        Unknown,
        NoOffersGeneratedIngame,
        Client,
    }
}
