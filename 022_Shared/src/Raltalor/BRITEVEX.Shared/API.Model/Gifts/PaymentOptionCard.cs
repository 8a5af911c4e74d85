/*
 * Plain record of a link type id, a link id and a coupon type id.
 */
namespace BRITEVEX.Shared.API.Model.Gifts
{
    public class PaymentOptionCard
    {
        public int linkTypeId;
        public int linkId;
        public int couponTypeId;
    }
}
