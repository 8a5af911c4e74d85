/*
 * Holds back the win of a spin whose last reel shows the first wild icon, and credits it later,
 * when the spin leaves its stop state. After the request state exits, SetBalanceOnWild records
 * that spin's win amount and raises a flag. While the flag is set, AddBalance skips a credit equal
 * to the held amount. AddWildBalance is bound to the listed stop transitions; it credits the held
 * amount and clears the flag. Entering a new request also clears the flag, so an amount held from
 * one spin is dropped rather than carried into the next.
 */
namespace BRITEVEX.Machines.Slots.Games.Game297
{
	using Evtero.Events;

	using ReelsEngine.BaseGame.StateMachine.States;

	using BRITEVEX.Machines.Networking.Model;
	using BRITEVEX.Machines.Slots.Components;
	using BRITEVEX.Shared;
	using BRITEVEX.Shared.ActionHandling;
	using BRITEVEX.Shared.Common.Model;
	using BRITEVEX.Shared.Common.Views.Overlays;

	using System;

	internal class KingGoldBalanceComponent : BalanceComponent
	{
		private double _amountOnWild;

		private bool _isWild;

		public KingGoldBalanceComponent(
			GameSession gameSession, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory)
			: base(gameSession, betManager, uiFactory, loadingOverlayFactory)
		{
		}

		protected override void OnInitialize()
		{
			StateMachine.MakeRequest.Entering += () => { _isWild = false; };
			base.OnInitialize();
		}

		protected override void OnStart()
		{
			base.OnStart();
			StateMachine.MakeRequest.ParamedExited += SetBalanceOnWild;

			// Each exit path from a stopped spin is hooked here. AddWildBalance does nothing when
			// no wild was recorded, so a transition that fires without a wild has no effect.
			StateMachine.RegularSpinToIdle.Triggered += AddWildBalance;
			StateMachine.StopToBeginFreeSpin.Triggered += AddWildBalance;
			StateMachine.StopToFreeSpin.Triggered += AddWildBalance;
			StateMachine.StopToBeginGiftSpin.Triggered += AddWildBalance;
			StateMachine.StopToGiftSpin.Triggered += AddWildBalance;
			StateMachine.StopToBonus.Triggered += AddWildBalance;
			StateMachine.StopToEndFreeSpin.Triggered += AddWildBalance;
			StateMachine.StopToEndGiftFreeSpin.Triggered += AddWildBalance;
			_isWild = false;
		}

		protected override void AddBalance(double amount)
		{
			if (!_isWild)
			{
				base.AddBalance(amount);
				return;
			}

			// Amounts are compared with a tolerance of 1e-5 rather than by exact equality. For
			// example, with 12.5 held, a credit of 12.5 is skipped while 12.6 still reaches the
			// base.
			if (Math.Abs(amount - _amountOnWild) > 1e-5f)
			{
				base.AddBalance(amount);
			}
		}

		private void AddWildBalance(Event e)
		{
			if (_isWild)
			{
				base.AddBalance(_amountOnWild);
				// Clearing the flag here means the held amount is credited at most once, even if
				// several of these transitions fire.
				_isWild = false;
			}
		}

		private void SetBalanceOnWild(SpinResponseEx current, SpinResponseEx previous)
		{
			if (KingGoldHelper.GetWildFeatureIndex(current.ViewReels, Params.WildIcons) >= 0)
			{
				_isWild = true;
				_amountOnWild = current.WinAmount;
			}
		}

		protected override void OnStop()
		{
			base.OnStop();

			StateMachine.MakeRequest.ParamedExited -= SetBalanceOnWild;
			StateMachine.RegularSpinToIdle.Triggered -= AddWildBalance;
			StateMachine.StopToBeginFreeSpin.Triggered -= AddWildBalance;
			StateMachine.StopToFreeSpin.Triggered -= AddWildBalance;
			StateMachine.StopToBeginGiftSpin.Triggered -= AddWildBalance;
			StateMachine.StopToGiftSpin.Triggered -= AddWildBalance;
			StateMachine.StopToBonus.Triggered -= AddWildBalance;
			StateMachine.StopToEndFreeSpin.Triggered -= AddWildBalance;
			StateMachine.StopToEndGiftFreeSpin.Triggered -= AddWildBalance;
		}
	}
}
