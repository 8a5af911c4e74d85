/*
 * Wraps the array of payment pages; Empty is one shared instance over a shared empty array, so
 * callers get zero pages instead of null.
 */
using Core.Utils;

namespace BRITEVEX.SlotoStore.Core.Model.PaymentPage
{
    public class SlotoStorePaymentPagesModel
    {
        public static readonly SlotoStorePaymentPagesModel Empty = new SlotoStorePaymentPagesModel( global::Core.Utils.Array<SlotoStorePaymentPageModel>.Empty );

        public readonly SlotoStorePaymentPageModel[] PaymentPages;

        public SlotoStorePaymentPagesModel( SlotoStorePaymentPageModel[] paymentPages )
        {
            PaymentPages = paymentPages;
        }
    }
}
