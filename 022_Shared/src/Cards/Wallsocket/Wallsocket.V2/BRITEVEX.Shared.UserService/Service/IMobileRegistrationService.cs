/*
 * Registers with no arguments and returns a RegisterResponse asynchronously.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.UserService.Api.Dto;

namespace BRITEVEX.Shared.UserService.Service
{
    public interface IMobileRegistrationService
    {
        Task<RegisterResponse> Register();
    }
}
