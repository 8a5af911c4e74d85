/*
 * Sends a mini-game click to the server and keeps the reply for later animation steps. Exec runs
 * the base step and then starts the request without any condition check. A loading overlay is
 * shown while the request runs. The SpinMiniGameWin call, made cancellable by the stop token, is
 * wrapped in retry and error-display handlers. A usable result is handed to the builder both
 * through MinigameClickResponse and as a raw object before the context is ended.
 */
using System;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using Core;
using Core.Utils;
using EventBus;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Model.Game;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Utils;
using XLog;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    using SpinCheat = BRITEVEX.Shared.API.Model.Game.SpinCheat;
    /// <summary>
    /// Derives straight from BaseRequestExec, so it has no SaveResponse and stores the mini-game
    /// response through its own builder calls.
    /// </summary>
    public class RequestClickMinigameItemExec : BaseRequestExec
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RequestClickMinigameItemExec");

        protected readonly int GameId;
        protected readonly IGameApi GameApi;
        protected readonly IDataBuilder Builder;
        protected readonly IViewContext ViewContext;
        protected readonly IExecutionStrategies ExecutionStrategies;
        protected readonly MachinesExecutionStrategies MachinesExecutionStrategies;
        /// <summary>
        /// The publisher is kept here as well as being passed to the base constructor.
        /// </summary>
        private readonly IEventBusService _publisher;
        private readonly IOverlayFactory _loadingOverlayFactory;

        public RequestClickMinigameItemExec(
            int gameId,
            IDataBuilder builder,
            IGameApi gameApi,
            IViewContext viewContext,
            IExecutionStrategies executionStrategies,
            MachinesExecutionStrategies machinesExecutionStrategies,
            IEventBusService publisher,
            IOverlayFactory loadingOverlayFactory)
            : base(publisher)
        {
            GameId = gameId;
            GameApi = gameApi;
            Builder = builder;
            ViewContext = viewContext;
            ExecutionStrategies = executionStrategies;
            MachinesExecutionStrategies = machinesExecutionStrategies;
            _publisher = publisher;
            _loadingOverlayFactory = loadingOverlayFactory;
        }

        public override void Exec(AnimationContext context)
        {
            base.Exec(context);
            // The request method is async void: Exec returns before the reply arrives, and
            // completion is reported only by context.Ended.
            RequestClickBonusItem(context);
        }

        private async void RequestClickBonusItem(AnimationContext context)
        {
            // Numbers and numeric strings both convert after ToString; a non-numeric id throws
            // FormatException.
            var clickItem = Convert.ToInt32(context.Message.GetMessage<object>("clickedItemId").ToString());
            var stopToken = (System.Threading.CancellationToken)context.Message.GetMessage<object>("STOP_TOKEN");
            var overlay = _loadingOverlayFactory.Show(ViewContext);
            MachinesRequestResult<SpinMiniGameWinResponse> lastResult;
            // The using block disposes the overlay on every exit from it, including the early
            // return for a cancelled request.
            using (overlay)
            {
                // A normal click is sent with no cheat.
                var cheatValue = SpinCheat.None;
                 // WithCancellation ties the stop token to the API call itself. The retry handler
                 // and the error handlers each receive a Cancelled or Invalid result and the same
                 // token.
                 lastResult = await SYDENOR.Common.Utils.Exec.AsyncBlock(() =>
                    GameApi.SpinMiniGameWin(GameId, cheatValue, clickItem).WithCancellation(stopToken).AsMachinesRequestResult())
                    .With(func => ExecutionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, MachinesRequestResult<SpinMiniGameWinResponse>.CancelledResult, stopToken))
                    .With(func => MachinesExecutionStrategies.ShowErrorOnMultisessionResponseException(func, ViewContext, MachinesRequestResult<SpinMiniGameWinResponse>.CancelledResult, stopToken))
                    .With(func => MachinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(func, ViewContext, MachinesRequestResult<SpinMiniGameWinResponse>.InvalidResult, stopToken))
                    .With(func => MachinesExecutionStrategies.ShowErrorOnApiResponseException(func, ViewContext, MachinesRequestResult<SpinMiniGameWinResponse>.CancelledResult, stopToken))
                    .Build();

                // The result is passed as the fourth argument with null as the second. If it
                // reports cancellation, the method returns without storing anything.
                if (LogCancelled(clickItem, null, GameId, lastResult))
                {
                    return;
                }
                // MinigameClickResponse receives the typed result, and the same object is also
                // saved under miniGameRawResp for steps that read the raw reply.
                Builder.MinigameClickResponse(lastResult.Result);
                Builder.Save("miniGameRawResp", lastResult.Result);
            }
            context.Ended();
        }
    }
}
