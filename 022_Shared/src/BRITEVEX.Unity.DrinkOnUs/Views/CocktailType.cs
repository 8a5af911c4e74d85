/*
 * Two-value enum, Won and Lose, with default values 0 and 1.
 */
namespace BRITEVEX.Shared.DrinksOnUs
{
    public enum CocktailType
    {
        Won,
        Lose
    }
}
