/*
 * Launches a game from a menu feature after first bringing the player back to the lobby. Unless
 * the application state is already StartupLobbyAfterPopups, RedirectToLobby subscribes to the
 * Arena ArenaReady event, publishes BackToLobby to the machines activity and waits for ArenaReady.
 * Execute then sends LaunchGameWithNavigation with the icon view model and MenuFeature as the
 * launch source.
 */
using EventBus;
using EventBus.Extensions;
using System.Threading.Tasks;
using SYDENOR.Common.GameState;
using BRITEVEX.Contracts.GameState;
using Nito.AsyncEx;
using Evtero.Ext;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Games.API.Command.LaunchGame;
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Arena.Arena.Commands
{
    public class OpenMachineCommandWithNavigation
    {
        private readonly IEventBusService _busService;
        private readonly IApplicationStateHolder _stateHolder;
        private readonly GenericCommandProxy _commandProxy;

        public OpenMachineCommandWithNavigation(
            IEventBusService busService,
            IApplicationStateHolder stateHolder,
            GenericCommandProxy commandProxy)
        {
            _busService = busService;
            _stateHolder = stateHolder;
            _commandProxy = commandProxy;
        }

        private async Task RedirectToLobby()
        {
            if (_stateHolder.ApplicationState != ApplicationState.StartupLobbyAfterPopups)
            {
                var tcs = new TaskCompletionSource();
                // The subscription is made before BackToLobby is published, so a ready event
                // raised during the publish is not missed. TrySetResult ignores any repeated
                // events.
                var arenaReady = _busService.SubscribeSimple("BRITEVEX.Arena", "ArenaReady", () =>
                {
                    tcs.TrySetResult();
                });

                _busService.PublishSimple("BRITEVEX.Machines:MachinesActivity", "BackToLobby");
                await tcs.Task;
                // The subscription is disposed only after ArenaReady has arrived.
                arenaReady.DisposeIfNotNull();
            }
        }
        
        public async Task Execute(GameIconViewModel viewModel)
        {
            await RedirectToLobby();

            var args = new LaunchGameParams()
            {
                GameIconViewModel = viewModel,
                LaunchSource = GameLaunchSource.MenuFeature
            };

            await _commandProxy.Execute("BRITEVEX.Machines:MachinesActivity", "LaunchGameWithNavigation", args);
        }
    }
}
