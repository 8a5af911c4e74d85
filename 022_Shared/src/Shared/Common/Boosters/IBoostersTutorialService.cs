/*
 * Reports whether the second booster tutorial step may show, and asynchronously builds that step
 * for a payment page popup.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.Payments.View;

namespace BRITEVEX.Shared.Boosters
{
    public interface IBoostersTutorialService
    {
        bool CanShowSecondStep { get; }
        Task<IBoostersTutorialStep> GetSecondStep(PaymentPagePopup paymentPagePopup);
    }
}
