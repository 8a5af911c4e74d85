/*
 * One payment banner entry: page attribute id, rareness, count, total count.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class PaymentBannerInfoDto
    {
        public long pageAttributeId;
        public int rareness;
        public int count;
        public int totalCount;
    }
}
