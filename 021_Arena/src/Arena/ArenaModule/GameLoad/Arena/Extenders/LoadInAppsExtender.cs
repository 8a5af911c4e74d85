/*
 * Fetches in-app message data from the API, stores it in the user messages repository and
 * publishes that repository under the "InAppsRepository" result key for later load nodes. A failed
 * fetch propagates out of Execute, and nothing is published.
 */
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.Common;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class LoadInAppsExtender : TaskResultNodeBase
    {
        private readonly IInAppApiService _inAppApiService;
        private readonly IUserMessagesRepository _userMessagesRepository;

        public LoadInAppsExtender(IInAppApiService inAppApiService, IUserMessagesRepository userMessagesRepository)
        {
            _inAppApiService = inAppApiService;
            _userMessagesRepository = userMessagesRepository;
        }

        public override async Task Execute()
        {
            await GetLoginInApps();
        }

        private async Task GetLoginInApps()
        {
            var inAppsModel = await _inAppApiService.GetInAppsTask();

            _userMessagesRepository.SetMessages(inAppsModel);

            SetResult("InAppsRepository", _userMessagesRepository);
        }
    }
}
