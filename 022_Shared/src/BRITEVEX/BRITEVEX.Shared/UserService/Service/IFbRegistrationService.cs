/*
 * Registers a user from an access token and returns a RegisterResponse asynchronously.
 */
using System.Threading.Tasks;
using BRITEVEX.Shared.UserService.Api.Dto;

namespace BRITEVEX.Shared.UserService.Service
{
    public interface IFbRegistrationService
    {
        Task<RegisterResponse> Register(string accessToken);
    }
}
