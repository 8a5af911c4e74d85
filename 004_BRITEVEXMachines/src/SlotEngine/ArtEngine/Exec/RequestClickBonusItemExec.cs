/*
 * Sends the player's pick in a bonus round to the server and stores the answer. Exec first checks
 * the configured condition against the animation message; if it fails, the step ends at once with
 * no request. Otherwise the click id, bonus id and stop token are read from the message, and the
 * BonusChoose call is wrapped in error handlers. For a closed bonus, a counted win is added to the
 * real balance before SaveResponse stores the response and the context is ended.
 */
using System;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Contract;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Implementation;
using Core;
using Core.Utils;
using EventBus;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Model.Game;
using SYDENOR.Common.Network;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Utils;
using XLog;

namespace BRITEVEX.Machines.SlotEngine.ArtEngine.Exec
{
    using BonusCheat = BRITEVEX.Shared.API.Model.Game.BonusCheat;
    public class RequestClickBonusItemExec : RequestBonusExec
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("RequestClickBonusItemExec");

        private readonly string _condition;
        private readonly IBalanceProvider _balanceProvider;
        /// <summary>
        /// Kept as a field rather than a local and overwritten by every click this executor
        /// handles.
        /// </summary>
        private MachinesRequestResult<CommonResponse> _requestTask;

        public RequestClickBonusItemExec(string condition, int gameId, IDataBuilder builder, IGameApi gameApi, IViewContext viewContext, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, IEventBusService publisher, IBalanceProvider balanceProvider)
            : base(gameId, builder, gameApi, viewContext, executionStrategies, machinesExecutionStrategies, publisher)
        {
            _condition = condition;
            this._balanceProvider = balanceProvider;
        }

        public override void Exec(AnimationContext context)
        {
            // When the condition is false, base.Exec is not called either, so no part of the
            // request runs.
            if (_condition.GetCondition(context.Message) == false)
            {
                context.Ended();
                return;
            }
            base.Exec(context);
            // The request method is async void: Exec returns before the server answers, and the
            // step's completion is signalled only by context.Ended inside that method.
            RequestClickBonusItem(context);
        }

        private async void RequestClickBonusItem(AnimationContext context)
        {
            var bonusUniqueId = context.Message.GetMessage<int>("bonusUniqueId");
            // The id may arrive as a number or a numeric string; going through ToString lets both
            // convert, while a non-numeric value makes Convert.ToInt32 throw FormatException.
            var clickItem = Convert.ToInt32(context.Message.GetMessage<object>("clickedItemId").ToString());
            // Unboxes the token, so the message must hold a CancellationToken under this key or
            // the cast throws.
            var stopToken = (System.Threading.CancellationToken)context.Message.GetMessage<object>("STOP_TOKEN");

            // A normal pick is sent with no cheat type and an empty cheat value.
            var cheatType = BonusCheat.None;
            var cheatValue = string.Empty;

            // Each With wraps the call in a handler for one kind of failure. The
            // NoResponseException handler logs through LogNoInternetException and falls back to a
            // completed task. The others show an error through ViewContext, each given a Cancelled
            // or Invalid result and the stop token.
            _requestTask = await SYDENOR.Common.Utils.Exec.AsyncBlock(() => GameApi.BonusChoose(GameId, clickItem, bonusUniqueId, cheatType, cheatValue).AsMachinesRequestResult())
                .With(func => ExecutionStrategies.ExecuteOnException<NoResponseException, MachinesRequestResult<CommonResponse>>(func, () => TaskUtils.CompletedTask, LogNoInternetException, null))

                .With(func => MachinesExecutionStrategies.ShowErrorOnConnectionLostInBonus(func, ViewContext, MachinesRequestResult<CommonResponse>.CancelledResult, stopToken))
                .With(func => MachinesExecutionStrategies.ShowErrorOnMultisessionResponseException(func, ViewContext, MachinesRequestResult<CommonResponse>.CancelledResult, stopToken))
                .With(func => MachinesExecutionStrategies.ShowErrorOnBonusResponseException(func, ViewContext, MachinesRequestResult<CommonResponse>.InvalidResult, stopToken))
                .With(func => MachinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(func, ViewContext, MachinesRequestResult<CommonResponse>.InvalidResult, stopToken))
                .With(func => MachinesExecutionStrategies.ShowErrorOnApiResponseException(func, ViewContext, MachinesRequestResult<CommonResponse>.CancelledResult, stopToken))
                .Build();

            // A cancelled result is logged and the method returns here without saving the response
            // or touching the balance.
            if (LogCancelled(clickItem, _requestTask, GameId))
            {
                return;
            }
            // Credits the win locally only when the bonus is closed, the win is not insignificant
            // and IsWinCoins agrees. For example, a real balance of 100 and a totalWin of 25 gives
            // 125, with 25 passed as the change.
            if (_requestTask.Result.GetState() == BonusState.Closed && !
                _requestTask.Result.totalWin.IsInsignificant() && IsWinCoins(_requestTask.Result))
            {
                _balanceProvider.Balance.SetRealBalanceSilent(_balanceProvider.Balance.RealBalance + _requestTask.Result.totalWin, _requestTask.Result.totalWin);
            }

            SaveResponse(_requestTask.Result);
            context.Ended();

        }

        private bool LogNoInternetException(NoResponseException noResponseException)
        {
            Log.Error(LogCategory.Machine | LogCategory.Feature | LogCategory.Api, "NoResponseException in bonus", noResponseException);
            return false;
        }

        /// <summary>
        /// Returns false only for an old response whose bonusWinType is non-zero; every other
        /// response, including any new one, counts as a coin win.
        /// </summary>
        private bool IsWinCoins(CommonResponse result)
        {
            if (result.IsOld && result.bonusWinType != 0)
            {

                return false;
            }
            else
            {
                return true;
            }
        }
    }
}
