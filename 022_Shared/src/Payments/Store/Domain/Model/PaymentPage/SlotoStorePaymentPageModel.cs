/*
 * Groups the options shown on one payment page with the page's id and type; the page reports
 * itself used once each of its options is used.
 */
using System.Linq;
using BRITEVEX.Payments.API.Model;

namespace BRITEVEX.SlotoStore.Core.Model.PaymentPage
{
    public class SlotoStorePaymentPageModel
    {
        public readonly int PageId;
        public readonly PaymentPageType PageType;
        public readonly SlotoStoreOptionModel[] Options;

        /// <summary>
        /// All returns true for an empty array, so a page with no options counts as used.
        /// </summary>
        public bool IsUsed => Options.All( option => option.IsUsed );

        public SlotoStorePaymentPageModel( int pageId, PaymentPageType pageType, SlotoStoreOptionModel[] options )
        {
            PageId = pageId;
            PageType = pageType;
            Options = options;
        }
    }
}
