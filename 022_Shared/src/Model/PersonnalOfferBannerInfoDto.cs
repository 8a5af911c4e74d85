/*
 * One personal offer banner entry as deserialised: offer id, rareness, counts.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class PersonnalOfferBannerInfoDto
    {
        public string offerId;
        public int rareness;
        public int count;
        public int totalCount;
    }
}
