/*
 * Shows the end-of-free-spins popup once per spin, with an extra delay when the last reel shows
 * the wild icon. Entering the request state clears the shown flag. On entering the
 * end-of-free-spins state, OnEndOfFreeSpinsEntering handles the wild case and calls the base entry
 * directly. The override of OnEndOfFreeSpinsEntered lets the normal path through only while the
 * flag is still clear. Whichever path runs first sets the flag, so the other does nothing for that
 * spin.
 */
namespace BRITEVEX.Machines.Slots.Games.Game297
{
	using Evtero;

	using ReelsEngine.BaseGame.StateMachine.States;

	using BRITEVEX.Machines.Networking.Model;
	using BRITEVEX.Machines.Slots.Components.PopupsComponents;
	using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
	using BRITEVEX.Machines.UI;
	using BRITEVEX.Shared;
	using BRITEVEX.Shared.Common.Model;
	using BRITEVEX.Shared.Common.Views.Overlays;
	using SYDENOR.Common.SocialNetwork;

	using System;

	internal class KingGoldEndFreespinPopupComponent : EndFreespinPopupComponent
	{
		private bool _wasPopupShown;

		public KingGoldEndFreespinPopupComponent(
			GameSession gameSession,
			ControllerFactory controllerFactory,
			UIFactory uiFactory,
			CommandFactory commandFactory,
			MachinesUIFactory machinesUiFactory,
			IOverlayFactory loadingOverlayFactory,
			MachinesEventAggregator machinesEventAggregator,
			MegaWinPopupComponent megaWinComponent,
			ISocialNetwork socialNetwork)
			: base(
				gameSession,
				controllerFactory,
				uiFactory,
				commandFactory,
				machinesUiFactory,
				loadingOverlayFactory,
				machinesEventAggregator,
				megaWinComponent,
				socialNetwork)
		{
		}

		protected override void OnStart()
		{
			StateMachine.MakeRequest.Entering += () => { _wasPopupShown = false; };
			StateMachine.EndOfFreeSpins.ParamedEntering += OnEndOfFreeSpinsEntering;

			base.OnStart();
		}

		protected override void OnStop()
		{
			StateMachine.EndOfFreeSpins.ParamedEntering -= OnEndOfFreeSpinsEntering;

			base.OnStop();
		}

		private async void OnEndOfFreeSpinsEntering(SpinResponseEx current, SpinResponseEx previous)
		{
			if (KingGoldHelper.GetWildFeatureIndex(current.ViewReels, Params.WildIcons) >= 0 && !_wasPopupShown)
			{
				// The flag is set before the await. If the normal entry path runs during the
				// delay, it finds the flag set and skips a second popup.
				_wasPopupShown = true;

				if (GameEnvironment.SlotState.IsFreespins)
				{
					// During free spins, the wait is the blink duration (cast to int) times the
					// iteration count. For example, 300 and 4 give a wait of 1200 before the
					// popup.
					await
						GameTimer.Wait(
							(int)GameEnvironment.GameConfig.FreeSpinConfig.BlinkDuration
							* GameEnvironment.GameConfig.FreeSpinConfig.BlinkIterations);
				}

				base.OnEndOfFreeSpinsEntered(current, previous);
			}
		}

		protected override void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous)
		{
			if (!_wasPopupShown)
			{
				_wasPopupShown = true;
				base.OnEndOfFreeSpinsEntered(current, previous);
			}
		}
	}
}
