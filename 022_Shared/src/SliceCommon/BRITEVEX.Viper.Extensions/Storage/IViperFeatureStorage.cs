namespace BRITEVEX.Viper.Extensions.Storage
{
    // Keeps the feature's presentation root while the feature is up (set when it is built, read by those it serves).
    public interface IViperFeatureStorage
    {
        PresentationRoot Feature { get; set; }
    }
}
