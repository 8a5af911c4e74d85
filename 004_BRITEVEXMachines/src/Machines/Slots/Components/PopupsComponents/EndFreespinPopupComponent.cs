/*
 * Shows the end-of-free-spins summary popup when the state machine enters its EndOfFreeSpins
 * state, then runs a chain of sharing, mega-win and registration-reminder popups. OnStart
 * subscribes the handler and OnStop removes it. When the handler runs, the summary popup is
 * awaited first. The bottom panel is then disabled and the state machine resumed, so play
 * continues while the rest of the chain runs in the global view context. The chain holds a lock on
 * that context and checks StopToken between awaits. The panel is re-enabled once the chain
 * returns, whether it finished or stopped early.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Evtero;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Resources;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Machines.UI.Popups.ShareFreespins;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Controller;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
    using BRITEVEX.Shared.RegistrationReminders.Views;

    internal class EndFreespinPopupComponent : SlotComponentBase
    {
        private readonly ISocialNetwork _socialNetwork;
        private readonly GameSession _gameSession;
        private readonly ControllerFactory _controllerFactory;
        private readonly UIFactory _uiFactory;
        private readonly CommandFactory _commandFactory;
        private readonly MachinesUIFactory _machinesUIFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        /// <summary>
        /// Used only by ShowMegaWinPopup, near the end of the sharing chain.
        /// </summary>
        private readonly MegaWinPopupComponent _megaWinComponent;

        public EndFreespinPopupComponent(GameSession gameSession, ControllerFactory controllerFactory, UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator, MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork)
        {
            this._socialNetwork = socialNetwork;
            this._gameSession = gameSession;
            this._controllerFactory = controllerFactory;
            this._uiFactory = uiFactory;
            this._commandFactory = commandFactory;
            this._machinesUIFactory = machinesUIFactory;
            this._loadingOverlayFactory = loadingOverlayFactory;
            this._machinesEventAggregator = machinesEventAggregator;
            this._megaWinComponent = megaWinComponent;
        }

        protected override void OnStart()
        {
            // The handler receives the current and the previous spin response; this subscription
            // is paired with the removal in OnStop.
            this.StateMachine.EndOfFreeSpins.ParamedEntered += this.OnEndOfFreeSpinsEntered;
        }

        protected override void OnStop()
        {
            this.StateMachine.EndOfFreeSpins.ParamedEntered -= this.OnEndOfFreeSpinsEntered;
        }

        /// <summary>
        /// Being async void, the handler returns to the event raiser at its first await. Every
        /// branch that returns normally calls ResumeStateMachine.
        /// </summary>
        protected virtual async void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // With no free spins awarded there is nothing to summarize, so the handler resumes at
            // once and skips the sharing chain as well.
            if (current.TotalFreeSpins == 0)
            {
                this.ResumeStateMachine();
                return;
            }

            this.SetViewContext(this.GameViewContext);

            // The factory is passed as a lambda so the popup is built inside CreateAndShowPopup,
            // under the loading overlay; the await lasts until the popup finishes.
            await this.CreateAndShowPopup(this._loadingOverlayFactory, () => this.CreatePopup(current));

            this._machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
            
            this.ResumeStateMachine();

            await this.ShowSharingPopups(current);

            this._machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
        }

        protected virtual void ResumeStateMachine()
        {
            this.StateMachine.Resume();
        }

        /// <summary>
        /// Passes FreeSpinsAmount as the total win and TotalFreeSpins as the spin count; subclasses
        /// override this only to swap the popup type.
        /// </summary>
        protected virtual Popup<Unit> CreatePopup(SpinResponseEx current)
        {
            return this._machinesUIFactory.CreateAndInitialize<EndFreeSpinPopup>(this.ResourceManager)
                .WithTotalWin(current.FreeSpinsAmount)
                .WithSpinsWin(current.TotalFreeSpins);
        }

        /// <summary>
        /// The component may be stopped during any await, so StopToken is checked again after each
        /// wait and the chain quietly ends when it is set.
        /// </summary>
        protected async Task ShowSharingPopups(SpinResponseEx current)
        {
            if (this.StopToken.IsCancellationRequested)
            {
                return;
            }

            // Facebook users need feed-posting permission, and without it the whole chain is
            // skipped, including the mega-win and reminder popups. Other login modes skip this
            // check.
            if (this._gameSession.LoginMode == LoginMode.Facebook)
            {
                var hasPublishPermissions = await this._socialNetwork.HasPermission(SocialNetworkPermission.PostInFeed);

                if (!hasPublishPermissions)
                {
                    return;
                }
            }

            if (this.StopToken.IsCancellationRequested)
            {
                return;
            }

            this.SetViewContext(this.GlobalViewContext);

            // The lock is held across the remaining popups and is released in the finally block,
            // also on the early returns inside try.
            var globalContext = await this.GlobalViewContext.Lock();

            try
            {
                if (this.StopToken.IsCancellationRequested)
                {
                    return;
                }

                var result = await this.CreateAndShowPopup(this._loadingOverlayFactory, () => this._uiFactory.CreateAndInitialize<ShareFreespinsPopup>(), viewContext: globalContext);

                // Sharing continues only if the popup completed and the user chose CloseAndShare.
                // Facebook users then send a FreeSpinsSharing gift, and other users get the
                // registration popup for sharing through gifts.
                if (result.IsCompleted && result.Result == SharingPopupResult.CloseAndShare)
                {
                    if (this._gameSession.LoginMode == LoginMode.Facebook)
                    {
                        await this.CreateAndAddController<SendGiftController, string[]>(this._controllerFactory, this._loadingOverlayFactory, c => c.GiftType = CouponType.FreeSpinsSharing, viewContext: globalContext);
                    }
                    else
                    {
                        await this.CreateAndAddController<RegistrationInfoPopupController<RegistrationInfoForSharingPopup>, Unit>(this._controllerFactory, this._loadingOverlayFactory, c => c.Sharing = SharingThroughSendingGifts.Instance, viewContext: globalContext);
                    }
                }

                if (this.StopToken.IsCancellationRequested)
                {
                    return;
                }

                // Runs whether or not the user shared.
                await this.ShowMegaWinPopup(current, globalContext);

                await this._commandFactory.Get<RegistrationReminderCommand>().Execute<RegistrationInfoWithDevicesPopup>(this, RegistrationReminderTriggers.FeatureWithRestrictions, "finish-free-spins", globalContext);
            }
            finally
            {
                globalContext?.Dispose();
            }
        }

        /// <summary>
        /// Shows the mega-win popup with the response's WinType and its FreeSpinsAmount as the
        /// amount.
        /// </summary>
        protected virtual Task ShowMegaWinPopup(SpinResponseEx response, IViewContext viewContext)
        {
            return this._megaWinComponent.ShowPopup(response.WinType, response.FreeSpinsAmount, false, viewContext);
        }
    }
}
