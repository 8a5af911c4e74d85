/*
 * Overload of ShowSuccessPopupWithDrinkOnUs without one numeric argument. It passes 0 for that
 * argument, between clubPoints and viewContext, and forwards everything else unchanged.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;

namespace BRITEVEX.Payments.API.Contracts.View
{
    public static class PaymentPopupsExtensions
    {
        public static Task ShowSuccessPopupWithDrinkOnUs(this IPaymentPopups paymentPopups, IControllerBase controller,
            double coinsAmount, double cost, long srPoints, double clubPoints, IViewContext viewContext,
            bool purchaseWithStamp = false)
        {
            return paymentPopups.ShowSuccessPopupWithDrinkOnUs(controller, coinsAmount, cost, srPoints, clubPoints, 0,
                viewContext, purchaseWithStamp);
        }
    }
}
