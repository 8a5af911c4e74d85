namespace BRITEVEX.Viper.Extensions.Skins
{
    // Builds one skin (look) of a feature, known by its id.
    public interface ISkinBuilder
    {
        string SkinId { get; }
    }
}
