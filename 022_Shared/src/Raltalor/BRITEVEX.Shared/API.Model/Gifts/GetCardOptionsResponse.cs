/*
 * Response payload listing card links, each tying a link to a coupon type id.
 */
using System.Diagnostics.CodeAnalysis;

namespace BRITEVEX.Shared.API.Model.Gifts
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class GetCardOptionsResponse
    {
        public PaymentOptionCard[] couponTypeLinks;
    }
}
