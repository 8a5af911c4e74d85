/*
 * Piggy bank contract: read its state, get a payment token for it, and record that its popup was
 * shown.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.PiggyBank;

namespace BRITEVEX.Shared.API
{
    public interface IPiggyBankServiceApi
    {
        Task<GetPiggyBankResponse> GetPiggyBank();

        Task<GetPiggyBankPaymentTokenResponse> GetPiggyBankPaymentToken();

        Task<MarkPiggyBankPopupShownResponse> MarkPiggyBankPopupShown();
    }
}
