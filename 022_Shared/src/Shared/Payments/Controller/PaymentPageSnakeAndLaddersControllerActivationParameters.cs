/*
 * Bundles the popup view and payment page model that PaymentPageSnakeAndLaddersController reads in
 * its constructor.
 */
using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.Payments.View.V3;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class PaymentPageSnakeAndLaddersControllerActivationParameters
    {
        public PaymentPagePopup PaymentPagePopup { get; set; }
        public PaymentPage<BonusData> PaymentPageModel { get; set; }
    }
}
