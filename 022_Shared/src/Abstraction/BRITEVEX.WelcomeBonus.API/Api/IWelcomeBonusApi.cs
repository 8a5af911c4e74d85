/*
 * Asks whether the welcome bonus applies, as a string response, and creates it.
 */
using System.Threading.Tasks;
using ApiCommunication.Network;

namespace BRITEVEX.WelcomeBonus.API.Api
{
    public interface IWelcomeBonusApi
    {
        Task<ApiResponse<string>> IsWelcomeBonusEligible();

        Task CreateWelcomeBonus();
    }
}
