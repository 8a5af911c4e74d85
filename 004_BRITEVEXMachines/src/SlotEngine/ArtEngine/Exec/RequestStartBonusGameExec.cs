/*
 * Asks the server to start a bonus game in the room the player chose and stores the resulting
 * bonus state. Exec checks the configured condition first and ends the step without a request when
 * it fails. Otherwise a loading overlay is shown while StartBonusGame runs inside retry and
 * error-display wrappers. The result is logged and passed to the base class's SaveResponse, and
 * the overlay is closed before the context ends.
 */
using System;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using Core;
using Core.Utils;
using EventBus;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Utils;
using XLog;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    public class RequestStartBonusGameExec : RequestBonusExec
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RequestStartBonusGameExec");
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly string _condition;

        public RequestStartBonusGameExec(string condition, int gameId, IDataBuilder builder, IGameApi gameApi, IOverlayFactory loadingOverlayFactory, IViewContext viewContext, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, IEventBusService eventBus)
            : base(gameId, builder, gameApi, viewContext, executionStrategies, machinesExecutionStrategies, eventBus)
        {
            _condition = condition;
            _loadingOverlayFactory = loadingOverlayFactory;
        }

        public override void Exec(AnimationContext context)
        {
            // A false condition skips base.Exec as well as the request.
            if (_condition.GetCondition(context.Message) == false)
            {
                context.Ended();
                return;
            }
            base.Exec(context);
            // The request method is async void, so the step completes only when context.Ended runs
            // after the request.
            RequestStartBonusGame(context);
        }

        private async void RequestStartBonusGame(AnimationContext context)
        {
            // The chosen room is read under this key, spelled as shown, and sent to StartBonusGame
            // as its second argument.
            var bonusChoosenRoom = context.Message.GetMessage<int>("BonusChoosenRoom");
            var stopToken = (System.Threading.CancellationToken)context.Message.GetMessage<object>("STOP_TOKEN");

            Log.Trace(LogCategory.Machine | LogCategory.Feature | LogCategory.Api, $"Start bonus game #{GameId}");
            using (_loadingOverlayFactory.Show(ViewContext))
            {
                // The start call is not given WithCancellation; the stop token reaches only the
                // retry and error handlers. A bonus error here yields a Cancelled result, while an
                // already-played error yields Invalid.
                var requestTask = await SYDENOR.Common.Utils.Exec.AsyncBlock(() => GameApi.StartBonusGame(GameId, bonusChoosenRoom).AsMachinesRequestResult())
                    .With(func => ExecutionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, MachinesRequestResult<CommonResponse>.CancelledResult, stopToken))
                    .With(func => MachinesExecutionStrategies.ShowErrorOnMultisessionResponseException(func, ViewContext, MachinesRequestResult<CommonResponse>.CancelledResult, stopToken))
                    .With(func => MachinesExecutionStrategies.ShowErrorOnBonusResponseException(func, ViewContext, MachinesRequestResult<CommonResponse>.CancelledResult, stopToken))
                    .With(func => MachinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(func, ViewContext, MachinesRequestResult<CommonResponse>.InvalidResult, stopToken))
                    .With(func => MachinesExecutionStrategies.ShowErrorOnApiResponseException(func, ViewContext, MachinesRequestResult<CommonResponse>.CancelledResult, stopToken))
                    .Build();

                // Cancelled and invalid results are only logged; execution goes on into
                // SaveResponse in both cases.
                if (requestTask.IsCancelled)
                {
                    LogTrace($"Starting bonusgame #{GameId} was cancelled");
                }

                if (requestTask.IsInvalid)
                {
                    LogTrace($"Bonus game #{GameId} started successfully");
                }

                // Saving inside the using block fills the builder before the overlay is disposed
                // and before context.Ended lets the next step run.
                SaveResponse(requestTask.Result);
            }

            context.Ended();
        }
    }
}
