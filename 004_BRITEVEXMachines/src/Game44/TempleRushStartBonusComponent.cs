/*
 * Starts this game's bonus. It builds a TempleRushBonusPreloaderStrategy from the current spin
 * response and the restore flag, attaches it to a BonusGameStartEvent, and dispatches that as a
 * bubbling event. The execution strategies and resource factory are kept as fields only so they
 * can be passed to that preloader.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game44
{
	public class TempleRushStartBonusComponent : StartBonusGameComponent
	{
		private readonly ExecutionStrategies _executionStrategies;
		private readonly MachinesExecutionStrategies _machinesExecutionStrategies;
		private readonly MachineResourceFactory _resourceManager;

		public TempleRushStartBonusComponent(
			UIFactory uiFactory,
			IOverlayFactory loadingOverlayFactory,
			IGameApi gameApi,
			ExecutionStrategies executionStrategies,
			MachinesExecutionStrategies machinesExecutionStrategies,
			MachineResourceFactory resourceManager)
			: base(uiFactory, loadingOverlayFactory, gameApi, executionStrategies)
		{
			_executionStrategies = executionStrategies;
			_machinesExecutionStrategies = machinesExecutionStrategies;
			_resourceManager = resourceManager;
		}

		protected override void StartBonus()
		{
			var response = StateMachine.MakeRequest.CurrentResponse;
			// The response is read at start time, so the preloader sees the spin that triggered
			// this bonus.
			var preloader = new TempleRushBonusPreloaderStrategy(GameId, IsRestore, response, _executionStrategies, _machinesExecutionStrategies, _resourceManager);
			var startEvent = new BonusGameStartEvent(IsRestore) { PreloaderStrategy = preloader };
			DispatchBubblingEvent(startEvent);
			// The event has already captured the flag, so clearing it afterwards marks only the
			// first bonus after a restore as restored.
			IsRestore = false;
		}
	}
}
