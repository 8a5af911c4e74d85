/*
 * Data holder for a piggy bank payment token read from a response.
 */
namespace BRITEVEX.PiggyBank.API.Api.Dto
{
    public class GetPiggyBankPaymentTokenResponse
    {
        public string token;
    }
}
