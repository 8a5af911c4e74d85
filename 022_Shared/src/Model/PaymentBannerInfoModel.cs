/*
 * Immutable model form of the payment banner info DTO with the same four values; nothing here
 * relates Count to TotalCount or checks ranges.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class PaymentBannerInfoModel
    {
        public readonly long PageAttributeId;
        public readonly int Rareness;
        public readonly int Count;
        public readonly int TotalCount;

        public PaymentBannerInfoModel(long pageAttributeId, int rareness, int count, int totalCount)
        {
            PageAttributeId = pageAttributeId;
            Rareness = rareness;
            Count = count;
            TotalCount = totalCount;
        }
    }
}
