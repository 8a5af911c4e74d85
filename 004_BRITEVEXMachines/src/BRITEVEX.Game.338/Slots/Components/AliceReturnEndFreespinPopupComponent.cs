/*
 * Before the base free-spin-end handling runs, asks the game API to start the game again under a
 * loading overlay and copies the returned respin count onto the current spin response. The API
 * call is wrapped so that it retries with a popup when there is no internet and shows an error on
 * API response exceptions. Both wrappers are bound to the component's stop token. The end popup is
 * then built from the response's free-spin win amounts through the game-specific popup type.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Ext;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnEndFreespinPopupComponent : EndFreespinPopupComponent
    {
        private readonly MachinesUIFactory _machinesUiFactory;

        private readonly IOverlayFactory _loadingOverlayFactory;

        private readonly IGameApi _gameApi;

        private readonly ExecutionStrategies _executionStrategies;

        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;

        public AliceReturnEndFreespinPopupComponent(GameSession gameSession, ControllerFactory controllerFactory, UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUiFactory, IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator, MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork, IGameApi gameApi, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies)
            : base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUiFactory, loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork)
        {
            _machinesUiFactory = machinesUiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _gameApi = gameApi;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
        }

        protected override async void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // The overlay is disposed when the using block ends, so it stays up through retries
            // and error display but is gone before the base handler runs.
            using (_loadingOverlayFactory.Show(ViewContext))
            {
                // CheckRespinCount is the wrapped operation; each With wrapper receives it as a
                // delegate and hands its strategy a new empty OperationResult along with
                // GlobalViewContext and StopToken.
                OperationResult<StartGameResponseEx> startGameResult = await Exec.AsyncBlock<OperationResult<StartGameResponseEx>>(CheckRespinCount).With(RetryIfNoInternet).With(ShowErrorOnApiResponseException).Build();
                // If the call did not complete or returned no result, current.RespinCount keeps
                // its old value and the base handler still runs.
                if (startGameResult.IsCompleted && startGameResult.Result != null)
                {
                    current.RespinCount = startGameResult.Result.RespinCount;
                }
            }
            // Runs after the using block, so the base handler sees the refreshed RespinCount with
            // the overlay already closed.
            base.OnEndOfFreeSpinsEntered(current, previous);
        }

        protected override Popup<Evtero.Unit> CreatePopup(SpinResponseEx current)
        {
            // InitialFsWinAmount is passed as the game win and FreeSpinsAmount as the bonus win,
            // so a FreeSpinsAmount below 0.01 shows a total of zero.
            return _machinesUiFactory.CreateAndInitialize<AliceReturnEndFreespinPopup>(ResourceManager).WithWinAmounts(current.InitialFsWinAmount, current.FreeSpinsAmount);
        }

        private Task<OperationResult<StartGameResponseEx>> ShowErrorOnApiResponseException(Func<Task<OperationResult<StartGameResponseEx>>> func)
        {
            return _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, GlobalViewContext, new OperationResult<StartGameResponseEx>(), base.StopToken);
        }

        private Task<OperationResult<StartGameResponseEx>> RetryIfNoInternet(Func<Task<OperationResult<StartGameResponseEx>>> func)
        {
            return _executionStrategies.RetryIfNoInternetWithPopup(func, GlobalViewContext, new OperationResult<StartGameResponseEx>(), base.StopToken, null);
        }

        private Task<OperationResult<StartGameResponseEx>> CheckRespinCount()
        {
            // WithCancellation ties the request to StopToken, and AsOperationResult turns the task
            // into the OperationResult form the execution strategies take.
            return _gameApi.StartGame(GameId, ContestId).WithCancellation(base.StopToken).AsOperationResult();
        }
    }
}
