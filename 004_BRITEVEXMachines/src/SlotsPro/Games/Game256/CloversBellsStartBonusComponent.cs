/*
 * Starts this game's bonus round. It builds a CloversBellsBonusPreloaderStrategy from the current
 * spin response and sends it up the scene in a BonusGameStartEvent. The base class receives only
 * some of the constructor's dependencies. The machines execution strategies and the resource
 * factory are kept here only so the preloader can be given them. After dispatch the restore flag
 * is cleared, so only the first bonus start after a restore is treated as a restore.
 */
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.UserControls.Message;
using BRITEVEX.Shared.Views.Bonus;
using BRITEVEX.Shared.Views.Bonus.Panels;
using Core.Controllers.Infra.Events;
using BRITEVEX.Shared.Common.Views.LoadingOverlay;
using Evtero;
using Evtero.Plugins;
using Evtero.Scene;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Slots.Games.Game256
{
    internal class CloversBellsStartBonusComponent : StartBonusGameComponent
    {
        private readonly ExecutionStrategies _executionStrategies;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        private readonly MachineResourceFactory _resourceManager;

        public CloversBellsStartBonusComponent(UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IGameApi gameApi, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, MachineResourceFactory resourceManager)
            : base(uiFactory, loadingOverlayFactory, gameApi, executionStrategies)
        {
            // Kept as well as being passed to base, because StartBonus needs the instance for the
            // preloader.
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _resourceManager = resourceManager;
        }

        protected override void StartBonus()
        {
            // Uses the response from the request that triggered the bonus, so this should run only
            // after a spin request has completed.
            var spinResponse = StateMachine.MakeRequest.CurrentResponse;
            var preloaderStrategy = new CloversBellsBonusPreloaderStrategy(GameId, IsRestore, spinResponse, _executionStrategies, _machinesExecutionStrategies, _resourceManager);
            // The restore flag is read both here and by the preloader before it is reset below.
            var bonusEvent = new BonusGameStartEvent(IsRestore){PreloaderStrategy = preloaderStrategy};

            DispatchBubblingEvent(bonusEvent);
            // Clearing the flag after dispatch means later bonus rounds in the session start
            // fresh.
            IsRestore = false;
        }
    }
}
