/*
 * Deserialised payment banner data as an array of info entries.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class PaymentBannerDto
    {
        public PaymentBannerInfoDto[] info;
    }
}
