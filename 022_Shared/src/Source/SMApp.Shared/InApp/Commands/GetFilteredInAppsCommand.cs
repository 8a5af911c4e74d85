/*
 * Fetches in-app messages for a named filter and can tag them with a controller's view context. It
 * then stores them in the user-messages repository before returning them. The repository update is
 * marshalled through the thread environment and awaited, so callers receive the array only after
 * the update has run.
 */
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Shared.InApp.Commands
{
  public class GetFilteredInAppsCommand
  {
    private readonly IInAppApiService _inAppApiService;
    private readonly IThreadEnvironment _threadEnvironment;
    private readonly IUserMessagesRepository _userMessagesRepository;

    public GetFilteredInAppsCommand(IInAppApiService inAppApiService, IThreadEnvironment threadEnvironment, IUserMessagesRepository userMessagesRepository)
    {
      this._inAppApiService = inAppApiService;
      this._threadEnvironment = threadEnvironment;
      this._userMessagesRepository = userMessagesRepository;
    }

    public async Task<UserMessageModel[]> Execute(IControllerBase controller, string filterName, bool inControllerContext)
    {
      // A null API result becomes an empty array, and an empty array returns early without
      // touching the repository.
      UserMessageModel[] inApps = await this._inAppApiService.GetFilteredInAppsTask(filterName) ?? new UserMessageModel[0];
      if (!inApps.Any())
        return inApps;
      // Messages get the view context only when the flag is set and a controller is given;
      // otherwise they keep the context they arrived with.
      if (inControllerContext && controller != null)
      {
        foreach (UserMessageModel model in inApps)
          model.ViewContext = controller.ViewContext;
      }
      // The repository's own EmptyRemoveList is passed, so no messages are listed for removal.
      await ContextMarshaller.MarshalAsync(this._threadEnvironment, () => this._userMessagesRepository.UpdateMessages(inApps, this._userMessagesRepository.EmptyRemoveList, false));
      return inApps;
    }
  }
}
