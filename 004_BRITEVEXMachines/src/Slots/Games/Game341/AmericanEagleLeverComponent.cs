/*
 * Handles a lever button, found as "handler" in the root scene, that can start a spin. A click
 * counts only when the display is taller than 320, no free-spin or autospin mode is active, and
 * _canPressLever is set. The lever then animates if the balance covers the total bet, and a
 * DoSpinEvent is dispatched. _canPressLever is cleared when a request starts and set again when
 * reel index 2 stops on a non-bonus response, or when the bonus state exits. Handlers attached in
 * OnStart are detached in OnStop.
 */
using MinigameEngine;
using Evtero;
using Evtero.Ext;
using ReelsEngine.BaseGame.Fsm.Events;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common.Model;
using System;
using System.Runtime.CompilerServices;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
	internal class AmericanEagleLeverComponent : SlotComponentBase
	{
		private readonly Game _game;
		private Evtero.SceneV2.Widgets.Button _lever;
		private readonly GameSession _gameSession;
		private readonly BetManager _betManager;
		/// <summary>
		/// Starts true at initialization. MakeRequest entering clears it, and reel 2 stopping or
		/// the bonus ending sets it again.
		/// </summary>
		private bool _canPressLever;

		public AmericanEagleLeverComponent(Game game, GameSession gameSession, BetManager betManager)
		{
			_game = game;
			_gameSession = gameSession;
			_betManager = betManager;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			_lever = GameEnvironment.RootScene.BFSearch<Evtero.SceneV2.Widgets.Button>("handler");
			_canPressLever = true;
		}

		protected override void OnStart()
		{
			_lever.Clicked += LeverOnClicked;
			GameEnvironment.ReelEngine.ReelStoped += ReelEngineOnReelStoped;
			GameEnvironment.GameStateMachine.Bonus.Exited += BonusOnExited;
			StateMachine.MakeRequest.Entering += MakeRequestOnEntering;
		}

		protected override void OnStop()
		{
			_lever.Clicked -= LeverOnClicked;
			GameEnvironment.ReelEngine.ReelStoped -= ReelEngineOnReelStoped;
			GameEnvironment.GameStateMachine.Bonus.Exited -= BonusOnExited;
			StateMachine.MakeRequest.Entering -= MakeRequestOnEntering;
		}

		private void LeverOnClicked()
		{
			if (_game.GraphicsAdapter.CurrentDisplayMode.Height > 320 &&
				!GameEnvironment.SlotState.IsFreespins &&
				!GameEnvironment.SlotState.IsAutospins &&
				!GameEnvironment.SlotState.IsGiftFreeSpins &&
				!GameEnvironment.SlotState.IsRegularFreespins &&
				_canPressLever)
			{
				AnimateLever();
				// The spin event is dispatched even when the balance is below the total bet,
				// because only the animation checks the balance. IsFreespins is already known to
				// be false here.
				base.DispatchBubblingEvent(new DoSpinEvent(GameEnvironment.SlotState.IsFreespins));
			}
		}

		private void ReelEngineOnReelStoped(int i)
		{
			// Reel index 2 stopping makes the lever touchable again and posts "up" on every
			// response. Only non-bonus responses restore pressing, because for a bonus the flag
			// waits for the bonus to exit.
			if (i == 2)
			{
				if (!StateMachine.MakeRequest.CurrentResponse.IsBonus)
				{
					_canPressLever = true;
				}
				_lever.IsTouchable = true;
				_lever.PostStateMachineEvent("up");
			}
		}

		private void BonusOnExited()
		{
			if (!_canPressLever)
			{
				_canPressLever = true;
			}
		}

		private void MakeRequestOnEntering()
		{
			_canPressLever = false;
		}

		private async void AnimateLever()
		{
			if (_gameSession.Balance >= _betManager.TotalBet)
			{
				_lever.IsTouchable = false;
				_lever.PostStateMachineEvent("anim");
				// The "down" event is posted after waiting the length of the "anim" state. The
				// lever stays untouchable until reel 2 stops.
				await GameTimer.Wait((int)_lever.FindStateDuration("anim"));
				_lever.PostStateMachineEvent("down");
			}
		}
	}
}
