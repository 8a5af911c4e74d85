/*
 * Builds the end-of-free-spins sharing popup from the current spin response. It passes in the
 * total win, the spin count and whether sharing is offered, and starts the checkbox from the saved
 * sharing preference.
 */
using BRITEVEX.Machines.Networking.Model;
using SYDENOR.Common.View;
using Core;
using Core.API.ServerCommands;
using Core.Controllers.Infra.Events;
using Core.Controllers.Infra.Model;
using Core.OfflineEvents;
using Core.Utils;
using EventBus;
using Evtero.Fsm;
using Evtero.Scene;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.UI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.CommonViews.Contracts.Dto;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using SM.SlotStateMachine.Machine;
using SM.SlotStateMachine.Machine.StringEvents;
using SM.SlotStateMachine.Machine.WaitKeyState;
using SM.SlotStateMachine.Machine.WinBoardState;
using SM.SlotStateMachine.Models;
using SM.SoundManager.Core;
using SM.SoundManager.Core.Projects;
using SM.Sound.Projects.Core;
using SM.SoundManager.Core.Model;
using Evtero.Scene.V3;
using Evtero.Space;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    internal class ShareEndFreespinPopupComponent : V3.EndFreespinsWithCoinsSharePopupComponent
    {
        public ShareEndFreespinPopupComponent(EndFreespinsWithCoinsSharePopupComponentHolder componentHolder) : base(
            componentHolder)
        {
        }

        protected override PopupV3<SharingPopupResult> CreateSharingPopup(SpinResponseEx current,
            SpinResponseEx previous)
        {
            return MachinesUIFactory.CreateAndInitialize<ShareEndFreespinPopup>()
                .WithParams(
                    current.FreeSpinsAmount,
                    current.TotalFreeSpins,
                    StateMachine.MakeRequest.PreviousResponse != null && StateMachine.MakeRequest.PreviousResponse.GiftFreeSpins == 0 && current.FreeSpinsAmount > 0.01
                ).WithSharingState(MachinePopupSharingSettings.MachinePopupSharingEnabled.Value);
        }
    }
}
