namespace SM.Segmentation.API
{
    // A string feature's id as the canvas presenters key it (other versions' GameFeatureString is a class with an Id):
    // its name, as a GameFeature is keyed by its ToString().
    public static class GameFeatureStringExtensions
    {
        extension(GameFeatureString feature)
        {
            public string Id => feature.ToString();
        }
    }
}
