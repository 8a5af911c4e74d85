/*
 * Play result as received: rewards, the winning wedge id (starting at -1) and info.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceMiniGamePlayDto
    {
        public AceRewardDto[] rewards;

        public int wedgeId = -1;

        public AcePlayInfoDto info;
    }
}
