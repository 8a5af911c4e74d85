/*
 * Single async call that returns the piggy bank payment token response DTO.
 */
using BRITEVEX.PiggyBank.API.Api.Dto;
using System.Threading.Tasks;

namespace BRITEVEX.PiggyBank.API.Api
{
    public interface IPiggyBankServiceApi
    {
        Task<GetPiggyBankPaymentTokenResponse> GetPiggyBankPaymentToken();
    }
}
