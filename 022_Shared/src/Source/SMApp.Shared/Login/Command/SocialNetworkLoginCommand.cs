/*
 * Event bus command that finds the orchestrator controller tagged with the request's root name and
 * creates a SocialNetworkLoginController under it, with the request's Source. It then awaits the
 * controller's outcome. A completed outcome becomes the command's Result. If the root is not
 * found, an error is logged and Result is left unset.
 */
using Core;
using EventBus;
using EventBus.Extensions.Commands;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Orchestrator.Registration;
using SocialNetwork.Features;
using System;
using System.Threading.Tasks;
using XLog;

namespace BRITEVEX.Shared.Login.Command
{
  public class SocialNetworkLoginCommand : EventBusCommand<SocialNetworkLoginParams>
  {
    private static readonly Logger Log = LogManager.Default.GetLogger(nameof (SocialNetworkLoginCommand), null);
    private readonly ModulesOrchestrator _orchestrator;
    private readonly IOverlayFactory _overlayFactory;
    private readonly IControllerFactory _controllerFactory;

    public SocialNetworkLoginCommand(ModulesOrchestrator orchestrator, IOverlayFactory overlayFactory, IControllerFactory controllerFactory, ResponseWithTopic responseWithTopic, IEventBusService busService)
      : base(responseWithTopic, busService)
    {
      this._orchestrator = orchestrator;
      this._overlayFactory = overlayFactory;
      this._controllerFactory = controllerFactory;
    }

    protected override async Task ProcessCommand(
      SocialNetworkLoginParams param)
    {
      var controller = this._orchestrator.GetByTag(param.RootName);
      if (controller != null)
      {
        // No view context is passed, and the cancellation token is the default one, so this wait
        // cannot be cancelled from here.
        SYDENOR.Common.UI.OperationResult<SocialNetworkUserInfo> result = await ControllerExtensions.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(controller, this._controllerFactory, this._overlayFactory, (Action<SocialNetworkLoginController>) (c => c.Source = param.Source), (Action) null, (SYDENOR.Common.UI.IViewContext) null, new System.Threading.CancellationToken());
        // A result that did not complete leaves Result at its default.
        if (result.IsCompleted)
          this.Result = result.Result;
      }
      else
        SocialNetworkLoginCommand.Log.Error("Root " + param.RootName + " for social login didn't find. Source: " + param.Source, null);
    }
  }
}
