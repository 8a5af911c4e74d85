/*
 * Fetches in-app messages for a trigger event type and optional value, and may overwrite their
 * display settings. If at least one message comes back, the command queues an update of the
 * messages repository through the thread environment. Execute does not wait on that queued update.
 */
using Evtero.Threading;
using SYDENOR.Common.Utils;
using BRITEVEX.InApp.API.Common;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.Shared.API;
using System.Linq;
using System.Threading.Tasks;
using InAppEventType = BRITEVEX.InApp.API.Model.InAppEventType;

namespace BRITEVEX.Shared.InApp.Commands
{
  public class PullUserMessagesForSpecifiedTriggerCommand
  {
    private readonly InAppApiService _inAppApiService;
    private readonly IThreadEnvironment _threadEnvironment;
    private readonly IUserMessagesRepository _userMessagesRepository;

    public PullUserMessagesForSpecifiedTriggerCommand(InAppApiService inAppApiService, IThreadEnvironment threadEnvironment, IUserMessagesRepository userMessagesRepository)
    {
      this._inAppApiService = inAppApiService;
      this._threadEnvironment = threadEnvironment;
      this._userMessagesRepository = userMessagesRepository;
    }

    /// <summary>
    /// eventValue and inAppModelSettings are optional, and a null value for either is allowed.
    /// </summary>
    public async Task Execute(InAppEventType inAppEventType, string eventValue = null, InAppModelSettings inAppModelSettings = null)
    {
      UserMessageModel[] inApps = await this._inAppApiService.GetInAppsTask(inAppEventType, eventValue);
      // When settings are given, all four fields of every message are overwritten, including with
      // null or zero values from the settings object.
      if (inAppModelSettings != null)
        inApps.Each<UserMessageModel>((System.Action<UserMessageModel>) (model =>
        {
          model.AutoCloseTimeInMilliseconds = inAppModelSettings.AutoCloseTimeInMilliseconds;
          model.ViewContext = inAppModelSettings.CustomViewContext;
          model.ShowingBehaviour = inAppModelSettings.CustomShowingBehavior;
          model.OverlayFactory = inAppModelSettings.CustomOverlayFactory;
        }));
      // An empty result leaves the repository untouched.
      if (!inApps.Any<UserMessageModel>())
        return;
      // EmptyRemoveList means no existing messages are removed, only the fetched ones are added or
      // updated.
      this._threadEnvironment.MarshalAsync((System.Action) (() => this._userMessagesRepository.UpdateMessages(inApps, this._userMessagesRepository.EmptyRemoveList, false)));
    }
  }
}
