/*
 * Reacts to the end of a bonus game by running a chain of follow-up steps before the slot state
 * machine goes on. HandleEvent spots a BonusGameEndedEvent and starts Process without awaiting it,
 * so the base handler runs at once while the steps continue asynchronously. Process shows the mega
 * win popup outside free spins, offers rate-us when nothing was won, shows the registration
 * reminder, then clears the bonus flag, raises BonusEnded and resumes the state machine. Between
 * steps it checks StopToken and quits early when cancellation was requested.
 */
using System;
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SM.Gui.Assets;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.RateUs;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.Views;
using SYDENOR.Common.UI;
using SM.Client.Common.HttpManager;
using SYDENOR.Common.UI.ControllerLock;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components.Composite {
    class EndBonusCompositeEventHandler : SlotComponentBase {
        private readonly ControllerFactory _controllerFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly MegaWinPopupComponent _megaWinComponent;
        private readonly CommandFactory _commandFactory;
        private readonly MachinesEventAggregator _eventAggregator;

        /// <summary>
        /// With this constructor _controllerFactory and _overlayFactory stay null, so Process takes
        /// the rate-us command path instead of creating a controller.
        /// </summary>
        public EndBonusCompositeEventHandler(MegaWinPopupComponent megaWinComponent, CommandFactory commandFactory,
                                             MachinesEventAggregator eventAggregator) {
            _megaWinComponent = megaWinComponent;
            _commandFactory = commandFactory;
            _eventAggregator = eventAggregator;
        }

        /// <summary>
        /// With this constructor _eventAggregator stays null, so the null-conditional BonusEnded
        /// raise in Process is skipped.
        /// </summary>
        public EndBonusCompositeEventHandler(ControllerFactory controllerFactory, IOverlayFactory overlayFactory,
                                             MegaWinPopupComponent megaWinComponent, CommandFactory commandFactory) {
            _controllerFactory = controllerFactory;
            _overlayFactory = overlayFactory;
            _megaWinComponent = megaWinComponent;
            _commandFactory = commandFactory;
        }


        protected override bool HandleEvent(IEvent e) {
            var bonusGameEndedEvent = e as BonusGameEndedEvent;
            if (bonusGameEndedEvent != null) {
                // Not awaited: Process is async void, so the event is passed to the base handler
                // below while the popups are still pending.
                Process(bonusGameEndedEvent);
            }

            return base.HandleEvent(e);
        }

        private async void Process(BonusGameEndedEvent e) {
            if (!GameEnvironment.SlotState.IsFreespins) {
                // During free spins the popup is skipped and the flow goes straight on to the next
                // step.
                await _megaWinComponent.ShowPopup(e.WinType, e.WinAmount);
            }

            // Rate-us is offered only when the bonus produced no win type; a result of
            // WinType.None enters this block, and any other win type skips it.
            if (e.WinType == WinType.None) {
                {
                    var token = StopToken;
                    if (token.IsCancellationRequested) {
                        return;
                    }
                }

                // A non-null factory means the second constructor was used, so the rate-us
                // controller is created and awaited directly; otherwise the check runs as a
                // command from the command factory.
                if (_controllerFactory != null) {
                    var operationResult =
                        await this.CreateAndAddController<RateUsController, bool>(_controllerFactory, _overlayFactory);
                } else {
                    await _commandFactory.Get<BRITEVEX.Contracts.RateUs.IRateUsCheckCommand>().Execute(this);
                }
            }

            {
                var token = StopToken;
                if (token.IsCancellationRequested) {
                    return;
                }
            }

            // Runs for every bonus end that has not been cancelled, tagged with the
            // FinishBonusGame trigger and the finish-bonus-game label.
            await _commandFactory.Get<RegistrationReminderCommand>().Execute<RegistrationInfoWithDevicesPopup>(this,
                                                                                                               RegistrationReminderTriggers
                                                                                                                   .
                                                                                                                   FinishBonusGame,
                                                                                                               "finish-bonus-game");

            // A cancellation at this or any earlier check returns before the flag is cleared and
            // before Resume, so the state machine is not continued from here.
            if (StopToken.IsCancellationRequested) {
                return;
            }


            // Cleared before BonusEnded is raised and the machine resumes, so listeners and later
            // states already see the response with IsBonus off.
            StateMachine.Bonus.CurrentResponse.IsBonus = false;
            _eventAggregator?.BonusEnded.Raise();
            StateMachine.Resume();
        }
    }
}
