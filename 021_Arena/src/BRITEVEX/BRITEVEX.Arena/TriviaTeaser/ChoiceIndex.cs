/*
 * Enumerates the trivia teaser choices: false, true, and close.
 */
namespace BRITEVEX.Arena.TriviaTeaser
{
    public enum ChoiceIndex
    {
        False,
        True,
        Close,
    }
}
