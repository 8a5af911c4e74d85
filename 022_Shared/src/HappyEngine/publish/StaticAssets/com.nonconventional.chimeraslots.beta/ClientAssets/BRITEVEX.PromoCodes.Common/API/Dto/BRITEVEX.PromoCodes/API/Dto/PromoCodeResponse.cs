/*
 * Response container that holds the array of promo code items.
 */
namespace BRITEVEX.PromoCodes.API.Dto
{
    public class PromoCodeResponse
    {
        public PromoCodeItem[] promocodesInfo;
    }
}
