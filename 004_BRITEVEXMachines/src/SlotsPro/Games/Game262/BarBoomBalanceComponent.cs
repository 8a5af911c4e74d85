/*
 * Changes how wins reach the balance during regular free spins. While the current response still
 * has free spins left, win-amount events are refused instead of being processed. When a bonus game
 * ends in that mode, its win is multiplied by the bet's "multiplier" parameter and added to the
 * balance directly. AddBalance does nothing in regular free spins, so this direct addition
 * bypasses it.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Shared.Common.Model;
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.UserControls.Message;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.UserControls;
using BRITEVEX.Shared;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
	class BarBoomBalanceComponent: BalanceComponent
	{
        private readonly GameSession _gameSession;

        public BarBoomBalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory) : 
            base(gameSession, betManager, uiFactory, loadingOverlayFactory)
        {
            _gameSession = gameSession;            
        }

        protected override bool HandleEvent(IEvent e)
        {
            var winAmountEvent = e as WinAmountEvent;
            if (winAmountEvent != null)
            {
                // Returning false reports the event as not handled, so it is not processed here
                // while FreeSpins.Count is above zero.
                if (GameEnvironment.SlotState.IsRegularFreespins && StateMachine.MakeRequest.CurrentResponse.FreeSpins.Count > 0)
                {
                    return false;//не добавляем выигрышь во фриспинах
                }
                // All other win-amount events are handled here and do not reach base.HandleEvent.
                ProcessWinAmountEvent(winAmountEvent);
                return true;
            }
            return base.HandleEvent(e);
        }

        protected override void ProcessWinAmountEvent(WinAmountEvent e)
        {
            if (GameEnvironment.SlotState.IsRegularFreespins && e is BonusGameEndedEvent)
            {
                // Example: a bonus win of 50 with multiplier "3" adds 150; the parameter is
                // converted to an int, so it must hold an integer value.
                _gameSession.Balance += e.WinAmount * Convert.ToInt32(StateMachine.MakeRequest.CurrentResponse.AsOre().user_bet.specificGameParameters["multiplier"]);
                return;
            }
            base.ProcessWinAmountEvent(e);
        }

        protected override void AddBalance(double amount)
        {
            // Outside regular free spins the amount is added unchanged; inside them it is dropped.
            if (!GameEnvironment.SlotState.IsRegularFreespins)
            {
                _gameSession.Balance += amount;
            }
        }
	}
}
