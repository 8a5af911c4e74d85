/*
 * Builds the drinks-on-us settings object for a bonus type and remembers the last one it built.
 * The plain type gets the three-cocktail settings and every other type gets the seven-cocktail
 * settings. Active is null until Create has run.
 */
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Shared.DrinksOnUs.Views;
using BRITEVEX.Shared.DrinksOnUs.Views.SevenCocktails;
using BRITEVEX.Shared.DrinksOnUs.Views.ThreeCocktails;

namespace BRITEVEX.Shared.DrinksOnUs.Model 
{
    public class DrinkOnUsSettingsFactory
    {
        private IDrinkOnUsSettings _settings;

        public IDrinkOnUsSettings Active => _settings;

        public IDrinkOnUsSettings Create(BonusTypeId bonusType)
        {
            if (bonusType == BonusTypeId.DrinksOnUs)
            {
                _settings = new ThreeCocktailDrinkOnUsSettings();
            }
            else
            {
                _settings = new SevenCocktailsDrinkOnUsSettings();
            }

            return _settings;
        }
    }
}
