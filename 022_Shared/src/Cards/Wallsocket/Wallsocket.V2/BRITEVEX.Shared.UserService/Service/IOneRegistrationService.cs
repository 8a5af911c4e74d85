/*
 * Registers with a one id string and returns a RegisterResponse asynchronously.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.UserService.Api.Dto;

namespace BRITEVEX.Shared.UserService.Service
{
    public interface IOneRegistrationService
    {
        Task<RegisterResponse> Register(string oneId);
    }
}
