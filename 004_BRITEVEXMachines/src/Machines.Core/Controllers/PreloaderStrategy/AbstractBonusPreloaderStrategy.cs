using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Shared.API.Model.GameNRE;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Logging;

namespace BRITEVEX.Machines.Controllers.PreloaderStrategy
{
    public abstract class AbstractBonusPreloaderStrategy : AbstractPreloaderStrategy<PreloaderResults.BonusPreloaderResultBase>
    {
        protected Task<OperationResult<CommonResponse>> _startRequesTask;
        protected readonly bool _isRestored;
        protected readonly SpinResponseEx _spinResponse;

        protected AbstractBonusPreloaderStrategy(int gameId, ExecutionStrategies executionStrategies, MachinesExecutionStrategies machinesExecutionStrategies, bool isRestored, SpinResponseEx spinResponse, MachineResourceFactory resourceManager)
            : base(gameId, executionStrategies, machinesExecutionStrategies, resourceManager, "BonusPreloaderStrategy")
        {
            _isRestored = isRestored;
            _spinResponse = spinResponse;
        }

        protected override string ContentDirectory { get { return "bonus"; } }

        protected void StartRequestTask(IGameApi gameApi, IViewContext viewContext, CancellationToken stopToken)
        {
            _startRequesTask = (
                Exec.AsyncBlock(() => gameApi.StartBonusGame(_gameId, _isRestored, _spinResponse.BonusChoosenRoom).AsOperationResult())
                .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, viewContext, new OperationResult<CommonResponse>(), stopToken))
                .With(func => _machinesExecutionStrategies.ShowErrorOnBonusResponseException(func, viewContext, new OperationResult<CommonResponse>(), stopToken))
                .With(func => _machinesExecutionStrategies.ShowErrorOnBonusAlreadyPlayedResponseException(func, viewContext, new OperationResult<CommonResponse>((CommonResponse)null), stopToken))
                .With(func => _machinesExecutionStrategies.ShowErrorOnApiResponseException(func, viewContext, new OperationResult<CommonResponse>(), stopToken))
                .Build()
            );
        }
    }
}
