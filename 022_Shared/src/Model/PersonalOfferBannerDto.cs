/*
 * Deserialised personal offer banner data, an array of offer info entries.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class PersonalOfferBannerDto
    {
        public PersonnalOfferBannerInfoDto[] info;
    }
}
