/*
 * Immutable list of payment banner entries, with an empty sentinel.
 */
using Core.Utils;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class PaymentBannerModel
    {
        public static readonly PaymentBannerModel Empty = new PaymentBannerModel(Array<PaymentBannerInfoModel>.Empty);

        public readonly PaymentBannerInfoModel[] Data;

        public PaymentBannerModel(PaymentBannerInfoModel[] data)
        {
            Data = data;
        }

        /// <summary>
        /// A null array and a zero-length one both count as empty, so a model built from a missing
        /// array reports empty instead of throwing.
        /// </summary>
        public bool IsEmpty => Data == null || Data.Length == 0;
    }
}
