/*
 * Short game info as received, carrying the card id.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceMiniGameShortInfoDto
    {
        public int cardId;
    }
}
