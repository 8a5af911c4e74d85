/*
 * Handles the end of free spins with a nonzero total by showing a sharing popup behind a loading
 * overlay and then resuming the state machine. If the player chose Share, it either shares a gift
 * or shows a registration reminder, depending on the login mode. It then shows the mega-win popup.
 * The bottom panel is disabled from the moment the sharing popup closes until the mega-win popup
 * finishes. Subclasses change only which popup is built, by overriding CreateSharingPopup.
 */
using System;
using System.Runtime.CompilerServices;
using Evtero;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.Views;
using BRITEVEX.Shared.Tournamania.Views;
using LoginMode = BRITEVEX.Shared.Common.Model.LoginMode;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    /// <summary>
    /// Комопонент обработки попапа об окончании фриспинров
    /// </summary>
    internal class EndFreespinsWithCoinsSharePopupComponent : EndFreespinPopupComponent
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly GameSession _gameSession;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly GiftSharingManager _giftSharingManager;
        private readonly ControllerFactory _controllerContext;
        /// <summary>
        /// A separate overlay factory from _loadingOverlayFactory: this one is used only for the
        /// registration reminder controller, while the loading one wraps the sharing popup.
        /// </summary>
        private readonly IOverlayFactory _overlayFactory;
        private readonly MachinesUIFactory _machinesUIFactory;

        /// <summary>
        /// Ctor.
        /// </summary>
        public EndFreespinsWithCoinsSharePopupComponent(GameSession gameSession, ControllerFactory controllerFactory, UIFactory uiFactory, CommandFactory commandFactory,
            MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator, MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork,
            GiftSharingManager giftSharingManager, ControllerFactory controllerContext, IOverlayFactory overlayFactory) : 
            base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUIFactory, loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _gameSession = gameSession;
            _machinesEventAggregator = machinesEventAggregator;
            _giftSharingManager = giftSharingManager;
            _controllerContext = controllerContext;
            _overlayFactory = overlayFactory;
            _machinesUIFactory = machinesUIFactory;
        }

        /// <summary>
        /// Обработчик вызывается после того как сработает статус машины
        /// </summary>
        protected override async void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // A zero total skips every popup, panel change and share, and resumes the machine at
            // once.
            if (current.TotalFreeSpins == 0)
            {
                ResumeStateMachine();
                return;
            }

            // Popups are created in the game view context here, while the mega-win popup below is
            // given the global context explicitly.
            SetViewContext(GameViewContext);
            // Execution pauses here until the sharing popup closes; the result carries how it
            // ended.
            var result = await this.CreateAndShowPopup(_loadingOverlayFactory, () => CreateSharingPopup(current));
            // Disabled here and re-enabled only after the mega-win popup at the end, so the panel
            // stays off through sharing and the mega win.
            _machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);

            // The machine resumes before sharing and the mega win, so those run while the machine
            // continues rather than blocking it.
            ResumeStateMachine();
            // Sharing runs only when the popup completed with ShareClick; an incomplete result or
            // any other choice skips it.
            if (result.IsCompleted && result.Result == SharingPopupResult.ShareClick)
            {
                // Not awaited, and the reminder it may open is started from an async void method,
                // so that reminder can still be open when the mega-win popup appears.
                ShareCoinsAfterFreeSpins(current);
            }

            await ShowMegaWinPopup(current, GlobalViewContext);
            _machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
        }

        /// <summary>
        /// Default popup with sharing enabled; FreeSpinsAmount goes in as the params and
        /// TotalFreeSpins as the spins-win value.
        /// </summary>
        protected virtual Popup<SharingPopupResult> CreateSharingPopup(SpinResponseEx current)
        {
            return _machinesUIFactory
                .CreateAndInitialize<PartitionedEndFreespinsPopup>(ResourceManager)
                .WithParams(current.FreeSpinsAmount)
                .WithSpinsWin(current.TotalFreeSpins)
                .WithSharing(true)
                .WithBgSound(true);
        }

        protected async void ShareCoinsAfterFreeSpins(SpinResponseEx current)
        {
            // Social login builds a gift sharing from the amount, the total, the profile first
            // name and the game name; Facebook login opens the reminder instead; any other mode
            // does nothing.
            if (_gameSession.LoginMode == LoginMode.Social)
            {
                var game = _gameSession.Games.GetById(GameId);

                _giftSharingManager.Share(new CompleteFreeSpinsSharing(current.FreeSpinsAmount, current.TotalFreeSpins, _gameSession.SocialNetworkProfile.FirstName, game.Name));
            }
            else if (_gameSession.LoginMode == LoginMode.Facebook)
            {
                ShowFacebookReminder();
            }
        }


        /// <summary>
        /// Returns to its caller at the first await, so callers cannot wait for the reminder to
        /// close.
        /// </summary>
        protected async void ShowFacebookReminder()
        {
            await this.CreateAndAddController<RegistrationInfoPopupController<RegistrationInfoForReminderPopup>, Unit>(
                _controllerContext, _overlayFactory);
        }
    }
}
