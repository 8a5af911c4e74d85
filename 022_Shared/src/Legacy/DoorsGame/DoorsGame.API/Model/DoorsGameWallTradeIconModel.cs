/*
 * Holds a feature icon image URL set once at construction; Empty is one shared instance built with
 * an empty string.
 */
using BRITEVEX.Wall.API.WallTrade.Models;

namespace BRITEVEX.DoorsGame.API.Model
{
    public class DoorsGameWallTradeIconModel : IWallTradeFeatureIconModel
    {
        public static readonly DoorsGameWallTradeIconModel Empty = new DoorsGameWallTradeIconModel(string.Empty);

        public readonly string FeatureIconImageUrl;

        public DoorsGameWallTradeIconModel(string featureIconImageUrl)
        {
            FeatureIconImageUrl = featureIconImageUrl;
        }
    }
}
