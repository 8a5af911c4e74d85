/*
 * Enum of seven cocktail kinds numbered 0 to 6, plus Unknown at 7.
 */
namespace BRITEVEX.Shared.DrinksOnUs
{
    public enum CocktailTypes
    {
        BloodyMary,
        WhiteRussian,
        CubaLibre,
        Daiquiri,
        LongIsland,
        Margarita,
        PinaColada,
        Unknown
    }   
}
