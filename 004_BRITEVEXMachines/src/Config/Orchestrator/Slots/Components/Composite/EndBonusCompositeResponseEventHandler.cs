/*
 * Completes the end of a bonus game by folding the bonus result into the current spin response
 * before the base handler runs. When a BonusGameEndedEvent arrives, a missing bonus response sends
 * the player back to the lobby. Otherwise the handler builds a ModifyResponseDto from the bonus
 * feature messages and states and, when a free-spin factory is set, from the free-spin data. It
 * applies that DTO to the current response and then dispatches a slot-state event named
 * "BonusGameEndedEvent" with the current and previous responses. InitData only switches on the
 * configured mode, in which the free-spin object is rebuilt on each bonus end.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Core.Controllers.Infra.Events;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite.Contracts;
using BRITEVEX.Machines.Slots.Components.DefaultReelsEngine;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Events;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.AutofacExtensions.Factories;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    internal class EndBonusCompositeResponseEventHandler : EndBonusCompositeEventHandler, IFeatureCore
    {
        public EndBonusCompositeResponseEventHandler(
            MegaWinPopupComponent megaWinComponent,
            CommandFactory commandFactory,
            MachinesEventAggregator eventAggregator) : base(megaWinComponent, commandFactory, eventAggregator)
        { }

        public void SetModifyFreespinsDtoFactory(IModifyFreeSpinsDtoFactory modifyFreeSpinsDtoFactory)
        {
            _modifyFreeSpinsDtoFactory = modifyFreeSpinsDtoFactory;
        }

        /// <summary>
        /// The response is modified before base.HandleEvent runs, so the base handler sees the
        /// updated state; the base result is returned for every event type.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            BonusGameEndedEvent bonusGameEndedEvent = e as BonusGameEndedEvent;
            if (bonusGameEndedEvent != null)
            {
                UpdateFeatureStateAfterBonusGame(bonusGameEndedEvent);
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Returns null unless the current spin's chosen bonus room is one of the two listed rooms.
        /// Otherwise it uses the icon at the user's selection index, cast to int, together with the
        /// spin's free-spin mode id and initial free-spin win amount, and passes zero for the last
        /// two arguments.
        /// </summary>
        public ModifyFreeSpin CreateModifyFreeSpinsDto(CommonResponse bonusResponse)
        {
            var spinResponse = StateMachine.MakeRequest.CurrentResponse;
            int[] starWheelBonusRooms = {1, 12};
            if (starWheelBonusRooms.Contains(spinResponse.BonusChoosenRoom) == false)
            {
                return null;
            }

            return new ModifyFreeSpin((int) bonusResponse.icons[bonusResponse.userSelection],
                spinResponse.FreeSpinModeId, spinResponse.InitialFsWinAmount, 0, 0);
        }

        private void UpdateFeatureStateAfterBonusGame(BonusGameEndedEvent bonusGameEndedEvent)
        {
            CommonResponse bonusResponse = bonusGameEndedEvent.LastBonusResponse;
            // Without a bonus response there is nothing to merge, so the method leaves for the
            // lobby and dispatches no state event.
            if (bonusResponse == null)
            {
                var command = new BackToLobbyCommand(GameEnvironment.SlotEventDispatcher, ArenaDestination.Lobby);
                command.Execute();
                return;
            }

            // In configured mode, the stored factory is replaced on every bonus end, and it
            // becomes null when the room check in CreateModifyFreeSpinsDto fails.
            if (_isConf)
            {
                _modifyFreeSpinsDtoFactory = CreateModifyFreeSpinsDto(bonusResponse);
            }

            SpinResponseEx currentResponse = StateMachine.MakeRequest.CurrentResponse;
            SpinResponseEx previousResponse = StateMachine.MakeRequest.PreviousResponse;
            var modifyResponse = new ModifyResponseDto();
            // Feature data is attached only when both messages and states are present; a response
            // with just one of them leaves ModifyFeatureData unset.
            if (bonusResponse.FeatureMessages != null && bonusResponse.FeatureStates != null)
            {
                modifyResponse.ModifyFeatureData =
                    new ModifyFeature(bonusResponse.FeatureMessages, bonusResponse.FeatureStates);
            }

            if (_modifyFreeSpinsDtoFactory != null)
            {
                modifyResponse.ModifyFreeSpinData =
                    _modifyFreeSpinsDtoFactory.CreateModifyFreeSpinsDto(bonusResponse, currentResponse,
                        previousResponse);
            }

            // The current response is changed in place before the event is dispatched, so
            // listeners receive the modified response.
            ResponseModifier.Modify(currentResponse, modifyResponse);
            GameEnvironment.SlotEventDispatcher.Dispatch(new SlotStateBaseEvent("BonusGameEndedEvent", currentResponse,
                previousResponse, null));
        }

        /// <summary>
        /// The data dictionary is not read; calling this method only enables configured mode.
        /// </summary>
        public void InitData(Dictionary<string, object> data)
        {
            _isConf = true;
        }

        private IModifyFreeSpinsDtoFactory _modifyFreeSpinsDtoFactory;
        private CommonResponse _bonusGameResp;
        private bool _isConf;
    }
}
