/*
 * Holds one readable and writable PresentationRoot under the Feature property.
 */
namespace BRITEVEX.Viper.Extensions.Storage
{
    public interface IViperFeatureStorage
    {
        PresentationRoot Feature { get; set; }
    }
}
