/*
 * Feature flag plus an async lookup of extra-pick rewards for a payment page type and an array of
 * option ids.
 */
using BRITEVEX.Shared.ExtraPicksIndication.Model;
using System.Threading.Tasks;

namespace BRITEVEX.Shared.ExtraPicksIndication.Service
{
    public interface IExtraPicksIndicationService
    {
        bool IsFeatureOn { get; }
        Task<PaymentExtraPickModel> GetPaymentRewards(int paymentPageType, int[] optionIds);
    }
}
