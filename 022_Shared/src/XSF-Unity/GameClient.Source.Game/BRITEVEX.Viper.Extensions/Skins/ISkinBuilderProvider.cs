namespace BRITEVEX.Viper.Extensions.Skins
{
    // The skin builder of a feature (by the feature's skin id).
    public interface ISkinBuilderProvider
    {
        ISkinBuilder GetSkinBuilder(string featureId);
    }
}
