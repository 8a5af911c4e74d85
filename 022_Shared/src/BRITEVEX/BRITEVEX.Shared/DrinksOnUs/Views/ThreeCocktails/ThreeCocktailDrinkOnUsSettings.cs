/*
 * Holds fixed settings for the three-shaker cocktail bonus scene and the bonus types it handles.
 */
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Features.Api.Bonus;

namespace BRITEVEX.Shared.DrinksOnUs.Views.ThreeCocktails
{
    /// <summary>
    /// Контанты сцены DOU
    /// </summary>
    public static class DrinkOnUsConstants
    {
        /// <summary>
        /// Список игр
        /// </summary>
        public static BonusTypeId[] SupportedBonuses
        {
            get
            {
                // A new array is built on each read, so a caller that changes its copy does not
                // affect later reads.
                return new[]
                {
                    BonusTypeId.DrinksOnUs,
                    BonusTypeId.DrinksOnUsExtra
                };
            }
        }
        
    }
    
    /// <summary>
    /// Контанты сцены DOU
    /// </summary>
    public class ThreeCocktailDrinkOnUsSettings : IDrinkOnUsSettings
    {
        public int ShakersCount
        {
            // The scene has three shaker slots, Shaker1 to Shaker3, which AddShaker fills by
            // zero-based index.
            get { return 3; }
        }

        public int SceneTag
        {
            get { return 0; }
        }

        public bool NewDesignEnabled
        {
            get { return false; }
        }

        public string AssetTag
        {
            get
            {
                return "cocktail_bonus_minigame";
            }
        }
    }
}
