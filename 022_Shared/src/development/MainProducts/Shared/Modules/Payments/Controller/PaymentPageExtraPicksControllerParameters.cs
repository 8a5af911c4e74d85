/*
 * Carries the payment page popup and its page model into PaymentPageExtraPicksController, which
 * reads both properties in its constructor.
 */
using JetBrains.Annotations;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.Payments.View.V3;

#pragma warning disable 4014

namespace BRITEVEX.Shared.Payments.Controller
{
    [UsedImplicitly]
    public class PaymentPageExtraPicksControllerParameters  
    {
        [UsedImplicitly]
        public PaymentPagePopup PaymentPagePopup { get; set; }

        [UsedImplicitly]
        public PaymentPage<BonusData> PaymentPageModel { get; set; }
    }
}
