/*
 * Response carrying the payment token for a piggy bank purchase.
 */
namespace BRITEVEX.Shared.API.Model.PiggyBank
{
    public class GetPiggyBankPaymentTokenResponse
    {
        public string token;
    }
}
