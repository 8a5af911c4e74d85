/*
 * Shared base for set and album completion bonuses: album run number and album id.
 */
namespace BRITEVEX.Bonuses.API.Models.SlotoCards
{
    public class SlotoCardsCompletionBonus : BonusInfoBase
    {
        public int collectiblesAlbumRunNumber;
        public int collectiblesAlbumId;
    }
}
