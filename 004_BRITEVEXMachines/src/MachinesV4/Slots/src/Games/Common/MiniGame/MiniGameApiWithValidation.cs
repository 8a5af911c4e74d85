/*
 * Wraps another IMiniGameApi so that each start and action request runs through a chain of
 * execution strategies. These strategies retry with a popup when there is no internet connection
 * and show error popups for multisession, bonus, bonus-already-played and general API exceptions.
 * Each strategy gets the view context and cancellation token from the constructor, plus a fallback
 * result. A caller receives the inner response only when the final result is completed, and the
 * type's default value otherwise.
 */
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SM.MinigameCore.Contracts;
using BRITEVEX.Machines.Networking.Common;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame
{
    public class MiniGameApiWithValidation<TStartResponse, TClickResponse> : IMiniGameApi<TStartResponse, TClickResponse>
    {
        private readonly IMiniGameApi<TStartResponse, TClickResponse> _miniGameApi;
        private readonly MachinesExecutionStrategies _machinesExecutionStrategies;
        private readonly IViewContext _viewContext;
        private readonly CancellationToken _token;
        private readonly IExecutionStrategies _executionStrategies;

        public MiniGameApiWithValidation(IMiniGameApi<TStartResponse, TClickResponse> miniGameApi, IExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, IViewContext viewContext, CancellationToken token)
        {
            _miniGameApi = miniGameApi;
            _machinesExecutionStrategies = machinesExecutionStrategies;
            _executionStrategies = executionStrategies;
            _viewContext = viewContext;
            _token = token;
        }

        public async Task<TStartResponse> StartMiniGameRequest()
        {
            // The inner call is turned into a MachinesRequestResult so that each strategy can
            // return the CancelledResult or InvalidResult fallback instead of the response.
            var requestResult = await Exec.AsyncBlock(() =>
                    _miniGameApi.StartMiniGameRequest().AsMachinesRequestResult())
                .With(func =>
                    _executionStrategies.RetryIfNoInternetWithPopup(func, _viewContext, MachinesRequestResult<TStartResponse>.CancelledResult, _token))
                .With(func =>
                    _machinesExecutionStrategies.ShowErrorOnMultisessionResponseException(func, _viewContext, MachinesRequestResult<TStartResponse>.CancelledResult, _token))
                .With(func =>
                    _machinesExecutionStrategies.ShowErrorOnBonusResponseException(func, _viewContext, MachinesRequestResult<TStartResponse>.CancelledResult, _token))
                .With(func =>
                    _machinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(func, _viewContext, MachinesRequestResult<TStartResponse>.InvalidResult, _token))
                .With(func =>
                    _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, _viewContext, MachinesRequestResult<TStartResponse>.CancelledResult, _token))
                .Build();

            // Any non-completed outcome, whether cancelled, invalid or otherwise, reaches the
            // caller as default, which is null for reference response types.
            return requestResult.IsCompleted ? requestResult.Result : default(TStartResponse);
        }

        public async Task<TClickResponse> MiniGameActionRequest(int userChoice)
        {
            // Uses the same strategy chain and fallbacks as StartMiniGameRequest, with the
            // player's choice passed through to the inner API unchanged.
            var requestResult = await Exec.AsyncBlock(() =>
                    _miniGameApi.MiniGameActionRequest(userChoice).AsMachinesRequestResult())
                .With(func =>
                    _executionStrategies.RetryIfNoInternetWithPopup(func, _viewContext, MachinesRequestResult<TClickResponse>.CancelledResult, _token))
                .With(func =>
                    _machinesExecutionStrategies.ShowErrorOnMultisessionResponseException(func, _viewContext, MachinesRequestResult<TClickResponse>.CancelledResult, _token))
                .With(func =>
                    _machinesExecutionStrategies.ShowErrorOnBonusResponseException(func, _viewContext, MachinesRequestResult<TClickResponse>.CancelledResult, _token))
                .With(func =>
                    _machinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(func, _viewContext, MachinesRequestResult<TClickResponse>.InvalidResult, _token))
                .With(func =>
                    _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, _viewContext, MachinesRequestResult<TClickResponse>.CancelledResult, _token))
                .Build();

            // As with the start request, the caller cannot tell a cancelled result from an invalid
            // one, because both return default.
            return requestResult.IsCompleted ? requestResult.Result : default(TClickResponse);
        }
    }
}
