/*
 * Response shape holding a single BACKGROUND string for offer assets.
 */
namespace BRITEVEX.Shared.PersonalOffersV2.Model.Dto
{
    public class OfferAssetsResponse
    {
        public string BACKGROUND;
    }
}
