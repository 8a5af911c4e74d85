/*
 * Album completion bonus; adds nothing to the shared completion fields.
 */
namespace BRITEVEX.Bonuses.API.Models.SlotoCards
{
    public class SlotoCardsAlbumCompletionBonus : SlotoCardsCompletionBonus
    {
    }
}
