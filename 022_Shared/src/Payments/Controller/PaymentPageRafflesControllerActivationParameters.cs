using BRITEVEX.Payments.API.Model;
using BRITEVEX.Shared.Payments.View;

namespace BRITEVEX.Shared.Payments.Controller
{
    public class PaymentPageRafflesControllerActivationParameters
    {
        public PaymentPagePopup PaymentPagePopup { get; set; }
        public PaymentPage<BonusData> PaymentPageModel { get; set; }
    }
}
