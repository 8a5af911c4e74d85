/*
 * Response carrying the transaction id of a completed offer purchase.
 */
namespace BRITEVEX.Shared.API.Model.PersonalOffers
{
    public class PurchaseOfferResponse
    {
        public long tran_id;
    }
}
