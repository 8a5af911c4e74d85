/*
 * Supplies the wall trade feature icon for the blast game as a single image URL string; Empty
 * holds an empty string.
 */
using BRITEVEX.Wall.API.WallTrade.Models;

namespace BRITEVEX.BlastGame.API.Model {
    public class BlastGameWallTradeIconModel : IWallTradeFeatureIconModel {
        public static readonly BlastGameWallTradeIconModel Empty = new BlastGameWallTradeIconModel(string.Empty);

        public readonly string FeatureIconImageUrl;

        public BlastGameWallTradeIconModel(string featureIconImageUrl) {
            FeatureIconImageUrl = featureIconImageUrl;
        }
    }
}
