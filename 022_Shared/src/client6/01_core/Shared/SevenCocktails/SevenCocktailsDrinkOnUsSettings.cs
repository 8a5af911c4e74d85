/*
 * Fixed settings for the seven-shaker variant: seven shakers, scene tag 1, its own asset tag and
 * the new-design flag turned on.
 */
using BRITEVEX.Shared.DrinksOnUs.Views;

namespace BRITEVEX.Shared.DrinksOnUs.Views.SevenCocktails
{
    public class SevenCocktailsDrinkOnUsSettings : IDrinkOnUsSettings
    {
        public int ShakersCount => 7;

        public int SceneTag => 1;

        public string AssetTag => "cocktail_bonus_minigame_new";

        public bool NewDesignEnabled => true;
    }
}
