/*
 * Short ace game entry as received: game id and an info object with the card id.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceMiniGameShortDto
    {
        public string gameId;
        public AceMiniGameShortInfoDto info;
    }
}
