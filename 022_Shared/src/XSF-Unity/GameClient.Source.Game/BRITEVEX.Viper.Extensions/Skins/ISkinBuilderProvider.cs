/*
 * Returns the skin builder to use for a given feature id.
 */
namespace BRITEVEX.Viper.Extensions.Skins
{
    public interface ISkinBuilderProvider
    {
        ISkinBuilder GetSkinBuilder(string featureId);
    }
}
