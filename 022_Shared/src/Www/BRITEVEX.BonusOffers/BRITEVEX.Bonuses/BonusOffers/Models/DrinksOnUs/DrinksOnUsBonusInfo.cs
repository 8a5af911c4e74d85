/*
 * Data shapes for a cocktail bonus: an amount wrapper, bonus info listing won and lost cocktails
 * with the maximum multiplier and selected index, and per-cocktail id, multiplier and extra flag.
 */
namespace BRITEVEX.Bonuses.API.Models.DrinksOnUs {

    public class DrinksOnUsBonusAmountInfo {

        public DrinksOnUsAdditionalData additionalData;

    }

    public class DrinksOnUsAdditionalData {

        public double amount;
    }

    public class DrinksOnUsBonusInfo : BonusInfoBase {

        public double maxMultiplier;

        public CocktailInfo[] wonCocktails;

        public CocktailInfo[] lostCocktails;

        public int selectedIndex;

    }

    public class CocktailInfo {

        public int cocktailId;

        public double multiplier;

        public bool extraCocktail;

    }

}
