/*
 * Sends in-app user detail data through the user details API and returns the API's response result
 * unchanged; any exception from the call reaches the caller.
 */
namespace BRITEVEX.Shared.InApp.Commands
{
    using System.Threading.Tasks;
    using BRITEVEX.Shared.API;
    using BRITEVEX.Shared.API.Model.InApp;

    public class SendUserInfoDetailsCommand
    {
        private readonly InAppUserDetailsApi _userDetailApi;

        public SendUserInfoDetailsCommand(InAppUserDetailsApi userDetailApi)
        {
            _userDetailApi = userDetailApi;
        }

        public async Task<InAppUserInfoDetailResponse.ResponseResult> Execute(InAppUserInfoDetailVO data)
        {
            return await _userDetailApi.SendUserDetail(data);
        }
    }
}
