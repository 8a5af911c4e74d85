/*
 * Response with current tier id, nullable next tier id and loyalty points.
 */
namespace BRITEVEX.Trs.API.Model.Dto
{
    public class GetUserTierInfoResponse 
    {
        public int currentTierId;
        public int? nextTierId;
        public long loyaltyPoints;
    }
}
