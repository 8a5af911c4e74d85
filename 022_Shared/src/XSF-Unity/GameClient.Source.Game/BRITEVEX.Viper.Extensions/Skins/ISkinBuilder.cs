/*
 * A skin builder identified only by its SkinId string.
 */
namespace BRITEVEX.Viper.Extensions.Skins
{
    public interface ISkinBuilder
    {
        string SkinId { get; }
    }
}
