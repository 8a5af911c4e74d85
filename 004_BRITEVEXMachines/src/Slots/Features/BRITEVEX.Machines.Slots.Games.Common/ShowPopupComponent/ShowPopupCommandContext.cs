/*
 * Bundle of the services and settings a show-popup command builder needs, settable only by its
 * constructor. ShowPopupComponent creates a fresh one for each popup event and passes itself as
 * Controller.
 */
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts;
using BRITEVEX.Machines.Settings;
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent
{
  public class ShowPopupCommandContext : IShowPopupCommandContext
  {

    public IOverlayFactory LoadingOverlayFactory { get; private set; }
    public MachinesUIFactory MachineUiFactory { get; private set; }
    public ControllerBase Controller { get; private set; }
    /// <summary>
    /// Held as a function rather than a token, so commands read the stop token at the moment they
    /// execute.
    /// </summary>
    public Func<CancellationToken> StopTokenSource { get; private set; }
    /// <summary>
    /// Callback that popups use to share. ShowPopupComponent supplies its Share method, which
    /// dispatches a SlotShareEvent and returns the result task.
    /// </summary>
    public Func<ISharing, Task<ShareResult>> ShareAction { get; private set; }
    public MachinePopupSharingSettings MachinePopupSharingSettings { get; private set; }
    public IViewContext GameViewContext { get; private set; }
    public bool IsUseGlobalViewContext { get; private set; }
    /// <summary>
    /// Null when the global view context is not used; builders may pass it on to
    /// ShowUnitPopupCommand.
    /// </summary>
    public IShowingBehavior<AbstractNode> DefaultShowingBehavior { get; private set; }
    /// <summary>
    /// Optional, and null when no root scene is given.
    /// </summary>
    public ContainerNode RootScene { get; private set; }

    public ShowPopupCommandContext(IOverlayFactory loadingOverlayFactory, MachinesUIFactory machineUiFactory,
        ControllerBase controller, Func<CancellationToken> stopTokenSource, Func<ISharing, Task<ShareResult>> shareAction,
        MachinePopupSharingSettings machinePopupSharingSettings, IViewContext gameViewContext, bool isUseGlobalViewContext,
        IShowingBehavior<AbstractNode> showingBehavior, ContainerNode rootScene = null)
    {
      LoadingOverlayFactory = loadingOverlayFactory;
      MachineUiFactory = machineUiFactory;
      Controller = controller;
      StopTokenSource = stopTokenSource;
      ShareAction = shareAction;

      MachinePopupSharingSettings = machinePopupSharingSettings;
      GameViewContext = gameViewContext;
      IsUseGlobalViewContext = isUseGlobalViewContext;
      DefaultShowingBehavior = showingBehavior;
      RootScene = rootScene;
    }
  }
}
