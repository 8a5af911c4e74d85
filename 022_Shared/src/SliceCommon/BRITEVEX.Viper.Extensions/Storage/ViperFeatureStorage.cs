/*
 * Holds one settable PresentationRoot reference and has no other behavior.
 */
namespace BRITEVEX.Viper.Extensions.Storage
{
    public class ViperFeatureStorage : IViperFeatureStorage
    {
        public PresentationRoot Feature { get; set; }
    }
}
