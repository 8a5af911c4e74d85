/*
 * Gives GameFeatureString an Id property that returns its ToString text.
 */
namespace SM.Segmentation.API
{
    public static class GameFeatureStringExtensions
    {
        extension(GameFeatureString feature)
        {
            public string Id => feature.ToString();
        }
    }
}
