/*
 * Wedge as received: numeric id plus an info object holding the icon id.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceGameWedgeDto
    {
        public int wedgeId;

        public AceGameWedgeInfoDto info;
    }
}
