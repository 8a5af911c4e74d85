/*
 * Balance component for game 46. It adds nothing to the balance during regular free spins, then
 * credits the free-spins total when that state ends, unless the free spins were a gift. After a
 * spin it restores the line count and bet, preferring a bet-feature id whose value matches the
 * response's bet value.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Machines.Slots.Games.Game46
{
	internal class WildLuckBalanceComponent : BalanceComponent
	{
		private readonly BetManager _betManager;

		public WildLuckBalanceComponent(GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory) :
			base(gameSession, betManager, uiFactory, loadingOverlayFactory)
		{
			_betManager = betManager;
		}

		protected override void OnStart()
		{
			StateMachine.EndOfFreeSpins.ParamedExited += OnEndFreespins;
			base.OnStart();
		}

		protected override void OnStop()
		{
			StateMachine.EndOfFreeSpins.ParamedExited -= OnEndFreespins;
			base.OnStop();
		}

		protected override void AddBalance(double amount)
		{
			// Each win that arrives during regular free spins is skipped here, and the total is
			// credited once by OnEndFreespins instead.
			if (!GameEnvironment.SlotState.IsRegularFreespins)
			{
				base.AddBalance(amount);
			}
		}

		protected override void UpdateBet(SpinResponseEx current, SpinResponseEx previous)
		{
			_betManager.SetLines(current.Bet.Lines, true);

			int betId = current.Bet.BetId;
			// The first bet feature whose value passes the IsInsignificant check with 0.01 against
			// the response's bet value supplies the id. If none passes, the response's own BetId
			// is used.
			foreach (var bet in _betManager.BetsFeatures)
			{
				if ((bet.Value - current.Bet.BetValue).IsInsignificant(0.01))
				{
					betId = bet.Id;
					break;
				}
			}

			_betManager.SetBet(betId);
		}

		private void OnEndFreespins(SpinResponseEx current, SpinResponseEx previous)
		{
			// Gift status is read from the previous response. Calling base.AddBalance skips this
			// class's free-spins check, so the total is credited even while IsRegularFreespins is
			// still true.
			if (!previous.FreeSpins.IsGift)
			{
				base.AddBalance(current.FreeSpinsAmount);
			}
		}
	}
}
