/*
 * Empty marker interface; implementers share only its type.
 */
namespace BRITEVEX.Wall.API.WallTrade.Models
{
    public interface IWallTradeFeatureIconModel
    {
    }
}
