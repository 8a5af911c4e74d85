/*
 * Rewrites the current spin response when a bonus game ends, before the base composite handler
 * processes the event. When the chosen room is 20 and the bonus paid nothing, the bonus free-spin
 * count is added to both FreeSpins.Count and TotalFreeSpins. FreeSpins is marked as beginning, and
 * MinigameId is set to 1. If progressive state 0 is exactly full, the response's bet value, lines
 * and bet id are replaced with that state's values, and the bet id is looked up through the
 * BetManager.
 */
using NreProgressiveState = BRITEVEX.GameNRE.Model.NreProgressiveState;
using System;
using System.Linq;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Resources;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.HUD.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    internal class PeterPanEndBonusEventHandler : EndBonusCompositeEventHandler
    {
        private readonly BetManager _betManager;

        public PeterPanEndBonusEventHandler(ControllerFactory controllerFactory, IOverlayFactory overlayFactory, CommandFactory commandFactory, MegaWinPopupComponent megaWinComponent, BetManager betManager) : base(controllerFactory, overlayFactory, megaWinComponent, commandFactory)
        {
            _betManager = betManager;
        }

        protected override bool HandleEvent(IEvent e)
        {
            var endBonusEvent = e as BonusGameEndedEvent;
            if (endBonusEvent != null)
            {
                // Runs before base.HandleEvent, so the base handler sees the modified response.
                // Other event types pass straight through to the base.
                Process(endBonusEvent);
            }
            return base.HandleEvent(e);
        }

        private void Process(BonusGameEndedEvent e)
        {
            SpinResponseEx response = StateMachine.MakeRequest.CurrentResponse;
            // Only room 20 with a win of zero or less is converted. Every other combination leaves
            // the response untouched.
            if (response.BonusChoosenRoom == 20 && e.WinAmount <= 0)
            {
                int bonusFreespins = Convert.ToInt32(e.FreeSpinsCount);
                response.FreeSpins.Count += bonusFreespins;
                response.TotalFreeSpins += bonusFreespins;
                response.FreeSpins.IsBegin = true;
                response.MinigameId = 1;
                // First throws InvalidOperationException when the response has no progressive
                // state with id 0.
                NreProgressiveState state = GetProgressState(response, 0);
                // Exact equality, so a progress one short of the size keeps the current bet.
                if (state.currentProgress == state.progressiveSize)
                {
                    response.Bet.BetValue = state.betValue;
                    response.Bet.BetId = GetBetId(response.Bet.BetId, state.betValue);
                    response.Bet.Lines = state.linesCount;
                }
            }
        }

        private NreProgressiveState GetProgressState(SpinResponseEx response, int stateId)
        {
            return response.ProgressiveStates.First(state => state.id == stateId);
        }

        /// <summary>
        /// Scans BetsFeatures in order and returns the id of the first bet whose value
        /// IsInsignificant judges equal to betValue at tolerance 0.01. If none matches,
        /// currentBetId comes back unchanged.
        /// </summary>
        protected int GetBetId(int currentBetId, double betValue)
        {
            int newBetId = currentBetId;
            foreach(Bet bet in _betManager.BetsFeatures)
            {
                if (TypeExtensions.IsInsignificant(bet.Value - betValue, 0.01))
                {
                    newBetId = bet.Id;
                    break;
                }
            }
            return newBetId;
        }
    }
}
