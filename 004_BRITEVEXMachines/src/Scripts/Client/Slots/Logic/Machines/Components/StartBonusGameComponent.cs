/*
 * Connects the slot state machine's bonus states to the bonus game flow. OnStart subscribes to
 * Bonus entry, BonusRecovery entry and the MakeRequestToBonus trigger, and OnStop removes the same
 * handlers. IsRestore is the state shared between handlers: recovery or a bonus request sets it,
 * and StartBonus passes it into BonusGameStartEvent and then clears it. Stand mode and a declined
 * restore popup both send an ignore-bonus call to the game API.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Events;
using SYDENOR.Common;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI.Popups.BonusRestore;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components
{
	public partial class StartBonusGameComponent : SlotComponentBase, BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component.IIgnoreBonusGame
	{
		private readonly UIFactory _uiFactory;
		private readonly IOverlayFactory _loadingOverlayFactory;
		private readonly IGameApi _gameApi;
		private readonly ExecutionStrategies _executionStrategies;
		/// <summary>
		/// True when the next bonus start should be announced as a restore; it is reset on start
		/// and after each StartBonus.
		/// </summary>
		protected bool IsRestore;

		public StartBonusGameComponent(
			UIFactory uiFactory,
			IOverlayFactory loadingOverlayFactory,
			IGameApi gameApi,
			ExecutionStrategies executionStrategies)
		{
			_uiFactory = uiFactory;
			_loadingOverlayFactory = loadingOverlayFactory;
			_gameApi = gameApi;
			_executionStrategies = executionStrategies;
		}

		protected override void OnStart()
		{
			StateMachine.Bonus.Entered += OnBonusEntered;
			StateMachine.BonusRecovery.Entered += OnBonusRecoveryEntered;
			StateMachine.MakeRequestToBonus.Triggered += OnMakeRequestToBonusTriggered;
			IsRestore = false;
			// When the start response marks a replay bonus drop, the drop request is sent to the
			// server as soon as the component starts.
			if (StartGameResponse.IsReplayBonusDrop)
			{
				DropReplayBonus();
			}
		}

		protected override void OnStop()
		{
			StateMachine.MakeRequestToBonus.Triggered -= OnMakeRequestToBonusTriggered;
			StateMachine.BonusRecovery.Entered -= OnBonusRecoveryEntered;
			StateMachine.Bonus.Entered -= OnBonusEntered;
			base.OnStop();
		}

		private void OnBonusEntered()
		{
			// In stand mode the bonus is declined on the server instead of being started locally.
			if (BRITEVEX.Shared.StandMode.On)
			{
				IgnoreBonus();
				return;
			}

			if (IsControllerAlive)
			{
				StartBonus();
			}
		}

		protected virtual void StartBonus()
		{
			DispatchBubblingEvent(new BonusGameStartEvent(IsRestore));
			IsRestore = false;
		}

		private void OnBonusRecoveryEntered()
		{
			OnBonusRecovery(_loadingOverlayFactory, _uiFactory, StateMachine.BonusRecovery.CurrentResponse);
		}

		protected async virtual void OnBonusRecovery(
			IOverlayFactory loadingOverlayFactory,
			UIFactory uiFactory,
			SpinResponseEx response)
		{
			OperationResult<Unit> result = await this.CreateAndShowPopup(
				                               loadingOverlayFactory,
				                               uiFactory.CreateAndInitialize<BonusRestorePopup>)
			                               ;

			// A completed restore popup means the bonus resumes as a restore; otherwise the server
			// is told to ignore it and the cached response stops counting as a bonus.
			if (result.IsCompleted)
			{
				IsRestore = true;
			}
			else
			{
				IgnoreBonus();
				response.IsBonus = false;
			}

			// The state machine is resumed on both outcomes, so recovery cannot stall whichever
			// way the popup ends.
			StateMachine.Resume();
		}

		private void OnMakeRequestToBonusTriggered(Event e)
		{
			IsRestore = true;
		}

		public Task IgnoreBonus()
		{
			// Both server calls are wrapped in the IgnoreException<Exception> strategy from
			// ExecutionStrategies.
			return
				Exec.AsyncBlock(() => (Task)_gameApi.IgnoreBonus(GameId))
					.With(func => _executionStrategies.IgnoreException<Exception>(func))
					.Build();
		}

		private void DropReplayBonus()
		{
			Exec.AsyncBlock(() => _gameApi.DropReplayBonus(GameId))
				.With(func => _executionStrategies.IgnoreException<Exception>(func))
				.Build();
		}
	}
}
