namespace BRITEVEX.Wall.API.WallTrade.Models
{
    // A feature's model that can stand as the icon of a wall trade post (a card, a doors/blast game reward).
    public interface IWallTradeFeatureIconModel
    {
    }
}
