/*
 * Card kinds with explicit codes 0 to 6. Unknown is 0, so it is the default value.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public enum SlotoCardType
    {
        Unknown = 0,
        Simple = 1,
        Gold = 2,
        Ace = 3,
        Puzzle = 4,
        GoldBonus = 5,
        Shiny = 6
    }
}
