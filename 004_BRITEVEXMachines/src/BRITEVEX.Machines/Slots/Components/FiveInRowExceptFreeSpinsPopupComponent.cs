/*
 * Suppresses the five-in-a-row popup while free spins are running. Outside free spins, every
 * spin-response pair is passed unchanged to the base popup handler.
 */
namespace BRITEVEX.Machines.Slots.Components
{
    using System.Threading.Tasks;
    using Evtero;
    using Evtero.Actions;
    using Evtero.Ext;
    using Evtero.Ext.Utils;
    using Evtero.Scene;
    using ReelsEngine;
    using SYDENOR.Common.Controllers.Infra.Bootstrapper;
    using Core.Controllers.Infra.Events;
    using SYDENOR.Common.Layout.Abstractions;
    using SYDENOR.Common.Layout.Abstractions.Styles;
    using SYDENOR.Common.UI.Utils;
    using BRITEVEX.Machines.Controllers.Events;
    using BRITEVEX.Machines.LogsFacade;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
    using BRITEVEX.Machines.Slots.Games.Common;
    using BRITEVEX.Machines.UI.Models;
    using BRITEVEX.Machines.UI.Panels;
    using BRITEVEX.Shared;
    using BRITEVEX.Shared.Common.Model;
    using BRITEVEX.Shared.Common.Views.Overlays;

    internal class FiveInRowExceptFreeSpinsPopupComponent : FiveInRowPopupComponent
    {
        public FiveInRowExceptFreeSpinsPopupComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, CommandFactory commandFactory)
            : base(uiFactory, loadingOverlayFactory, commandFactory)
        {
        }

        public override async Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            // The flag is read from the shared slot state when the event arrives. A response that
            // comes in during free spins is dropped rather than queued, and the base handler is
            // never awaited for it.
            if (GameEnvironment.SlotState.IsFreespins)
            {
                return;
            }

            await base.HandleEvent(current, previous);
        }
    }
}
