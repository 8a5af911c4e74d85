/*
 * Reloads the game state from the server when free spins end and, if that state is a respin,
 * resumes the reels from it instead of the default path. OnEndOfFreeSpinsEntered fetches a
 * StartGame response behind a loading overlay, stores it in _response and then runs the base
 * handler. ResumeStateMachine later reads _response, registers sticky icons with
 * SecretUnicornStickyIconsComponent, starts the state machine from the response and rewrites
 * sticky cells that were not restored. When _response is null or not a respin, the base resume
 * runs unchanged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common.Respin;
using BRITEVEX.Machines.Slots.Games.Common.SlotStates;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game304
{
    // ReSharper disable once InconsistentNaming
    internal class SecretUnicornEndFreespinPopupComponent : EndFreespinPopupComponent
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly IGameApi _gameApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        private readonly SecretUnicornStickyIconsComponent _stickyIconsComponent;
        /// <summary>
        /// The last StartGame result. It is assigned only when the request completed with a
        /// non-null result, and ResumeStateMachine reads it to choose the respin path.
        /// </summary>
        private StartGameResponseEx _response;

        public SecretUnicornEndFreespinPopupComponent(GameSession gameSession,

            ControllerFactory controllerFactory,
            UIFactory uiFactory,
            CommandFactory commandFactory,
            MachinesUIFactory machinesUiFactory,
            IOverlayFactory loadingOverlayFactory,
            MachinesEventAggregator machinesEventAggregator,
            MegaWinPopupComponent megaWinComponent,
            IGameApi gameApi,
            ExecutionStrategies executionStrategies,
            MachinesExecutionStrategies machinesExecutionStrategies,
            SecretUnicornStickyIconsComponent stickyIconsComponent,
            ISocialNetwork socialNetwork) :
            base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUiFactory, loadingOverlayFactory,
                machinesEventAggregator, megaWinComponent, socialNetwork)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _gameApi = gameApi;
            _executionStrategies = executionStrategies;
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _stickyIconsComponent = stickyIconsComponent;
        }

        protected override async void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // The overlay covers only the request, because the using block disposes it before the
            // base handler runs.
            using (_loadingOverlayFactory.Show(base.ViewContext))
            {
                // The request is wrapped twice: first in a retry that shows a popup when there is
                // no internet, then in an error popup for API response exceptions. Each wrapper is
                // given a new default OperationResult and the StopToken.
                var result =
                    await
                        Exec.AsyncBlock(() => _gameApi.StartGame(GameId, ContestId)
                                .WithCancellation(StopToken)
                                .AsOperationResult())
                            .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, GlobalViewContext,
                                new OperationResult<StartGameResponseEx>(), StopToken))
                            .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func,
                                GlobalViewContext, new OperationResult<StartGameResponseEx>(), StopToken))
                            .Build();
                if (result.IsCompleted && result.Result != null)
                {
                    _response = result.Result;
                }
            }

            base.OnEndOfFreeSpinsEntered(current, previous);
        }

        protected override void ResumeStateMachine()
        {
            if (_response != null && RespinUtils.IsRespin(_response))
            {
                // A new outer list over the same row lists. The loop below indexes it as [i][j],
                // with i as the row and j as the column.
                var iconMatrix = _response.InitialReels.Select(p => p).ToList();

                // The sticky component gets the flipped reels, while the loop below works on the
                // unflipped matrix.
                _stickyIconsComponent.Register(true, RespinUtils.FlipReels(iconMatrix), _response.RestoredIconsIndexes);

                StateMachine.DoStart(_response);

                var restoredIndexes = SecretUnicornUtils.GetRestoredIndexes(_response.RestoredIconsIndexes);

                for (var i = 0; i < iconMatrix.Count; i++)
                {
                    for (var j = 0; j < iconMatrix[i].Count; j++)
                    {
                        var icon = iconMatrix[i][j];
                        // A sticky icon keeps its id only if its row-major index i * SlotColumns +
                        // j is among the restored indexes; otherwise a random non-sticky id is
                        // used. For example, if SlotColumns were 5, the cell i = 2, j = 3 has
                        // index 13.
                        var value = SecretUnicornConst.StickyIcons.Contains(iconMatrix[i][j]) &&
                                    Array.IndexOf(restoredIndexes, i * Params.SlotColumns + j) == -1
                            ? SecretUnicornUtils.GetRandomNonStickyId()
                            : icon;

                        // The entity is looked up as (column, row), hence (j, i), and the chosen
                        // id is written to its DrawableIndex component.
                        var e = GameEnvironment.ReelEngine.GetStopedEntity(j, i);
                        e.Set(
                            GameEnvironment.ReelEngine.EntitiesEngine.GetComponentIndex(
                                ReelsEngine.Components.ComponentNames.DrawableIndex),
                            value);
                    }
                }
            }
            else
            {
                base.ResumeStateMachine();
            }
        }
    }
}
