/*
 * Wedge info as received, carrying only the icon id string.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceGameWedgeInfoDto
    {
        public string iconId;
    }
}
