/*
 * Preview as received: wedge DTOs and the game id.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceMiniGamePreviewDto
    {
        public AceGameWedgeDto[] wedges;
        public string gameId;
    }
}
