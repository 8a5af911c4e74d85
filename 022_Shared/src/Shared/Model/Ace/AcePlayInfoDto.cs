/*
 * Play info as received, holding only the popup title string.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AcePlayInfoDto
    {
        public string popupTittle;
    }
}
