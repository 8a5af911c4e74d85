/*
 * Issues the two server calls of a scratch-card bonus mini-game and hands back the server's
 * CommonResponse. Initialise must run after construction and before either request, because it
 * supplies the game id, view context and stop token that both requests read. StartBonusGameRequest
 * records the response's bonusUniqueId, and BonusActionRequest passes it to BonusChoose, so a
 * start has to succeed first. Each request is wrapped by the execution strategies chained with
 * With. A cancelled result or an OperationCanceledException becomes a null return rather than an
 * exception.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.UI;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Components.Promotions.LucyScratchCard
{
    public class LucyScratchCardPromotionMiniGameRequestor
    {
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        private readonly SYDENOR.Common.Utils.IExecutionStrategies _executionStrategies;
        private readonly IGameApi _gameApi;

        private int _gameId;
        private IViewContext _viewContext;
        private CancellationToken _stopToken;

        /// <summary>
        /// Zero until a start request succeeds; a cancelled start leaves any earlier value in
        /// place.
        /// </summary>
        private long _bonusUniqueId;
        
        /// <summary>
        /// Overwrites all three fields on every call, with no check for a null context or a default
        /// token.
        /// </summary>
        public void Initialise(int gameId, IViewContext viewContext, CancellationToken stopToken)
        {
            _gameId = gameId;
            _viewContext = viewContext;
            _stopToken = stopToken;
        }

        public LucyScratchCardPromotionMiniGameRequestor(
            MachinesExecutionStrategies machinesExecutionStrategies,
            SYDENOR.Common.Utils.IExecutionStrategies executionStrategies,
            IGameApi gameApi)
        {
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _executionStrategies = executionStrategies;
            _gameApi = gameApi;
        }

        public async Task<CommonResponse> StartBonusGameRequest(int userChoice)
        {
            try
            {
                // Each strategy receives the same CancelledResult value and stop token; a result
                // flagged IsCancelled is turned into null below.
                var requestResult =
                    await Exec.AsyncBlock(() =>
                            _gameApi.StartBonusGame(_gameId, userChoice).AsMachinesRequestResult())
                        .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, _viewContext, MachinesRequestResult<CommonResponse>.CancelledResult, _stopToken))
                        .With(func => _machinesExecutionStrategies.ShowErrorOnBonusResponseException(func, _viewContext, MachinesRequestResult<CommonResponse>.CancelledResult, _stopToken))
                        .With(func => _machinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(func, _viewContext, MachinesRequestResult<CommonResponse>.CancelledResult, _stopToken))
                        .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, _viewContext, MachinesRequestResult<CommonResponse>.CancelledResult, _stopToken))
                        .Build();

                // A cancelled result carries no usable response, so null is returned and the
                // stored bonus id is not changed.
                if (requestResult.IsCancelled)
                {
                    return null;
                }
                
                // This is the only place the id is set, so every later BonusActionRequest sends
                // the id from the most recent successful start.
                _bonusUniqueId = requestResult.Result.bonusUniqueId;
                return requestResult.Result;
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }
        
        public async Task<CommonResponse> BonusActionRequest(int userChoice)
        {
            try
            {
                // Unlike the start request, this chain uses ShowErrorOnConnectionLostInBonus where
                // the start request uses RetryIfNoInternetWithPopup.
                var requestResult =
                    await Exec.AsyncBlock(() =>
                            _gameApi.BonusChoose(
                                _gameId,
                                userChoice,
                                _bonusUniqueId).AsMachinesRequestResult())
                        .With(func => _machinesExecutionStrategies.ShowErrorOnConnectionLostInBonus(func, _viewContext, MachinesRequestResult<CommonResponse>.CancelledResult, _stopToken))
                        .With(func => _machinesExecutionStrategies.ShowErrorOnBonusResponseException(func, _viewContext, MachinesRequestResult<CommonResponse>.CancelledResult, _stopToken))
                        .With(func => _machinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(func, _viewContext, MachinesRequestResult<CommonResponse>.CancelledResult, _stopToken))
                        .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, _viewContext, MachinesRequestResult<CommonResponse>.CancelledResult, _stopToken))
                        .Build();

                // Null means the request was cancelled, so callers must check for null before
                // reading the response.
                return requestResult.IsCancelled ? null : requestResult.Result;
            }
            catch (OperationCanceledException)
            {
                return null;
            }
        }
    }
}
