/*
 * Bundles what a popup command reads: the loading overlay and machine UI factories, the
 * controller, a function that yields a stop CancellationToken, the share action with its sharing
 * settings, whether to use the global view context, and a default showing behavior.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Sharing.API.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent.Contracts
{
    public interface IShowPopupCommandContext
    {
        IOverlayFactory LoadingOverlayFactory { get; }
        MachinesUIFactory MachineUiFactory { get; }
        ControllerBase Controller { get; }
        Func<CancellationToken> StopTokenSource { get; }
        Func<ISharing, Task<ShareResult>> ShareAction { get; }
        MachinePopupSharingSettings MachinePopupSharingSettings { get; }
        bool IsUseGlobalViewContext { get; }
        IShowingBehavior<AbstractNode> DefaultShowingBehavior { get; }
    }
}
