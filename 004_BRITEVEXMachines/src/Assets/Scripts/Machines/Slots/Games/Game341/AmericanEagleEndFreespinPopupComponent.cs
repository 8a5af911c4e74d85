/*
 * Shows the end-of-free-spins popup as an EndFreeSpinPopupWithBgSound built by the machines UI
 * factory. For as long as the component runs, it also keeps a handler attached to the
 * ParamedEntering event of the MakeRequest state.
 */
using SYDENOR.Common;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Machines.UI;
using ReelsEngine.BaseGame.StateMachine.States;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    internal class AmericanEagleEndFreespinPopupComponent : EndFreespinPopupComponent
    {
        private readonly MachinesUIFactory _machinesUiFactory;

        public AmericanEagleEndFreespinPopupComponent(GameSession gameSession, ControllerFactory controllerFactory, UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator, RegistrationReminderService registrationReminderService, MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork)
            : base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUIFactory, loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork)
        {
            // The factory is also handed to the base constructor; this copy is the one CreatePopup
            // uses.
            _machinesUiFactory = machinesUIFactory;
        }

        protected override void OnStart()
        {
            // Attached before base.OnStart and detached in OnStop before base.OnStop. Every start
            // must therefore be paired with a stop to keep exactly one subscription.
            GameEnvironment.GameStateMachine.MakeRequest.ParamedEntering += MakeRequestOnParamedEntering;
            base.OnStart();
        }

        protected override void OnStop()
        {
            GameEnvironment.GameStateMachine.MakeRequest.ParamedEntering -= MakeRequestOnParamedEntering;
            base.OnStop();
        }

        private void MakeRequestOnParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
        }

        /// <summary>
        /// Fills the popup from the response: FreeSpinsAmount cast to int as the first parameter
        /// with the other two left null, TotalFreeSpins as the spins won, and background sound
        /// switched on.
        /// </summary>
        protected override Popup<Evtero.Unit> CreatePopup(SpinResponseEx current)
        {
            var popup = _machinesUiFactory.CreateAndInitialize<EndFreeSpinPopupWithBgSound>(ResourceManager)
                .WithParams((int)current.FreeSpinsAmount, null, null)
                .WithSpinsWin(current.TotalFreeSpins)
                .WithBgSound(true);

            return popup;
        }
    }
}
