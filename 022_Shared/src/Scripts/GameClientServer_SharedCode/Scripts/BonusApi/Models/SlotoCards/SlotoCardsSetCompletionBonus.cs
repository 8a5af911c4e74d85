/*
 * Set completion bonus; adds the set id to the album fields.
 */
namespace BRITEVEX.Bonuses.API.Models.SlotoCards
{
    public class SlotoCardsSetCompletionBonus : SlotoCardsCompletionBonus
    {
        public int collectiblesSetId;
    }
}
