/*
 * Changes how balance and bets are handled for this game, on top of the base balance component.
 * Balance added while regular free spins run is dropped. The free spins total is credited instead
 * when the end-of-free-spins state exits, unless the finished run was a gift. After each spin
 * response, the bet manager is set to the response's line count and to the bet whose value matches
 * the response's bet value.
 */
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.Commands;
using BRITEVEX.Gaming.Commands;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.WildsBox;
using BRITEVEX.Machines.Slots.Games.Game86;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Audio;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Exchange;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.StateMachine.Actions;
using ReelsEngine.Common;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using Evtero;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.Scene;
using ReelsEngine.Common.Animation;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Machines.CommonSlots.Components;
using BRITEVEX.Shared.Messaging;
using BRITEVEX.Shared.WebRequest;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
	internal class SpinUpBalanceComponent : BalanceComponent
	{
        /// <summary>
        /// A local copy of the bet manager handed to the base constructor, used by UpdateBet.
        /// </summary>
        private readonly BetManager _betManager;

		public SpinUpBalanceComponent (GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory) : base (gameSession, betManager, uiFactory, loadingOverlayFactory)
		{
            _betManager = betManager;
        }

		protected override void OnStart ()
		{
			// This subscription pairs with the removal in OnStop. If it were not removed, a
			// restarted component would credit the free spins payout twice.
			StateMachine.EndOfFreeSpins.ParamedExited += OnEndFreespins;
			base.OnStart ();
		}

		protected override void OnStop ()
		{
			StateMachine.EndOfFreeSpins.ParamedExited -= OnEndFreespins;
			base.OnStop ();
		}

		//same as BalanceComponent, but doesn`t count freespins wins
		protected override void AddBalance (double amount)
		{			
			if (!GameEnvironment.SlotState.IsRegularFreespins) {
				base.AddBalance (amount);
			}
		}

        //same as BalanceComponent, but all bets selection is avaible now
        protected override void UpdateBet(SpinResponseEx current, SpinResponseEx previous)
        {
            // The second argument is passed as true here. The line count comes straight from the
            // response.
            _betManager.SetLines(current.Bet.Lines, true);

            // Falls back to the response's own BetId when no listed bet has a matching value.
            var newBet = current.Bet.BetId;
            foreach (var bet in _betManager.BetsFeatures)
            {
                // The first entry whose value differs from the response's bet value by an
                // insignificant amount wins. For example, a response value of 0.5 picks the entry
                // valued 0.5 and uses that entry's Id.
                if ((bet.Value - current.Bet.BetValue).IsInsignificant())
                {
                    newBet = bet.Id;
                    break;
                }
            }

            _betManager.SetBet(newBet);
        }

		//standart BalanceComponent doesn`t count freespins if it`s promotion
		private void OnEndFreespins (SpinResponseEx current, SpinResponseEx previous)
		{
			// The gift check reads the previous response, while the amount comes from the current
			// one.
			if (!previous.FreeSpins.IsGift) {
                // Calls base.AddBalance directly so the credit skips this class's override, which
                // would drop it while the regular free spins flag is still set.
                base.AddBalance(current.FreeSpinsAmount);
			}
		}
	}
}
