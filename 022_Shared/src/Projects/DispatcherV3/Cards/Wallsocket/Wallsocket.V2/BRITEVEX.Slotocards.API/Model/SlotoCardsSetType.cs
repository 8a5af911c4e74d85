/*
 * Set kinds. Regular is 0, so it is the default value.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public enum SlotoCardsSetType
    {
        Regular,
        Puzzle
    }
}
